/*
 * Adjusts each target's hit points by a percent of one of that target's own attributes plus a flat
 * amount, both growing with level. When targets is empty, instance.TargetList is used instead. A
 * single BattleDamage is reused, and its Damage is overwritten for each target before AddjustHp
 * reads it. A passive status hides the floating number.
 */
using Destiny.Framework;
using UnityEngine;
using System.Collections.Generic;

namespace Destiny.Game
{
   internal  class ChangeHP
    {
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            float hpPercent = LinqHelper.GetFloat(methodValues, 0);
            int hpValue = LinqHelper.GetInt(methodValues, 1);
            // Defaults to attribute number 2, cast straight to AttributeType.
            int basicAttType = LinqHelper.GetInt(methodValues, 2, 2);

            float hpPercentLevel = LinqHelper.GetFloat(methodValues, 3);
            int hpValueLevel = LinqHelper.GetInt(methodValues, 4);

            int level = EffectHelper.GetLevel(instance);
            hpPercent += level * hpPercentLevel;
            hpValue += level * hpValueLevel;

            bool bShowFloatHp = true;
            if (instance.Status != null && instance.Status.IsPassive)
            {
                bShowFloatHp = false;
            }

            BattleDamage damage = new BattleDamage();
            damage.SetAbilityIDorStatusID(instance);

            // targets.Count is read directly, so a non-null list is expected here.
            if (targets.Count > 0)
            {
                int totalHp;
                for (int i = 0, j = targets.Count; i < j; i++)
                {
                    MobController target = targets[i];
                    int totalAttribute = target.MobModel.GetAttribute((AttributeType)basicAttType);
                    // The percent part is truncated before the flat part is added: attribute 1234
                    // at 10 percent gives 123 + hpValue.
                    totalHp = (int)(totalAttribute * hpPercent * 0.01f) + hpValue;
                    damage.Damage = totalHp;
                    // The damage type is always Physical here, whatever the source of the change.
                    target.AddjustHp(
                            damage,
                            instance.CasterUnit,
                            DamageType.Physical,
                             false, false, bShowFloatHp);
                }
            }
            else if (instance.TargetList.Count > 0)
            {
                for (int i = 0, j = instance.TargetList.Count; i < j; i++)
                {
                    MobController target = instance.TargetList[i];
                    int totalAttribute = target.MobModel.GetAttribute((AttributeType)basicAttType);
                    int totalHp = (int)(totalAttribute * hpPercent * 0.01f) + hpValue;
                    damage.Damage = totalHp;
                    target.AddjustHp(
                             damage,
                            instance.CasterUnit,
                            DamageType.Physical,
                             false, false, bShowFloatHp);
                }
            }

            return new BattleEffectResult();
        }
    }
}
