using UnityEngine;
using LitJson;

/// <summary>
/// Monthly sign-in state. The reward records are strings, as in the example on
/// monthlyRewardModSetting.
/// </summary>
public class MonthlyRegister : DataObject {
    
    public MonthlyRegister()
    {
    }
    /// <summary>
    /// 月度奖励领取记录
    /// </summary>
    /// <value>L:3,7,10|...</value>
    public string monthlyRewardModSetting { get; set; }
    /// <summary>
    /// 本月累计签到天数
    /// </summary>
    /// <value>The total register days.</value>
    public int totalRegisterDays { get; set; }
    /// <summary>
    /// 今日是否可领取
    /// </summary>
    public bool rewardAble { get; set; }
    /// <summary>
    /// 1-7每天的奖励（7包含了补签卡）
    /// Type
    /// LARGEBOX宝箱 EQUIP装备  HERO英雄 MECH机甲 MATERIAL物资 OTHERS（补签卡）
    /// 详情查看掉落表
    /// </summary>
    /// <value>The daily rewards.</value>
    public LootTable[] dailyRewards { get; set; }
    /// <summary>
    /// 一个月之内补签卡的价格
    /// </summary>
    /// <value>The replenish sign price.</value>
    public int replenishSignPrice { get; set; }
    /// <summary>
    /// 本月剩余补签次数
    /// </summary>
    /// <value>The replenish sign times.</value>
	public int restReplenishSignTimes { get; set; }
	/// <summary>
	/// 累计登录天数奖励
	/// cumulativeRewardsGotten领取记录
	/// </summary>
	public string cumulativeRewardsGotten{get;set;}
	/// <summary>
	/// 累计登录天数奖励
	/// </summary>
	public LootTable[] cumulativeRewards{get;set;}
}
