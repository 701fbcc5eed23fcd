/*
 * Loads Unity AssetBundles from the data path and keeps them in a static cache keyed by lowercased
 * bundle name. Init unloads and empties the cache and drops the manifest. LoadManifest must run
 * before LoadAssetBundles, because dependency lookup reads the manifest. Loading walks each
 * bundle's dependencies first, so every dependency is in the cache before the bundle that needs
 * it. UnLoadAB removes one bundle from the cache unless its name is in the resident list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FENDEZA
{
    /// <summary>
    /// AB 管理器 加载卸载buddle
    /// </summary>
    public class ABManager
    {
        /// <summary>
        /// The private constructor blocks instances; all state and calls are static.
        /// </summary>
        private ABManager()
        {
        }
        //具体的资源管理
        public static AssetBundleManifest manifest = null;//总的ab包
        //当前加载的ab包
        public static Dictionary<string, AssetBundle> LoadedAssetBundle = new Dictionary<string, AssetBundle>();
        //驻留内存资源
        private static List<string> ResidentAssetBundle = new List<string>();
        /// <summary>
        /// 清空已缓存的AssetBundle
        /// </summary>
        public static void Init()
        {
            //卸载当前的Bundle
            foreach (var item in LoadedAssetBundle)
            {
                // Unload(true) also destroys every object already loaded from the bundle.
                item.Value.Unload(true);
            }
            LoadedAssetBundle.Clear();
            // UnLoadAB skips resident names. They follow the "sc_" + lowercased scene name + ".ab"
            // pattern, so "House" gives "sc_house.ab".
            ResidentAssetBundle.Add("sc_" + "House".ToLower() + ".ab");
            ResidentAssetBundle.Add("sc_" + "Courtyard".ToLower() + ".ab");
            // Nulling the manifest lets the next LoadManifest load it again, since LoadManifest
            // returns early while it is set.
            manifest = null;
        }
        public static void PreLoadAB()
        {
            // The manifest is loaded first because LoadAssetBundlesDeep asks it for dependencies.
            LoadManifest("AssetBundles");
            LoadAssetBundles(new List<string>() { "sc_" + "Update".ToLower() + ".ab" });
            LoadAssetBundles(new List<string>() { "sc_" + "Loading".ToLower() + ".ab" });
            LoadAssetBundles(new List<string>() { "a_seed.ab" });
            LoadAssetBundles(new List<string>() { "a_crop.ab" });
            LoadAssetBundles(new List<string>() { "a_thumbnail.ab" });
        }

        /// <summary>
        /// 加载总的AssetBundleManifest
        /// </summary>
        /// <param name="name"></param>
        public static void LoadManifest(string name)
        {
            // A second call is a no-op while a manifest is already held.
            if (manifest != null)
                return;
            string path = TPath.GetDataPath("AssetBundles/" + name);
            AssetBundle assetBundle = AssetBundle.LoadFromFile(path);
            manifest = assetBundle.LoadAsset<AssetBundleManifest>("AssetBundleManifest");
            // Unload(false) releases the bundle but keeps the manifest object already loaded from
            // it.
            assetBundle.Unload(false);
        }
        /// <summary>
        /// 加载初始包体  包括加载依赖资源
        /// </summary>
        /// <param name="abNames"></param>
        public static void LoadAssetBundles(List<string> abNames, System.Action onLoadCompleted = null)
        {
            LoadAssetBundlesDeep(abNames, onLoadCompleted);
        }
        /// <summary>
        /// 深入包体 加载依赖资源
        /// </summary>
        /// <param name="abNames"></param>
        private static void LoadAssetBundlesDeep(List<string> abNames, System.Action onLoadCompleted = null)
        {
            for (int i = 0; i < abNames.Count; i++)
            {
                // Names are lowercased here for the manifest lookup and the cache key. UnLoadAB
                // does not lowercase, so its callers must pass lowercase names.
                string abName = abNames[i].ToLower();
                // This check keeps Add below from throwing on a duplicate key. It also ends the
                // recursion for bundles that an earlier dependency pass already loaded.
                if (LoadedAssetBundle.ContainsKey(abName))
                    continue;
                //加载ab
                string[] dependencies = manifest.GetAllDependencies(abName);
                if (dependencies.Length != 0)
                {
                    // The recursive call gets no callback, so only the outer call's
                    // onLoadCompleted runs.
                    LoadAssetBundlesDeep(new List<string>(dependencies));
                }
                string path = TPath.GetDataPath("AssetBundles/" + abName);
                AssetBundle assetBundle = AssetBundle.LoadFromFile(path);
                LoadedAssetBundle.Add(abName, assetBundle);
            }
            // Runs synchronously once after the loop, even when every name was already cached.
            onLoadCompleted?.Invoke();
        }

        /// <summary>
        /// 卸载当前ab包
        /// </summary>
        /// <param name="abName"></param>
        /// <param name="isDestroy">是否清除内存</param>
        public static void UnLoadAB(string abName, bool isDestroy = false)
        {
            // Resident bundles are never unloaded here, whatever isDestroy is.
            if (ResidentAssetBundle.Contains(abName))
                return;
            if (!LoadedAssetBundle.ContainsKey(abName))
                return;
            Debug.Log("卸载" + abName);
            // With isDestroy false, objects already loaded from the bundle stay alive after the
            // bundle is released.
            LoadedAssetBundle[abName].Unload(isDestroy);
            LoadedAssetBundle.Remove(abName);
        }
    }
}
