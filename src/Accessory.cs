public class Accessory : Item
{
	/// <summary>
	/// AccessoryConfig.type of the part that is the mech's body (the other parts are mounted on it).
	/// </summary>
	public enum AccessoryType{MAIN_BODY = 0};

	public int level{get;set;}

	public int position{get;set;}

	public AccessoryConfig config{get;set;}

	public BattleData battleData{get;set;}

	public Effect[] effects{ get; set; }

	public int prefix { get; set; }

	public int color { get; set; }

	public int plus { get; set; }

	public int nextColor{get;set;}

	public int nextPlus{get;set;}

	public BattleData nextEvoluteBattleData{get;set;}

	public BaseRequirement[] evoluteReqList{get;set;}

	/// <summary>
	/// Builds the display name, for example "Name +2", wrapped in the color tag for color and
	/// closed with "[-]".
	/// </summary>
	public string getColorName(){
		string n = config.name;
		if (plus > 0) {
			n += " +" + plus;
		}
		n = StringConstants.getMechNameColor(color) + n + "[-]";
		return n;
	}
}
