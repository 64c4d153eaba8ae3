/*
 * For the local player only, this reports the end of a destiny cooldown. It raises a
 * DestinyCDFinish event aimed at Destiny2Control, carrying the time value and the slot index read
 * from the effect parameters.
 */
using Destiny.Framework;
using System.Collections.Generic;
using UnityEngine;
namespace Destiny.Game
{
    internal class DestinyCDFinish
    {
        public DestinyCDFinish()
        {
        }
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            float cdTime = LinqHelper.GetFloat(methodValues, 0, 0f);
            int nIndex = LinqHelper.GetInt(methodValues, 1, 0);
            // Instances cast for any other gamer send nothing.
            if (instance.GamerID == LocalCache.Gamer.GamerID)
            {
                GameEvent wEv = new GameEvent();
                // The arguments are added in order, time first and then index, and the listener
                // reads them in that same order.
                wEv.addArgs(cdTime);
                wEv.addArgs(nIndex);
				ClientNotifier.GetInstance().Notify<Destiny2Control>(GameLogType.DestinyCDFinish, wEv);
            }
            return new BattleEffectResult();
        }

    }
}
