/// <summary>
/// 机甲技能
/// </summary>
public class Skill : DataObject
{
    public Skill()
        : base()
    {
    }
    /// <summary>
    /// 技能等级
    /// </summary>
    public int level { get; set; }

    /// <summary>
    /// 技能配置信息
    /// 主动技能包含有冷却时间，被动技能包含有被动效果，而且可以有多个
    /// </summary>
    public SkillConfig config { get; set; }

    /// <summary>
    /// 技能效果，主动技能的效果相当于一次性的效果，效果作用时间为0；
    /// 被动技能效果取决于技能被动效果配置的遍历
    /// </summary>
    public Effect effect { get; set; }

    /// <summary>
    /// 技能附带的需求
    /// </summary>
    public BaseRequirement[] requirementList { get; set; }
    
    /// <summary>
    /// 技能熟练度几率，影响释放概率
    /// </summary>
    public int proficiency { get;set;}

}
