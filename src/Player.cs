using System;
using UnityEngine;
using LitJson;

/// <summary>
/// 玩家 
/// </summary>
public class Player : DataObject
{	
    /// <summary>
    /// New players get a default blue colour until intColor or color is set.
    /// </summary>
    public Player():base()
    {
		color = new UnityEngine.Color(0,0.3f,1);//default color
    }

    public String name { get; set; }
	/// <summary>
	/// A public field, not a property. It is read and written through intColor.
	/// </summary>
	public Color color;
	
	public string prefab{get;set;}
	//云账号id
    public long userId { get; set; }

    /// <summary>
    /// 玩家等级 
    /// </summary>
    public double level { get; set; }
	/// <summary>
	/// 玩家阵营
	/// </summary>
	public int side{get;set;}
	/// <summary>
	/// 玩家当前想进行的下个操作
	/// </summary>
	public int hints{get;set;}
	/// <summary>
	/// VIP等级
	/// </summary>
	public int vipLevel{get;set;}
   	/// <summary>
   	/// 连续登录天数
   	/// </summary>
   	public int loginDays{get;set;}
   	/// <summary>
   	/// 累计返还元宝数
   	/// </summary>
	public int returnRmb{get;set;}
    /// <summary>
    /// 经验值 
    /// </summary>
    public double exp { get; set; }   

    /// <summary>
    /// 玩家当前等级需要的经验
    /// </summary>
    public double expCurrLevel { get; set; } 
     
    /// <summary>
    /// 金钱 
    /// </summary>
    public int money { get; set; }

    /// <summary>
    /// 元宝 
    /// </summary>
    public int token { get; set; }

	/// <summary>
	/// 充值余额 
	/// </summary>
	public int giftCredit { get; set; }

	/// <summary>
	/// 功勋
	/// </summary>
	public double honor { get; set; }

	/// <summary>
    /// 晶矿数量
    /// </summary>
	public int crystal { get; set; }
	
	/// <summary>
	/// 晶矿存储上限 
	/// </summary>
	public int crystalCapacity { get; set; }

    /// <summary>
    /// 气体 
    /// </summary>
    public int gas { get; set; }
	/// <summary>
	/// 掠夺令
	/// </summary>
	public int plunderToken { get; set; }
	/// <summary>
    /// 气体存储上限
    /// </summary>
    public int gasCapacity { get; set; }
	/// <summary>
	/// 工会职务，light联盟操作类型，参考Alliance的相关操作类型定义
	/// 0 普通成员 1 会长 2副会长 3长老
	/// </summary>
	public int allianceJob { get; set; }

