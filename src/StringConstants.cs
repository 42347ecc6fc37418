/*
 * Holds the game's user-facing English text as const and static readonly fields, plus a few static
 * helpers that build display strings from numbers and codes. Many messages are templates with
 * numbered {0}, {1}… slots, and many wrap values in bracketed hex colour tags closed by [-].
 * replace fills the slots by plain substitution, while getShortTime and getTime turn a second
 * count into clock-style or unit-labelled text using A_DAY, AN_HOUR and A_MINIUTE.
 * filteChatMessage rewrites chat input by swapping some ASCII symbols for full-width forms and
 * dropping most control characters. The other helpers map small integers to a Roman-numeral
 * suffix, a letter suffix or an opening colour tag, or print Unity vectors, and none of them
 * depends on another call having run first.
 */
using UnityEngine;
using System;
using System.Text;

/// <summary>
/// Only static members appear and no constructor is declared, so C# supplies a public parameterless
/// one; an instance would carry nothing, since every member is reached through the type name.
/// </summary>
public class StringConstants
{
    /// <summary>
    /// A const string is compiled into each place that reads it, while the static readonly fields
    /// further down are read from the type at run time; a changed const reaches a caller only once
    /// that caller is compiled again.
    /// </summary>
    public const string APP_NAME = "War of Stars";
    /// <summary>
    /// Each of these remaining-count tips has one {0} slot for a number. Some entries end with a
    /// space and some don't, and that space is part of the value that gets shown.
    /// </summary>
    public const string PLUNDER_TIME_TIP = "Remaining Plunder time(s) {0} ";
    public const string ARENA_TIME_TIP = "Remaining Arena time(s) {0} ";
    public const string CHALLENGE_TIME_TIP = "Remaining reset time(s) {0}";
    public const string DEFENCE_TIME_TIP = "Remaining battle(s) {0}";
    /// <summary>
    /// Only the level number sits inside the colour tag. Filling {0} with 10 through replace gives
    /// Plunder unlocked at Lv.[ff00ff]10[-], so the words before it keep their normal colour.
    /// </summary>
    public const string PLUNDER_LEVEL_LIMIT = "Plunder unlocked at Lv.[ff00ff]{0}[-]";
    public const string ARENA_LEVEL_LIMIT = "Arena unlocked at Lv.[ff00ff]{0}[-]";
    /// <summary>
    /// The three level-limit templates share one layout and differ only in the feature word, so
    /// each takes a single number in {0}.
    /// </summary>
    public const string CHALLENGE_LEVEL_LIMIT = "Challenge unlocked at Lv.[ff00ff]{0}[-]";

    public const string COMMON_TITLE = "You";
    public const string LOGIN_BUTTON_TEXT = "Enter";
    /// <summary>
    /// The name goes in front of the greeting. replace(LOGIN_WELCOME_TIP, "Commander") gives
    /// Commander, welcome to the game!
    /// </summary>
    public const string LOGIN_WELCOME_TIP = "{0}, welcome to the game!";
    public const string REGISTER_DONE_TIP = "Register successfully";
    /// <summary>
    /// The \n splits the greeting into two lines, and the colour tag wraps only the {0} slot, so
    /// the name stands out while the rest of the sentence keeps the default colour.
    /// </summary>
    public const string NEW_PLAER_WELCOME_TIP = "Dear commander [00ffff]{0}[-],\nwelcome, our conquest is the Sea of Stars!";

    /// <summary>
    /// A single-character symbol kept as its own field, so prices can be built by joining it to a
    /// number rather than through a template.
    /// </summary>
    public const string CURRENCY_SYMBOL = "$";

    /// <summary>
    /// Neither of these two messages has a slot, so they can be shown as they stand without any
    /// formatting call.
    /// </summary>
    public const string FUNCTION_IS_NOT_OPEN = "Sorry, this function has not been opened yet.";
    public const string PROMOTION_IS_OVER = "Event has ended";

    /// <summary>
    /// A plain yes/no question with no slot.
    /// </summary>
    public const string EXIT_GAME_TIP = "Are you sure to quit the game now?";

    //--建筑名字
    public const string SOLDIERS_CAMP = "Barracks";
    /// <summary>
    /// The building names here are standalone labels. Other messages such as
    /// NEED_SOLDIERS_CAMP_LEVEL and NEED_CC_LEVEL_TO_BUILD spell a building name out inside their
    /// own text, so editing a name here doesn't change those messages.
    /// </summary>
    public const string HEAVY_INDUSTRY_FACTORY = "Heavy Factory";
    public const string RESEARCH_HOUSE = "Research Center";

    //--科技类型名称
    public const string MECH_EVOLUTION_TITLE = "Mecha Evolution";

    /// <summary>
    /// This label and MECH_EVO_SUB_WEAPON_EVO_LABEL further down are separate fields with different
    /// wording, so a change to one leaves the other as it is.
    /// </summary>
    public const string SECONDARY_WEAPON_EVOLUTION_TITLE = "Vice Weapon Evolution";
    /// <summary>
    /// Ends in two dots and has no slot.
    /// </summary>
    public const string TIP_NOW_LOADING = "Loading..";

    /// <summary>
    /// From here on the fields are static readonly rather than const. Their values are assigned
    /// when the type is initialised, so they can't be used where C# needs a compile-time constant,
    /// such as a switch case label, an attribute argument or another const.
    /// </summary>
    public static readonly string STAR_WAR_MORALE_BONUS = "Reward morale";
    public static readonly string RETURN_STELLAR = "Return to the Galaxy";
    public static readonly string HP = "HP";
    /// <summary>
    /// DEFENCE shows the word Shield, while the SHIELD field below has its own, different text.
    /// Code that picks a label by field name gets these two distinct strings even though their
    /// meanings overlap.
    /// </summary>
    public static readonly string DEFENCE = "Shield";
    public static readonly string ATTACK = "Attack";
    /// <summary>
    /// Short form kept to two letters; the TIPS array uses the same abbreviation inside one of its
    /// sentences as literal text.
    /// </summary>
    public static readonly string ATTACK_SPEED = "AS";
    public static readonly string SPLASH_RANGE = "Area splash";
    public static readonly string CAPACITY = "Capacity";
    public static readonly string RESOURCE_SPEED = "Production per hour";
    public static readonly string SHIELD = "Energy Shiled";
    public static readonly string ALLTYPE = "All";
    public static readonly string ATTACK_TYPE = "Attack type";
    /// <summary>
    /// ATTACK_TYPE and DEFENCE_TYPE are the headings for the two name arrays that follow, whose
    /// indices 0–2 give the entries in the order listed.
    /// </summary>
    public static readonly string DEFENCE_TYPE = "Armor type";

    //--装甲类型名称
    public static readonly string[] DEFENCE_TYPE_NAME = new string[3] { "Light Armor", "Medium armor", "Heavy armor" };

    //--攻击类型名称
    public static readonly string[] ATTACK_TYPE_NAME = new string[3] { "Air&ground", "Anti aircraft", "Anti ground" };
    /// <summary>
    /// Seven names at indices 0 to 6; any other index throws IndexOutOfRangeException. The size 7
    /// is written into the initialiser, so adding a name means raising that number as well, or the
    /// compiler rejects the mismatch.
    /// </summary>
    public static readonly string[] MECH_TYPE = new string[7] { "Wheeled vehicle", "Tracked armor", "Mecha-walker", "Jet-propelled", "Screw type", "Battleship", "Large Mecha" };
    /// <summary>
    /// Matches MECH_TYPE entry for entry at indices 0 to 5 and stops there. Index 6, Large Mecha in
    /// MECH_TYPE, throws here, so an index shared between the two arrays has to stay within 0–5.
    /// </summary>
    public static readonly string[] HERO_MECH_TYPE = new string[6] { "Wheeled vehicle", "Tracked armor", "Mecha-walker", "Jet-propelled", "Screw type", "Battleship" };

    /// <summary>
    /// VICTORY and LOSE are separate from WIN and FAILURE further down, which carry different
    /// words; each pair can be edited without touching the other.
    /// </summary>
    public static readonly string VICTORY = "Victory";
    public static readonly string LOSE = "Defeat";
    public static readonly string CANT_BUILD_MORE = "Unable to build more";
    /// <summary>
    /// The capacity messages come as one general form and one each for crystal and gas, and
    /// WAREHOUSE_CAPACITY_NOT_ENOUGH_UPGRADE later repeats the general wording as an independent
    /// field.
    /// </summary>
    public static readonly string CANT_BUILD_RESOURCE = "Insufficient resource, please collect more.";
    public static readonly string CANT_BUILD_RESOURCECAPACITY = "Insufficient storage capacity, please upgrade storage first";
    public static readonly string CANT_BUILD_CRYSTAL_RESOURCECAPACITY = "Insufficient crystal storage capacity, please upgrade storage first";
    public static readonly string CANT_BUILD_GAS_RESOURCECAPACITY = "Insufficient gas storage capacity, please upgrade storage firstly";
    /// <summary>
    /// {0} is the diamond cost and {1} what gets bought, each inside its own colour tag. Filling
    /// them with 50 and 1000 Gas gives …cost [ff00ff]50 Diamonds[-] to buy [ffff00] 1000 Gas[-],
    /// including the space the template places before {1}.
    /// </summary>
    public static readonly string CANT_BUILD_RESOURCE_NOT_ENOUGH = "Insufficient resource, need to cost [ff00ff]{0} Diamonds[-] to buy [ffff00] {1}[-]";
    public static readonly string BUILDING_FULL_LEVEL = "The building is full level";
    /// <summary>
    /// Builder shortage messages use the word Builders in the text; the field names use a different
    /// term, so searching the text and searching the field names find different things.
    /// </summary>
    public static readonly string CANT_SCV_NOT_ENOUGH = "Builders are busy";
    public static readonly string CANT_BUILD_ENERGY = "Insufficient electric, please build more supply depot";
    public static readonly string ALREADY_BUILD = "Done building";
    /// <summary>
    /// One slot for the required level. The building name is written in the text and coloured on
    /// its own, separately from the number.
    /// </summary>
    public static readonly string NEED_CC_LEVEL_TO_BUILD = "Unlocked when [ffff00]Command Center[-] reaches level [ffff00]{0}[-]";
    public static readonly string LEVEL = "Level";
    /// <summary>
    /// Three slots: {0} the diamond cost, then {1} and {2} each inside its own colour tag.
    /// </summary>
    public static readonly string CANT_SCV_NOT_ENOUGH_AND_BUILDING_TOKEN = "Builders are busy, cost [ff00ff]{0} Diamonds[-] to finish [ffff00]{1}[-] [ffff00]{2}[-] right now?";
    /// <summary>
    /// The slots appear in the text as {0}, then {2}, then {1}. Position follows the English word
    /// order while the index still picks the argument, so replace(text, cost, first, second) prints
    /// second before first.
    /// </summary>
    public static readonly string CANT_SCV_AND_RESOURCE_NOT_ENOUGH_AND_BUILDING_TOKEN = "Builders are busy, and insufficient resource, cost [ff00ff]{0} Diamonds[-] to buy resource and comeplete [ffff00]{2}[-] of [ffff00]{1}[-] right now?";
    /// <summary>
    /// Both slots are filled straight into the sentence; {1} sits before the word completed with a
    /// space on each side.
    /// </summary>
    public static readonly string BUILDING_WAS_BUILDED = "Commander, [ffff00]{0}[-] has {1} completed";
    /// <summary>
    /// {0} sits right before a literal percent sign, so the bare number is passed in. A value of 25
    /// gives Increase [ffff00]25%[-] damage to light armor.
    /// </summary>
    public static readonly string ATTACK_SPECIAL_LIGHT = "Increase [ffff00]{0}%[-] damage to light armor";
    public static readonly string ATTACK_SPECIAL_MEDIUM = "Increase [ffff00]{0}%[-] damage to medium armor";
    public static readonly string ATTACK_SPECIAL_HEAVY = "Increase [ffff00]{0}%[-] damage to heavy armor";
    /// <summary>
    /// These three landing hints have no slot and are shown as they stand.
    /// </summary>
    public static readonly string HINT_SET_START_POINT = "Unit landing site not selected, tap open place as landing site";
    public static readonly string HINT_OUT_OF_RANGE = "Target location is not flat, unable to land";
    public static readonly string HINT_TOO_CLOSE = "Target location is too close to enemy base, unable to land";

    //--分解机械时提示
    public static readonly string DECOMPOSE_MECH = "You will lose this Mecha after decomposing, only to get a few plans return. Are you sure to continue?";
    /// <summary>
    /// Confirmation text with no slot.
    /// </summary>
    public static readonly string SIDE_CHOSE_TIP = "You are joining this camp to fight against other camps, are you sure to choose this camp?";
    /// <summary>
    /// A fixed sentence; no level or quality value is inserted.
    /// </summary>
    public static readonly string MECH_EVOLUTE_TIP = "The Mecha has reached the highest quality, can not be evolved more.";

