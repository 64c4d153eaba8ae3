/*
 * Pool entry for tower models, storing the created GameObject and an optional extra Unity object
 * in inherited fields.
 */
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// 缓存的玩家背景塔对象
    /// </summary>
    public class TowerObject : BaseResourceObject
    {
        public TowerObject()
        {
        }


        public TowerObject(GameObject go, UnityEngine.Object obj = null)
        {
            GoRes = go;
            ObjRes = obj;
        }
    }
}
