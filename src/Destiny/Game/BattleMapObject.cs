/*
 * Pool entry for battle maps. The constructor stores the created GameObject and an optional extra
 * Unity object in inherited fields.
 */
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// 缓存的战场地图
    /// </summary>
    public class BattleMapObject : BaseResourceObject
    {
        public BattleMapObject()
        {
        }


        public BattleMapObject(GameObject go, UnityEngine.Object obj = null)
        {
            GoRes = go;
            ObjRes = obj;
        }

    }
}
