/*
 * Callback signature that takes one AssetBundle and returns nothing.
 */
using UnityEngine;

namespace Destiny.Framework
{
    public delegate void AssetBundleLoadDone(AssetBundle bundle);
}
