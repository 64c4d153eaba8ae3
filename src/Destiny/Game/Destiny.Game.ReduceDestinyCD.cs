/*
 * Shortens a destiny slot's cooldown for the local player. The parameters are the slot index, a
 * time in seconds and a stone effect type. The seconds are converted to turns and passed to
 * Destiny2Manager as a negative change.
 */
using Destiny.Framework;
using System.Collections.Generic;
using UnityEngine;
namespace Destiny.Game
{
    internal class ReduceDestinyCD
    {
        public ReduceDestinyCD()
        {
        }
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            int destinyIndex = LinqHelper.GetInt(methodValues, 0, 0);
            float cdTime = LinqHelper.GetFloat(methodValues, 1, 1f);
            StoneEffectType eType = LinqHelper.GetEnum<StoneEffectType>(methodValues, 2);
            if (instance.GamerID == LocalCache.Gamer.GamerID)
            {
                // The turn count is truncated and then negated. With a TurnPerSeconds of 10, a
                // cdTime of 1.5 sends -15.
                int turns = (int)(cdTime * TurnManager.TurnPerSeconds);
                turns = -turns;
                Destiny2Manager.ChangeDestinyDataByID(destinyIndex, turns, eType);
            }
            return new BattleEffectResult();
        }
    }
}
