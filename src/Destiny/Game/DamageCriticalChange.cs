/*
 * Raises CriticalChance on the damage packet left by earlier effects by a flat amount plus
 * per-level growth. Level 2 with 100 and 50 per level adds 200. Without a packet nothing changes.
 */
using Destiny.Framework;
using UnityEngine;
using System.Collections.Generic;

namespace Destiny.Game
{
    public class DamageCriticalChange
    {
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            int addNum = LinqHelper.GetInt(methodValues, 0);

            int addNum_Level = LinqHelper.GetInt(methodValues, 1);

            int level = EffectHelper.GetLevel(instance);
            addNum += level * addNum_Level;

            if (instance.damage != null)
            {
                instance.damage.CriticalChance += addNum;
            }

            return new BattleEffectResult();
        }
    }
}
