/*
 * Pool entry for zone maps, storing the created GameObject and an optional extra Unity object.
 * Callers here pass only the GameObject.
 */
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// 缓存的场景地图
    /// </summary>
    public class ZoneMapObject : BaseResourceObject
    {
        public ZoneMapObject()
        {
        }


        public ZoneMapObject(GameObject go, UnityEngine.Object obj = null)
        {
            GoRes = go; 
            ObjRes = obj;
        }
    }
}
