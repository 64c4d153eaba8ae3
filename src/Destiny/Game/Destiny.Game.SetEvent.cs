/*
 * Writes an integer value into BattleCache.Events at the index given by parameter 0. The value
 * comes from parameter 1, and both default to 0. Other effects can read the entry as a shared
 * battle flag.
 */
using Destiny.Framework;
using System.Collections.Generic;
using UnityEngine;
namespace Destiny.Game
{
    internal class SetEvent
    {
        public SetEvent()
        {
        }
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            int eventIndex = LinqHelper.GetInt(methodValues, 0, 0);
            int eventVal = LinqHelper.GetInt(methodValues, 1, 0);
            CollectionHelper.Set(BattleCache.GetInstance().Events, eventIndex, eventVal);
            return new BattleEffectResult();
        }
    }
}
