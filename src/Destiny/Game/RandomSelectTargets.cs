/*
 * Picks up to num random units from the camp chosen by the first parameter, after narrowing that
 * camp by mode. Mode 0 keeps units within a distance of the caster, mode 1 keeps units whose
 * current target is not the caster, and any other mode leaves no candidates. The chosen units
 * replace the incoming targets and go through the shared filter, and the caster turns toward them.
 */
using Destiny.Framework;
using System.Collections.Generic;

namespace Destiny.Game
{
    public class RandomSelectTargets
    {
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            int campType = LinqHelper.GetInt(methodValues, 0, 1);
            int num = LinqHelper.GetInt(methodValues, 1, 1);
            int mode = LinqHelper.GetInt(methodValues, 2, 0);
            float distance = LinqHelper.GetFloat(methodValues, 3, -1f);
            if (targets == null)
            {
                targets = new List<MobController>();
            }
            List<MobController> targetBySelectTargetCamp = UnitContainer.Instance.GetTargetBySelectTargetCamp((SelectTargerCampEnum)campType, instance.CasterUnit.listFriendCategory, instance.CasterUnit.listTargetCategory);
            TargetHelper.TargetListFilter(targetBySelectTargetCamp);
            List<MobController> list = new List<MobController>();
            switch (mode)
            {
                case 0:
                    {
                        // A distance of 0 means the caster's AttackRange scaled by 0.01 is used
                        // instead, so an AttackRange of 500 gives 5.
                        if (distance == 0f)
                        {
                            distance = instance.CasterUnit.MobModel.GetAttribute(AttributeType.AttackRange) * 0.01f;
                        }
                        // A positive distance grows by the RangePercent bonus applied as a plain
                        // fraction, so 5 with a bonus of 0.2 becomes 6. A negative distance, such
                        // as the default -1, skips the range test and accepts every unit.
                        if (distance > 0f)
                        {
                            float value = DestinyAbilityEnhanceManager.GetValue(DestinyEnhanceType.RangePercent, instance, null);
                            distance *= (1f + value);
                        }
                        int count = targetBySelectTargetCamp.Count;
                        for (int i = 0; i < count; i++)
                        {
                            // The gap measured is between edges: the center distance from
                            // GetDistanceInBoundaryY minus both radii.
                            if (distance > 0f && TargetHelper.GetDistanceInBoundaryY(targetBySelectTargetCamp[i].transform.position, instance.CasterUnit.transform.position) - targetBySelectTargetCamp[i].MobModel.radius - instance.CasterUnit.MobModel.radius <= distance)
                            {
                                list.Add(targetBySelectTargetCamp[i]);
                            }
                            else if (distance <= 0f)
                            {
                                list.Add(targetBySelectTargetCamp[i]);
                            }
                        }
                        break;
                    }

                case 1:
                    {
                        int count = targetBySelectTargetCamp.Count;
                        for (int i = 0; i < count; i++)
                        {
                            // Units are compared by name, so any unit whose destTarget has the
                            // caster's name counts as targeting the caster and is left out.
                            if (targetBySelectTargetCamp[i].destTarget == null || targetBySelectTargetCamp[i].destTarget.name != instance.CasterUnit.name)
                            {
                                list.Add(targetBySelectTargetCamp[i]);
                            }
                        }
                        break;
                    }
            }
            targets.Clear();
            int index = 0;
            // Each pick removes the unit from list, so no unit repeats, and the loop ends early
            // when the candidates run out.
            for (int i = 0; i < num; i++)
            {
                if (list.Count == 0)
                {
                    break;
                }
                index = MathHelper.GetRandom(0, list.Count - 1);
                targets.Add(list[index]);
                list.RemoveAt(index);
            }
            TargetHelper.TargetListFilter(targets);
            TargetHelper.TurnToTarget(instance.CasterUnit, instance, targets);
            return new BattleEffectResult();
        }
    }
}
