/// <summary>
/// 物料
/// </summary>
public class Material79 : Item
{
    public Material79()
        : base()
    {
    }
    /// <summary>
    /// 物料配置信息 
    /// </summary>
    public Player player { get;set;}

    public MaterialConfig config { get; set; }
    /// <summary>
    /// 暴击倍数
    /// </summary>
    public int critMultiple { get; set; }
    /// <summary>
    /// 对应制造该物料的机甲，用以物料合成 
    /// </summary>
    public Mech mechComposeOf { get; set; }
    /// <summary>
    /// Returns an empty string when config is null; otherwise wraps config.name between the color
    /// tag from getMechNameColor(config.color) and the closing "[-]".
    /// </summary>
    public string getColorName(){
    	if(config == null){
    		return string.Empty;
    	}
    	string colorName = StringConstants.getMechNameColor(config.color) + config.name + "[-]";
    	return colorName;
    }
}
