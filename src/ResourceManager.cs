/*
 * A static front for resource loading that forwards each call to an IResourceManager. That
 * instance is obtained through AssetManager reflection from the static Instance property of a
 * class named DynResourceManager. It is fetched on first use and then reused. Two obsolete helpers
 * map onto loadPrefab, and refreshPrefabPathConfig returns null without calling anything.
 */
using System.Collections;
using System.Reflection;
using LitJson;
using UnityEngine;

public static class ResourceManager
{
    private static IResourceManager _rmInterface;


    private static T getStaticProperty<T>(string propName)
    {
        return AssetManager.getStaticProperty<T>("DynResourceManager", propName, BindingFlags.Static | BindingFlags.Public);
    }

    public static IResourceManager rmInterface
    {
        get
        {
            // Only a non-null result is kept, so a lookup that yields null is tried again on the
            // next access.
            if (_rmInterface == null)
            {
                _rmInterface = getStaticProperty<IResourceManager>("Instance");
            }
            return _rmInterface;
        }
    }

    public static void clearResourceManager()
    {
        rmInterface.clearResourceManager();
    }

    public static AssetBundle getAssetBundle(string bundleName)
    {
        return rmInterface.getAssetBundle(bundleName);
    }

    public static void unloadAssetBundle(string bundleName, bool unloadAll)
    {
        rmInterface.unloadAssetBundle(bundleName, unloadAll);
    }

    public static bool isAssetBundlePrepared(string bundleName)
    {
        return rmInterface.isAssetBundlePrepared(bundleName);
    }

    public static IEnumerator loadAssetBundleCoroutine(string[] bundleNameArr, GameRoot.VVF doneCallback)
    {
        return rmInterface.loadAssetBundleCoroutine(bundleNameArr, doneCallback);
    }

    public static GameObject loadPrefab(string prefabName)
    {
        return rmInterface.loadPrefab(prefabName);
    }

    public static GameObject createGameObjectFromPrefab(string prefabName)
    {
        return rmInterface.createGameObjectFromPrefab(prefabName);
    }

    [System.Obsolete]
    public static GameObject getPrefab(string prefabName)
    {
        return rmInterface.loadPrefab(prefabName);
    }

    /// <summary>
    /// Returns true when loadPrefab gives a non-null object; prefab is assigned in both cases.
    /// </summary>
    [System.Obsolete]
    public static bool tryFindPrefab(string prefabName, out GameObject prefab)
    {
        prefab = rmInterface.loadPrefab(prefabName);
        return prefab != null;
    }

    public static void addPrefabToCache(string prefabName, GameObject prefab)
    {
        rmInterface.addPrefabToCache(prefabName, prefab);
    }

    public static JsonData refreshPrefabPathConfig()
    {
        return null;
    }
}
