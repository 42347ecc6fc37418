/// <summary>
/// 任务
/// </summary>
public class Mission : DataObject
{
    public Mission()
        : base()
    {
    }
    //任务所属玩家 
	public Player player{get;set;}
	/// <summary>
	/// 任务配置信息
	/// </summary>
	public MissionConfig config { get; set; }
	/// <summary>
	/// 达成任务进度 
	/// </summary>
	public int goalProgress { get; set; }
	/// <summary>
	/// 完成任务要求 
	/// </summary>
	public int goalReq { get; set; }
    /// <summary>
    /// 是否已经上报
    /// </summary>
    public bool reported { get; set; }

    /// <summary>
    /// 达成任务而且奖励尚未领取
    /// </summary>
    /// <returns></returns>
    public bool canReport()
    {
        // Claimable once progress reaches the goal and it has not been reported. A goalReq of 0
        // makes it claimable at once.
        return this.goalProgress >= this.goalReq && !this.reported;
    }
}