    /// <summary>
    /// Twenty-seven names whose trailing index comments give the position each must keep. Inserting
    /// an entry in the middle shifts every later index, and the declared size 27 must equal the
    /// entry count or compilation fails.
    /// </summary>
    public static readonly string[] PLAYER_ATTRIBUTE_NAME = new string[27]{ 
		"Level",//0
		"Exp",//1
		"Titel",//2
		"Glory",//3
		"Total glory",//4
		"Potential",//5
		"Gold",//6
		"Stamina",//7
		"VIP level",//8
		"Diamond",//9
		"Monthly card",//10
		"Weekly card",//11
		"Rushing Ticket",//12
		"Crystal",//13
		"Gas",//14
		"Arena coin",//15
		"Expedition coin",//16
		"Plunder coin",//17
		"Soldier Tech point",//18
		"Mecha Tech point",//19
		"Building Tech point",//20
		"Plunder time",//21
		"Guild coin",//22
		"Starship ion cannon",//23
		"Hellfire missile",//24
		"Starship treatment ray",//25
		"GB Coin"//26
    };

    /// <summary>
    /// No size is declared, so the length follows the list: ten labels, 0 for Upgrade through 9 for
    /// Remove. Reordering changes which label every index yields.
    /// </summary>
    public static readonly string[] BUILDING_FUNCTION_NAME = new string[] { "Upgrade", "Finish now", "Info", "Cancel", "Collect", "Research", "Garrison Mecha", "Evolve", "Soldier", "Remove" };
    /// <summary>
    /// Four labels at indices 0 to 3, with the declared size matching the entry count.
    /// </summary>
    public static readonly string[] BUILDING_STATUE_NAME = new string[4]{
		"Build",
		"Normal",
		"Upgrade",
		"Technology upgrade"
	};

    /// <summary>
    /// One slot for the level, followed by a trailing space that stays in the result.
    /// </summary>
    public static readonly string PLAYER_LEVEL_REQ = "Requires player level {0} ";

    /// <summary>
    /// {0} takes the building and {1} the level; each is coloured separately, with plain text in
    /// between.
    /// </summary>
    public static readonly string BUILDING_REQ = "Unlocked at [ffff00]{0}[-] level [ffff00]{1}[-]";
    /// <summary>
    /// One slot for the diamond cost. The rest is fixed text.
    /// </summary>
    public static readonly string COMPLETE_BUILDING_UPGRADE = "Are you sure to spend [ff00ff]{0} Diamonds[-] to finish construction right now?";
    /// <summary>
    /// No slot; the warning about resources not being returned is part of the fixed text.
    /// </summary>
    public static readonly string CANCEL_BUILDING_UPGRADE = "Are you sure to cancel construction or upgrading? Resource won't be returned.";
    /// <summary>
    /// The amount 120 is fixed in the text rather than a slot; only {0} the cost and {1} today's
    /// purchase count vary. \r\n starts the second line.
    /// </summary>
    public static readonly string BUY_STAMINA_INFO = "Spend [ff00ff]{0} Diamonds[-] to buy[ffff00] 120 Stamina[-], \r\ncontinue or not? (Have bought {1} time(s) for today)";

    /// <summary>
    /// Same layout as BUY_STAMINA_INFO: {0} is the diamond cost and {1} the number bought today,
    /// with a \r\n line break before the question.
    /// </summary>
    public static readonly string BUY_PLUNDERTIMES_INFO = "Plunder time for today has been used up, spend [ff00ff]{0} Diamonds[-] to buy [ffff00] plunder times[-], \r\ncontinue or not? (Have bought {1} time(s) for today)";
    public static readonly string BUY_EXPLORETIME_INFO = "Exploration times have been used up, spend [ff00ff]{0} Diamonds[-] to buy [ffff00] exploration times[-], \r\ncontinue or not? (Have bought {1} time(s) for today)";
    /// <summary>
    /// No slot; a plain prompt.
    /// </summary>
    public static readonly string TOEKN_NOTENOUGH_INFO = "Insufficient Diamonds, go to recharge?";
    /// <summary>
    /// No slot, so formatting it with arguments returns it unchanged; only the vip level words are
    /// coloured.
    /// </summary>
    public static readonly string BUY_CHALLENGE_TIME_NOTENOUGH_INFO = "Chances to buy Arena times are already used up, \r\nupgrade [ffff00]vip level[-] to get more times.";
    public static readonly string MONEY_NOTENOUGH_INFO = "Insufficient Gold, go to buy more Gold?";
    /// <summary>
    /// {0} sits inside the sentence after Stamina, and the \r\n moves the vip advice to its own
    /// line.
    /// </summary>
    public static readonly string TIME_NOTENOUGH_INFO = "Chances to buy Stamina {0} for today are used up, \r\nupgrade[ffff00] vip level[-] to get more times.";
    public static readonly string PLUNDER_TIME_NOTENOUGH_INFO = "Chances to buy plunder {0} times for today are used up, \r\nupgrade[ffff00] vip level[-] can get more times.";
    public static readonly string EXPLORE_TIME_NOTENOUGH_INFO = "Chances to buy exploration {0} times for today are used up, \r\nupgrade[ffff00] vip level[-] can get more times.";

    /// <summary>
    /// One slot for the diamond cost, with the question on a second line after \r\n.
    /// </summary>
    public static readonly string BUY_SCV_INFO = "Spend [ff00ff]{0} Diamonds[-] to buy a builder, \r\ncontinue or not?";
    public static readonly string SCV_TIMES_LIMIT = "Times to buy builder are used up, unable to buy more.";
    /// <summary>
    /// {1} and {2} are adjacent inside one colour tag with no space between them, so any separator
    /// between the amount and the resource name has to come from one of the values.
    /// </summary>
    public static readonly string BUY_RESOURCES = "Spend [ff00ff]{0} Diamonds [-] to buy [ffff00]{1}{2}[-]?";
    /// <summary>
    /// Same three slots and adjacency as BUY_RESOURCES, with an extra fixed sentence at the end.
    /// </summary>
    public static readonly string BUY_GOLD_RESOURCES = "Spend [ff00ff]{0} Diamonds[-] to buy [ffff00]{1}{2}[-]? Buy now to enjoy random multiple crit!";
    public static readonly string NOT_VIP_INFO = "You are not vip, unable to buy.";
    /// <summary>
    /// Three values on three lines; each line after a \r\n begins with a space, which becomes part
    /// of the shown text.
    /// </summary>
    public static readonly string VIEW_RESOURCES_INFO = "Total capacity:{0}\r\n Total output:{1}\r\n Production rate :{2}";
    /// <summary>
    /// The two refresh prompts differ only in their wording after refresh; both take the diamond
    /// cost in {0}.
    /// </summary>
    public static readonly string REFRESH_SECRET_STORE = "Spend [ff00ff]{0} Diamonds[-] to refresh?";
    public static readonly string REFRESH_SECRET_STORE01 = "Spend [ff00ff]{0} Diamonds[-] to refresh the Guild Shop?";
    /// <summary>
    /// {0} is the cost and {1} the name of what is drawn from, each in its own colour tag.
    /// </summary>
    public static readonly string LUCKY_DRAW_INFO = "Spend [ff00ff]{0} Diamonds[-] to draw from the [ffff00]{1}[-]?";
    /// <summary>
    /// The {1} slot gets a line of its own between the start value {0} and the end value {2},
    /// separated by \r\n.
    /// </summary>
    public static readonly string ACTIVITY_DESCRIPTION = "Event beginns: [ff00ff]{0}[-]\r\n{1}\r\n Event end: [ffff00]{2}[-]";
    public static readonly string STAR_WAR_TOKEN_NOTENOUGH = "Insufficient GB Coin, unable to buy!";

    /// <summary>
    /// Ends in a colon with no slot.
    /// </summary>
    public static readonly string HUA_FEI_MAO_HAO = "Cost:";
    /// <summary>
    /// 86400 seconds, computed as 24 × 60 × 60 when the type initialises. getTime compares a second
    /// count against it to decide whether a day part is written.
    /// </summary>
    public static readonly double A_DAY = 24d * 60d * 60d;
    /// <summary>
    /// 3600 seconds. Both getShortTime and getTime use it with a strictly-greater test, so exactly
    /// one hour doesn't produce an hour part.
    /// </summary>
    public static readonly double AN_HOUR = 60d * 60d;
    /// <summary>
    /// 60 seconds, the divisor both time formatters use for the minute part.
    /// </summary>
    public static readonly double A_MINIUTE = 60d;


    //---星图
    public static readonly string[] CAMP_SIDE_ICON = new string[]{"camp_diguo1","camp_lianmeng1","camp_haidao1"};
    /// <summary>
    /// CAMP_SIDE_ICON, CAMP_SIDE_NAME and CAMP_SIDE_COLOR are parallel: one index picks a camp's
    /// sprite name, label and colour tag. All three must keep the same order and length.
    /// </summary>
    public static readonly string[] CAMP_SIDE_NAME = new string[] { "Honor", "Order", "Freedom" };
    /// <summary>
    /// Each entry is an opening tag only. CAMP_SIDE_COLOR[1] + CAMP_SIDE_NAME[1] + "[-]" gives
    /// [00ff00]Order[-].
    /// </summary>
    public static readonly string[] CAMP_SIDE_COLOR = new string[] { "[ffff00]", "[00ff00]", "[af00ff]" };

    //--登录信息
    public static readonly string CHANGE_ACCOUNT_UI_LABEL = "Switch accounts";
    /// <summary>
    /// The login labels from here have no slots and are shown as they stand.
    /// </summary>
    public static readonly string LOGIN_REGISTER_UI_LABEL = "Register";
    public static readonly string LOGIN_USERNAME_UI_LABEL = "User name";
    public static readonly string LOGIN_PASSWORD_UI_LABEL = "Password";
    public static readonly string LOGIN_LOGIN_UI_LABEL = "Log in";
    public static readonly string LOGIN_XUANFUDJHQ_UI_LABEL = "Tap to change server";
    /// <summary>
    /// A single-word label with no slot.
    /// </summary>
    public static readonly string LOGIN_PLAYERMOVE_UI_LABEL = "Movie";

    //--联盟
    public static readonly string ALLIANCE_INFO_UI_RETURN = "Return";
    /// <summary>
    /// The guild screen labels have no slots.
    /// </summary>
    public static readonly string ALLIANCE_INFO_UI_TITLE = "Guild";
    public static readonly string ALLIANCE_INFO_UI_MEMBER_LABEL = "Member";
    public static readonly string ALLIANCE_INFO_UI_CAMPAIGN_LABEL = "Instance";
    public static readonly string ALLIANCE_INFO_UI_STARSHIP_LABEL = "Starship";
    public static readonly string ALLIANCE_INFO_UI_RBG_NOTICE_LABEL = "Notice";
    public static readonly string ALLIANCE_INFO_UI_RBG_QQ_LABEL = "QQ group";
    public static readonly string ALLIANCE_INFO_UI_RBG_EXIT_LABEL = "Quit Guild";

    //--领地界面
    public static readonly string MANOR_CREATE_CANCEL_UI_LABEL = "Cancel";
    public static readonly string MANOR_CREATE_OK_UI_LABEL = "OK";
    /// <summary>
    /// Fixed digit text with no slot; the resource labels that follow hold the same value.
    /// </summary>
    public static readonly string MANOR_MONEY_UI_LABEL = "100";
    public static readonly string MANOR_CRYSTAL_UI_LABEL = "100";
    public static readonly string MANOR_CRYSTAL_MAX_UI_LABEL = "100";
    public static readonly string MANOR_GAS_UI_LABEL = "100";
    public static readonly string MANOR_GAS_MAX_UI_LABEL = "100";
    public static readonly string MANOR_CREDIT_UI_LABEL = "100";
    public static readonly string MANOR_SCV_UI_LABEL = "100";
    public static readonly string MANOR_STAMINA_UI_LABEL = "100";

    /// <summary>
    /// Plain button captions with no slots.
    /// </summary>
    public static readonly string MANOR_DUIHUAN_UI_LABEL = "Exchange";
    public static readonly string MANOR_BUJI_UI_LABEL = "Supply";

    public static readonly string MANOR_YUANZHENG_UI_LABEL = "Challenge";
    public static readonly string MANOR_CAMPAIGN_UI_LABEL = "Instance";
    /// <summary>
    /// Holds the same word as MANOR_YUANZHENG_UI_LABEL, but the two are separate fields, so each
    /// can change alone.
    /// </summary>
    public static readonly string MANOR_ARENA_UI_LABEL = "Challenge";
    public static readonly string MANOR_SIEGE_UI_LABEL = "Plunder";
    /// <summary>
    /// Separate from MANOR_STARWAR text used elsewhere; the word Galaxy Battle also appears written
    /// into several other messages.
    /// </summary>
    public static readonly string MANOR_STARWAR_UI_LABEL = "Galaxy Battle";

    public static readonly string MANOR_EXP_UI_LABEL = "100";
    /// <summary>
    /// These two labels start as string.Empty.
    /// </summary>
    public static readonly string MANOR_FREERECHARGEBTN_UI_LABEL = string.Empty;
    public static readonly string MANOR_CMAPW_CLOSEBTN_UI_LABEL = "Return";
    public static readonly string MANOR_CMAPW_NEXTBLOCKBTN_UI_LABEL = "Next area";
    public static readonly string MANOR_CMAPW_PREVBLOCKBTN_UI_LABEL = "Lsat area";
    public static readonly string MANOR_CMAPW_CPGBLOCKNAME_UI_LABEL = string.Empty;

