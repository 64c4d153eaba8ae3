/*
 * Instantiates a map object from an asset bundle path and parents it under the secret-realm root
 * prefab.
 */
using Destiny.Framework;
using UnityEngine;
using Destiny.Core;

namespace Destiny.Mijing
{
    public class MijingMapFactory
    {
        public static GameObject CreateMap(string pMapPath)
        {
            GameObject go = AssetBundleLoader.getInstance().CreateGameObject(pMapPath);
            go.transform.parent = MijingCache.Instance.MijingPrefab.transform;
            return go;
        }
    }
}
