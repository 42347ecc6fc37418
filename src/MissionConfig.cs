/// <summary>
/// 任务配置信息 
/// </summary>
public class MissionConfig : BaseConfig
{
    /// <summary>
    /// goals are the requirements for the mission. lootTable is paid on completion.
    /// </summary>
    public MissionConfig()
        : base()
    {
    }

    // 每日 1 每月 2 主线 3 成就 4 练习题 5 指导 6
    public int type { get; set; }
    //任务激活条件，通过任务激活条件解析出对应的任务需求 
    public BaseRequirement[] goals { get; set; }
    //任务奖励，任务完成后，系统奖赏玩家 
    public LootTable lootTable { get; set; }
}
