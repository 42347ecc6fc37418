/// <summary>
/// 英雄配置信息
/// </summary> 
public class HeroConfig : BattleUnitConfig
{
    /// <summary>
    /// Per-hero settings shared by every instance of the same hero.
    /// </summary>
    public HeroConfig()
        : base()
    {
    }
    
    /// <summary>
    /// 品质，对应的机体的颜色，1白2绿3蓝4紫5橙6红 
    /// </summary>
    public int color { get; set; }

    /// <summary>
    /// UI上的显示 星星个数
    /// </summary>
    public int stars { get; set; }

    /// <summary>
    /// 对应机甲的适应能力
    /// 格式:螺旋桨=8;早生=7 
    /// </summary>
    public string adaptAbilitys { get; set; }

    /// <summary>
    /// 英雄技能配置信息
    /// 包含技能被动效果
    /// </summary>
    public SkillConfig skillConfig { get; set; }

    /// <summary>
    /// 英雄附属的效果配置信息
    /// 大部分为战斗天赋，其他可以是战斗加成
    /// 本对象应包含一个配置属性：类型 战斗天赋/战斗加成
    /// </summary>
    public EffectConfig[] effConfigList { get; set; }

}
