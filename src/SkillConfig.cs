/// <summary>
/// 英雄技能配置信息 
/// </summary>
public class SkillConfig : BaseConfig
{
    /// <summary>
    /// No fields beyond BaseConfig.
    /// </summary>
    public SkillConfig()
        : base()
    {
    }
}
