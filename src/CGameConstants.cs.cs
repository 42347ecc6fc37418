/*
 * Holds shared game tuning values, asset-bundle locations and UI and HP-bar sizes as static
 * fields, plus two helpers that convert between manor grid coordinates and world positions through
 * MANOR_GRID_SIZE. The path and URL fields are built once from Unity's streaming-assets and
 * persistent-data folders when the class is first used. LocalABURL decides on each read whether to
 * add a file scheme. The grid helpers share no state beyond these constants.
 */
using UnityEngine;
using System.IO;

public class GameConstants
{
	public const float DAMAGE_OVER_TIME_REFRESH_INTERVAL = 1;

	public static readonly string LocalABPath = Path.Combine(Application.streamingAssetsPath, "AssetBundle");
	/// <summary>
	/// Stored without a scheme and with a trailing slash so bundle names can be appended directly;
	/// it is read only through LocalABURL.
	/// </summary>
	private static string _LocalABURL = Application.streamingAssetsPath + "/AssetBundle/";
	public static string LocalABURL
	{
		get
		{
			if (_LocalABURL.IndexOf("://") == -1 && (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.IPhonePlayer))
				return "file://" + _LocalABURL;
			else
				return _LocalABURL;
		}
	}
	public static readonly string DynABPath = Application.persistentDataPath;
	public static readonly string DynABURL = "file://" + Application.persistentDataPath + "/";

	public static readonly bool skipMovie = false;

	public static readonly string MANOR_SCENE_NAME = "ManorScene3";
	public static readonly float LOGIC_FRAME_INTERVAL = 0.0166f;
	public static readonly float GUIDE_UI_FRAME_INTERVAL = 0.0166f;
	public static readonly float LOGIC_FRAME_INTERVAL_MAX = 0.0333f;

	public static readonly int HLSMAX = 255;
	public static readonly int RGBMAX = 255;

	public static readonly string ANI_LABEL_RUN = "run";
	public static readonly string ANI_LABEL_ATTACK = "attack";
	public static readonly string ANI_LABEL_IDLE = "stand";
	public static readonly string ANI_LABEL_DIE = "die";
	public static readonly string ANI_LABEL_SKILL = "skill";

	public static readonly float REPATH_CD_DEFAULT = 3f;
	public static readonly float DESTRUCT_DELAY_DEFAULT = 6f;

	public static readonly float FIND_ENEMY_CD = 0.5f;
	public static readonly float FIND_ENEMY_CD_NO_TARGET = 0.2f;

	public static readonly float BUY_SOLDIER_RANGE = 27f;

	public static readonly float MANA_REGEN_DEFAULT = 67f;

	public static readonly float DEFAULT_FLY_HEIGHT = 5f;
	public static readonly float FLY_MESH_OFFSET = 5f;

	public static readonly float DEFENDE_MECH_SEARCH_RANGE = 25f;
	public static readonly float DEFENDE_SOLDIER_SEARCH_RANGE = 25f;

	public static readonly int YUAN_ZHENG_STAGE_COUNT = 15;

	public static readonly float KILL_MONEY_FACTOR = 1;

	public static readonly float FOCUS_TARGET_DURATION = 5.0f;
	public static readonly float FOCUS_TARGET_COOLDOWN = 10.0f;

	public static readonly float BATTLE_RESULT_DELAY_TIME = 2f;

	public static readonly string DEFAULT_ATTACK_TEAM_LABEL = "defaultAttackTeam";
	public static readonly string DEFAULT_DEFEND_TEAM_LABEL = "defaultDefendTeam";

	/// <summary>
	/// Cell edge length in world units, used by both grid helpers below; 40 cells of this size, as
	/// in the length fields, come to 100 world units.
	/// </summary>
	public static readonly float MANOR_GRID_SIZE = 2.5f;
	public static readonly int MANOR_GRID_LENGTH_X = 40;
	public static readonly int MANOR_GRID_LENGTH_Y = 40;

	public static readonly float AUTO_BUILD_SOLDIER_CD = 1.0f;  //Tower auto build soldier cd
	public static readonly int MANOR_BUILDING_EXTEND_LENGTH = 8;

	public static readonly float HP_BAR_SCALE_ORIGINAL_H = 1.5f;
	public static readonly float HP_BAR_SCALE_ORIGINAL_V = 0.1f;
	public static readonly int HP_BAR_TILE_WIDTH = 6;
	public static readonly int HP_BAR_TILE_HEIGHT = 8;
	/// <summary>
	/// Equals six tiles of HP_BAR_TILE_WIDTH.
	/// </summary>
	public static readonly int HP_BAR_TOTAL_WIDTH = 36;

	public static readonly int DISIGN_RESOLUTION_FOR_UI_HEIGHT = 640;
	public static readonly int DISIGN_RESOLUTION_FOR_UI_WIDTH = 1136;
	public static readonly int DISIGN_RESOLUTION_FOR_UI_WIDTH_MIN = 853;

	public static readonly float MONEY_RECOVERY_SPEED = 0.25f;
	public static readonly int MONEY_RECOVERY_SPACE = 100;

	public static readonly float ATTACK_SCAN_RANGE = 16.0f;

	public static readonly int SlEEP_TIME_OUT = 300;

	public static readonly float BUILDING_LEVE_SCALE_FACTOR = 0.004f;

	//充值相关
	public static readonly string[] CREDIT_ITEM_ICON_NAMES = new string[]{"credit_item_1","credit_item_2","credit_item_3","credit_item_4","credit_item_5","credit_item_6","credit_item_7"};
	public static readonly string CREDIT_ITEM_ICON_NAME_MONTH_CARD = "credit_item_month_card";
	public static readonly string CREDIT_ITEM_ICON_NAME_WEEK_CARD = "credit_item_week_card";

	public static readonly string CREDIT_ITEM_CORNER_DOUBLE = "credit_item_corner_double";
	public static readonly string CREDIT_ITEM_CORNER_RECOMMEND = "credit_item_corner_recommand";

	public static Vector3 getPositionFromGrid(float gridX, float gridY, float gridZ)
	{
		// Scales each grid axis by MANOR_GRID_SIZE, so grid (4, 0, 2) maps to world (10, 0, 5).
		return new Vector3(gridX*MANOR_GRID_SIZE, gridY*MANOR_GRID_SIZE, gridZ*MANOR_GRID_SIZE);
	}

	public static Vector3 getGridFromPosition(float posX, float posY, float posZ)
	{
		// Each coordinate is truncated to an int before the float division, and the quotient is
		// not rounded: posX 6.9 becomes 6 / 2.5 = 2.4, and -3.7 becomes -3 / 2.5 = -1.2.
		return new Vector3((int)posX/MANOR_GRID_SIZE, (int)posY/MANOR_GRID_SIZE, (int)posZ/MANOR_GRID_SIZE);
	}
}
