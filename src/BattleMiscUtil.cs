/*
 * Holds battle helpers: the damage rate for the current campaign type, a digit-letter encoding of
 * floats, start placement of a team's mechs by campaign type, and start points for sector
 * campaigns.
 */
using UnityEngine;

public class BattleMiscUtil {

	/// <summary>
	/// Returns 0 when no battle manager instance is set, the configured rate for the listed
	/// campaign types, and 1 for any other type.
	/// </summary>
	public static float getCurrentDamagerRate() {
		if(BattleManager.getInstance() == null)
			return 0;
		CampaignType ct = BattleManager.getInstance().getCampaignType();
		if(ct == CampaignType.PVE_ATTACK)
			return (float)DataStore.gameConfiguration.pveAttackDamageRate;
		else if(ct == CampaignType.PVE_DEFEND)
			return (float)DataStore.gameConfiguration.pveDefDamageRate;
		else if(ct == CampaignType.PVP_PLUNDER)
			return (float)DataStore.gameConfiguration.plunderDamageRate;
		else if(ct == CampaignType.PVP_DUEL_TOWER || ct == CampaignType.SOLAR_WAR)
			return (float)DataStore.gameConfiguration.duelTowerDamageRate;
		else if(ct == CampaignType.PVP_YUANZHEN)
			return (float)DataStore.gameConfiguration.burningExpeditionDamageRate;
		else
			return 1;
	}
	
	public static void doDamageOnUnit()
	{
		
	}
	
	public static void doDamageOnArea()
	{
		
	}
	
	// 0 -> b    1 -> a
	public static string encodeFloat (float num)
	{
		// The text comes from float.ToString, so the decimal separator follows the current
		// culture; 10.1 becomes "ba.a", and decodeFloat swaps the letters back before parsing.
		string temp = num.ToString ();
		return temp.Replace ('0', 'b').Replace ('1', 'a');
	}
	
	// b -> 0    a -> 1
	public static float decodeFloat (string str)
	{
		str = str.Replace ('b', '0').Replace ('a', '1');
		return float.Parse (str);
	}

	void processAutoBuildSoldier () {

	}

	public static void setMechStartPos (BattleTeam team, CampaignType type, Vector3 startPoint, Vector3 startRotate) {
		if (type == CampaignType.PVP_DUEL_TOWER || type == CampaignType.PVP_YUANZHEN || type == CampaignType.CARGO_SHIP) {

			float xOffset = 0;

			if (type == CampaignType.PVP_DUEL_TOWER) {
				xOffset = 10;
			}else if (type == CampaignType.PVP_YUANZHEN || type == CampaignType.CARGO_SHIP) {
				xOffset = 10;
			}

			BattleMech[] mechs = team.battleMechList;

			// Attackers get factor -1, so they stand on the negative x side at y rotation 90,
			// while defenders stand on the positive side at -90. Each x is the arena offset plus
			// 10, and z = (j - 2) * 6 spreads five mechs at -12, -6, 0, 6 and 12. For example, an
			// attacking first mech with offset 5 lands at (-15, 0, -12).
			int factor = 1;
			if (team.teamFaction == UnitTeamFaction.ATTACK) {
				factor = -1;
			}else {
				factor = 1;
            }

			for (int j = 0; j < mechs.Length; j++) {
				BattleMech mech = mechs[j];
				mech.unitPosition = new Vector3 (factor * mech.getArenaOffset () + factor * xOffset, 0, (j - 2) * 6);
				mech.unitRotation = new Vector3 (0, -90 * factor, 0);
			}
		}else if (type == CampaignType.PVE_ATTACK || type == CampaignType.PVP_PLUNDER || type == CampaignType.PLANET_REBEL) {
			// Only attackers are placed here. The three named main-body prefabs go to startPoint
			// minus 5 on x with born time 0.6; the rest form a z row at -5, 0, 5 and onward with
			// born times 0, 0.2 and 0.4.
			if (team.teamFaction == UnitTeamFaction.ATTACK) {
				BattleMech[] mechs = team.battleMechList;
				
				int count = 0;
				foreach (BattleMech mech in mechs) {
					if (mech.getMainBodyPrefab() == "Zuie" || mech.getMainBodyPrefab() == "Aoding" || mech.getMainBodyPrefab() == "Xianquzhe") {
						mech.unitRotation = startRotate;
						mech.unitPosition = startPoint + new Vector3 (-5, 0, 0);
						mech.bornTime = 0.6f;
					}else {
						mech.unitRotation = startRotate;
						mech.unitPosition = startPoint + new Vector3 (0, 0, count * 5 - 5);
						mech.bornTime = count * 0.2f;
						
						count++;
					}
				}
			}
		}else if (type == CampaignType.PVE_DEFEND) {
            
			int unitPerLine = 3;
			int index = 0;
              
			float unitZ = 0;
			// Only attackers move, with z cycling through 0, -10 and 10 around startPoint so every
			// fourth mech reuses the first slot; rotations are left unchanged.
			if (team.teamFaction == UnitTeamFaction.ATTACK) {
				BattleMech[] mechs = team.battleMechList;
				foreach (BattleMech mech in mechs) {
					if (index == 0) {
						unitZ = 0;
					}else if (index == 1) {
						unitZ = -10;
					}else if (index == 2) {
						unitZ = 10;
					}
					index ++;
					if (index >= unitPerLine) {
						index = 0;
					}

					mech.unitPosition = startPoint + new Vector3 (0, 0, unitZ);
				}
			}
		}else if (type == CampaignType.SOLAR_WAR) {
			float xOffset = 0;
			BattleMech[] mechs = team.battleMechList;
			
			int factor = 1;
			if (team.teamFaction == UnitTeamFaction.ATTACK) {
				factor = -1;
			}else {
				factor = 1;
			}
			
			for (int j = 0; j < mechs.Length; j++) {
				BattleMech mech = mechs[j];
				// Uses the mirrored arena layout with no extra x offset, shifted by startPoint.
				mech.unitPosition = new Vector3 (factor * mech.getArenaOffset () + factor * xOffset, 0, (j - 2) * 6) + startPoint;
				mech.unitRotation = new Vector3 (0, -90 * factor, 0);
			}
		}
	}

	/// <summary>
	/// z is 150 for attackers, 50 for defenders and 0 otherwise. Routes 1 and 2 give x bases 150
	/// and 250, any other route 50, and index adds index * 10 - 20, so a defender on route 2 with
	/// index 3 gets (260, 0, 50).
	/// </summary>
	public static Vector3 getSectorCpgStartPoint (UnitTeamFaction team, int route, int index) {
		float z = 0;
		float xBase = 50;

		float realIndex = index * 10 - 20;
		
		if (team == UnitTeamFaction.ATTACK) {
			z = 150;
        }else if (team == UnitTeamFaction.DEFEND) {
			z = 50;
        }
		if (route == 1) {
			xBase = 150;
		}else if (route == 2) {
			xBase = 250;
		}else if (route == 3) {
			xBase = 50;
		}
		
		return new Vector3 (xBase + realIndex, 0, z);
	}
}
