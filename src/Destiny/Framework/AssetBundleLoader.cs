using System;
using System.Collections.Generic;
using UnityEngine;

namespace Destiny.Framework
{
    /// <summary>
    /// Loads assets by their Resources path: from a downloaded bundle when bundles are enabled and
    /// the bundle list names one for the path, else from Resources; and makes copies of prefabs.
    /// A component on a kept object: callers hand it on where a MonoBehaviour is asked for.
    /// </summary>
    public class AssetBundleLoader : MonoBehaviour
    {
        /// <summary>
        /// Set by the server's version reply.
        /// </summary>
        public static bool EnableAssetbundle = false;

        private static AssetBundleLoader _instance;

        private List<AssetBundleLoadInfo> _bundleList = new List<AssetBundleLoadInfo>();

        public static AssetBundleLoader getInstance()
        {
            if (_instance == null)
            {
                GameObject go = new GameObject("AssetBundleLoader");
                UnityEngine.Object.DontDestroyOnLoad(go);
                _instance = go.AddComponent<AssetBundleLoader>();
            }
            return _instance;
        }

        /// <summary>
        /// Takes the bundle list AssetBundleManager has read.
        /// </summary>
        public void scanAssetBundle()
        {
            List<AssetBundleLoadInfo> list = AssetBundleManager.getInstance().listLoadInfoAll;
            _bundleList = list == null ? new List<AssetBundleLoadInfo>() : new List<AssetBundleLoadInfo>(list);
        }

        public UnityEngine.Object GetLoadGameObject(string path, Type type = null)
        {
            UnityEngine.Object asset = EnableAssetbundle ? LoadFromBundle(path) : null;
            if (asset == null)
            {
                asset = type == null ? Resources.Load(path) : Resources.Load(path, type);
            }
            if (asset == null)
            {
                Logger.Log("Asset not found: ", path);
            }
            return asset;
        }

        /// <summary>
        /// A copy of the prefab at path, placed at x, y, z; null when there is no such prefab.
        /// </summary>
        public GameObject CreateGameObject(string path, float x = 0, float y = 0, float z = 0)
        {
            GameObject prefab = GetLoadGameObject(path, typeof(GameObject)) as GameObject;
            if (prefab == null)
            {
                return null;
            }
            return UnityEngine.Object.Instantiate(prefab, new Vector3(x, y, z), prefab.transform.rotation) as GameObject;
        }

        /// <summary>
        /// The bundle of an asset is the file named after its short name, in the folder of the
        /// first list entry whose source path the asset's path starts with.
        /// </summary>
        private UnityEngine.Object LoadFromBundle(string path)
        {
            AssetBundleLoadInfo info = _bundleList.Find(t => path.StartsWith(t.Src, StringComparison.OrdinalIgnoreCase));
            if (info == null)
            {
                return null;
            }
            string name = AssetBundleManager.GetShortNameByFilePath(path);
            string file = info.AssetBundleName + "/" + name;
            if (!BundleFileUtils.checkFileExist(file))
            {
                return null;
            }
            AssetBundle bundle = AssetBundle.LoadFromFile(BundleFileUtils.GetFilePath(file));
            if (bundle == null)
            {
                return null;
            }
            UnityEngine.Object asset = bundle.LoadAsset(name);
            bundle.Unload(false);
            return asset;
        }
    }
}
