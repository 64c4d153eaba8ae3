/*
 * Spawns copies of the given target mobs for the caster's side and gives each copy a scaled share
 * of its source's attributes. Up to copyNum copies are made, one per target in list order, with
 * each spawn done by CreateUnit.ApplyBattleEffect. After each spawn, the attributes are written
 * onto targets[0]. Hit points are then set to the copy's max and rage is reset to zero.
 */
using Destiny.Framework;
using System.Collections.Generic;
using UnityEngine;
namespace Destiny.Game
{
    internal class CopyUnit
    {
        public CopyUnit()
        {
        }
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            // The effect parameters are read by position. Index 0 is the number of copies (default
            // 1), 1 the lifetime passed on to CreateUnit (default 20), 2 the copy level (default
            // 3) and 3 the attribute percentage (default 100).
            int copyNum = LinqHelper.GetInt(methodValues, 0, 1);
            float realTime = LinqHelper.GetFloat(methodValues, 1, 20f);
            int copyLevel = LinqHelper.GetInt(methodValues, 2, 3);
            float valueRate = LinqHelper.GetFloat(methodValues, 3, 100f);
            if (targets != null)
            {
                // The targets are snapshotted first because the same targets list is handed to
                // CreateUnit below. The sources must still be read from the snapshot after that
                // call.
                List<MobController> originalTargets = new List<MobController>();
                targets.ForEach(delegate(MobController mob) {
                    originalTargets.Add(mob);
                });
                int iTempIndex = 0;
                int iTempLength = originalTargets.Count;
                for (int i = 0; i < copyNum; i++)
                {
                    // Each source target yields at most one copy. With copyNum 3 and two targets,
                    // only two copies are made.
                    if (iTempIndex >= iTempLength)
                    {
                        break;
                    }

                    int mobID = originalTargets[iTempIndex].MobModel.mobID;
                    string name = originalTargets[iTempIndex].MobModel.unitTag + "_copy";
                    // The category code given to CreateUnit is 9 by default and 0 when the caster
                    // is on the enemy side.
                    int createCategory = 9;
                    if (instance.CasterUnit.Category == FacadeCategoryEnum.Enemy)
                    {
                        createCategory = 0;
                    }
                    // The CreateUnit parameters are built in this order: mob ID, tag with "_copy"
                    // appended, count 1, level, category and lifetime.
                    CreateUnit.ApplyBattleEffect(instance, targets, new List<string> { mobID.ToString(), name, 1.ToString(), copyLevel.ToString(), createCategory.ToString(), realTime.ToString() });
                    foreach (KeyValuePair<int, AttributeValue> pair in originalTargets[iTempIndex].MobModel.AttributeTable)
                    {
                        // Every attribute of the source is scaled by valueRate percent and rounded
                        // up, then written to targets[0]. For example, 15 at valueRate 50 gives
                        // 7.5, which becomes 8.
                        MobAttributeHelper.SetAttributeValue(targets[0].MobModel, pair.Key, Mathf.CeilToInt((float) (originalTargets[iTempIndex].MobModel.GetAttribute(pair.Key) * valueRate * 0.01)));
                    }
                    // HP is set after the attribute copy so the copy starts at full health under
                    // its newly copied max HP.
                    MobAttributeHelper.SetAttributeValue(targets[0].MobModel, AttributeType.HitPoint, targets[0].MobModel.GetAttribute(AttributeType.MaxHitPoint));
                    MobAttributeHelper.SetAttributeValue(targets[0].MobModel, AttributeType.Rage, 0);
                    iTempIndex++;
                }
            }
            return new BattleEffectResult();
        }
    }
}
