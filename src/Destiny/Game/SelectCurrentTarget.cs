/*
 * Replaces the targets with the caster's current destTarget, converted to its MobController, or
 * leaves the list empty when the caster has none, then turns the caster toward the result.
 */
using System.Collections.Generic;

namespace Destiny.Game
{
    class SelectCurrentTarget
    {
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            targets.Clear();
            if (instance.CasterUnit.destTarget != null)
            {
                targets.Add(BattleHelper.GetMobController(instance.CasterUnit.destTarget));
            }
            TargetHelper.TurnToTarget(instance.CasterUnit, instance, targets);
            return new BattleEffectResult();
        }
    }
}
