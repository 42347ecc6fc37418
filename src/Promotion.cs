using System;

/// <summary>
/// Promotion entry. Several fields hold encoded strings that callers parse.
/// </summary>
public class Promotion : DataObject
{
	public Promotion()
		: base()
	{
	}

	/// <summary>
	/// 传入一个key值 进行国际化
	/// </summary>
	/// <value>The label.</value>
	public string label {get; set;}
	/// <value>The type.</value>
	public int type { get; set; }
	/// <summary>
	/// 特价
	/// </summary>
	/// <value>The name.</value>
	public string name {get; set; }
	
	/// <summary>
	/// 促销对应的资源 
	/// IMG_SP_指挥中心 IMG_TL_晶体	IMG_DL_气体	IMG_SP_重重电塔 IMG_SP_研究所 
	/// </summary>
	/// <value>The prefab.</value>
	public string prefab {get; set; }

	//由于扩展之后 该字段几乎没有用 用保留货币折扣
	public String description { get; set; }
	//用于验证 逻辑处理
	public String lifeCycle { get; set; }
	
	
	/// <summary>
	/// gottenRewards holds one state per reward: 0 not gotten, 1 can be gotten, 2 gotten.
	/// </summary>
	public LootTable[] rewards{get; set; }
	
	//{0,1,2} 0 : not gotten, 1 : can gotten, 2 : gotten
	public String gottenRewards { get; set; }
	/// <summary>
	/// 0屏中，1左下，2右下
	/// </summary>
	/// <value>The position.</value>
	public int position{ get; set; }
	/// <summary>
	/// Display text set from the data.
	/// </summary>
	public string tips{ get; set; }
	/// <summary>
	/// 附加信息，buildingCrystalAccTime {hour:3, price : 60}, 扩展服务器之后 对应的促销做出了调整 
	/// </summary>
	/// <value>The extension.</value>
	public string extension { get; set; }
	
	/// <summary>
	/// Chest settings for promotions that give a chest.
	/// </summary>
	public ChestConfig chestConfig { get; set; }
	/// <summary>
	/// 公花左边促销礼包使用
	/// </summary>
	/// <value>The prom data.</value>
	public string promData{ get; set; }
	/// <summary>
	/// 查看下次可领取时间
	/// </summary>
	public string setting{get;set;}
	
}
