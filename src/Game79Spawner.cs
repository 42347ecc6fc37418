using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Object pool that stands in for Instantiate and Destroy. A pooled object is deactivated on
/// Destroy and handed out again by the next Spawn of the same prefab; with pool false both fall
/// back to a plain Instantiate and Destroy.
/// </summary>
public static class Game79Spawner
{
	private static Dictionary<GameObject, List<GameObject>> idle = new Dictionary<GameObject, List<GameObject>>();
	private static Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject>();

	public static GameObject Spawn(GameObject prefab)
	{
		return Spawn(prefab, true);
	}

	public static GameObject Spawn(GameObject prefab, bool pool)
	{
		return Spawn(prefab, prefab.transform.position, prefab.transform.rotation, pool);
	}

	public static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation)
	{
		return Spawn(prefab, position, rotation, true);
	}

	public static GameObject Spawn(GameObject prefab, Vector3 position, Vector3 eulerAngles, bool pool)
	{
		return Spawn(prefab, position, Quaternion.Euler(eulerAngles), pool);
	}

	public static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation, bool pool)
	{
		List<GameObject> list;
		if (pool && idle.TryGetValue(prefab, out list))
		{
			list.RemoveAll(o => o == null);
			if (list.Count > 0)
			{
				GameObject reused = list[list.Count - 1];
				list.RemoveAt(list.Count - 1);
				reused.transform.parent = null;
				reused.transform.position = position;
				reused.transform.rotation = rotation;
				reused.SetActive(true);
				return reused;
			}
		}
		GameObject go = Object.Instantiate(prefab, position, rotation) as GameObject;
		if (pool)
			prefabOf[go] = prefab;
		return go;
	}

	public static void Destroy(GameObject go)
	{
		Destroy(go, true);
	}

	public static void Destroy(GameObject go, bool pool)
	{
		if (go == null)
			return;
		GameObject prefab;
		if (!pool || !prefabOf.TryGetValue(go, out prefab) || prefab == null)
		{
			prefabOf.Remove(go);
			Object.Destroy(go);
			return;
		}
		go.SetActive(false);
		List<GameObject> list;
		if (!idle.TryGetValue(prefab, out list))
			idle[prefab] = list = new List<GameObject>();
		if (!list.Contains(go))
			list.Add(go);
	}
}
