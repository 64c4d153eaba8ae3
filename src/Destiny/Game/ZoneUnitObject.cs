/*
 * Pool entry for zone unit models, storing the created GameObject and an optional extra Unity
 * object. Callers here pass only the GameObject.
 */
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// 缓存的场景对象
    /// </summary>
    public class ZoneUnitObject : BaseResourceObject
    {
        public ZoneUnitObject()
        {
        }

        public ZoneUnitObject(GameObject go, UnityEngine.Object obj = null)
        {
            GoRes = go;
            ObjRes = obj;
        }
    }
}