    /// <summary>
    /// 远征令牌
    /// </summary>
    public int burningExpeditionToken { get; set; }
	/// <summary>
	/// 扫荡券
	/// </summary>
	public int sweepTicket{get;set;}
    /// <summary>
    /// 尖端能源/能量供应站总供能量 
    /// </summary>
    public int totalEnergySupply { get; set; }//电站&能量站提供的总电力
    /// <summary>
    /// 尖端/基础材料能源消耗 
    /// </summary>
    public int totalEnergyCost { get; set; }//需要消耗的电力
    /// <summary>
    /// 玩家加入的阵营
    /// </summary>
    public Camp camp { get; set; }
    /// <summary>
    /// SCV自动采集机器人最大免费数量
    /// </summary>
    public int scvFree { get; set; }//3个免费 计数SCV_CRYSTAL和SCV_GAS
    /// <summary>
    /// 全部采集机器人数量
    /// </summary>
    public int scvNumber { get; set; }
    /// <summary>
    /// 下一个SCV机器人需要消耗的元宝
    /// </summary>
    public int scvPrice { get; set; }
    /// <summary>
    /// 当前掠夺排名击杀数放大值
    /// </summary>
    public int plunderCup { get; set; }
    //上一场掠夺战的排名
	public int lastPlunderRanking{ get; set; }
	/// <summary>
	/// 最近掠夺排名放大值 
	/// </summary>
    public int rankingPlunderCup { get; set; }
    /// <summary>
    /// 可掠夺气体/晶体矿资源数量比率 
    /// </summary>
    public int gasPlunderAble { get; set; }
    public int crystalPlunderAble { get; set; }
	/// <summary>
	///胜利次数
	/// </summary>
	public int cupWin { get; set; }
	/// <summary>
	///被击败次数
	/// </summary>
	public int cupLose { get; set; }
	/// <summary>
	///已掠夺次数
	/// </summary>
	public int plunderTimes { get; set; }
	/// <summary>
	/// 每日最大掠夺次数
	/// </summary>
	public int plunderTimeLimit { get; set; }
	//可掠夺气晶矿的资源量上限
	/// <summary>
	/// 购买掠夺次数的次数
	/// </summary>
	public int buyPlunderTimes{get;set;}
	/// <summary>
	/// 购买掠夺次数的次数上限 
	/// </summary>
	public int buyPlunderTimesLimit{get;set;}
	/// <summary>
	/// 购买掠夺次数的价格 
	/// </summary>
	public int buyPlunderTimesPrice{get;set;}
	/// <summary>
	/// 决斗塔令牌
	/// </summary>
	public int duelTowerToken{get;set;}
	/// <summary>
	/// 研究点 
	/// </summary>
	public int techPoint{get;set;}
	/// <summary>
	/// 兵种系研究点 
	/// </summary>
	public int soldierTechPoint { get; set; }
	/// <summary>
	/// 机体系研究点 
	/// </summary>
	public int mechTechPoint { get; set; }
	/// <summary>
	/// 建筑系研究点 
	/// </summary>
	public int buildingTechPoint { get; set; }
	/// <summary>
	/// 探索可扫荡的次数 
	/// </summary>
	public int exploreLimit{get;set;}
	/// <summary>
	/// 探索可扫荡的已用次数 
	/// </summary>
	public int exploreTimes{get;set;}
	/// <summary>
	/// 探索可扫荡的购买次数
	/// </summary>
	public int buyExploreTimes{get;set;}
	/// <summary>
	/// 探索可扫荡的次数上限 
	/// </summary>
	public int buyExploreTimesLimit{get;set;}
	/// <summary>
	/// 探索可扫荡的次数价格 
	/// </summary>
	public int buyExploreTimesPrice{get;set;}
	/// <summary>
	/// 当前精锐章节 
	/// </summary>
	public int currentCampaignBlock { get; set; }
	/// <summary>
	/// 每日精英防守副本次数
	/// </summary>
	public int restDefCampaignTimes{get;set;}
	/// <summary>
	/// 体力值 
	/// </summary>
	public int stamina { get; set; }
	/// <summary>
	/// 体力值上限
	/// </summary>
	public int staminaLimit { get; set; }
	/// <summary>
	/// 购买体力的价格数量 
	/// </summary>
	public int buyStaminaPrice{get;set;}
	/// <summary>
	/// 已购买体力次数 
	/// </summary>
	public int buyStaminaTimes{get;set;}
	/// <summary>
	/// 可购买体力次数上限 
	/// </summary>
	public int buyStaminaTimesLimit{get;set;}

    /// <summary>
    /// 玩家防守舰队
    /// </summary>
    public Army defArmy { get; set; }
    //Good的改变 前端可以不用处理 全部改为Material 
    /// <summary>
    /// 重量级高级万能核心蓝图
    /// </summary>
    public Material79 seniorAlmightyBP { get; set; }
    /// <summary>
    /// 重量及超级万能核心蓝图
    /// </summary>
    public Material79 almightyBP { get; set; }
    /// <summary>
    /// 配件碎片
    /// </summary>
    public Material79 accessoryFragment { get; set; }
	//远征信息
	public BurningExpedition burningExpedition {get;set;}
	
	/// <summary>
	/// The help labels already done, held in one string. isHelpDone searches it.
	/// </summary>
	public String todoHelp{get;set;}//完成发过的Help
	
	/// <summary>
	/// 添加免费领取元宝CD冷却计时器
	/// </summary>
	public double lastFreeRechargeTS { get; set; }
	
	/// <summary>
	/// 验证当前操作提示是否已执行过
	/// </summary>
	/// <returns><c>true</c>, if help done was ised, <c>false</c> otherwise.</returns>
	/// <param name="label">Label.</param>
	public bool isHelpDone(String label){
		if(todoHelp == null){
			return false;
		}
		return todoHelp.IndexOf(label)>=0;
	}
    /// <summary>
    /// 已掠夺玩家奖杯数量
    /// </summary>
    /// <value>The plunder cup change.</value>
    public int plunderCupChange { get; set; }

	/// <summary>
    /// 总共充值的现金数
    /// </summary>
    /// <value>The total RMB.</value>
    public int totalRMB { get; set; }

    /// <summary>
    /// 总共充值的元宝数
    /// </summary>
    /// <value>The total credit.</value>
    public int totalCredit { get; set; }

