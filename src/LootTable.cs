/// <summary>
/// 掉落表 
/// </summary>
public class LootTable : BaseConfig
{
    /// <summary>
    /// Reward table. The settings string selects the source, such as CAMPAIGN or MONTHLYREGISTER.
    /// </summary>
    public LootTable()
        : base()
    {
    }

    /// <summary>
    /// 掉落类型，例如：章节掉落/宝箱掉落
    /// COMPENSATION补偿
    /// DUELTOWERRANKING决斗排行
    /// PLUNDERRANKING掠夺排行
    /// CAMPAIGN章节奖励
    /// EXPLORE探索
    /// CALLME信使
    /// MONTHLYREGISTER月签
    /// </summary>
    public string settings { get; set; }

    //每日限额 
    public int buyLimit { get; set; }
    //vip需求等级
    public int vipLevelForTwice{get;set;}
	//需求积分
	public int scoreReq{get;set;}
	//所需排名（详情查看单节内Sheet）
	public int rankingReq{get;set;}
}
