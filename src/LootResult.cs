/// <summary>
/// 一次抽奖的结果 
/// </summary>
public class LootResult : DataObject
{
    /// <summary>
    /// Arrays start empty rather than null, so callers can iterate a result even when the data
    /// leaves them out.
    /// </summary>
    public LootResult()
        : base()
    {
		gasLoot = 0;
		crystalLoot = 0;
		materialLootResult = new Material79[0];
		mechLootResult = new Mech[0];
		heroLootResult = new Hero[0];
		accLootResult = new Accessory[0];
		soulStoneLootResult = new SoulStone[0];
		moneyLoot = 0;
		tokenLoot = 0;
		// Counters not set here, such as expLoot, still start at 0 because an int field defaults
		// to 0.
		reason = 0;
		honorLoot = 0;
    }

    //获取该抽奖结果的原因：战斗结果/章节奖励/宝箱/新手奖励 
    public int reason { get; set; }

    /// <summary>
    /// 系统奖赏的金钱 
    /// </summary>
    public int moneyLoot { get; set; }
    //系统奖赏的元宝 
    public int tokenLoot { get; set; }
    //系统奖赏的经验 
    public int expLoot { get; set; }
	//系统奖赏的功勋 
	public int honorLoot { get; set; }
    //体力 
    public int staminaLoot { get; set; }
	//扫荡券
	public int sweepTicketLoot{get;set;}
    //远征令牌
    public int burningExpeditionTokenLoot { get; set; }
	//系统奖赏的晶体 
	public int crystalLoot {get; set; }
	//系统奖赏的气体 
	public int gasLoot {get; set; }
	//系统奖赏的研究点数 
	public int techPointLoot {get; set; }
	//系统奖赏的兵种系研究点数 
	public int soldierTechPointLoot {get; set; }
	//系统奖赏的机体系研究点数 
	public int mechTechPointLoot {get; set; }
	//系统奖赏的建筑系研究点数 
	public int buildingTechPointLoot {get; set; }
	//系统奖赏的掠夺令
	public int plunderTokenLoot {get; set;}

    /// <summary>
    /// 基础材料（零件，矿石，药品，书籍）
    /// </summary>
    public Material79[] materialLootResult { get; set; }
    /// <summary>
    /// 英雄碎片
    /// </summary>
    public SoulStone[] soulStoneLootResult { get; set; }
    /// <summary>
    /// 英雄(奖励的英雄没有机甲以及技能效果参数，仅供查看)
    /// </summary>
    public Hero[] heroLootResult { get; set; }
    /// <summary>
    /// 新的机体
    /// </summary>
    public Mech[] mechLootResult { get; set; }
    /// <summary>
    /// 新配件 
    /// </summary>
    public Accessory[] accLootResult { get; set; }
    
   
	/// <summary>
	///额外奖励晶体产量
	/// </summary>
	public int extraRewardCrystal{get;set;}
	/// <summary>
	///额外奖励气体产量
	/// </summary>
	public int extraRewardGas{get;set;}
	/// <summary>
	///额外掠夺次数
	/// </summary>
	public int plunderTimesLoot{get;set;}
	/// <summary>
	///联盟令牌
	/// </summary>
	public int allianceTokenLoot{get;set;}
	/// <summary>
	///加农能量炮
	/// </summary>
	public int ionCannonTimesLoot{get;set;}
	/// <summary>
	///导弹轰炸
	/// </summary>
	public int missibleBombingTimesLoot{get;set;}
	/// <summary>
	///大规模疗伤
	/// </summary>
	public int massTreatmentTimesLoot{get;set;}
	/// <summary>
	///星战令牌
	/// </summary>
	public int starWarTokenLoot{get;set;}

}
