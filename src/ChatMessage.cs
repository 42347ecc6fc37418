/*
 * Holds one chat message and turns system announcements, whose talk text is XML, into
 * colour-tagged display strings. parseSystemAnnounce parses talk with SecurityParser and picks a
 * case from the root element's tag. It reads that tag's attributes and joins them with
 * StringConstants texts through the private colour helpers. Each helper wraps text as
 * "[rrggbb]text[-]", except black, which returns the text untouched.
 */
using System;
using System.Security;
using Mono.Xml;

public class ChatMessage : DataObject {
  /// <summary>
  /// Starts false; nothing in this class sets it.
  /// </summary>
  public bool showed = false;
  public ChatMessage() {
  }

  //发送时间
  public double createTime {
    get;
    set;
  }
	//频道ID: 0-世界 1-联盟
	public int channel {
		get;
    set;
	}
	//发送者名称
  public string sender {
    get;
    set;
  }
	//发送者形象编号
  public string senderPrefab {
    get;
    set;
  }
  public int senderLevel {
    get;
    set;
  }
	//发送目标的名称
  public string listener {
    get;
    set;
  }
  //发送的信息
  public string talk {
    get;
    set;
  }
  public int type {
    get;
    set;
  }
  /// <summary>
  /// Returns null for any root tag not listed below; a missing attribute comes back null and
  /// concatenates as empty text.
  /// </summary>
  public string parseSystemAnnounce() {
    SecurityParser xmlParser = new SecurityParser();         
    xmlParser.LoadXml(talk);
    SecurityElement xmlRoot = xmlParser.ToXml();
    // This local holds the root tag name and hides the int type property for the rest of the
    // method.
    string type = xmlRoot.Tag;
    string announce = null;
    switch (type) {
    case "PLAYER_VIP_LEVELUP":
      string names = xmlRoot.Attribute("playerName");
      string vipLevel = xmlRoot.Attribute("vipLevel");
      // Example: a PLAYER_VIP_LEVELUP element with playerName "P1" and vipLevel "5" gives green
      // CONGRATULATIONS, blue P1, gold VIP5, green UPDATE_TO, gold VIP5 and a green full-width
      // exclamation mark.
      announce = green(StringConstants.CONGRATULATIONS);
      announce += blue(names)+ gold("VIP" + vipLevel);
      announce += green(StringConstants.UPDATE_TO) + gold("VIP" + vipLevel) + green("！");
      break;
    case "GAIN_BATTLE_SHIP":
      string userName = xmlRoot.Attribute("playerName");
      string tmpVipLevel = xmlRoot.Attribute("vipLevel");
      string battleShipName = xmlRoot.Attribute("battleShipName");
      // The template is coloured before Format fills it, so placeholders 0, 1 and 2 inside the
      // green text receive already coloured name, VIP level and ship name.
      announce = green(StringConstants.CONGRATULATIONS) + 
        string.Format(green(StringConstants.GET_WARSHIP), blue(userName), gold("VIP" + tmpVipLevel), red(battleShipName))+ 
        green("！");
      break;
    case "DUEL_TOWER_RANKING":
      string userNamee = xmlRoot.Attribute("playerName");
      string tmpVipLeveel = xmlRoot.Attribute("vipLevel");
      string duelTowerSeat = xmlRoot.Attribute("duelTowerSeat");
      // int.Parse throws when duelTowerSeat is missing or not an integer, which ends the whole
      // call; the message itself shows the attribute string as received.
      int seat = int.Parse(duelTowerSeat);
      announce = green(StringConstants.CONGRATULATIONS) +
        string.Format(green(StringConstants.GETON_COMPETITIVE_NO_), blue(userNamee), gold("VIP" + tmpVipLeveel), red(duelTowerSeat));
      break;
    case "PLUNDER_RANKING":
      string userNameee = xmlRoot.Attribute("playerName");
      string tmpVipLeveell = xmlRoot.Attribute("vipLevel");
      string plunderRanking = xmlRoot.Attribute("plunderRanking");
      int ranking = int.Parse(plunderRanking);
      announce = green(StringConstants.CONGRATULATIONS) +
        string.Format(green(StringConstants.GETON_RANKING_NO_), blue(userNameee), gold("VIP" + tmpVipLeveell), red(plunderRanking));
      break;
    case "SYSTEM_ANNOUNCE":
      // This reads the root element's talk attribute, not the message's own talk property, and
      // shows it all in green.
      string talk = xmlRoot.Attribute("talk");
      announce = green(talk);
      break;
    case "CREATE_ALLIANCE":
      string userNameeee = xmlRoot.Attribute("playerName");
      string tmpVipLeveelll = xmlRoot.Attribute("vipLevel");
      string allianceName = xmlRoot.Attribute("allianceName");
      announce = green(StringConstants.CONGRATULATIONS) +
        string.Format(green(StringConstants.CREATED_ALLIANCE), blue(userNameeee), gold("VIP" + tmpVipLeveelll), red(allianceName));
      break;
    case "GAIN_PURPLE_MECH":
      string userNameeeee = xmlRoot.Attribute("playerName");
      string tmpVipLeveeell = xmlRoot.Attribute("vipLevel");
      string mechName = xmlRoot.Attribute("mechName");
      // Here the name and VIP level come before the formatted text, so UPGRADE_TO_PURPLE carries
      // only the mech name as placeholder 0.
      announce = green(StringConstants.CONGRATULATIONS) + blue(userNameeeee) + gold("VIP" + tmpVipLeveeell) + 
        string.Format(green(StringConstants.UPGRADE_TO_PURPLE), purple(mechName));
      break;
    case "GAIN_LAST_GENERATION_MECH":
      string userNameeeeeee = xmlRoot.Attribute("playerName");
      string tmpVipLeveeeell = xmlRoot.Attribute("vipLevel");
      string mechNameee = xmlRoot.Attribute("mechName");
      announce = green(StringConstants.CONGRATULATIONS) + blue(userNameeeeeee) + gold("VIP" + tmpVipLeveeeell) + 
        string.Format(green(StringConstants.UPGRADE_TO_TOP_STAR), red(mechNameee));
      break;
    case "GAIN_PURPLE_HERO":
      string uuserNameeeeee = xmlRoot.Attribute("playerName");
      string ttmpVipLeveeell = xmlRoot.Attribute("vipLevel");
      string hheroName = xmlRoot.Attribute("heroName");
      announce = green(StringConstants.CONGRATULATIONS) + blue(uuserNameeeeee) + gold("VIP" + ttmpVipLeveeell) + 
        green(StringConstants.GET_PURPLE_HERO) + purple(hheroName) + green("！");
      break;
    case "GAIN_FIVE_STAR_HERO":
      string userNaame = xmlRoot.Attribute("playerName");
      string tmpVipLevel_ = xmlRoot.Attribute("vipLevel");
      string heroName = xmlRoot.Attribute("heroName");
      announce = green(StringConstants.CONGRATULATIONS) + blue(userNaame) + gold("VIP" + tmpVipLevel_) + 
        string.Format(green(StringConstants.TAKE_HERO_UPGRADE_TO_TOP_STAR), red(heroName));
      break;
    default:
      
      break;
    }
    return announce;
  }
  /// <summary>
  /// All helpers follow the same shape: opening tag, then the text, then the shared closing tag
  /// "[-]"; gold and yellow use the same tag.
  /// </summary>
  private string green (string tmp){
    return "[11ff11]" + tmp + "[-]";
  }
  private string yellow (string tmp){
    return "[FFFF00]" + tmp + "[-]";
  }
  private string gold (string tmp){
    return "[FFFF00]" + tmp + "[-]";
  }
  private string brown (string tmp){
    return "[885500]" + tmp + "[-]";
  }
  private string black (string tmp){
    return tmp;
  }
  private string red (string tmp){
    return "[ee00ee]" + tmp + "[-]";
  }
  private string purple (string tmp){
    return "[FF00FF]" + tmp + "[-]";
  }
  private string blue (string tmp){
    return "[66CCFF]" + tmp + "[-]";
  }
}
