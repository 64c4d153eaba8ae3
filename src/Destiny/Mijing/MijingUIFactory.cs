/*
 * Instantiates UI prefabs from asset bundles under the secret-realm UI roots, with unit scale and
 * a given local position. CreateUI targets the plain UI root, and the CreateNGUI overloads target
 * the NGUI root or a supplied parent.
 */
using Destiny.Framework;
using UnityEngine;
using Destiny.Core;

namespace Destiny.Mijing
{
    public class MijingUIFactory
    {
        public static Vector3 ProgressBarPos = new Vector3(0, -390, 0);    //用采集条的高度来定义显示的位置
        public static Vector3 DefaultPos = Vector3.zero;

        public static Transform CreateUI(string strPath, Vector3 localPos)
        {
            GameObject go = AssetBundleLoader.getInstance().CreateGameObject(strPath);
            go.transform.parent = MijingUIContainer.Instance.UIRoot.transform;
            // Scale is reset after reparenting, because assigning parent keeps world scale and
            // would carry the root's scale into localScale.
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = localPos;
            return go.transform;
        }

        public static Transform CreateNGUI(string strPath, Vector3 localPos, Transform parent = null)
        {
            GameObject go = AssetBundleLoader.getInstance().CreateGameObject(strPath);
            if(parent == null)
            {
                go.transform.parent = MijingUIContainer.Instance.NGUIRoot.transform;
            }
            else
            {
                go.transform.parent = parent;
            }
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = localPos;
            return go.transform;
        }

        // At the default place under the secret realm's NGUI root.
        public static Transform CreateNGUI(string strPath)
        {
            return CreateNGUI(strPath, DefaultPos);
        }
    }
}
