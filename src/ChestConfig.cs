/// <summary>
/// Chest settings: type code, two prices and a paType, held as plain properties.
/// </summary>
public class ChestConfig : BaseConfig {
	
	// 宝箱类型：1-科技宝箱，2-填充包，3-武器宝箱
	#region get/set
	public int type {
		get;
		set;
	}
	public int price {
		get;
		set;
	}
	public int priceOfModeTwo {
		get;
		set;
	}
	public int paType {
		get;
		set;
	}
	#endregion
	public ChestConfig(){
	}
}
