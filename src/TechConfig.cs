/// <summary>
/// Tech configuration whose description override also reads comma-separated key:value pairs. For
/// example, "position:3,info:abc" sets position to 3 and info to "abc". Unknown keys are ignored,
/// and the whole string still goes to the base setDescription. An info value loses anything after a
/// further colon, and a comma inside it starts a new entry.
/// </summary>
public class TechConfig : BaseConfig
{
	public int position;

	public int shipIconX;

	public int shipIconY;

	public int shipIconTargetX;

	public int shipIconTargetY;

	public string info;

	public TechConfig()
	{
	}

	public int type { get; set; }

	public int targetType { get; set; }

	public int affectedMechType { get; set; }

	public SoldierConfig soldierConfig { get; set; }

	public BuildingConfig buildingConfig { get; set; }

	public int levelLimit { get; set; }

	public override void setDescription(string description)
	{
		string[] array = description.Split(',');
		foreach (string entry in array)
		{
			string[] array2 = entry.Split(':');
			if (array2[0] == "position")
			{
				this.position = int.Parse(array2[1]);
			}
			else if (array2[0] == "shipIconX")
			{
				this.shipIconX = int.Parse(array2[1]);
			}
			else if (array2[0] == "shipIconY")
			{
				this.shipIconY = int.Parse(array2[1]);
			}
			else if (array2[0] == "shipIconTargetX")
			{
				this.shipIconTargetX = int.Parse(array2[1]);
			}
			else if (array2[0] == "shipIconTargetY")
			{
				this.shipIconTargetY = int.Parse(array2[1]);
			}
			else if (array2[0] == "info")
			{
				this.info = array2[1];
			}
		}
		base.setDescription(description);
	}
}
