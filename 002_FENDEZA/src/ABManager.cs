/*
 * Keeps a static registry of Unity AssetBundles keyed by lowercase file name. LoadManifest must
 * run first, because LoadAssetBundles asks the manifest for each bundle's dependencies and loads
 * them before the bundle itself. PreLoadAB does this for a fixed startup set. Init unloads and
 * forgets every loaded bundle, clears the manifest and registers names that UnLoadAB will refuse
 * to release.
 */
using System;
using System.Collections.Generic;

namespace FENDEZA
{
	using UnityEngine;

	public class ABManager
	{
		public static AssetBundleManifest manifest = null;
		public static Dictionary<string, AssetBundle> LoadedAssetBundle = new Dictionary<string, AssetBundle> ();
		/// <summary>
		/// Names UnLoadAB refuses to unload, filled by Init.
		/// </summary>
		private static List<string> ResidentAssetBundle = new List<string> (); 
		private ABManager() {
		}
		public static void Init ()
		{
			foreach (var ab in LoadedAssetBundle) {
				// Unload(true) also destroys every asset already loaded from the bundle.
				ab.Value.Unload (true);
			}
			LoadedAssetBundle.Clear ();
			TImage._abDic.Clear ();

			ResidentAssetBundle.Add ("sc_" + "House".ToLower() + ".ab");
			ResidentAssetBundle.Add ("sc_" + "Courtyard".ToLower () + ".ab");

			// Clearing the manifest lets the next LoadManifest call reload it instead of returning
			// early.
			manifest = null;
		}
		public static void PreLoadAB()
        {

			LoadManifest("AssetBundles");

			List<string> abNames = new List<string>();
			// Builds the name sc_update.ab. Each later list is loaded in a separate call, so the
			// bundles load in this order, each after its dependencies.
			abNames.Add("sc_" + "Update".ToLower() + ".ab");

			LoadAssetBundles(abNames);

			
			abNames = new List<string>();
			abNames.Add("sc_" + "Loading".ToLower() + ".ab");
			
			LoadAssetBundles(abNames);

			abNames = new List<string>();
			abNames.Add("a_seed.ab");

			LoadAssetBundles(abNames);

			abNames = new List<string>();
			abNames.Add("a_crop.ab");

			LoadAssetBundles(abNames);

			abNames = new List<string>();
			abNames.Add("a_thumbnail.ab");

			LoadAssetBundles(abNames);
		}

		public static void LoadManifest (string name)
		{
			if (manifest != null)
				return;
			string path = TPath.GetDataPath ("AssetBundles/" + name);
			AssetBundle assetBundle = AssetBundle.LoadFromFile (path);
			manifest = assetBundle.LoadAsset<AssetBundleManifest> ("AssetBundleManifest");
			// Unload(false) releases the bundle file but keeps the manifest object already loaded
			// from it.
			assetBundle.Unload (false);
		}

		public static void LoadAssetBundles (List<string> abNames, Action onLoadCompleted = null)
		{
			LoadAssetBundlesDeep (abNames, onLoadCompleted);
		}

		private static void LoadAssetBundlesDeep(List<string> abNames, Action onLoadCompleted = null)
		{
			for (int i = 0; i < abNames.Count; i++)
			{
				string abName = abNames[i].ToLower ();
				if (LoadedAssetBundle.ContainsKey (abName))
                {
					continue;
				}

				// GetAllDependencies lists direct and indirect dependencies, so the recursive call
				// loads them before this bundle. Names already registered are skipped there, so a
				// shared dependency loads once.
				string[] dependencies = manifest.GetAllDependencies(abName);
				if (dependencies.Length > 0)
				{
					LoadAssetBundlesDeep(new List<string>(dependencies));
				}

				string path = TPath.GetDataPath ("AssetBundles/" + abName);

				AssetBundle assetBundle = AssetBundle.LoadFromFile (path);

				LoadedAssetBundle.Add (abName, assetBundle);
			}
			// Only the outermost call runs the callback, because recursive calls pass none.
			if (onLoadCompleted != null)
				onLoadCompleted ();
		}

		public static void UnLoadAB(string abName,bool isDestroy = false)
        {
			// abName is matched as given, not lowercased, so it must equal the lowercase key used
			// at load time.
			if (ResidentAssetBundle.Contains(abName)) return;
			if (!LoadedAssetBundle.ContainsKey(abName)) return;
			Debug.Log("卸载" + abName);
			LoadedAssetBundle[abName].Unload(isDestroy);
			LoadedAssetBundle.Remove(abName);
		}
	}
}