    /// <summary>
    /// Caption text for the base screen buttons, one field per button.
    /// </summary>
    public static readonly string MANOR_EXT_ADDBTN_UI_LABEL = "Cheating";
    public static readonly string MANOR_EXT_BUILDINGBTN_UI_LABEL = "Building";
    public static readonly string MANOR_EXT_MECHBTN_UI_LABEL = "Mecha";
    public static readonly string MANOR_EXT_HEROBTN_UI_LABEL = "Hero";
    public static readonly string MANOR_EXT_SCIENCETECHBTN_UI_LABEL = "Tech";
    public static readonly string MANOR_EXT_ALLIANCEBTN_UI_LABEL = "Guild";
    public static readonly string MANOR_EXT_MISSIONBTN_UI_LABEL = "Task";
    public static readonly string MANOR_EXT_PACKAGEUIBTN_UI_LABEL = "Warehouse";

    /// <summary>
    /// Fixed sample values: a count, a name, a time and a level, none with a slot.
    /// </summary>
    public static readonly string MANOR_BUILDING_CATEGORY_COUNT_ICON = "20";
    public static readonly string MANOR_BUILDING_CATEGORY_NAME_ICON = "Mecha";
    /// <summary>
    /// Fixed text. getTime uses the same unit letters D, H, M and S, but without colour it joins
    /// parts with no spaces and by default stops after two parts.
    /// </summary>
    public static readonly string MANOR_BUILDING_TAG_TIME = "1D 23H 59M 59S";
    public static readonly string MANOR_BUILDING_TAG_NAME = "Command Center";
    public static readonly string MANOR_BUILDING_TAG_LEVEL = "Level 3";
    public static readonly string MANOR_BUILDING_TAG_SMALL_LEVEL = "Level 3";
    public static readonly string MANOR_GALAXY_UI_RETURN = "Return";

    /// <summary>
    /// Same wording as IMMEDIATELY_COMPLETE and one BUILDING_FUNCTION_NAME entry, held as an
    /// independent field.
    /// </summary>
    public static readonly string MANOR_NORMAL_FINISH_BTN = "Finish now";
    public static readonly string MANOR_VIEW_MODEMAN_UI_RETURN = "Return";
    /// <summary>
    /// Labels for the opponent-view screen; none of them takes a slot.
    /// </summary>
    public static readonly string MANOR_VIEW_MODEMAN_UI_SIEGE = "Attack";
    public static readonly string MANOR_VIEW_MODEMAN_UI_CHANGE_OPPO = "Swicth opponents";
    public static readonly string MANOR_VIEW_MODEMAN_UI_OPPO_FAILURE_LOSS = "Loss from failure";
    public static readonly string MANOR_VIEW_MODEMAN_UI_OPPO_AVAILABLE_RESOURCES = "Available loot";
    public static readonly string MANOR_VIEW_MODEMAN_UI_OPPO_COMMANDER = "Enemy commander";
    public static readonly string MANOR_VIEW_MODEMAN_UI_OPPO_UNION = "Guild";
    public static readonly string MANOR_VIEW_MODEMAN_UI_PLUNDER_STORE = "Plunder Shop";

    //--联盟申请
    public static readonly string ALLIANCE_APPLY_UI_RETURN = "Return";
    /// <summary>
    /// Guild management labels with no slots.
    /// </summary>
    public static readonly string ALLIANCE_APPLY_UI_TITLE = "Management";
    public static readonly string ALLIANCE_APPLY_UI_NAME_LABEL = "Applied players";
    public static readonly string ALLIANCE_APPLY_UI_LEVEL_LABEL = "Level";
    public static readonly string ALLIANCE_APPLY_UI_DATE_LABEL = "Application time";
    public static readonly string ALLIANCE_APPLY_UI_NOTICE_LABEL = "Notice";
    public static readonly string ALLIANCE_APPLY_UI_LIMITE_LABEL = "Level limit";
    public static readonly string ALLIANCE_APPLY_UI_GROUP_LABEL = "QQ group";
    public static readonly string ALLIANCE_APPLY_UI_TYPE_LABEL = "Type";
    public static readonly string ALLIANCE_APPLY_UI_MODIFY_LABEL = "Modify information";
    public static readonly string ALLIANCE_APPLY_UI_DISMISS_LABEL = "Dissolve Guild";

    //--联盟副本
    public static readonly string ALLIANCE_CAMPAIGN_ICON_NAME = "Zerg base";
    /// <summary>
    /// Holds text, although its name mentions a sprite.
    /// </summary>
    public static readonly string ALLIANCE_CAMPAIGN_ICON_SPRITE = "Attack";

    //--一键跳转
    public static readonly string HOME_STAR = "[Mother Star]";
    /// <summary>
    /// These brackets enclose words, not the six-hex-digit codes used by the colour tags elsewhere.
    /// </summary>
    public static readonly string JUMP_STATUS_CAN_JUMP = "[Jumping available]";
    public static readonly string JUMP_STATUS_CAN_ATTACK = "[Attack available]";
    /// <summary>
    /// Three lines split by \n: the destination {0} and the He-3 amount {1}, each in its own colour
    /// tag, then the question.
    /// </summary>
    public static readonly string JUMP_NEED = "Jumping to: [00ff00]{0}[-]\n will consume [00ffff]{1} He-3[-]\n are you sure to jump?";
    /// <summary>
    /// Same first two lines as JUMP_NEED; only the last line changes, so both take the same two
    /// arguments in the same order.
    /// </summary>
    public static readonly string JUMP_NO_NEED = "Jumping to: [00ff00]{0}[-]\n will consume [00ffff]{1} He-3[-]\n current storage is insufficient.";

    /// <summary>
    /// No slot; a fixed refusal message.
    /// </summary>
    public static readonly string JUMP_ATTACK_HOME_STAR = "Mother Star of Camp can not be attacked";
    /// <summary>
    /// Two spaces come before He-3 here, where JUMP_NEED has one; the text keeps them exactly as
    /// written.
    /// </summary>
    public static readonly string JUMP_ATTACK_NEED = "Attack target: [ff0000]{0}[-]\n will consume [00ffff]{1}  He-3[-]\n are you sure to attack";
    /// <summary>
    /// Ends with a trailing space after the final full stop.
    /// </summary>
    public static readonly string JUMP_ATTACK_NO_NEED = "Attack target: [ff0000]{0}[-]\n will consume [00ffff]{1}  He-3[-]\n current storage is insufficient. ";

    public static readonly string CARGO_SHIP = "Star pirate";
    public static readonly string REBEL_PLANET = "Rebel army task";

    /// <summary>
    /// Three slots on one line, separated by two spaces each; only {0} is coloured.
    /// </summary>
    public static readonly string STELLAR_INFO = "Galaxy [ffff00]{0}[-]  Starship {1}  Reward {2}";


