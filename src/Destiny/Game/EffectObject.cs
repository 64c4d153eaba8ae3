/*
 * Pool entry for effects that also records a group number, which PreLoadBattleEffect uses to find
 * and prune the entries it loaded.
 */
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// 缓存的特效
    /// </summary>
    public class EffectObject : BaseResourceObject
    {
        public EffectObject()
        {
        }

        public EffectObject(GameObject go, UnityEngine.Object obj = null, int group = 0)
        {
            GoRes = go;
            ObjRes = obj;
            Group = group;
        }
    }
}
