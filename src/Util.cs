using UnityEngine;

/// <summary>
/// Small helpers: stepping values toward a target each frame, the gem price of resources, the
/// credit check and making an object from a prefab.
/// </summary>
public static class Util
{
	/// <summary>
	/// Gems per resource unit: 100 gas or crystal cost one gem, rounded up.
	/// </summary>
	private const double RESOURCES_PER_GEM = 100;

	/// <summary>
	/// Moves value toward target by at most maxDelta, landing exactly on it.
	/// </summary>
	public static float moveTo(float value, float target, float maxDelta)
	{
		return Mathf.MoveTowards(value, target, maxDelta);
	}

	/// <summary>
	/// Moves value toward target by a fixed step, landing exactly on it.
	/// </summary>
	public static float pushTo(float value, float target, float step)
	{
		return Mathf.MoveTowards(value, target, step);
	}

	/// <summary>
	/// Eases value toward target: each call covers 1/divisor of the remaining distance, but at least
	/// minStep, and lands exactly on the target.
	/// </summary>
	public static float pushTo(float value, float target, float divisor, float minStep)
	{
		float distance = Mathf.Abs(target - value);
		return Mathf.MoveTowards(value, target, Mathf.Max(distance / divisor, minStep));
	}

	public static Vector3 pushTo(Vector3 value, Vector3 target, float divisor, float minStep)
	{
		float distance = Vector3.Distance(value, target);
		return Vector3.MoveTowards(value, target, Mathf.Max(distance / divisor, minStep));
	}

	/// <summary>
	/// Gems that buy the given amount of gas or crystal; nothing for no shortfall.
	/// </summary>
	public static int calcResourceToGems(double resource)
	{
		if (resource <= 0)
			return 0;
		return (int)System.Math.Ceiling(resource / RESOURCES_PER_GEM);
	}

	/// <summary>
	/// True when the player has the credit (gems); otherwise the not-enough tip offers a recharge.
	/// </summary>
	public static bool playerCreditEnough(int need)
	{
		if (DataStore.currentPlayer.token >= need)
			return true;
		TipUtil.createCommonTip(StringConstants.TOEKN_NOTENOUGH_INFO, RechargeUI.openRechargeUI, null, null, null);
		return false;
	}

	/// <summary>
	/// Makes an object from the named prefab under parent, at the given local position and rotation.
	/// </summary>
	public static GameObject createGameObject(string prefabName, Vector3 localPosition, Quaternion localRotation, GameObject parent)
	{
		GameObject go = Game79Spawner.Spawn(ResourceManager.loadPrefab(prefabName));
		go.transform.parent = parent.transform;
		go.transform.localPosition = localPosition;
		go.transform.localRotation = localRotation;
		return go;
	}
}
