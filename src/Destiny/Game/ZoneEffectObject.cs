/*
 * Pool entry for zone effects, storing the created GameObject and an optional extra Unity object.
 * Callers here pass only the GameObject.
 */
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// 缓存的场景特效
    /// </summary>
    public class ZoneEffectObject : BaseResourceObject
    {
        public ZoneEffectObject()
        {
        }

        public ZoneEffectObject(GameObject go, UnityEngine.Object obj = null)
        {
            GoRes = go;
            ObjRes = obj;
        }
    }
}
