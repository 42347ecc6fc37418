/*
 * Records battle orders for replay, each stamped with the frame it happened on. Every factory
 * starts from generateBOReplayBase, which sets the position and frame, then adds a type and only
 * the fields that order type uses: the mech id, the soldier details, a target search or a ship
 * skill name.
 */
using UnityEngine;

/// <summary>
/// 客户端部分，用于实现战报回放
/// </summary>
public class BattleOrderReplay {
	/// <summary>
	/// Frame number the order belongs to in the replay.
	/// </summary>
	public int frame;

	public float positionX;
	public float positionY;
	public float positionZ;

	/// <summary>
	/// One of the BattleOrder TYPE_ constants; it decides which of the other fields hold meaning.
	/// </summary>
	public int type;

	public string soldierPrefab;
	public string soldierTeam;
	public int soldierCount;

	public string shipSkillName;

	public TargetFindingStruct tfs;

	/// <summary>
	/// Left false by every factory here.
	/// </summary>
	public bool played;

	/// <summary>
	/// Stays -1 for orders that do not involve a mech.
	/// </summary>
	public long mechID = -1;

	public static BattleOrderReplay generateBOReplayMechSkill(float x,float y,float z, BattleMechServlet mechS,int frame){
		BattleOrderReplay bo = generateBOReplayBase (x,y,z, frame);
		bo.type = BattleOrder.TYPE_CAST_SKILL;
		bo.mechID = mechS.getMechId();
		return bo;
	}

	public static BattleOrderReplay generateBOReplayBuySoldier(
		Vector3 pos,
		BattleSoldier sol,
		int buildCount,
		int frame){
		BattleOrderReplay bo = generateBOReplayBase (pos.x,pos.y,pos.z, frame);
		bo.type = BattleOrder.TYPE_BUY_SOLDIER;
		bo.soldierPrefab = sol.prefab;
		bo.soldierTeam = sol.teamLabel;
		bo.soldierCount = buildCount;
		return bo;
	}

	/// <summary>
	/// Picks AIR for a flying unit and GROUND otherwise. It builds the search from the order's x
	/// and z, passing that point and a value of 2 twice, and copies the unit's category into it.
	/// </summary>
	public static BattleOrderReplay generateBOReplayLockTarget(Vector3 pos, BattleUnitServlet unit, int frame){
		BattleOrderReplay bo = generateBOReplayBase (pos.x,pos.y,pos.z, frame);
		bo.type = BattleOrder.TYPE_LOCK_TARGET;
		AttackType attackType;
		if (unit.getAttrBasic ()._isFlying) {
			attackType = AttackType.AIR;
		} else {
			attackType = AttackType.GROUND;
		}
		Vector2 posPc = new Vector2 (pos.x, pos.z);
		bo.tfs = new TargetFindingStruct (unit.getTeamFaction (), attackType,posPc,2f,posPc,2f);
		bo.tfs.catagory = unit.getUnitCatagory ();
		return bo;
	}

	/// <summary>
	/// Unpacks the Vector3 and forwards to the float overload.
	/// </summary>
	public static BattleOrderReplay generateBOReplayShipSkill(
		Vector3 pos,  BattleMechServlet mechS,string skillName,int frame){
		return generateBOReplayShipSkill (pos.x,pos.y,pos.z,mechS,skillName,frame);
	}

	public static BattleOrderReplay generateBOReplayShipSkill(
		float x, float y,float z,  BattleMechServlet mechS,string skillName,int frame){
		BattleOrderReplay bo = generateBOReplayBase (x,y,z, frame);
		bo.type = BattleOrder.TYPE_CAST_SHIP_SKILL;
		bo.mechID = mechS.getMechId();
		bo.shipSkillName = skillName;
		return bo;
	}

	/// <summary>
	/// Keeps y in the order, although the lock-target search uses only x and z.
	/// </summary>
	public static BattleOrderReplay generateBOReplayBase(
		float x, float y,float z, int frame
	){
		return new BattleOrderReplay {
			positionX = x, positionY = y, positionZ = z, frame = frame
		};
	}
}
