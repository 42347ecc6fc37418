/// <summary>
/// Static configuration of an accessory part; instances point at it through Accessory.config.
/// </summary>
public class AccessoryConfig : BattleUnitConfig{
	/// <summary>
	/// Part type of the exchange items that change drop rates; they are data, not parts to show.
	/// </summary>
	public enum TypeEnum{BOOST_EXCHANGE_ACC = 9};

	public int type{get;set;}//part type
	public int mechType{get;set;}
	public int color{get;set;}//rare for sell
	public int strengthen{get;set;}
	/// <summary>
	/// Minimum mech level to equip; AccessoryReq compares it with the mech level.
	/// </summary>
	public int levelNeed{get;set;}
	public EffectConfig[] effConfigList{get;set;}//effects
	public string lootScene{get;set;}
	public Campaign[] lootCpgList{get;set;}
}
