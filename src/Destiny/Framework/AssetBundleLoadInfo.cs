/*
 * Plain data record pairing a source path with an asset bundle path and a flag.
 */
using UnityEngine;

namespace Destiny.Framework
{
    public class AssetBundleLoadInfo
    {
        public string Src;              //使用源路径
        public string AssetBundleName;  //assetbundle路径
        public bool NeedAssetBundle;
    }
}
