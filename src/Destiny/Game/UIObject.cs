/*
 * Pool entry for UI prefabs, storing the created GameObject and an optional extra Unity object in
 * inherited fields.
 */
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// 缓存的UI对象
    /// </summary>
    public class UIObject : BaseResourceObject
    {
        public UIObject()
        {
        }


        public UIObject(GameObject go, UnityEngine.Object obj = null)
        {
            GoRes = go;
            ObjRes = obj;
        }
    }
}
