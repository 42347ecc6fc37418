/*
 * Runs a shield for a building that takes damage through the building's shield values. Hits pass
 * through onHit, which plays a ripple on the building's shield center. The damage is taken from
 * m_shieldCurrent, and when that reaches zero, buildWalls is called. init supplies the source
 * building and collider and registers the shield for battle logic frames.
 */
using UnityEngine;

public class BetaShield : MonoBehaviour, BLFIShield, BattleLogicFrameInterface
{
	private BattleBuildingServlet source;
	[HideInInspector]
	public Collider betaCollider;
	private bool inited;
	/// <summary>
	/// The team comes from the source building each call, so init must have set source first.
	/// </summary>
	public UnitTeamFaction getTeam()
	{
		return this.source.getTeamFaction();
	}
	public Collider getCollider()
	{
		return this.betaCollider;
	}
	private void OnDisabled()
	{
		this.inited = false;
		// Clears inited and returns the object to the spawner.
		Game79Spawner.Destroy(base.gameObject, false);
	}
	public void init(BattleBuildingServlet s, Collider col)
	{
		this.source = s;
		this.betaCollider = col;
		BattleManager.getInstance().addBattleLogicFrameUnit(this);
		this.inited = true;
	}
	public void onHit(Vector3 hitPoint, DamageStruct ds)
	{
		Forcefield_Mobile componentInChildren = this.source.shieldCenter.GetComponent<Forcefield_Mobile>();
		if (componentInChildren != null)
		{
			componentInChildren.OnHit(hitPoint, 0.9f);
		}
		// Damage is attack minus shield defense, with a floor of 1: attack 50 against defense 30
		// takes 20, and attack 20 against 30 takes 1.
		float num = ds.attackBasic - this.source.getShieldDefend();
		if (num <= 0f)
		{
			num = 1f;
		}
		this.source.m_shieldCurrent -= num;
		// The shield is clamped at zero, and every hit that leaves it at or below zero calls
		// buildWalls again.
		if (this.source.m_shieldCurrent <= 0f)
		{
			this.source.m_shieldCurrent = 0f;
			BattleManager.getInstance().buildWalls();
		}
	}
	public virtual void onBattleLogicFrame()
	{
		if (!this.inited)
		{
			return;
		}
	}
}
