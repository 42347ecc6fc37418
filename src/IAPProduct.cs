using System.Globalization;
using LitJson;

/// <summary>
/// A store item read from one entry of the settings' product list (GameConfiguration.iapProductList):
/// id, title, desc and price (in yuan); json keeps the whole entry for the recharge screen.
/// </summary>
public class IAPProduct : IProduct
{
	public string identifier { get; private set; }
	public string title { get; private set; }
	public string description { get; private set; }
	public double price { get; private set; }
	public string json { get; set; }

	public IAPProduct(JsonData entry)
	{
		identifier = (string)entry["id"];
		title = (string)entry["title"];
		description = (string)entry["desc"];
		price = entry["price"].IsInt ? (int)entry["price"] : (double)entry["price"];
		json = entry.ToJson();
	}

	public string getPriceText()
	{
		return "¥" + price.ToString("0.##", CultureInfo.InvariantCulture);
	}
}
