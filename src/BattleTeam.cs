/*
 * A battle team: a label, a name, a side and an RGB color packed into an int, plus separate lists
 * of buildings, soldiers, mechs and ship skills. battleUnits joins the three unit lists into one
 * array, and the teamFaction and color properties convert side and intColor in both directions.
 */
using UnityEngine;

public class BattleTeam : DataObject{
	public string teamLabel{get;set;}
	public int intColor{get;set;}
	public string name{get;set;}
	public int side{get;set;} // 0 = left,1 = right
	public bool staticFlag { get; set; }

	public BattleBuilding[] battleBuildingList{get;set;}
	public BattleSoldier[] battleSoldierList{get;set;}
	public BattleMech[] battleMechList{get;set;}
	public BattleShipSkill[] battleShipSkillList{get;set;}

	/// <summary>
	/// Copies buildings, then soldiers, then mechs, counting a null list as length 0. For example,
	/// 2 buildings, null soldiers and 3 mechs give 5 units. Ship skills are not included. When all
	/// three lists are null, it logs a warning and returns an empty array.
	/// </summary>
	public BattleUnit[] battleUnits{
		get{
			if (battleBuildingList == null 
				&& battleSoldierList == null 
				&& battleMechList == null) {
				Debug.Log ("warning : no battle unit found in team");
				return new BattleUnit[]{ };
			}
			int n = 0;
			BattleUnit[] units = new BattleUnit[
				(battleBuildingList != null ? battleBuildingList.Length : 0)
				+ (battleSoldierList != null ? battleSoldierList.Length : 0)
				+ (battleMechList != null ? battleMechList.Length : 0)];
			if (battleBuildingList != null) {
				foreach (BattleUnit tmp in battleBuildingList) {
					units [n] = tmp;
					n++;
				}
			}
			if (battleSoldierList != null) {
				foreach (BattleUnit tmp in battleSoldierList) {
					units [n] = tmp;
					n++;
				}
			}
			if (battleMechList != null) {
				foreach (BattleUnit tmp in battleMechList) {
					units [n] = tmp;
					n++;
				}
			}
			return units;
		}
	}

	/// <summary>
	/// A direct cast of side, so the faction values follow 0 = left and 1 = right.
	/// </summary>
	public UnitTeamFaction teamFaction{
		get{
			return (UnitTeamFaction)side;
		}
		set{
			side = (int)value;
		}
	}

	/// <summary>
	/// intColor is packed as 0xRRGGBB. For example, 0xFF8000 reads as (1, 0.502, 0). The setter
	/// truncates each channel times 255 and drops alpha. A channel above 1 spills into the next
	/// byte.
	/// </summary>
	public Color color {
		get{
			return new Color (
				((intColor&0xff0000) >> 16)/255.0f, 
				((intColor&0xff00) >> 8)/255.0f, 
				(intColor&0xff)/255.0f
			);
		}
		set{
			intColor = ((int)(value.r * 255) << 16) + ((int)(value.g * 255) << 8) + (int)(value.b * 255);
		}
	}
}
