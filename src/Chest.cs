/**
 * 宝箱
 */
public class Chest : DataObject {
	#region get/set
	public ChestConfig config {
		get;
		set;
	}
	/// <summary>
	/// value and valueLimit are stored separately; nothing here keeps value within valueLimit.
	/// </summary>
	public int value {
		get;
		set;
	}
	public int valueLimit {
		get;
		set;
	}
	public double recoverTime {
		get;
		set;
	}
  public LootTable lootTable {
    get;
    set;
  }
	#endregion
  public Chest() {
  }
}
