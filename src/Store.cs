/// <summary>
/// Store configuration: goods and loot tables, type, sold-out marker, refresh price and next
/// refresh hour.
/// </summary>
public class Store : BaseConfig
{
	public Store()
	{
	}

	public Goods[] goodsList { get; set; }

	public int type { get; set; }

	public LootTable[] lootTableList { get; set; }

	public string goodsSoldOut { get; set; }

	public int refreshPrice { get; set; }

	public int nextRefreshHour { get; set; }
}
