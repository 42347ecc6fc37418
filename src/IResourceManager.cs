/*
 * Contract for asset bundle and prefab loading. Bundles are fetched, checked, loaded by a
 * coroutine that calls a done callback, and unloaded. Prefabs are loaded, added to a cache with
 * addPrefabToCache and turned into GameObjects.
 */
using UnityEngine;
using System.Collections;

public interface IResourceManager {
    void clearResourceManager();
	AssetBundle getAssetBundle(string bundleName);
    void unloadAssetBundle(string bundleName, bool unloadAll);
	bool isAssetBundlePrepared(string bundleName);
	IEnumerator loadAssetBundleCoroutine(string[] bundleNameArr, GameRoot.VVF doneCallback);
	//读的是缓存中的，如果就缓存中没有 就读Asset Bundle的
	GameObject loadPrefab(string prefabName);
	GameObject createGameObjectFromPrefab(string prefabName);
	[System.Obsolete("getPrefab is obsolete, use createGameObjectFromPrefab please")]
	GameObject getPrefab(string prefabName);
	[System.Obsolete("tryFindPrefab is obsolete, use createGameObjectFromPrefab please")]
	bool tryFindPrefab(string prefabName, out GameObject prefab);
	void addPrefabToCache(string prefabName, GameObject prefab);
}
