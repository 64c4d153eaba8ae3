/*
 * Restores the targets saved at first selection, preferring the status's SelectTargets over the
 * cast ability's. The ability list is used only when the status or its list is null, and with
 * neither the result is an empty list.
 */
using System.Collections.Generic;

namespace Destiny.Game
{
    class SelectFirstTargets
    {
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            targets.Clear();
            if (instance.Status != null && instance.Status.SelectTargets != null)
            {
                targets.AddRange(instance.Status.SelectTargets);
            }
            else if (instance.CastAbility != null && instance.CastAbility.SelectTargets != null)
            {
                targets.AddRange(instance.CastAbility.SelectTargets);
            }
            return new BattleEffectResult();
        }
    }
}
