/*
 * Holds a player's star war resources and bonuses, plus rebel info that arrives as a JSON string
 * in planetRebels. Setting planetRebels does not parse it; resetRebelInfo must be called
 * afterwards to rebuild the parsed object and the planetRebelsLabel key list, after which
 * getRebelsInfo looks up one label.
 */
using SimpleJson;
using System.Linq;
using System.Runtime.CompilerServices;

public class StarWarData : DataObject
{
	public string[] planetRebelsLabel;

	private string _planetRebels;

	private JsonObject _rebelsJObj;

	public StarWarData()
	{
	}

	public string planetRebels
	{
		get
		{
			return this._planetRebels;
		}
		set
		{
			this._planetRebels = value;
		}
	}

	public string getRebelsInfo(string label)
	{
		if (this._rebelsJObj == null)
		{
			return string.Empty;
		}
		object obj;
		if (!this._rebelsJObj.TryGetValue(label, out obj))
		{
			return string.Empty;
		}
		// A value that isn't a string, such as a nested object, comes back as null rather than
		// empty.
		return obj as string;
	}

	public void resetRebelInfo()
	{
		this.planetRebelsLabel = new string[0];
		this._rebelsJObj = null;
		if (string.IsNullOrEmpty(this.planetRebels))
		{
			return;
		}
		object obj;
		SimpleJson.SimpleJson.TryDeserializeObject(this.planetRebels, out obj);
		// Anything that isn't a JSON object, such as an array, leaves _rebelsJObj null and the
		// label list empty.
		this._rebelsJObj = (obj as JsonObject);
		if (this._rebelsJObj != null && this._rebelsJObj.Count > 0)
		{
			this.planetRebelsLabel = Enumerable.ToArray<string>(this._rebelsJObj.Keys);
		}
	}

	public CargoShip[] cargoShips { get; set; }

	public double crystal { get; set; }

	public double gas { get; set; }

	public double he3 { get; set; }

	public double he3Limit { get; set; }

	public double crystalSpeed { get; set; }

	public double gasSpeed { get; set; }

	public double he3Speed { get; set; }

	public double resourceBonus { get; set; }

	public int accessoryMulti { get; set; }

	public int buyBonusTimes { get; set; }

	public int buyBonusTimeLimit { get; set; }

	public int buyBonusPrice { get; set; }

	public double battleBonus { get; set; }

	public double battleBonusNextLevel { get; set; }

	public double resourceBonusNextLevel { get; set; }

	public int accessoryMultiNextLevel { get; set; }
}
