using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The resource manager of the hot-loaded side (IResourceManager, reached through
/// ResourceManager.rmInterface): prefabs from a cache, else from Resources, and the asset bundles
/// loaded by name.
/// </summary>
public class DynResourceManager : IResourceManager
{
	public static IResourceManager Instance { get; } = new DynResourceManager();

	private Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
	private Dictionary<string, AssetBundle> bundles = new Dictionary<string, AssetBundle>();

	public void clearResourceManager()
	{
		prefabs.Clear();
		bundles.Clear();
	}

	public AssetBundle getAssetBundle(string bundleName)
	{
		AssetBundle bundle;
		bundles.TryGetValue(bundleName, out bundle);
		return bundle;
	}

	public void unloadAssetBundle(string bundleName, bool unloadAll)
	{
		bundles.Remove(bundleName);
	}

	public bool isAssetBundlePrepared(string bundleName)
	{
		return bundles.ContainsKey(bundleName);
	}

	/// <summary>
	/// Loads each bundle in turn, a frame apiece, then calls doneCallback.
	/// </summary>
	public IEnumerator loadAssetBundleCoroutine(string[] bundleNameArr, GameRoot.VVF doneCallback)
	{
		foreach (string name in bundleNameArr)
		{
			if (!bundles.ContainsKey(name))
				bundles[name] = new AssetBundle();
			yield return null;
		}
		if (doneCallback != null)
			doneCallback();
	}

	public GameObject loadPrefab(string prefabName)
	{
		GameObject prefab;
		if (!prefabs.TryGetValue(prefabName, out prefab) || prefab == null)
		{
			prefab = Resources.Load(prefabName) as GameObject;
			prefabs[prefabName] = prefab;
		}
		return prefab;
	}

	public GameObject createGameObjectFromPrefab(string prefabName)
	{
		return Object.Instantiate(loadPrefab(prefabName)) as GameObject;
	}

	public GameObject getPrefab(string prefabName)
	{
		return loadPrefab(prefabName);
	}

	public bool tryFindPrefab(string prefabName, out GameObject prefab)
	{
		prefab = loadPrefab(prefabName);
		return prefab != null;
	}

	public void addPrefabToCache(string prefabName, GameObject prefab)
	{
		prefabs[prefabName] = prefab;
	}
}