    /// <summary>
    /// Three load levels from least to most crowded. Each entry opens and closes its own colour, so
    /// it can be shown as it is.
    /// </summary>
    public static readonly string[] CONGRESTION_LEVEL = new string[3] { "[00ff00]A few[-]", "[ff7f00]Ordinary[-]", "[ff0000]Crowed[-]" };
    /// <summary>
    /// The two Almighty Plan messages differ only by the word Advanced.
    /// </summary>
    public static readonly string ALL_MECH_BLUEPRINT_NOT_ENOUTH_ = "Insufficient Almighty Plan!";
    public static readonly string ALL_MECH_HIGH_BLUEPRINT_NOT_ENOUTH_ = "Insufficient Advanced Almighty Plan!";
    public static readonly string FRAGMENT_MECH_HIGH_BLUEPRINT_NOT_ENOUTH_ = "Insufficient equipment parts";
    /// <summary>
    /// The tutorial lines from here have no slots. Several colour a unit name inline with its own
    /// opening tag and [-].
    /// </summary>
    public static readonly string GUIDE_ITEM1_ENEMY_THREAT_BASE = "Very good! There are some enemy positions around our base that can threat us at any time.";
    public static readonly string GUIDE_ITEM1_NOW_ACTIVE_ATTACK = "Now let us take the initiative to defeat these positions";
    public static readonly string GUIDE_ITEM1_TYRANT_TANK_ATTACK = "Expand Tyrann to destroy these soldiers.";
    public static readonly string GUIDE_ITEM1_LABEL_OPEN_TYRANT = "Expand Tyrann";
    /// <summary>
    /// Opens and closes [ff7f00] twice in one string, once for each mention of the unit name.
    /// </summary>
    public static readonly string GUIDE_ITEM2_TRAINING_ARMS_FIREBAT = "Very good! After creating barracks, we can train a new arm [ff7f00]firebat[-]. [ff7f00]Firebat[-] can not only cause area damage to enemy, but also has a high HP.";
    public static readonly string GUIDE_ITEM2_RESIST_NOW_ATTACK = "Can resist enemy's attack in the front row. Now let us fight one more time.";
    public static readonly string GUIDE_ITEM2_GUNMAN_CANNOT_RESIST_ENEMY_ATTACK = "Enemy's fire is too strong, our riflemen can not resist.";
    /// <summary>
    /// Ends with an ASCII full stop followed by a full-width one; both are part of the text.
    /// </summary>
    public static readonly string GUIDE_ITEM2_FIREBAT_ATTRACT_ENEMY_ATTACK = "Put firebat to the front to attract enemy's fire.。";
    public static readonly string GUIDE_ITEM2_LABEL_THROW_FIREBAT = "Throw firebat";
    public static readonly string GUIDE_ITEM2_NEED_FIREBAT_SUPPORT = "We need support from firebat";
    public static readonly string GUIDE_ITEM2_LABEL_SELECT_FIREBAT = "Select firebat";
    public static readonly string GUIDE_ITEM3_ALREADY_FOR_FIGHT = "Ready, let's meet the enemy's provocation .";
    /// <summary>
    /// The colour tag closes right before a space, so the space after the unit name shows in the
    /// default colour.
    /// </summary>
    public static readonly string GUIDE_ITEM4_CONTROL_SUPPORT_HUNTER_CAR = "The headquarters supported us one [ff00ff]Hound [-]chariot.";
    public static readonly string GUIDE_ITEM4_HUNTER_SHIELD_CANNON_ATTACK = "Use Hound's shield to defend enemy's [ff0000] cannon[-]!";
    public static readonly string GUIDE_ITEM4_LABEL_OPEN_SHIELD = "Expand the shield";
    public static readonly string GUIDE_ITEM4_CONTROL_TRANSPORT_HUNTER_MECH = "The headquarter sent us one [ff00ff]Hound [-]Wheeled Mecha.";
    /// <summary>
    /// The space after [ff7f00] and before Ranger falls inside the coloured part.
    /// </summary>
    public static readonly string GUIDE_ITEM5_CONTROL_SEND_VAGRANT_SUPPORT = "The headquarter sent [ff7f00] Ranger [-]Mecha to support us.";
    public static readonly string GUIDE_ITEM5_SET_DEADMAN_AS_FIRE_TARGET = "Enemy's Death is continually asking for support, set it as the attack target !";
    public static readonly string GUIDE_ITEM5_LABEL_CLICK_FIRE = "Tap to concentrate fire";
    public static readonly string GUIDE_ITEM5_CONTROL_TRANSPORT_VAGRANT_MECH = "The headquarter sent us one [ff00ff]Ranger[-] Mecha.";
    /// <summary>
    /// Narration lines with no slots.
    /// </summary>
    public static readonly string BASE_STRONG_ATTRACT_ENEMY = "With the expansion of our base, some hostile forces have noticed us.";
    public static readonly string AREADY_FOR_FIGHT_ENEMY = "We must be well prepared to meet those enemies.";
    public static readonly string CLICK_SELECT_DEFENSE_WAR = "Tap to select Defense Battle.";
    public static readonly string AIRBORNE_WAREHOUSE_LANDED_READY = "Airborne landing, be ready for battle!";
    public static readonly string LANDER_READY_DROPPED_SOLDIERS = "Soldiers lander are ready, drop more soldiers to support.";
    public static readonly string DROPPED_MORE_SOLDIERS = "Please drop more soldiers";
    public static readonly string LOSE_BY_ATTACK_NEED_SOLDIERS = "Last attack caused much loss, please drop more soldiers";
    public static readonly string NOW_OPEN_SHIELD = "The time is now! Open the shield!";
    public static readonly string VAGRANT_LASER_ATTACK_CAUSE_LARGE_DAMAGE = "Ranger's laser can cause much damage to a single target.";
    public static readonly string TANK_TURNTO_SIEGE_MODE_ENHANCED_FIRE = "Siege tanks can be converted into siege mode to enhance firepower";
    public static readonly string STARWAR_WARSHIP_PARTICLE_CANNON_AREADY = "Interstellar warship particle gun ready, launch!";
    /// <summary>
    /// Ends with a trailing space.
    /// </summary>
    public static readonly string LABEL_RELEASE_PARTICLE_CANNONE = "Release the particle gun ";
    public static readonly string CLICK_SELECT_DROP_SOLDIER = "Tap button to select the soldier to be dropped";
    public static readonly string LABEL_SELECT_SOLDIER = "Select soldier";
    public static readonly string CLICK_SCREEN_POSITION_TO_DROP = "Tap the screen to select the postion to drop";
    public static readonly string LABEL_DROP_SOLDIER = "Drop soldiers";
    public static readonly string CLICK_MECH_RELEASE_SKILL = "Tap Mecha to release skill";
    public static readonly string LABEL_RELEASE_SKILL = "Release skill";
    public static readonly string CLICK_SCREEN_SELECT_SKILL_TARGET = "Tap the screen to select skill traget";
    public static readonly string LABEL_SELECT_TARGET = "Select target";
    public static readonly string ATTENTION_FIND_BIG_MECH = "Attention every team, enemy's Large Mecha is found in front!";
    public static readonly string BEEN_ATTACK_TROOPS_LOSE = "We got attacked, troops got some loss!";
    public static readonly string HUNTER_MECH_RESIST_LASER_NEED_TIME = "Our Hound Mecha has a strong shield skill to resist laser, but it needs time to be charged.";
    public static readonly string LASER_NOT_CONTINUOUS_EMISSION_TAKE_TIME_CHARGE = "It seems that this big guy can't lase continuously, take this chance to charge!";
    public static readonly string SUCCESS_RESIST_ATTACK = "Good job! We resisted its attack successfully!";
    public static readonly string AFTER_LASER_WEAKNESS_ATTACK = "It will open the vents ater lasing, which will show its weakness, take this chance to give it a deadly attack ";
    public static readonly string AREA_IS_US = "Very good! This area belongs to us now!";
    /// <summary>
    /// Ends with a two-character ellipsis rather than three dots.
    /// </summary>
    public static readonly string READ_CONFIGURATION_INFORMATION = "Loading configuration info……";
    public static readonly string PLEASE_LATER = "Please wait";
    /// <summary>
    /// Ends with \n, so anything joined after it starts on a new line.
    /// </summary>
    public static readonly string FAIL_READ_CONFIGURATION = "Failed to load the configuration information.\n";
    /// <summary>
    /// Reads Retry even though the field name says confirm; the field name doesn't change what is
    /// shown.
    /// </summary>
    public static readonly string CONFIRM_LABEL = "Retry";
    public static readonly string READ_CONFIGURATION_INFORMATION_COMPLELIT = "Configuration information loading completed";
    public static readonly string ERR_INPUT_RE_INPUT = "Incorrect input, please try again";
    /// <summary>
    /// Ends with a colon and no slot, so any detail has to be appended after it.
    /// </summary>
    public static readonly string FAIL_REGISTER = "Failed to register:";
    public static readonly string USER_NAME_EXIT_RE_INPUT = "User already exists, please try again.";
    public static readonly string PWD_LENGHT_ERR_RE_INPUT = "Incorrect password length, please try again.";
    public static readonly string USER_NAME_LENGHT_ERR_RE_INPUT = "Incorrect username length, please try again.";
    public static readonly string FAIL_REGISTER_RETRY_LATER = "Failed to register, please try again later.";
    /// <summary>
    /// Login and request failure texts without slots; each is a full sentence.
    /// </summary>
    public static readonly string FAIL_LOGIN_CAN_NOT_CONNET_SERVICE = "Failed to log in: unable to connect to server.";
    public static readonly string PWD_ERR_RE_INPUT = "Incorrect password, please try again.";
    public static readonly string USER_NAME_NOT_EXIT_RE_INPUT = "User does not exist, please try again.";
    public static readonly string FAIL_LOGIN_RETRY_LATER = "Failed to log in, please try again.";
    public static readonly string FAIL_REQUEST_CAN_NOT_CONNET_SERVICE = "Failed to request: unable to connect with the server.";
    /// <summary>
    /// Ends with a colon and a space, ready for text appended after it.
    /// </summary>
    public static readonly string FAIL_REQUEST = "Request Failed: ";
    public static readonly string FAIL_REQUEST_INFO = "Request Failed:  decode fail, o is null.";
    public static readonly string FAIL_REQUEST_RESUALT_NULL = "Request Failed:  result is null.";
    /// <summary>
    /// Ends in a single ellipsis character.
    /// </summary>
    public static readonly string CONNECT_INTERRUPT_CLICK_CONNECT = "Disconnected, tap to retry…";
    public static readonly string NETWORD_ERR_RETRY_LATER = "Network error, please try again later";
    public static readonly string FAIL_CHECK_WRONG_PARAMETER = "Failed to check, incorrect parameter passing";
    public static readonly string PACKAGE_TYPE_NOT_EXIST = "Package type does not exist";
    public static readonly string APPLICATION_NOT_EXIST = "The application does not exist";
    public static readonly string OTHER_ERRORS_UNKNOWN_ERROR = "Other error, unknown error";
    /// <summary>
    /// Exchange-code results, one field per outcome.
    /// </summary>
    public static readonly string EXCHANGE_CODE_ERR_OR_NO = "Incorrect exchange code or code does not exist";
    public static readonly string EXCHANGE_CODE_BEEN_USED = "Exchange code has already been used";
    public static readonly string EXCHANGE_CODE_NOT_USE = "Exchange code has not been used";
    /// <summary>
    /// The limitation messages share a pattern: limitation kind, a comma, then what didn't match.
    /// </summary>
    public static readonly string GAME_RESTRICTIONS_NOT_MATCH = "Game limitation, game does not match";
    public static readonly string LARGE_AREA_LIMIT_NOT_MATCH = "Region limitation, region does not match";
    public static readonly string SERVICE_LIMIT_NOT_MATCH = "Server limitation, server does not match";
    public static readonly string ACCOUNT_LIMIT_NOT_MATCH = "Account limitation, account does not match";
    public static readonly string COUNT_LIMIT_TYPE_GET_REACHED_MAXIMUM = "Time limitation, times to receive the same type package has been used up";
    public static readonly string LEVEL_LIMIT_NOT_MATCH = "Level limitation, level does not match";
    /// <summary>
    /// VIP upsell messages with no slots.
    /// </summary>
    public static readonly string BUY_NO_COUNT_UPGRADE_VIP_GET_COUNT = "Your available purchasing time has been used up, upgrade vip to get more times.";
    public static readonly string CHALLENGE_GET_REACHED_MAXIMUM_UPGRADE_VIP_GET_COUNT = "Challenge time for today has been used up, upgrade vip to get more times";
    public static readonly string NOT_JOIN_UNION = "Unable to join Guild!";
    public static readonly string CAN_NOT_BUILD_HERE = "The building can not be built here!";
    public static readonly string UNION_SKILL_REACHED_MAXIMUM = "The quantity of Guild skill has reached the maximum";
    public static readonly string SEND_APPLY_PLEASE_WAIT = "The membership application has been sent, please wait patiently!";
    public static readonly string NO_REPEAT_SPEAK = "Please do not repeat your statement";
    public static readonly string JOIN_ALLIANCE_FIRST = "Please join Guild first!";
    public static readonly string DIAMOND_NOT_ENOUGH = "Insufficient Diamond!";
    public static readonly string ALLIANCE_NOT_EXIST = "Guild does not exist!";
    /// <summary>
    /// The three reached-maximum messages for the ship items differ only in the item name.
    /// </summary>
    public static readonly string HELL_MISSILE_REACHED_MAXIMUM = "The quantity of hellfire missile has reached the maximum, unable to receive!";
    public static readonly string TREATMENT_COUNT_REACHED_MAXIMUM = "The quantity of starship healing ray has reached the maximum, unable to receive!";
    public static readonly string IONCANNON_COUNT_REACHED_MAXIMUM = "The quantity of ion cannon has reached the maximum, unable to receive!";
    public static readonly string ALLIANCE_NOT_ACCEPT = "The Guild does not open to others!";
    public static readonly string UNKNOWN_ERR = "Unknown error!";
    public static readonly string ALLIANCE_NAME_REPEAT = "Guild name exists already!";
    public static readonly string POSITION_FULL = "The position is full employeed!";
    public static readonly string GAS_NOT_ENOUGH = "Insufficient gas!";
    public static readonly string WAREHOUSE_CAPACITY_NOT_ENOUGH_UPGRADE = "Insufficient storage capacity, please upgrade storage first";
    /// <summary>
    /// Network and update status texts with no slots.
    /// </summary>
    public static readonly string NETWORD_NOT_CONNET_PLEASE_CONNET_RETAY = "Current network is unavailable, please check your net connection and try again";
    public static readonly string VERSION_UPDATE_WAIT = "Version updating, please wait…";
    public static readonly string UPDATE_NOT_DONE_RETAY = "Update unfinished, tap to retry.";
    public static readonly string FAIL_UPDATE_RETAY = "Update failed, please tap to retry…";
    /// <summary>
    /// Ends with 0/ and no slot.
    /// </summary>
    public static readonly string VERSION_UPDATE_WAIT_0 = "Version is under updating, please wait…0/";
    public static readonly string UPDATE_DONE_RESTART_CLICK_QUIT = "Update has been completed, please restart, tap to restart.";
    /// <summary>
    /// Ends with a colon and no slot; the size has to be appended after it.
    /// </summary>
    public static readonly string UPDATE_PACKAGE_LENGHT = "Size of the update package:";
    /// <summary>
    /// \n splits the question across two lines.
    /// </summary>
    public static readonly string CHECK_NO_WIFI_USE_CURRENT_NET = "You have not connected to wifi, \n use current network to update or not?";
    public static readonly string UPDATE_NOW = "Update now";
    public static readonly string UPDATE_LATER = "Update later";
    public static readonly string CHECK_VERSION_FAIL_RETRY = "Failed to load the new version, please tap to retry...";
    public static readonly string ARMY_ALL_BUSY = "Enemies of the target galaxy is in battle, please wait!";
    public static readonly string ALLIANCE_NOTEQUAL_PLAYER_SIDE = "The Guild belongs other Camps, unable to join!";
    public static readonly string PLAYER_ALL_BUSY = "The player is in battle, please wait!";
    /// <summary>
    /// Each entry ends with [-] but opens no colour itself, so the [-] is meant to close a tag from
    /// text placed before it.
    /// </summary>
    public static readonly string[] SERVER_INFO = new string[] { "New server[-]", "Under Maintenance[-]", "crowded[-]" };
    public static readonly string JI_NENG_SHOU_CE = "Skill Manual";
    public static readonly string STAR_WAR_CRYSTAL = "Crystal";
    /// <summary>
    /// Explanations for the galaxy resources; names and descriptions are separate fields.
    /// </summary>
    public static readonly string STAR_WAR_CRYSTAL_DESC = "The more players one galaxy has, the lower output of crystal the galaxy has";
    public static readonly string STAR_WAR_GAS = "Gas";
    public static readonly string STAR_WAR_GAS_DESC = "The more players one galaxy has, the lower output of gas the galaxy has";
    public static readonly string HE_3 = "He-3";
    public static readonly string HE_3_DESC = "Used for star jumping, auto-collect in galaxy";
    public static readonly string MORALE = "Morale";
    /// <summary>
    /// No slot; the value 0 is written as text.
    /// </summary>
    public static readonly string MORALE_DESC = "Every battle will consume morale, return to mother star when morale becomes 0.";
    public static readonly string STAR_WAR_SCORE_DESC = "Reward would be sent according to Point after Galaxy Battle ends, Guild Exp will increase when getting Point.";
    /// <summary>
    /// One slot for the remaining time. Filled with getTime(5400, 2, false), which returns 1H30M,
    /// it reads Galaxy Battle starts 1H30M later.
    /// </summary>
    public static readonly string STAR_WAR_PREPARE_TIME = "Galaxy Battle starts {0} later";
    /// <summary>
    /// Same single-slot pattern as STAR_WAR_PREPARE_TIME.
    /// </summary>
    public static readonly string STAR_WAR_FIGHT_TIME = "Battle ends {0} later";
    public static readonly string STAR_WAR_FINISH_TIME = "Galaxy Battle has ended";
    public static readonly string PACKAGE_COMPOSE = "Fuse Advanced Plan or not?";
    /// <summary>
    /// {0} is coloured, and a \n puts the closing ! on its own line.
    /// </summary>
    public static readonly string PACKAGE_COMPOSE_NOT_ENOUTH = "Insufficient fragments, need to consume [ff0000]{0}[-] Advanced Plans \n!";
    public static readonly string BUILDED_COMPLELET = "Construction completed";
    public static readonly string UPDATE_COMPLELET = "Upgrade completed";
    public static readonly string RESEARCH_COMPLELET = "Research completed";
    /// <summary>
    /// Plain label with no slot.
    /// </summary>
    public static readonly string ALLIANCE_DAILY_GOODS = "Daily support from guild";
    /// <summary>
    /// One slot for the level.
    /// </summary>
    public static readonly string COMMAND_LEVEL_REACHED = "Requires level {0} to unlock Defense Base";
    public static readonly string BUILDING_LABEL = "Building";
    public static readonly string CONGRATULATIONS = "Congrats! ";
    public static readonly string UPDATE_TO = "Level up to";
    /// <summary>
    /// {0} and {1} sit side by side with no separator, so any space between them has to come from
    /// the values; {2} follows the fixed words.
    /// </summary>
    public static readonly string GET_WARSHIP = "{0}{1} got Battleship {2}";
    /// <summary>
    /// Same {0}{1} pairing as GET_WARSHIP, with the rank in {2}.
    /// </summary>
    public static readonly string GETON_COMPETITIVE_NO_ = "{0}{1} has been in Arena Top {2}";
    public static readonly string GETON_RANKING_NO_ = "{0}{1} has been in Trophy rank Top {2}";
    /// <summary>
    /// Three slots; the welcome sentence is fixed.
    /// </summary>
    public static readonly string CREATED_ALLIANCE = "{0}{1} created Guild {2}, welcome to join!";
    public static readonly string UPGRADE_TO_PURPLE = "Evolve Mecha {0} to purple!";
    public static readonly string UPGRADE_TO_TOP_STAR = "Promote Mecha {0} to 5-Star!";
    /// <summary>
    /// Starts and ends with a space and has no slot.
    /// </summary>
    public static readonly string GET_PURPLE_HERO = " got purple hero ";
    public static readonly string TAKE_HERO_UPGRADE_TO_TOP_STAR = "Promote hero {0} to 5-Star!";

