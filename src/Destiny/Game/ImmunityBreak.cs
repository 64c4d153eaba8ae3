/*
 * Marks every non-null target with ImmunityBreak. A null or empty list does nothing, and the
 * result is always empty.
 */
using System.Collections.Generic;
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// 击破霸体效果
    /// </summary>
    class ImmunityBreak
    {
        public ImmunityBreak() { }

        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets,
            List<string> methodValues)
        {
            if (targets == null||targets.Count==0)
            {
                return new BattleEffectResult();
            }
            for (int i = 0; i < targets.Count; i++)
            {
                if (targets[i] == null)
                {
                    continue;
                }
                targets[i].ImmunityBreak = true;
            }
            return new BattleEffectResult();
        }
    }
}
