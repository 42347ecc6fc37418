/// <summary>
/// 物料配置信息
/// </summary> 
public class MaterialConfig : BaseConfig
{
    /// <summary>
    /// Static material settings. color uses the 1 to 6 scale.
    /// </summary>
    public MaterialConfig()
        : base()
    {
    }
    
    /// <summary>
    /// CRYSTALMINE 晶矿
	/// MONEY 金钱
	/// CREDIT 元宝
	/// COMMODITY 物料
	/// EXP 经验
	/// HONOR 功勋
	/// TECHPOINT 研究点
	/// PLUNDERRECOVERCD 掠夺恢复CD时间
	/// </summary>
    public int type { get; set; }
    
    /// <summary>
    /// 掉落场景：巨大熔炉/能源站/...
    /// </summary>
    public string lootScene { get; set; }

    /// <summary>
    /// 品质，对应的机体的颜色
    /// 1白2绿3蓝4紫5橙6红
    /// </summary>
    public int color { get; set; }
    
    /// <summary>
    /// 合成该零件所需的的消耗额度
    /// </summary>
    public int composeNeed { get; set; }

    /// <summary>
    /// 该材料所能合成的机体及民暴击性增加幅度信息(字符串格式)
    /// 每种配置之间用 ; 分割 ,暂时至支持机体的组装
    ////格式为：机体名=类型:性能(生活=2;近卫=0,1,2...)暴击性增加;
    /// </summary>
    public string composeConfig { get; set; }
    
    /// 掉落战役：影舞者战役
    public Campaign[] lootCpgList { get; set; }
}