    /// <summary>
    /// One slot for the remaining amount, and COUNT_TIME is the unit text kept as its own field.
    /// </summary>
    public static readonly string SURPLUS_TODAY = "Today remaining {0}";
    public static readonly string COUNT_TIME = "time(s)";

    //--联盟职位信息
    public static readonly string SURE_LEADER_GET_TO_MEMBER = "Are you sure to transfer leader to this member?";
    /// <summary>
    /// Guild role messages, each a full sentence with no slot.
    /// </summary>
    public static readonly string ONLY_LEADER_CAN_GET_TO_MEMBER = "Only the leader himself can transfer leader to others!";
    public static readonly string ONLY_LEADER_CAN_ORDER_MEMBER_AS_DEPUTY = "Only leader can appoint others as vice leader!";
    public static readonly string NO_DISQUALIFICATION_SELF = "Unable to demote yourself!";
    public static readonly string ONLY_LEADER_DISQUALIFICATION = "Only leader can demote!";
    public static readonly string NO_FIRE_SELF_QUIT = "Unable to expel yourself, please choose to quit Guild.";
    public static readonly string NO_FIRE_JOB_MEMBER_QUIT = "Unable to expel members who has a position, please demote first.";
    public static readonly string SURE_FIRE_MEMBER = "Are you sure to expel this member?";
    public static readonly string ONLY_LEADER_DEPUTY_FIRE_MEMBER = "Only leader and vice leader can expel members!";
    /// <summary>
    /// The three role names are separate fields, not an indexed array.
    /// </summary>
    public static readonly string ALLIANCE_LEADER = "Leader";
    public static readonly string ALLIANCE_MEMBER = "Member";
    public static readonly string ALLIANCE_DEPUTY_LEADER = "Vice leader";
    public static readonly string REACHED_TOP_LEVEL = "Full level already";
    public static readonly string BEEN_SET = "Set already";
    public static readonly string SET_DEFAULT = "Set as default";
    /// <summary>
    /// Ends with buy and a space, ready for NEED_GAS or NEED_CRYSTAL. replace(this, "30") +
    /// replace(NEED_GAS, "500") gives …consume [ff00ff]30Diamond[-] to buy [ffff00]500 Gas[-], with
    /// no space between the cost and Diamond.
    /// </summary>
    public static readonly string RESOURCE_SHORTAGE_NEED_SPEND = "Insufficient resource, need to consume [ff00ff]{0}Diamond[-] to buy ";
    public static readonly string NEED_GAS = "[ffff00]{0} Gas[-]";
    public static readonly string NEED_CRYSTAL = "[ffff00]{0} Crystal[-]";
    /// <summary>
    /// No surrounding spaces, so joining it between two parts needs separators added.
    /// </summary>
    public static readonly string AND_ = "And";
    /// <summary>
    /// One slot for the day count.
    /// </summary>
    public static readonly string DAY_NO_ = "{0} day";
    /// <summary>
    /// Starts with a space.
    /// </summary>
    public static readonly string DOUBLE_ = " Double";
    public static readonly string NOTICE = "Notice";
    public static readonly string ACTIVITIES = "Event";
    /// <summary>
    /// One slot for the count.
    /// </summary>
    public static readonly string MONTH_TOTAL_SIGN = "Signed Days: {0}";
    /// <summary>
    /// Opens [ffff00] and leaves it open; no [-] appears in this string.
    /// </summary>
    public static readonly string LAST_RE_SIGN_TIME = "Remaining Check-in times: [ffff00]";
    public static readonly string DAILY_SIGN_PACKAGE = "Daily sign-in reward";
    public static readonly string TODAY_SIGNED = "Signed today!";
    public static readonly string TODAY_NOT_SIGN_USE_RE_SIGN = "Have not signed today! Please sign first then use the Check-in system!";
    public static readonly string TODAY_RE_SIGN_TIME_FINISH = "Remaining Check-in time for today has been used up!";
    /// <summary>
    /// Arena challenge messages; only COST_DIAMAND_BUY_FREEZE_TIME and
    /// COST_DIAMAND_BUY_ARENA_CHALLENGE_TIME take a slot.
    /// </summary>
    public static readonly string FREENZE_TIME_NO_CHALLENGE = "Still in CD, unable to challenge";
    public static readonly string CHALLENGE_TIMES_OUT_BUY_CHALLENGE = "Challenge time for today has been used up, please try again after buying extra time";
    public static readonly string PLAYER_NO_GUARD_NO_CHALLENGE = "No defence team, unable to challenge";
    public static readonly string COST_DIAMAND_BUY_FREEZE_TIME = "Are you sure to spend [ff00ff]{0} Diamonds[-] to end CD?";
    public static readonly string CHECK_SPECIAL_RIGHT = "Check privileges";
    /// <summary>
    /// Ends with a full-width question mark.
    /// </summary>
    public static readonly string COST_DIAMAND_BUY_ARENA_CHALLENGE_TIME = "Are you sure to spend [ff00ff]{0} Diamonds[-] to buy Arena challenge time？";
    public static readonly string WIN = "Win";
    /// <summary>
    /// RANKING_UP_TO and RANKING_DOWN_TO each take the amount in {0}.
    /// </summary>
    public static readonly string RANKING_UP_TO = "Rank is up for {0}";
    public static readonly string FAILURE = "Lose";
    public static readonly string RANKING_DOWN_TO = "Rank is down for {0}";
    public static readonly string TIME_MINUTE = "Score";
    /// <summary>
    /// Starts with a space.
    /// </summary>
    public static readonly string TIME_BEFORE = " ago";
    /// <summary>
    /// Ends with a colon and no slot.
    /// </summary>
    public static readonly string TODAY_LAST_DEFENSE_TIME = "Remaining defence time for today:";
    /// <summary>
    /// Shop names and currency names come in groups of three per shop: shop title, shortage message
    /// and currency name.
    /// </summary>
    public static readonly string CHALLENGE_STORE = "Challenge Shop";
    public static readonly string CHALLENGE_CURRENCY_NOT_ENOUGH = "Insufficient challenge coin";
    public static readonly string CHALLENGE_CURRENCY = "Challenge coin";
    public static readonly string ARENA_STORE = "Arena Shop";
    public static readonly string ARENA_CURRENCY_NOT_ENOUGH = "Insufficient Arena coin";
    public static readonly string ARENA_CURRENCY = "Arena coin";
    public static readonly string PLUNDER_STORE = "Plunder Shop";
    public static readonly string PLUNDER_CURRENCY_NOT_ENOUGH = "Insufficient plunder coin";
    public static readonly string PLUNDER_CURRENCY = "Plunder coin";
    public static readonly string ALLIANCE_STORE = "Guild Shop";
    public static readonly string ALLIANCE_CURRENCY_NOT_ENOUGH = "Insufficient Guild coin";
    public static readonly string ALLIANCE_CURRENCY = "Guild coin";
    /// <summary>
    /// One slot for the level.
    /// </summary>
    public static readonly string REACH_LEVEL = "To purchase requires Lv{0}";
    public static readonly string SURE_BUY = "Are you sure to buy this item?";
    public static readonly string LINE_UP = "Team";
    public static readonly string CHECK_BASE = "Check the base";
    public static readonly string GAME_PAUSE_TIPS = "Pause, please give order!";
    public static readonly string CONTINUE = "Continue";
    public static readonly string QUIT = "Exit";
    public static readonly string DESTROYED_TIME = "Killed group:";
    /// <summary>
    /// Ends with a full-width colon and \n, so appended text starts on the next line.
    /// </summary>
    public static readonly string NEED_RESEARCH_TECHNOLOGY = "Need to research Tech：\n";
	public static readonly string RESOURCES = "Resource";
	public static readonly string ARMY = "Army";
	public static readonly string DEFEND = "Defense";
    /// <summary>
    /// Battle-result labels with no slots.
    /// </summary>
    public static readonly string ATTACK_VICTOR = "Attack succeeded";
    public static readonly string ATTACK_FAILURE = "Attack failed";
    public static readonly string DEFEND_FAILURE = "Defence failed";
    public static readonly string DEFEND_SUCCEED = "Defence scceeded";
    /// <summary>
    /// Mail category and status labels.
    /// </summary>
    public static readonly string PERSON_EMAIL = "Personal mail";
    public static readonly string SYSTEM_EMAIL = "System mail";
    public static readonly string ALLIANCE_EMAIL = "Guild mail";
    public static readonly string UNREAD_EMAIL = "Unread";
    public static readonly string READED_EMAIL = "Read";
    public static readonly string REPLY_EMAIL = "Replied";
    public static readonly string DRAFT_EMAIL = "Draft";
    public static readonly string COMMON_EMAIL = "Ordinary mail";
    public static readonly string ALLIANCE_NOTICE = "Notice";
    /// <summary>
    /// Guild event labels.
    /// </summary>
    public static readonly string CREATE_ALLIANCE = "Create Guild";
    public static readonly string WELCOME_JOIN_ALLIANCE = "Welcome to the Guild";
    public static readonly string QUIT_ALLIANCE = "Quit Guild";
    public static readonly string ALLIANCE_FIRE = "You are kicked from Guild";
    public static readonly string APPLY_JOIN_ALLIANCE = "Apply to join the Guild";
    public static readonly string INVIT_JOIN_ALLIANCE = "Invite to join the Guild";
    public static readonly string REFUSE_APPLY_JOIN_ALLIANCE = "Reject to join the Guild";
    /// <summary>
    /// Action-state labels.
    /// </summary>
    public static readonly string RECEIVE = "Claim";
    public static readonly string RECEIVED = "Claimed";
    public static readonly string ACCEPTED = "Accepted";
    public static readonly string REFUSED = "Rejected";
    public static readonly string CONGRATULATIONS_SUCCESS = "Congrats";
    public static readonly string AGREE_APPLY_SUCCEED_JOIN = "Application has been approved. Congrats! Commander, you have been successfully joined the Guild!";
    /// <summary>
    /// Ends mid-sentence after been, with no slot.
    /// </summary>
    public static readonly string SORRY_TELL = "So sorry to tell you, you have been";
    /// <summary>
    /// One slot between fixed text.
    /// </summary>
    public static readonly string YOU_WERE = "You have {0}, please wait for the notification patiently";
    /// <summary>
    /// One slot for the unlock level.
    /// </summary>
    public static readonly string CHAT_FUN_AFTER_10_LEVEL = "Chat system unlocked at level {0}";
    public static readonly string ANONYMOUS = "Anonymity";
    public static readonly string NO_SEND_EMPTY_CONTENT = "Unable to send blank content";
    /// <summary>
    /// Four channel names at indices 0 to 3.
    /// </summary>
    public static readonly string[] CHAT_CHANNEL = new string[]{"System notice","World","Camp","Guild"};
    /// <summary>
    /// Ends with Lv and no slot.
    /// </summary>
    public static readonly string LEVEL_REMOVE = "Revoming requires Lv";
    public static readonly string WAREHOUSE_FULL_NO_GAIN = "Storage is full, unable to collect";
    public static readonly string LEVEL_NOT_ENOUGH = "Requires level {0}!";
    public static readonly string DAIMOND_NOT_ENOUGH_NOT_REMOVE = "Insufficient Diamond, unable to remove";
    public static readonly string REMOVE_REWARD = "Removing reward";
    /// <summary>
    /// One slot for the level.
    /// </summary>
    public static readonly string LEVEL_REARRCH = "Requires Lv {0} to unlock next area";
    public static readonly string PERFECT_CLEARANCE_AWARD = "Reward for perfect completing";
    public static readonly string CHANGE = "Switch";
    public static readonly string _ATTACK = "Attack";
    public static readonly string DAIMOND_NOT_ENOUGH_NO_CHANGE = "Insufficient Diamond, unable to switch opponent!";

