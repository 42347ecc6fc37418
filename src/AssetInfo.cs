/*
 * Holds one asset's identity, path, dependencies and bundle-loading state as plain public fields.
 */
using UnityEngine;

public class AssetInfo
{
    public string guid;
    public string name;
    public string path;
    public string[] dependencies;
    public string bundleName;
    public bool loadedFromBundle;
}
