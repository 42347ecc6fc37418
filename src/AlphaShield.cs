/*
 * Runs a team-tagged shield whose hits only play a ripple effect and cause no shield damage. While
 * it is enabled, a distortion effect is added on the main camera, and it is removed again on
 * disable. init registers the shield for battle logic frames and turns its collider off. Each
 * frame resets the shield's rotation to identity.
 */
using UnityEngine;

public class AlphaShield : MonoBehaviour, BLFIShield, BattleLogicFrameInterface
{
	[HideInInspector]
	public float radius;
	private UnitTeamFaction team;
	private bool hit;
	private void OnDisable()
	{
		// Pairs with OnEnable, so each enable/disable cycle adds and then removes exactly one
		// distortion effect.
		GameRoot.mainCamera.gameObject.GetComponent<DistortionMobileCamera>().delDistortionEffect();
	}
	private void OnEnable()
	{
		GameRoot.mainCamera.gameObject.GetComponent<DistortionMobileCamera>().addDistortionEffect();
	}
	public void init(float radius, UnitTeamFaction team)
	{
		this.radius = radius;
		this.team = team;
		BattleManager.getInstance().addBattleLogicFrameUnit(this);
		// The collider is turned off at init; getCollider still returns it for callers.
		this.getCollider().enabled = false;
	}
	public Collider getCollider()
	{
		return base.gameObject.GetComponent<Collider>();
	}
	public UnitTeamFaction getTeam()
	{
		return this.team;
	}
	public void onHit(Vector3 hitPoint, DamageStruct ds)
	{
		Forcefield_Mobile componentInChildren = base.GetComponentInChildren<Forcefield_Mobile>();
		if (componentInChildren != null)
		{
			componentInChildren.OnHit(hitPoint, 0.9f);
		}
	}
	public void onBattleLogicFrame()
	{
		// Resetting world rotation every frame keeps the shield unrotated whatever its parent
		// does.
		base.transform.rotation = Quaternion.identity;
	}
}