    /// <summary>
    /// One coloured slot for the diamond cost.
    /// </summary>
    public static readonly string NO_FREE_CHANGE_TIME_NEED_COST = "No more free switching time available, next switching will cost [ff00ff]{0} Diamond[-], continue?";
    public static readonly string NOT_RESEARCH = "Unstudied";

    public static readonly string ACHIEVE = "Reached level {0}";
    /// <summary>
    /// Carries a closing [-] but no opening tag.
    /// </summary>
    public static readonly string LEVEL_UNLOCK = "Unlock [-]";
    public static readonly string UNLOCK = "Unlocked";
    /// <summary>
    /// Ends with a space.
    /// </summary>
    public static readonly string ATTACK_BLOOD_DEFEND_UPGRADE = "ATK, HP, DEF each attribute increased ";

    public static readonly string FULL_LEVEL = "Full level";
    public static readonly string UPGRADE = "Upgrade";
    /// <summary>
    /// One coloured slot for the name.
    /// </summary>
    public static readonly string UPGRADING_NO_RESEARCH = "Unable to research during [ff7f00]{0}[-] upgrading";
    /// <summary>
    /// Colours both the name {0} and the level {1}.
    /// </summary>
    public static readonly string NEED_ACHIEVE__LEVEL = "Requires [ff7f00]{0}[-] Lv [ff7f00]{1}[-]";

    /// <summary>
    /// Colours only {0}; the level {1} stays plain.
    /// </summary>
    public static readonly string NEED_LEVEL = "Requires [ff7f00]{0}[-] Lv {1}";
    /// <summary>
    /// Same wording as MANOR_NORMAL_FINISH_BTN, held as an independent field.
    /// </summary>
    public static readonly string IMMEDIATELY_COMPLETE ="Finish now";
    public static readonly string IS_OPEN = "Activated";
    public static readonly string CURRENT_TECHNOLOGY_OPEN = "The technology has been activated";
    /// <summary>
    /// Full sentences with no slots.
    /// </summary>
    public static readonly string TECHNOLOGY_UPGRADE_NO_MORE_OPEN = "Other technology in the buildingis under upgrading, unable to open this technology.";
    public static readonly string NO_BUILDING_NO_RESEARCH = "No relevant buildings, cannot research now";
    public static readonly string BUILDING_UPGRADE_NO_RESEARCH = "The building is under upgrading, unable to research technology.";
    public static readonly string BUILDING_ING_NO_RESEARCH = "The building is under construction, unable to research technology.";
    public static readonly string UNKNOWN_TECHNOLOGY = "Unknown technology";

