using UnityEngine;

/// <summary>
/// A battle shield that projectiles test against and hit.
/// </summary>
public interface BLFIShield
{
	Collider getCollider();
	void onHit(Vector3 hitPoint, DamageStruct ds);
}
