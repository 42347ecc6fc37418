// Stand-in for the Unity engine: a physics body; there is no physics simulation here, so forces are not applied.
namespace UnityEngine
{
	public sealed class Rigidbody : Component
	{
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
		{
		}
	}
}
