/*
 * Tints a unit according to a damage type. Parameter 0 is the damage type and parameter 1 picks
 * who is tinted: 0 for the caster, 1 for each target, and 2 for the owner of the status. Any other
 * value tints nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object=UnityEngine.Object;
using Destiny.Framework;
namespace Destiny.Game
{
    internal class SetRendererColor
    {
        public SetRendererColor()
        {
        }
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            DamageType damageType = LinqHelper.GetEnum<DamageType>(methodValues, 0);
            int target = LinqHelper.GetInt(methodValues, 1, 0);
            switch (target)
            {
                case 0:
                    instance.CasterUnit.SetColorByDamageType(damageType, true);
                    break;
                case 1:
                    // Null entries in targets are skipped, but the list itself must not be null.
                    int count = targets.Count;
                    for (int i = 0; i < count; i++)
                    {
                        if (targets[i] != null)
                        {
                            targets[i].SetColorByDamageType(damageType, true);
                        }
                    }
                    break;
                case 2:
                    // Nothing happens when there is no status or the status has no owner.
                    if (instance.Status != null && instance.Status.Owner != null)
                    {
                        instance.Status.Owner.SetColorByDamageType(damageType, true);
                    }
                    break;
            }
            return new BattleEffectResult();
        }
    }
}