    public static readonly string SKY_ALLIANCE_ENTERPRISE_ID = "【Sky Guild】Enterprise number";
    /// <summary>
    /// Starts with two spaces; the {0} value and the /H after it share one colour tag.
    /// </summary>
    public static readonly string _HOUR = "  [30ff00]{0}/H[-]";
    public static readonly string USE = "Use";
    public static readonly string BAOJI_X = "Critx";
    /// <summary>
    /// Ends with an open parenthesis and no closing one; BUY_MONEY and REFRESH end the same way.
    /// </summary>
    public static readonly string TODAY_USE = "Available for today(";
    public static readonly string TODAY_BUY_MONEY_TOPLIMIT = "Times to buy Gold for today are used up";
    public static readonly string TO_RECHARGE = "Go to recharge";
    public static readonly string MONEY_NOT_ENOUGH_NO_CLICK = "Insufficient time to buy Gold, unable to point Gold continuously";
    /// <summary>
    /// Three slots on three lines split by \n; the cost and gold amount are coloured.
    /// </summary>
    public static readonly string CONTINUITY_USE_COST_DIAMAND_GET_MONEY = "Using {0} time Hand of Midas \n will cost [dd00dd] Diamond(s) {1}[-]\nGet [eeee00] Gold {2}[-] or more";
    /// <summary>
    /// Ends with a colon and a space.
    /// </summary>
    public static readonly string NEXT_REFRESH_TIME = "Next refresh: ";
    public static readonly string RESOURCE_NOT_ENOUGH_BUY = "Insufficient resource, unable to buy";
    public static readonly string FREE = "Free";
    public static readonly string BUY_GAS_TOPLIMIT = "Times to buy gas for today are used up";
    public static readonly string BUY_CRYSTAL_TOPLIMIT = "Times to buy crystal for today are used up";
    public static readonly string NOT_OPEN = "Not opened";
    public static readonly string GOLD_COIN = "Gold";
    public static readonly string BUY_MONEY = "Buy Gold(";
    public static readonly string GAS_MINE = "Mine of gas";
    public static readonly string CRYSTAL = "Crystal";
    public static readonly string WAREHOUSE_FULL_UPGRADE = "The storage is full, please upgrade first!";
    public static readonly string TODAY_SURPLUS_TIME = "Remaining times for today:";
    public static readonly string SURE_RESTART_CHALLANGE = "Are you sure to restart challenge?";
    public static readonly string TODAY_SURPLUS_NO_TIME = "No more times remaining for today";
    public static readonly string NO_ALLIANCE = "No Guild";
    /// <summary>
    /// Equipment status labels.
    /// </summary>
    public static readonly string NO_EQUIPMENT = "None";
    public static readonly string CAN_EQUIPMENT = "+";
    public static readonly string NOT_EQUIPMENT = "Unequipped";
    public static readonly string CAN_COMBIME = "Fusable";
    /// <summary>
    /// Quality names as individual fields rather than an array, so no index order links them.
    /// </summary>
    public static readonly string POOR = "Inferior";
    public static readonly string ORDINARY = "Ordinary";
    public static readonly string HIGH = "Superior";
    public static readonly string EXCELLENT = "Excellent";
    public static readonly string RARE = "Rare";
    public static readonly string PERFECT = "Perfect";
    public static readonly string EPOPEE = "Epic";
    public static readonly string MYTHOLOGY = "Mythic";
    /// <summary>
    /// Guild join-mode labels.
    /// </summary>
    public static readonly string ANYONE = "Anyone";
    public static readonly string EXAMINE_JOIN = "Approved after checking";
    public static readonly string REFUSE_EVERYONE = "Reject all";
    public static readonly string MODIFY_SUCCEED = "Edit successfully";
    /// <summary>
    /// Guild dissolve messages.
    /// </summary>
    public static readonly string ONLY_LEADER_DISSOLVE_ALLIANCE = "Only leader can dissolve the Guild";
    public static readonly string ONLY_ONE_DISSOLVE_ALLIANCE = "Guild can be dissolved when there is only one player remaining";
    public static readonly string DATE_CLEAN_SURE_DISSOLVE = "All Guild data will be cleared, are you sure to dissolve the Guild?";
    public static readonly string BATTLE_NOT_OPEN_WAIT = "The battle has not opened yet, stay tuned";
    public static readonly string BATTLE_NOT_OPEN_NEED_PASS = "The battle has not opened yet, need to complete last battle";
    public static readonly string NO_CHALLAGE_TIME_RETRY_TOMORROW = "No more challenge times, please try again tomorrow";
    public static readonly string RUN_ALLIANCE = "Manage";
    public static readonly string SURE_QUIT_CONTRIBUTE_CLEAN = "Are you sure to quit the Guild? Guild donated will be cleared.";
    /// <summary>
    /// One slot for the number.
    /// </summary>
    public static readonly string NO_ = "No.: {0}";
    public static readonly string SURE = "OK";
    /// <summary>
    /// Team labels.
    /// </summary>
    public static readonly string DEFEND_LINEUP = "Defence Team";
    public static readonly string FIGHT_LINEUP = "Fighting Team";
    public static readonly string FIGHT = "Fight";
    public static readonly string BASE_DEFEND_LINEUP = "Defence Team of the base";
    public static readonly string EXPEDITION = "Expedition";
    /// <summary>
    /// Team-setup messages with no slots.
    /// </summary>
    public static readonly string DESTROYED_MECH_NOT_BATTLE = "Destroyed Mecha can not participate";
    public static readonly string MECH_NOT_ENOUGH = "Insufficient Mechas";
    public static readonly string SOLDIERS_NOT_ENOUGH = "Insufficient soldiers";
    public static readonly string MECH_PLACE_EMPTY_SURE = "Mecha station free, continue?";
    public static readonly string MORE_FIGHT_UNIT_ATTACK = "More fighting units available, attack directly?";
    public static readonly string CONFIRM_ARMY_NOT_FULL = "More fighting units available, continue?";
    public static readonly string BAN_CONFIGURE_SHIP = "No Battleship allowed here";
    public static readonly string ONE_COMMANDER_SHIP_BATTLE = "Only one Battleship is allowed";
    public static readonly string BAN_CONFIGURE_MECH = "No Large Mecha allowed here";
    public static readonly string ONE_COMMANDER_MECH_BATTLE = "Only one Large Mecha allowed";
    public static readonly string MECH_NUM_TOLIMIT = "The quantity of Mecha has reached the maxumum";
    public static readonly string SOLDIERS_NUM_TOLIMIT = "The quantity of soldier has reached the maxumum";
    /// <summary>
    /// Ends with a space before any appended level, and MECH_UPGRADE starts with a space; they are
    /// separate fields.
    /// </summary>
    public static readonly string LEVE_NOT_ACHIEVE = "You do not have Mecha which reached ";
    public static readonly string MECH_UPGRADE = " level, please upgrade the Mecha first";
    public static readonly string NO_USE_MECH = "No available Mecha";
    /// <summary>
    /// Ends with a colon.
    /// </summary>
    public static readonly string REMAINDER_TIMES = "Remaining purchasing time:";
    /// <summary>
    /// The limit 11 is written as text, not a slot.
    /// </summary>
    public static readonly string TEL_NOT_OVER_11 = "The length of phone number can not more than 11";
    public static readonly string ONLY_INPUT_NUMBER = "No non-numeric character allowed!";
    /// <summary>
    /// Chest names and prompts.
    /// </summary>
    public static readonly string COIN_CHEST = "Gold Chest";
    public static readonly string DIAMOND_CHEST = "Diamond Chest";
    public static readonly string MYTH_CHEST = "Mysterious Chest";
    public static readonly string FREE_TIME = "Free";
    /// <summary>
    /// Spaces on both sides.
    /// </summary>
    public static readonly string AFTER_FREE = " later free ";
    public static readonly string COMPOUND = "Fuse";
    public static readonly string RETURN = "Return";
    /// <summary>
    /// Starts with x and a space.
    /// </summary>
    public static readonly string CHEST_TIP_MUTIPLY = "x Crit";
    public static readonly string CHEST_TIP_AUTO_CONVERT = "You already have this Mecha, automatically transform to Plan";
    public static readonly string CHEST_TIP_CLICK = "Continue";
    public static readonly string MATERIAL_NOT_ENOUGH_NO_COMPOUND = "Insufficient material, unable to fuse";
    public static readonly string MONEY_NOT_ENOUGH_NO_COMPOUND = "Insufficient Gold, unable to fuse";
    /// <summary>
    /// One slot.
    /// </summary>
    public static readonly string SELECTED_ACCESS = "Selected accessory/plan {0}";
    public static readonly string NEED_COMMANDER_LEVEL = "Requires commander Lv:";
    public static readonly string DEFEND_CHALLAGE_TIME_OUT = "Defence battle time has been used up, unable to challenge";
    /// <summary>
    /// One coloured slot for the count.
    /// </summary>
    public static readonly string DESTROY_ = "Wipe out [ff7f00]{0}[-] group insects";
    /// <summary>
    /// One coloured slot for the rank.
    /// </summary>
    public static readonly string ARENA_RANKING_UP = "Your current Arena ranking has moved up to [ff7f00]{0}[-]";
    public static readonly string OPPO_RANKING_DOWN = "Your opponent's ranking has dropped to [ff7f00]{0}[-]";
    public static readonly string AGREED = "Agreed";
    /// <summary>
    /// Starts with a space.
    /// </summary>
    public static readonly string _MINUTE = " /M";
    public static readonly string MATERIAL_NOT_ENOUGH_NO_UPGRAGE = "Insufficient material, unable to upgrade!";
    public static readonly string BLUDPRINT_NOT_ENOUGH_NO_UPGRAGE = "Insufficient plan, unable to upgrade!";
    /// <summary>
    /// Opens [ffff00] and leaves it open.
    /// </summary>
    public static readonly string CURRENT_HAVE = "Currently own [ffff00]";
    public static readonly string COMPOUND_EXPRESSION = "Fusion formula";
    public static readonly string FALL_PATH = "Get from";
    public static readonly string EQUIPMENT = "Equip";
    public static readonly string SURE_LABER = "OK";
    /// <summary>
    /// One slot for the level.
    /// </summary>
    public static readonly string NEED_MECH = "Requires Mecha Lv {0} to equip";
    public static readonly string LEVEL_EQUIPMENT = "级装备";
    /// <summary>
    /// One slot.
    /// </summary>
    public static readonly string LEVEL_CAN_EQUIP = "Level {0} equip available";
    public static readonly string LEVEL_INSTALL = "级配件";
    /// <summary>
    /// One slot.
    /// </summary>
    public static readonly string MECH_LEVEL_ACHIEVE = "Requires Mecha level {0} to install";
    public static readonly string STAR_WAR_NOT_START = "Galaxy Battle has not been opened yet";
    public static readonly string STAR_WAR_FINISHED = "Galaxy Battle has ended";
    /// <summary>
    /// Six names for indices 0 to 5, the same range getMechNameColor accepts. Index 0 has no tag,
    /// while 1–5 each wrap their name. For 3 and 4 the hex values differ from getMechNameColor's
    /// ([ef0fef] against [ff0fff], [ef7f00] against [ff8f00]).
    /// </summary>
    public static readonly string[] MECHFRAMECOLOR = new string[]{ "White", "[00ff00]Green[-]", "[00ffff]Blue[-]", "[ef0fef]Purple[-]", "[ef7f00]Orange[-]", "[ff0000]Red[-]" };
    public static readonly string RUSH = "Rush";
    public static readonly string RUSH_10_TIME = "Rush 10 times";
    public static readonly string _INFO = "Information";
    /// <summary>
    /// Only VIP3 is coloured.
    /// </summary>
    public static readonly string VIP3_BATTLE_RUSH = "[ffff00]VIP3[-] or pass the battle with 3 stars can Rush"; 
    public static readonly string NO_CHALLAGE_COUNT = "No more challenge time available!";
    /// <summary>
    /// {0} is the coloured cost and {1} the amount.
    /// </summary>
    public static readonly string RUSH_NOT_ENOUGH_SPEED_BUY_RUSH_CHANCE = "Insufficient Rushing ticket, cost [ff00ff]{0} Diamond[-] to buy {1} or not?";
    public static readonly string BUY_COUNT_TOPLIMIT = "Reached purchase limit!";
    public static readonly string CHALLAGE_COUNT_NOT_ENOUGH = "In sufficient challenge time";
    /// <summary>
    /// Labels naming screens, with no slots.
    /// </summary>
    public static readonly string SHOW_BADGE = "Show badge getting interface";
    public static readonly string SHOW_MECH = "Show Mecha interface";
    public static readonly string SHOW_SKILL_INFO = "Show skill info interface";
    public static readonly string UPGRAGE_SKILL = "Upgrade skill";
    public static readonly string HERO_UPGRAGE = "Hero upgrading";
    public static readonly string SHOW = "Show";
    public static readonly string HERO_INFO = "Hero information";
    public static readonly string BEEN_TOPLEVEL = "Has been to the top";
    public static readonly string HERO_TOPLEVEL_NO_UPGRADE = "The hero has been to the top, unable to upgrade!";
    /// <summary>
    /// Full sentences with no slots.
    /// </summary>
    public static readonly string LEVEL_HIGHER_HERO_NO_UPGRADE = "Level is higher than player level, unable to upgrade!";
    public static readonly string PHOTO_SET_SUCCEED = "Avatar set successfully!";
    public static readonly string RECEIVED_PACKAGE = "Package received";
    public static readonly string NO_MORE_BUY_PACKAGE = "Unable to buy this package again today.";
    public static readonly string CAN_RECEIVED = "Receivable";
    /// <summary>
    /// Ends with a hyphen and no slot.
    /// </summary>
    public static readonly string NEED_VIP = "Need VIP-";
    /// <summary>
    /// Ends with a colon.
    /// </summary>
    public static readonly string LIMIT_BUY = "Daily purchase:";
    public static readonly string RESOURCE_NOT_ENOUGH_NO_BUY = "Insufficient resource, unable to buy!";
    public static readonly string VIP_LEVEL_NOT_ENOUGH = "Insufficient Vip level";
    /// <summary>
    /// Ends with a colon and no space.
    /// </summary>
    public static readonly string LITTLE_TIPS = "Tips:";
    /// <summary>
    /// Twenty-four tips with no declared size, so the length follows the list. Every entry begins
    /// with a space that stays in the shown text.
    /// </summary>
    public static readonly string[] TIPS = new string[]{
	" Buildings in main base can be moved, tap to move as you want",
	" Green arrow on buildings means those buildings can be upgraded",
	" Protect the Mecha! Concentrate fire to destroy the cannon first!",
	" Firebat can effectively resist the onslaught of machine gun tower",
	" 3-stars completing can be achieved when no Mecha dead",
	" 10 Seconds for fire concentration target to cool down in combat",
	" Set customized color by tapping avatar. Color of both Mechas and buildings can be changed!",
	" View all building level by keeping pressing main base",
	" Researching technology can improve power of building, army and Mecha",
	" Flexible use your fingers, you can zoom the main base interface",
	" The fastest way to get Exp is to complete tasks",
    " Hero's adaptability determines its drivable Mecha type",
    " To resist invasion effectively, you can place your Mecha in Mecha Station!",
    " Promotion can make Mecha bigger and cooler",
    " Mecha Station can significantly strengthen the defence of Base, do not forget to station Mecha!",
    " Warehouse stores all of your props",
    " Do not forget to assign a hero to drive your Mecha",
    " Avatar of hero can be set as players'",
    " Finish now can greatly reduce the construction time",
    " Plunder is the shortcut to get a lot of resources, but full of risks!",
    " Machine gun tower has fast speed, it is good at dealing with low defence units",
    " Canon has slow AS, it is good at attacking high defence units.",
    " Check the ranking to see where you are!",
    " Arena and Plunder rewards can be received in Mail-box!"
	};
    /// <summary>
    /// Wraps the heading in [b]…[/b], the same pair getTime places around numbers, then adds two
    /// newlines.
    /// </summary>
    public static readonly string TEST_PACKAGE = "[b]Beta package[/b]\n\n";
    /// <summary>
    /// The amount 800 is fixed in the text.
    /// </summary>
    public static readonly string FREE_RECEIVED_DIAMOND = "Can receive [ff00ff]800 Diamonds [-] for free";
    public static readonly string FREE_RECHANGE = "Free to recharge";
    /// <summary>
    /// Ends with a comma and a space so a following phrase can be appended.
    /// </summary>
    public static readonly string COMMONDER_ACHIEVE = "When commander reaches level [ff00ff]{0}[-], ";
    public static readonly string LEVEL_UNLOCK_ARENA = "Arena unlocked";
    /// <summary>
    /// The limit 600 is fixed in the text.
    /// </summary>
    public static readonly string STAMINA_NO_BUY = "Stamina more than 600, unable to buy more!";
    public static readonly string BUY_STAMINA_TOPLIMIT_NO_BUY = "Reached the Stamina purchase limit, unable to buy!";
    public static readonly string PASS_1ST_START_EXPLORATION = "Clear the first battle area can unlock exploration system";
    public static readonly string LEVEL_UNLOCK_STARWAR = "Galaxy Battle will be unlocked";
    public static readonly string LEVEL_UNLOCK_ALLIANCE = "Guild will be unlocked";
    public static readonly string LEVEL_UNLOCK_CHALLANGE = "Challenge unlocked";
    public static readonly string HERO_SKILL = "Hero skill";
    public static readonly string MECH_SKILL = "Mecha skill";
    public static readonly string ACHIEVED_TOP_LEVEL = "Full level";
    public static readonly string TRAINSKILL_NOT_ENOUGH = "Insufficient skill manual";
    /// <summary>
    /// One slot for the day count.
    /// </summary>
    public static readonly string SURPLUS_DAY = "Remaining {0} D";
    /// <summary>
    /// Starts with an open parenthesis followed by a space.
    /// </summary>
    public static readonly string TODAY_RECEIVED = "( Received today)";
    public static readonly string NOT_BUY = "Not purchased";
    public static readonly string MAP_NOT_UNLOCK = "Map has not been unlocked!";
    public static readonly string LEVEL_UNLOCK_ARENA_FUNC = "Arena unlocked";
    public static readonly string GROW_MISSION = "Growth task";
    public static readonly string DAILY_MISSION = "Daily task";
    /// <summary>
    /// Four coloured slots over two lines split by \n.
    /// </summary>
    public static readonly string TOTALUSER_ONLINE_MONEY_TODAYMONEY = "Total role [ffff00]{0}[-] Total online   [ffff00]{1}[-]\nTotal recharge [ffff00]{2}[-] Recharge of today [ffff00]{3}[-]";
    public static readonly string REFRESH = "Refresh(";
    public static readonly string ARENA = "Arena";
    public static readonly string GO_TO = "Go";
    public static readonly string CHEST = "Chest";
    public static readonly string EXPEDITION_STORE = "Expedition Shop";
    public static readonly string NOT_UNLOCK_ = "(Locked)";
    public static readonly string LEVEL_UNLOCK_CHALLANGE_FUNC = "Challenge unlocked";
    /// <summary>
    /// Starts with \n, so joining it after other text begins a new line.
    /// </summary>
    public static readonly string MONTH_SURPLUS_DAY = "\n Monthly card remains [f0f000]{0}[-] D";
    public static readonly string WEEK_SURPLUS = "\n Weekly card remains [f0f000]{0}[-] D";
    /// <summary>
    /// One coloured slot for the day threshold.
    /// </summary>
    public static readonly string NOT_RENEW_SURPLUS_NOT_MORE = "Unable to buy now, when the remaining days are less than [f0f000]{0}[-] day(s) you will be able to buy";
    /// <summary>
    /// Two coloured slots: the diamond amount and the VIP level.
    /// </summary>
    public static readonly string RECHARGE = "Purchase [ff00dd]{0}[-] Diamonds to become [f0f000]VIP{1}[-]";
    public static readonly string UNDEFINED = "Undefined";
    public static readonly string HOUR = "/H ";
    /// <summary>
    /// One slot for the battle number.
    /// </summary>
    public static readonly string ROUND = "Battle {0}";
    public static readonly string APPLY_IN = "Join after applying";
    /// <summary>
    /// Ends with a space after need level.
    /// </summary>
    public static readonly string APPLY_ADMIT_IN_NEED_LEVEL = "Join after checking application, need level ";
    public static readonly string ACCEPT_NO_ONE = "Accept nobody";
    public static readonly string LEVEL_NOT_ENOUGH_TO_IN = "Insufficient level, unable to join!";
    /// <summary>
    /// Three slots for hours, minutes and seconds. A second count has to be split by the caller
    /// first; 3725 seconds gives 1, 2 and 5, which prints as 1H 2M 5S.
    /// </summary>
    public static readonly string BECAUSE_QUIT_STIL = "You quit the Guild just now, still need {0}H {1}M {2}S to be able to join Guild";
    public static readonly string ALLIANCE_FULL_NOT_JOIN = "Guild is full, unable to join!";
    public static readonly string APPLIED_WAIT = "Applied, please wait for the notification!";
    public static readonly string NOT_JOIN_THIS_ALLIANCE = "Unable to join this Guild!";
    /// <summary>
    /// Same three-slot layout as BECAUSE_QUIT_STIL.
    /// </summary>
    public static readonly string CAN_CREATE_ALLIANCE = "You quit the Guild just now, still need {0}H {1}M {2}S to be able to create Guild";
    public static readonly string ADMIT_JOIN_ALLIANCE = "Join the Guild after checking";
    public static readonly string NANE_EMPTY_NOT_CREATE = "Guild name blank, unable to create!";
    public static readonly string INPUT_ERR = "Incorrect input!";
    public static readonly string BLOCK = "Region";
    /// <summary>
    /// Barracks is written into this text rather than taken from SOLDIERS_CAMP, so changing one
    /// leaves the other.
    /// </summary>
    public static readonly string NEED_SOLDIERS_CAMP_LEVEL = "Requires Barracks level {0}";
    public static readonly string BUY_TIME_TOPLIMIT = "Purchasing times are used up";
    /// <summary>
    /// Armor and unit labels as separate fields.
    /// </summary>
    public static readonly string DEPUTY_WEAPON = "Vice weapon";
    public static readonly string HEAVY_ARMOR = "Heavy armor";
    public static readonly string MEDIUM_ARMOR = "Medium armor";
    public static readonly string LIGHT_ARMOR = "Light Armor";
    public static readonly string AIR_UNIT = "Air units";
    public static readonly string GROUND_UNIT = "Ground units";
    public static readonly string NO_HERO_NOW = "You don't have any hero";
    public static readonly string RESOURCE_OVER_LOAD_UPGRADE_GAS = "Required resources is more than gas storage capacity, please upgrade gas storage first";
    public static readonly string COMMONDER_LIMIT_NO_UPGRADE = "Reached the maximum level of commander, unable to upgrade!";
    public static readonly string STAR_FULL_NO_REMAKE = "Mecha is full star already, unable to promote!";
    public static readonly string MECH_TOP_NO_ADVANCE = "Mecha has been the top type, unable to evolve more!";
    public static readonly string REMAKE_NEED_5_ACCESSORY = "Remoulding needs Mecha to equip the required five parts";
    public static readonly string WEAPON_HIGH_QUALITY = "The weapon has reached the top quality";
    public static readonly string DEPUTY_WEAPON_BELOW_MAIN = "Quality of vice weapon can not be higher than main weapon";
    /// <summary>
    /// Ends with a colon and \n.
    /// </summary>
    public static readonly string ADAPTABILITY = "Adaptability:\n";
    public static readonly string SKILL = "Skill:\n";
    /// <summary>
    /// Ends with a colon.
    /// </summary>
    public static readonly string LEVEL_ = "Level:";
    public static readonly string NUMBER_ = "Quantity:";
    public static readonly string ACC_TIP_NOT_AVAILABLE = "Not opened";
    public static readonly string MECH_EVO_LABEL = "Mecha Promotion";
    public static readonly string MECH_EVO_SUB_WEAPON_EVO_LABEL = "Vice Weapon Promotion";
    public static readonly string OPEN_VIP_RIGHT = "Open the vip privilege interface";
    /// <summary>
    /// The cost slot {0} sits right after Diamonds with no space, inside the colour tag.
    /// </summary>
    public static readonly string OPERATE_COST_DIAMOND = "The operation needs [ff00ff] Diamonds{0}[-] Not enough Diamonds, would you like to purchase more?";
    public static readonly string RETURN_GALAXY = "Return to Star map";
    public static readonly string RETURN_BASE = "Return to base";
    /// <summary>
    /// Star war result banners.
    /// </summary>
    public static readonly string STAR_WAR_DEFEAT_ENEMY = "Repel enemy's Battleship! !";
    public static readonly string STAR_WAR_OCCUPY_SOLAR = "Occupy enemy's galaxy!!";
    public static readonly string STAR_WAR_ENEMY_MORALE_0 = "Enemy's morale is used up";
    public static readonly string STAR_WAR_PLAYER_MORALE_0 = "Morale is used up, return to starbase";
    public static readonly string STAR_WAR_MORALE = "Morale dropped";
    public static readonly string STAR_WAR_SCORE = "Get Point";
    /// <summary>
    /// Ends with a colon.
    /// </summary>
    public static readonly string STAR_WAR_MORALE_RESIDUE = "Remaninig morale:";
	/// <summary>
	/// Camp-selection messages with no slots.
	/// </summary>
	public static readonly string ALLIANCE_LEADER_NO_SIDE = "Your leader has not selected Camp, please wait!";
	public static readonly string ALLIANCE_JOIN_LEADER_SIDE = "Would you like to follow leader's selection to join?";
	public static readonly string HERO_HAS_BEEN_MAX_LEVEL = "Full level, unable to upgrade!";
    public static readonly string ALLIANCE_LEADER_NO_SIDE1 = "You have not selected Camp for your Guild, please select a camp first!";
    public static readonly string ALLIANCE_LEADER_NO_SIDE2 = "You don't have Guild, unable to join the Galaxy Battle!";
    public static readonly string CHONGZU_JINGONG = "Attack the zerg";
    /// <summary>
    /// Ends with a colon.
    /// </summary>
    public static readonly string LAST_RANKING = "Previous Rank:";
    public static readonly string WIN_COUNT = "Victory:";
    public static readonly string FIGHT_POWER = "Power:";
    public static readonly string BELONG_ALLIANCE = "Guild:";
    public static readonly string NO_ALLIANCE_YET = "No Guild";
    public static readonly string JOIN_ALLIANCE_PLEASE = "Please join a Guild first";
    