    /// <summary>
    /// 下一个VIP的等级须充值的元宝数
    /// </summary>
    /// <value>The total next VIP needs.</value>
    public int creditToNextVipLevel { get; set; }
	/// <summary>
	/// Vip事件的配置
	/// </summary>
	public string vipServiceSetting{get;set;}
    /// <summary>
    /// 本地庄园配置的改变会触发刷新操作
    /// </summary>
    /// <value>The manor.</value>
    public Manor manor
    {
        // Returns the stored manor without change.
        get
        {
            return _manor;
        }
        // Assigning a manor sets its player back-link to this player before storing it.
        set
        {
            value.player = this;
            this._manor = value;
        }
    }
    private Manor _manor;
    

	/// <summary>
	/// 点兵上将价格
	/// </summary>
	/// <value>The gold pointing price.</value>
	public int goldPointingPrice { get; set; }
	/// <summary>
	/// 点兵上将单价
	/// </summary>
	/// <value>The gold pointing unit price.</value>
	public int goldPointingBaseMoneyReward { get; set; }

	/// <summary>
	/// 一个周期之内可使用次数
	/// </summary>
	/// <value>The gold pointing times.</value>
	public int goldPointingTimes { get; set; }

	/// <summary>
	/// 一个周期 
	/// </summary>
	/// <value>The gold pointing time limit.</value>
	public int goldPointingTimeLimit { get; set; }

	/// <summary>
	/// 在不改变价格的次数情况下 
	/// </summary>
	/// <value>The gold pointing same price times.</value>
	public int goldPointingSamePriceTimes { get; set; }
	
    /// <summary>
    /// 联盟令牌
    /// </summary>
    /// <value>The alliance token.</value>
	public double allianceToken { get; set; }

    /// <summary>
    /// 依赖于数据库中的Manor内容，根据响应的label来查找Building并返回
    /// </summary>
    /// <param name="label"></param>
    /// <returns></returns>
    public Building getBuildingFromManor(string label)
    {
        if (manor != null && manor.buildings != null)
        {

            foreach (Building building in manor.buildings)
            {
                if (building.config.getLabel() == label)
                {
                    return building;
                }
            }
        }
        return null;
    }
    /// <summary>
    /// 玩家决斗塔信息
    /// </summary>
    public DuelTowerData duelTowerData { get; set; }
    /// <summary>
    /// 决斗塔防守队伍
    /// </summary>
    public Army duelTowerDefenceArmy { get; set; }

    /// <summary>
    /// 庄园防守军队
    /// </summary>
    public Army manorDefenceArmy { get; set; }
    /// <summary>
    /// 星际战士军队
    /// </summary>
    public Army starShipArmy { get; set; }
    /// <summary>
    /// 英雄成员
    /// </summary>
    public Hero[] heroes { get; set; }
    /// <summary>
    /// 配件 
    /// </summary>
    public Accessory[] accessorys { get; set; }
    /// <summary>
    /// 机体
    /// </summary>
    public Mech[] mechs { get; set; }
    /// <summary>
    /// 碎片成员
    /// </summary>
    public SoulStone[] soulStones { get; set; }

    /// <summary>
    /// 基础材料（零件，矿石，药品，书籍）
    /// </summary>
    public Material79[] materials { get; set; }

    
    /// <summary>
    /// 每日任务
    /// </summary>
    public Mission[] dailyMissions { get; set; }
    /// <summary>
    /// 普通任务列表
    /// 详情查看任务手册
    /// </summary>
    public Mission[] commonMissions { get; set; }

    /// <summary>
    ///玩家宝箱列表 
    ///详情查看宝箱手册 
    /// </summary>
    public Chest[] chestList { get; set; }

    /// <summary>
    /// 消息列表
    /// 详情查看邮件手册
    /// </summary>
    public Mail[] mailList { get; set; }
    
    /// <summary>
    /// 玩家(非掠夺而是侦察)记录
    /// </summary>
    public CampaignRecord[] campaignRecordList { get; set; }
    /// <summary>
    /// 玩家联盟 
    /// </summary>
    public Alliance alliance { get; set; }
    //玩家联盟声望记录
	public AllianceData allianceData { get; set; }
	
	/// <summary>
	/// 星舰
	/// </summary>
	public SpaceCraft spaceCraft{get;set;}
	
	/// <summary>
	/// 星际战士
	/// </summary>
	public StarWarData starWarData{get;set;}

