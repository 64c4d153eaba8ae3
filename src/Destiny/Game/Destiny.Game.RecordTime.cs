/*
 * Stores the current turn into BattleCache.TimeCounter at the slot given by parameter 0 (default
 * 0), so later effects can measure elapsed turns from it.
 */
using Destiny.Framework;
using System.Collections.Generic;
using UnityEngine;
namespace Destiny.Game
{
    internal class RecordTime
    {
        public RecordTime()
        {
        }
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            int timeIndex = LinqHelper.GetInt(methodValues, 0, 0);
            CollectionHelper.Set(BattleCache.GetInstance().TimeCounter, timeIndex, GameControl.Instance.CoreExecutor.GetTurn(true));
            return new BattleEffectResult();
        }
    }
}