    /// <summary>
    /// Plain messages with no slots.
    /// </summary>
    public static readonly string JOIN_CAMP_PLEASE = "Please join a Camp first";
    public static readonly string FIREBAT = "Firebat";
    public static readonly string ALLIANCE_NEW_TIPS = "So sorry to tell you that you have been kicked out the Guild.";


    /// <summary>
    /// Fills numbered slots by plain text substitution: for each index i it replaces every {i} in
    /// str with keys[i], in ascending order of i. Unlike string.Format it never throws on braces.
    /// Slots without a matching key stay in the text, and extra keys find nothing to replace.
    /// replace("Requires [ff7f00]{0}[-] Lv {1}", "Barracks", "5") returns Requires
    /// [ff7f00]Barracks[-] Lv 5.
    /// </summary>
    public static string replace(string str , params string [] keys)
    {
        // keys is null only when null is passed explicitly; a call with no extra arguments gets an
        // empty array and skips the loop. Either way str comes back unchanged, even if it is null.
        // A null str with at least one key throws NullReferenceException at the Replace call.
        if (keys != null) {
            for (int i = 0 ; i < keys.Length ;  i++){
                // Because passes run in index order, a value put in for {0} that itself contains
                // {1} is rewritten again on the next pass. {1} can't match inside {10}, since the
                // closing brace must follow the digit directly, so slots from ten upward stay
                // distinct.
                str = str.Replace("{" + i + "}", keys[i]);
            }
        }
        return str;
    }
    
   /// <summary>
   /// Renders a second count as colon-separated clock text, with hours unpadded and minutes and
   /// seconds padded to two digits. maxUnit caps how many parts are written, counting from the
   /// largest part present. With the default 3, 3725 becomes 1: with 125 left, then 02: with 5
   /// left, then 05, giving 1:02:05.
   /// </summary>
   public static string getShortTime (double time , int maxUnit = 3) {
		// A time of zero or below fails every test that follows, so it returns an empty string.
		string shortTime = string.Empty ;
		// The test is strictly greater, so exactly 3600 skips the hour part and comes out as 60:00
		// from the next two blocks.
		if (time > AN_HOUR && maxUnit > 0) {
			shortTime += (int)(time/AN_HOUR) + ":" ;
			time %= AN_HOUR ;
			maxUnit--;
		}	
		// Once an earlier part exists, shortTime.Length > 0 forces the minute part even with under
		// 60 seconds left: 3605 gives 1: then 00: then 05.
		if ((time > A_MINIUTE || shortTime.Length > 0) && maxUnit > 0) {
			int min = (int)(time/A_MINIUTE);
			// Only minutes and seconds are padded; a 12-hour value keeps two digits and a 3-hour
			// value keeps one.
			shortTime += (min < 10 ?  "0"+min : (string.Empty + min)) + ":";
			// Each separator is written with its own part, so a short maxUnit leaves a trailing
			// colon: maxUnit 2 with 3725 stops at 1:02:.
			time %= A_MINIUTE;	maxUnit--;
		}
		// Seconds are truncated, not rounded, so 59.9 gives 59. Exactly 60 is not greater than
		// A_MINIUTE, so with no earlier part it lands here and prints as 60.
		if ((time > 0 || shortTime.Length > 0) && maxUnit > 0){
			int sec = ((int)time);
			shortTime += (sec < 10 ?  "0"+sec : (string.Empty + sec)) + string.Empty;
		}
        return shortTime ;
   }

    /// <summary>
    /// Writes a second count as parts labelled D, H, M and S, emitting at most maxUnit parts from
    /// the largest down. Parts whose value is too small are skipped without using up a unit. With
    /// color true, each number is wrapped in [b][ffff00]…[-][/b] and the D, H and M labels get a
    /// trailing space; with color false the parts are joined with no separator.
    /// </summary>
    public static string getTime(double time, int maxUnit = 2, bool color = true)
    {
		string t = string.Empty ;
		// Strictly greater than a day, so exactly 86400 falls through to the hour block and prints
		// as 24H.
		if (time > A_DAY && maxUnit > 0) {
			if (!color) {
				t += (int)(time/A_DAY) + "D";
			} else {
				t += "[b][ffff00]" + (int)(time/A_DAY) + "[-][/b]D ";
			}
			// Keeping only the remainder lets each later block count what is left. For 90061 with
			// two units and no colour, this leaves 3661, the hour block leaves 61 and brings
			// maxUnit to 0, and the result is 1D1H.
			time %= A_DAY ;
			maxUnit--;
		}
		if (time > AN_HOUR && maxUnit > 0) {
			if (!color) {
				t += (int)(time/AN_HOUR) + "H";
			} else {
				t += "[b][ffff00]" + (int)(time/AN_HOUR) + "[-][/b]H ";
			}
			time %= AN_HOUR ;
			maxUnit--;
		}
		// A skipped part doesn't consume a unit, so later parts can still appear: 86430 with two
		// units gives 1D, then with 30 left the hour and minute blocks skip, and the result is
		// 1D30S.
		if (time > A_MINIUTE && maxUnit > 0) {
			if (!color) {
				t += (int)(time/A_MINIUTE) + "M";
			} else {
				t += "[b][ffff00]" + (int)(time/A_MINIUTE) + "[-][/b]M ";
			}
			time %= A_MINIUTE;	maxUnit--;
		}
		// Fractions are truncated, so 0.5 passes time > 0 and prints as 0S. Exactly 60 with no
		// larger part prints as 60S, because the minute test is strictly greater.
		if (time > 0 && maxUnit > 0){
			if (!color) {
				t += (int)(time) + "S";
			} else {
				t += "[b][ffff00]" + (int)(time) + "[-][/b]S";
			}
		}
        return t;
    }

    /// <summary>
    /// String concatenation formats each float with its default conversion, and no spaces are added
    /// after the commas, so Vector3(1, 0, 2) gives (1,0,2).
    /// </summary>
    public static string vec3ToStr(Vector3 vec)
    {
        return "(" + vec.x + "," + vec.y + "," + vec.z + ")";
    }

    /// <summary>
    /// Same layout as vec3ToStr with two components: Vector2(3, 4) gives (3,4).
    /// </summary>
    public static string vec2ToStr(Vector2 vec)
    {
        return "(" + vec.x + "," + vec.y + ")";
    }

    /// <summary>
    /// Rewrites chat text in two passes. A chain of Replace calls swaps eleven ASCII symbols for
    /// their full-width forms and deletes backslashes, then a character scan drops control codes.
    /// hi, all! becomes hi， all！. A null message throws NullReferenceException at the first
    /// Replace.
    /// </summary>
    public static string filteChatMessage(string message)
    {
        //转换全角字符
        string name = message.Replace("+", "＋");
        // Each Replace returns a new string and rescans the whole text. The order of these calls
        // doesn't change the result, because no replacement inserts a character that a later call
        // looks for.
        name = name.Replace("&", "＆");
        name = name.Replace("=", "＝");
        name = name.Replace("|", "｜");
        name = name.Replace("%", "％");
        name = name.Replace(",", "，");
        name = name.Replace(";", "；");
        name = name.Replace("!", "！");
        name = name.Replace("`", "｀");
        name = name.Replace("#", "＃");
        name = name.Replace("@", "＠");
        // Backslashes are deleted rather than mapped to a full-width form.
        name = name.Replace("\\", string.Empty);
        name = name.Replace(@"[^\w\d\s]", string.Empty);

        //转换ANSI控制符
        System.Text.StringBuilder m = new StringBuilder();
        // Works on UTF-16 code units one at a time; both halves of a surrogate pair are above 31,
        // so pairs pass through intact.
        char[] nameChars = name.ToCharArray();
        for (int i = 0; i < nameChars.Length; i++)
        {
            int c = (int)nameChars[i];
            // The dropped ranges are 0–8, 11–12 and 14–31, so tab (9), line feed (10) and carriage
            // return (13) survive, and so does 127, since only values up to 31 are tested.
            if ((c >= 0 && c <= 8) || (c >= 11 && c <= 12) || (c >= 14 && c <= 31))
            {
                continue;
            }
            m.Append(nameChars[i]);
        }

        // The result can be shorter than the input but never longer in characters, as each swap
        // maps one character to one.
        return m.ToString();
    }

    public static string getModelToRoman(int model)
    {
        // Starting from a space means every result, matched or not, is at least one character
        // long.
        string str = " ";
        switch (model)
        {
            case 0:
                str += "I";
                break;
            case 1:
                str += "II";
                break;
            case 2:
                str += "III";
                break;
            case 3:
                str += "IV";
                break;
            case 4:
                str += "V";
                break;
            case 5:
                str += "VI";
                break;
            case 6:
                str += "VII"; ;
                break;
        }

        return str;
    }

    /// <summary>
    /// Counts from 1, unlike getModelToRoman, which counts from 0: 1 to 7 become A to G with a
    /// leading space, so 2 yields " B". 0, negatives and values above 7 return " " alone.
    /// </summary>
    public static string getStrengthenToABC(int strengthen)
    {
        string str = " ";
        switch (strengthen)
        {
            case 1:
                str += "A";
                break;
            case 2:
                str += "B";
                break;
            case 3:
                str += "C";
                break;
            case 4:
                str += "D";
                break;
            case 5:
                str += "E";
                break;
            case 6:
                str += "F";
                break;
            case 7:
                str += "G"; ;
                break;
        }

        return str;
    }

    /// <summary>
    /// Returns only an opening colour tag for a quality index, never the closing [-]. The values 1
    /// to 5 choose five different tags; 0 and anything outside 1–5 keep the starting [ffffff].
    /// </summary>
    public static string getMechNameColor(int color)
    {
        string colorStr = "[ffffff]";
        switch (color)
        {
            // case 0 leaves the initial value in place, giving the same result as an unmatched
            // value.
            case 0:
                break;
            case 1:
                colorStr = "[00ff00]";
                break;
            case 2:
                colorStr = "[00ffff]";
                break;
            case 3:
                colorStr = "[ff0fff]";
                break;
            case 4:
                colorStr = "[ff8f00]";
                break;
            case 5:
                colorStr = "[ff0000]";
                break;
        }

        return colorStr;
    }
}