	/// <summary>
	/// 用户名
	/// </summary>
	public string userName { get; set; }
	/// <summary>
	/// 完成的普通章节
	/// </summary>
	public int lastPassCpgBlock { get; set; }
	/// <summary>
	/// 完成的精英章节 
	/// </summary>
	public int lastPassEliteCpgBlock{get;set;}
	
	//则服务器告诉前端多产出气体和晶体200% 
	/// <summary>
	///额外奖励晶体产量
	/// </summary>
	public int extraRewardCrystal{get;set;}
	/// <summary>
	///额外奖励气体产量
	/// </summary>
	public int extraRewardGas{get;set;}
	// 			setPlayerInfo方法添加掠夺CD数据项传值 
	/// <summary>
	///掠夺CD数据项传值
	/// </summary>
	public double plunderRecoverCD{get;set;}
	
	/// <summary>
	/// 免费探索次数
	/// </summary>
	/// <value>The rest free search times.</value>
	public int restFreeSearchTimes{get;set;}
	
	/// <summary>
	/// 下次探索价格
	/// </summary>
	/// <value>The next search price.</value>
	public int nextSearchPrice{get;set;} 
	
	
	//月卡累计登陆天数
	public int monthCardLastDays{get;set;} 
	//周卡累计登录天数
	public int weekCardLastDays{get;set;}
	/// <summary>
	///加农能量炮战令次数
	/// </summary>
	public int ionCannonTimes{get;set;}
	/// <summary>
	///导弹轰炸战令次数
	/// </summary>
	public int missibleBombingTimes{get;set;}
	/// <summary>
	///大规模疗伤战令次数
	/// </summary>
	public int massTreatmentTimes{get;set;}
	/// <summary>
	///退出联盟倒数时间戳
	/// </summary>
	public double restQuitAlliancePunishTime{get;set;}
	///<summary>
	///免费探索次数倒数时间戳
	///</summary>
	public int freeSearchTimeLimit{get;set;}
	
	///<summary>
	///手机号码
	///</summary>
	public double phoneNumber{get;set;}

	/// <summary>
	/// 购买资源次数
	/// </summary>
	/// <value>The buy resource limit.</value>
	public int buyResourceLimit{ get; set; }

	// 到达购买上限后 需要元宝而不是 50-crystal的模式进行购买
	//气体购买的次数
	/// <summary>
	/// 气体购买的次数
	/// </summary>
	/// <value>The buy gas times.</value>
	public int buyGasTimes{ get; set; }

	/// <summary>
	/// 气体购买的价格
	/// </summary>
	/// <value>The buy gas price.</value>
	public int buyGasPrice{ get; set; }

	/// <summary>
	/// 剩余的免费购买资源次数，如果降低，相应增加buyGas(Crystal)Times
	/// </summary>
	/// <value>The rest free buy gas times.</value>
	public int restFreeBuyGasTimes{ get; set; }

	/// <summary>
	/// 批量购买资源的数字
	/// </summary>
	/// <value>The buy gas unit.</value>
	public int buyGasUnit{ get; set; }

	/// <summary>
	/// 晶体购买的数量
	/// </summary>
	/// <value>The buy crystal times.</value>
	public int buyCrystalTimes{ get; set; }
	// 元宝购买气体与晶体实现简化为购买次数 因为除了10 100 1000的单位以外数量是不一致的
	/// <summary>
	/// 晶体购买的价格
	/// </summary>
	/// <value>The buy crystal price.</value>
	public int buyCrystalPrice{ get; set; }

	/// <summary>
	/// 晶体购买的剩余次数
	/// </summary>
	/// <value>The rest free buy crystal times.</value>
	public int restFreeBuyCrystalTimes{ get; set; }

	/// <summary>
	/// 每次购买气体与晶体批量购买的数量
	/// </summary>
	/// <value>The buy crystal unit.</value>
	public int buyCrystalUnit{ get; set; }
	/// <summary>
	/// 星战令牌
	/// </summary>
	public int starWarToken{ get; set; }

	/// <summary>
	/// Set from the data.
	/// </summary>
	public int score{ get; set; }

	/// <summary>
	/// IAP充值记录
	/// 因为需要进行解析 传统的默认类型的set访问方式无法满足需求
	/// </summary>
	public string iapRecord{
		get{
			return _iapRecord;
		}
		// Each assignment parses the string again, so iapRecordJSON always follows the last value
		// set.
		set{
			_iapRecord = value;
			iapRecordJSON = JsonMapper.ToObject(_iapRecord);
		}
	}
	/// <summary>
	/// Parsed form of iapRecord. It maps a product id to the number of times that product was
	/// bought.
	/// </summary>
	public JsonData iapRecordJSON;
	private string _iapRecord;

