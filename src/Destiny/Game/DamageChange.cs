/*
 * Index 4 selects how the packet from earlier effects is rescaled. Indices 0 to 3 hold a flat and
 * a percent amount with their per-level growth, and index 5 a mode-specific value. Modes 1, 2 and
 * 5 look only at the first target. Modes 3 and 4 read a status on the caster.
 */
using Destiny.Framework;

using System.Collections.Generic;

namespace Destiny.Game
{
    public class DamageChange
    {
        /// <summary>
        /// Changes instance.damage and does nothing without it; the branches by changeType scale it
        /// by percent, by the target's missing health, or by status stacks.
        /// </summary>
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            int addNum = LinqHelper.GetInt(methodValues, 0);
            float adddNumPercent = LinqHelper.GetFloat(methodValues, 1);
            int addNum_Level = LinqHelper.GetInt(methodValues, 2);
            float adddNumPercent_Level = LinqHelper.GetFloat(methodValues, 3);
            int changeType = LinqHelper.GetInt(methodValues, 4);
            float changeValue = LinqHelper.GetFloat(methodValues, 5);

            int level = EffectHelper.GetLevel(instance);
            addNum += level * addNum_Level;
            adddNumPercent += level * adddNumPercent_Level;

            if (instance.damage == null)
            {
                return new BattleEffectResult();
            }

            switch (changeType)
            {
                case 0: //默认
                    //伤害变化方法，x为变化量， y为变化百分比
                    instance.damage.Damage = (int)(instance.damage.Damage * (1 + adddNumPercent * 0.01f) + addNum);
                    break;
                case 1: //目标血量百分比越低加伤害
                    if (targets != null && targets.Count > 0 && targets[0] != null)
                    {
                        float totalHp = targets[0].MobModel.GetAttribute(AttributeType.HitPoint);
                        float hp = targets[0].MobModel.GetAttribute(AttributeType.MaxHitPoint);
                        float percent = totalHp / hp;
                        // The missing health fraction is counted in steps of changeValue percent.
                        // At 400 of 1000 health with changeValue 10, that is 0.6 / 0.1 = 6 steps,
                        // and with 5 percent per step the bonus is 30 percent.
                        float extendPercent = (1 - percent) / (changeValue * 0.01f);
                        float addPercent = extendPercent * adddNumPercent;
                        // This scales the damage by 100% plus the added percent.
                        instance.damage.Damage = (int)(instance.damage.Damage * (1 + addPercent * 0.01f) + addNum);
                    }
                    break;
                case 2: //目标血量百分比越低 伤害占比越高
                    if (targets != null && targets.Count > 0 && targets[0] != null)
                    {
                        float totalHp = targets[0].MobModel.GetAttribute(AttributeType.HitPoint);
                        float hp = targets[0].MobModel.GetAttribute(AttributeType.MaxHitPoint);
                        float percent = totalHp / hp;
                        // The fraction grows as health falls: at 40 percent health it is 0.6 / 2.1
                        // ≈ 0.286. With addNum 1 the damage is scaled by about 0.714. At full
                        // health the fraction is 0.
                        float damagePercent = (1 - percent) / (1.5f + (1 - percent));
                        float damage = damagePercent * addNum;
                        instance.damage.Damage = UnityEngine.Mathf.RoundToInt(instance.damage.Damage * (1 - damage));
                    }
                    break;
                case 3:
                case 4: //自身 受到目标某BUFF影响 固定系数
                    {
                        // Mode 3 multiplies by the stack count of the caster's status whose ID is
                        // changeValue, and mode 4 by that count plus one. If the caster lacks the
                        // status, the multiplier stays 1 in both modes.
                        int statusLevel = 1;
                        int statusID = (int)changeValue;
                        for (int i = 0, j = instance.CasterUnit.StatusList.Count; i < j; i++)
                        {
                            if (instance.CasterUnit.StatusList[i].StatusID == statusID)
                            {
                                statusLevel = instance.CasterUnit.StatusList[i].StackNumber;
                                if (changeType == 4)
                                {
                                    statusLevel++;
                                }
                                break;
                            }
                        }
                        instance.damage.Damage = UnityEngine.Mathf.RoundToInt(instance.damage.Damage * statusLevel);
                    }
                    break;
                case 5: //目标 受到目标某BUFF影响 固定系数
                    {
                        if (targets != null && targets.Count > 0 && targets[0] != null)
                        {
                            int statusLevel = 0;
                            int statusID = (int)changeValue;
                            for (int i = 0, j = targets[0].StatusList.Count; i < j; i++)
                            {
                                if (targets[0].StatusList[i].StatusID == statusID)
                                {
                                    statusLevel = targets[0].StatusList[i].StackNumber;
                                    // Both parts scale per stack: 200 damage, 3 stacks, 10 percent
                                    // and 5 flat give (int)(200 * 1.3 + 15) = 275. No matching
                                    // status leaves the damage unchanged.
                                    instance.damage.Damage = (int)(instance.damage.Damage * (1 + adddNumPercent * 0.01f * statusLevel) + addNum * statusLevel);
                                    break;
                                }
                            }
                        }
                    }
                    break;
                default:
                    break;
            }

            return new BattleEffectResult();
        }
    }
}
