/*
 * Pool entry for miscellaneous preloads, storing the created GameObject and an optional extra
 * Unity object in inherited fields.
 */
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// 缓存的其他对象
    /// </summary>
    public class OtherObject : BaseResourceObject
    {
        public OtherObject()
        {
        }


        public OtherObject(GameObject go, UnityEngine.Object obj = null)
        {
            GoRes = go;
            ObjRes = obj;
        }
    }
}