	/// <summary>
	/// 可领取月卡
	/// </summary>
	public bool monthCardDrawable { get; set; }
	
	/// <summary>
	/// Packs the colour into 0xRRGGBB and drops alpha. Each channel is truncated, so 0.3 becomes
	/// (int)76.5 = 76. The default colour (0, 0.3, 1) packs to 0x004CFF.
	/// </summary>
	public int intColor {
		get {
			return ((int)(color.r*255)<<16) + ((int)(color.g*255)<<8) + (int)(color.b*255);
		}
		// Unpacks 0xRRGGBB into channels from 0 to 1, with alpha left at 1. Bits above 24 are
		// ignored.
		set {
			//0xFF0000
			//0x00FF00
			//0x0000FF
			color = new UnityEngine.Color(((value & 0xFF0000)>>16)/255f, ((value & 0x00FF00)>>8)/255f, ((value & 0x0000FF))/255f);
		}
	}
	
	/// <summary>
	/// Gets the resource.
	/// </summary>
	/// <returns>The resource.</returns>
	/// <param name="type">resource type , Null for MONEY, CREDIT, GAS, CRYSTAL</param>
	public float getResource(PlayerAttribute type)
	{	
		if(type==PlayerAttribute.GAS){
			return gas;
		}else if(type==PlayerAttribute.CRYSTAL){
			return crystal;
		}else if(type == PlayerAttribute.MONEY){
			return money;
		}else if(type == PlayerAttribute.CREDIT){
			return token;
		}
		return 0;
	}
	
	
	/// <summary>
	/// Gets the resource capacity.
	/// </summary>
	/// <returns>The resource capacity.</returns>
	/// <param name="type">resource type , Null for MONEY, CREDIT, GAS, CRYSTAL</param>
	public float getResourceCapacity(PlayerAttribute type)
	{
		if(type==PlayerAttribute.GAS)
		{
			return gasCapacity;
		}else if(type==PlayerAttribute.CRYSTAL){
			return crystalCapacity;
		}else if(type == PlayerAttribute.MONEY){
			return System.Single.MaxValue;
		}
		return 0;
	}
	

    public int getPlayerLevelAsInt()
    {
        // Truncates toward zero, so 12.9 becomes 12.
        return (int)this.level;
    }
    /// <summary>
    /// True if the daily bit or the common mission bit of hints is set.
    /// </summary>
    public bool getMissionHint()
    {
        if (getDailyMissionHint() || getCommonMissionHint())
            return true;
        return false;
    }
    /// <summary>
    /// hints is a bit set. The masks are 0x1 daily mission, 0x2 common mission, 0x4 accessory
    /// assembly, 0x8 building, 0x10 mail, 0x20 plunder, 0x40 duel tower and 0x80 hero. A hints
    /// value of 0x11 lights the daily mission and mail hints.
    /// </summary>
    public bool getDailyMissionHint()
    {
        return (this.hints & 0x0001) != 0;
    }
    public bool getCommonMissionHint()
    {
        return (this.hints & 0x0002) != 0;
    }
    public bool getAccessoryAssembleHint()
    {
        return (this.hints & 0x0004) != 0;
    }
    public bool getBuildingHint()
    {
        return (this.hints & 0x0008) != 0;
    }
    /// <summary>
    /// True if the mail bit or the plunder bit is set.
    /// </summary>
    public bool getSystemMailHint()
    {
        if (getMailHint() || getPlunderHint())
            return true;
        return false;
    }
    public bool getMailHint()
    {
        return (this.hints & 0x0010) != 0;
    }
    public bool getPlunderHint()
    {
        return (this.hints & 0x0020) != 0;
    }
    public bool getDuelTowerHint()
    {
        return (this.hints & 0x0040) != 0;
    }
    public bool getHeroHint()
    {
        return (this.hints & 0x0080) != 0;
    }
	
	/// <summary>
	/// 得到某一个IAP商品被购买的总次数
	/// </summary>
	/// <returns>The IAP product buy times.</returns>
	public int getIAPProductBuyTimes(string prodID){
		if(JsonDataHelper.JsonDataContainsKey(iapRecordJSON, prodID)){
			// The recorded value must be an int in the JSON for this cast.
			return (int)iapRecordJSON[prodID];
		}
		return 0;
	}
}
