using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Bundles are cached for the whole process and keyed by the exact path string, so add, get and
/// Unload must use the same path.
/// </summary>
public static class AssetBundleManager
{
    static Dictionary<string, AssetBundle> dictAssetBundles;


    static AssetBundleManager()
    {
        dictAssetBundles = new Dictionary<string, AssetBundle>();
    }

    public static bool getAssetBundle(string filepath, out AssetBundle assetBundle)
    {
        return dictAssetBundles.TryGetValue(filepath, out assetBundle);
    }

    /// <summary>
    /// Adding under a path that is already cached replaces the entry without unloading the earlier
    /// bundle.
    /// </summary>
    public static void addAssetBundle(string filepath, AssetBundle assetBundle)
    {
        dictAssetBundles[filepath] = assetBundle;
    }

    /// <summary>
    /// 手动卸载内存
    /// </summary>
    /// <param name="filepath"></param>
    /// <param name="allObjects">如果为 true, 在 AssetBundle 中的资源也会被卸载
    /// 如果 AssetBundle 内存存在任何被引用的原生对象，这将导致这些原生对象所有 MonoBehaviours 失去引用的原生Unity对象。
    /// 如果为 false, 你会卸载 AssetBundle 的头部和保持 AssetBundle 中所有已加载的资源。资源会被当作是从包中加载的单独资源。
    /// 这在你想要更改游戏关卡同时保留资源时会非常有用。
    /// 当你对 AssetBundle 中的资源做了这些，AssetBundle 的头部占用极小的内存，你可以安全地卸载这部分内存。</param>
    public static void Unload(string filepath, bool allObjects)
    {
        AssetBundle assetBundle;
        // Unknown paths are ignored. The entry is removed after unloading, so a later lookup
        // reports the bundle as missing.
        if (dictAssetBundles.TryGetValue(filepath, out assetBundle))
        {
            assetBundle.Unload(allObjects);
            assetBundle = null;
            dictAssetBundles.Remove(filepath);
        }
    }

}
