/*
 * Holds battle modifiers and extra abilities for two sides in static collections: the enemy side
 * and every other category. Init must create these collections before any other call, because
 * every other method dereferences them. CreateAdditionalAbility files extra abilities under a
 * target ability ID, and CastAdditionalAbility later looks them up and triggers them for an action
 * instance. Numeric effect modifiers go through a fixed sequence: CheckModifier selects matching
 * entries into the shared listReady, FilterByTrigger narrows them to one trigger type, and
 * DoModifier applies the remaining entries to effect value strings. AttributeModifier instead
 * scans the full side list directly to scale an attribute value.
 */
using System;
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Core;

namespace Destiny.Game
{
    /// <summary>
    /// 对战时的属性及技能效果修正
    /// </summary>
    public class BattleModifierManager
    {
        /// <summary>
        /// 我方对战时修正数据
        /// </summary>
        private static List<BattleModifier> listMyBattleModifier = null;
        /// <summary>
        /// 敌方对战时修正数据
        /// </summary>
        private static List<BattleModifier> listEnemyBattleModifier = null;

        /// <summary>
        /// 单次满足触发时的修正数据
        /// </summary>
        private static List<BattleModifier> listReady = null;

        /// <summary>
        /// 技能Effect修正
        /// </summary>
        private static Dictionary<int, List<BattleAbility>> dicMyAbilityEffect = null;
        /// <summary>
        /// Enemy-side counterpart of dicMyAbilityEffect; only registrations with type 0 land in the
        /// ability-effect dictionaries.
        /// </summary>
        private static Dictionary<int, List<BattleAbility>> dicEnemyAbilityEffect = null;

        /// <summary>
        /// 技能状态修正
        /// </summary>
        private static Dictionary<int, List<BattleAbility>> dicMyStatusEffect = null;
        /// <summary>
        /// Enemy-side counterpart of dicMyStatusEffect, filled by registrations with any type other
        /// than 0.
        /// </summary>
        private static Dictionary<int, List<BattleAbility>> dicEnemyStatusEffect = null;


        /// <summary>
        /// 对战初始化
        /// </summary>
        public static void Init()
        {
            // Replaces the collections rather than clearing them, so anything registered before
            // this call is dropped.
            listMyBattleModifier = new List<BattleModifier>();
            listEnemyBattleModifier = new List<BattleModifier>();
            listReady = new List<BattleModifier>();

            dicMyAbilityEffect = new Dictionary<int, List<BattleAbility>>();
            dicEnemyAbilityEffect = new Dictionary<int, List<BattleAbility>>();
            dicMyStatusEffect = new Dictionary<int, List<BattleAbility>>();
            dicEnemyStatusEffect = new Dictionary<int, List<BattleAbility>>();
        }

        /// <summary>
        /// 创建附加技能
        /// </summary>
        public static void CreateAdditionalAbility(FacadeCategoryEnum category, int type, int destID, int additionalID)
        {
            BattleAbility battleability = new BattleAbility(additionalID);
            // Type 0 routes to the ability-effect dictionaries and any other value to the
            // status-effect ones; only FacadeCategoryEnum.Enemy counts as enemy, and every other
            // category goes to my side.
            if (type == 0)
            {
                if (category == FacadeCategoryEnum.Enemy)
                {
                    dicEnemyAbilityEffect.Add(destID, battleability, false);
                }
                else
                {
                    dicMyAbilityEffect.Add(destID, battleability, false);
                }
            }
            else
            {
                if (category == FacadeCategoryEnum.Enemy)
                {
                    dicEnemyStatusEffect.Add(destID, battleability, false);
                }
                else
                {
                    dicMyStatusEffect.Add(destID, battleability, false);
                }
            }
        }

        /// <summary>
        /// 释放附加技能
        /// </summary>
        public static void CastAdditionalAbility(int type, BattleActionInstance instance, BattleTriggerType triggerType, int destAbilityID)
        {

            // The side is taken from the caster's category, so an enemy caster only fires extras
            // registered for the enemy; type must match the value used when the extra was created.
            if (type == 0)
            {
                if (instance.CasterUnit.Category == FacadeCategoryEnum.Enemy)
                {
                    //从enemy出发
                    CastAbility(dicEnemyAbilityEffect, instance, triggerType, destAbilityID);
                }
                else
                {
                    //从my出发
                    CastAbility(dicMyAbilityEffect, instance,triggerType, destAbilityID);
                }
            }
            else
            {
                if (instance.CasterUnit.Category == FacadeCategoryEnum.Enemy)
                {
                    //从enemy出发
                    CastAbility(dicEnemyStatusEffect, instance, triggerType, destAbilityID);
                }
                else
                {
                    //从my出发
                    CastAbility(dicMyStatusEffect, instance, triggerType, destAbilityID);
                }
            }
        }

        private static void CastAbility(Dictionary<int, List<BattleAbility>> dict, BattleActionInstance instance, BattleTriggerType triggerType, int destAbilityID)
        {
            List<BattleAbility> list = null;
            // An exact ability ID match wins. Key 0 is a catch-all, used only when the cast
            // ability, or failing that the status, is of AbilityType.Destiny. If neither applies,
            // list stays null and nothing is cast.
            if (dict.ContainsKey(destAbilityID))
            {
                //根据技能id
                list = dict[destAbilityID];
            }
            else if (dict.ContainsKey(0))
            {
                //根据技能类型
                if (instance.CastAbility != null && instance.CastAbility.Data.Type == AbilityType.Destiny)
                {
                    list = dict[0];
                }
                else if (instance.Status != null && instance.Status.Data.AbilityType == AbilityType.Destiny)
                {
                    list = dict[0];
                }
            }

            if (list != null)
            {
                int l = list.Count;
                for (int i = 0; i < l; i++)
                {
                    // Targets are resolved for each extra ability from its own source, around the
                    // caster, with the caster's AttackRange attribute scaled by 0.01 (a value of
                    // 350 becomes 3.5).
                    AbilitySource source = SourceCache<AbilitySource>.GetSource(list[i].AbilityID);
                    var targets = BattleAbilityHelper.GetTargetsByAbilitySource(source, instance.CasterUnit, instance.CasterUnit.MobModel.GetAttribute(AttributeType.AttackRange) * 0.01f, true);

                    if (instance.CastAbility != null)
                    {
                        // The instance's cast ability ID is overwritten with each extra's ID
                        // before it triggers, so after the loop it holds the ID of the last extra
                        // in the list.
                        instance.CastAbility.AbilityID = list[i].AbilityID;
                    }
                    list[i].Trigger(instance.CasterUnit, instance, triggerType, targets, true);
                }
            }

        }

        /// <summary>
        /// 设置战斗条件修正
        /// </summary>
        public static void SetBattleModifier(FacadeCategoryEnum category, BattleModifier modifier)
        {
            // Modifiers accumulate until the next Init; no method removes a single entry.
            if (category == FacadeCategoryEnum.Enemy)
            {
                listEnemyBattleModifier.Add(modifier);
            }
            else
            {
                listMyBattleModifier.Add(modifier);
            }
        }

        /// <summary>
        /// 检查某状态是否需要修正
        /// </summary>
        public static void CheckModifier(FacadeCategoryEnum category, int type, int id)
        {
            // listReady is shared and cleared on every check, so each CheckModifier discards the
            // previous selection before FilterByTrigger and DoModifier read it.
            listReady.Clear();
            if (category == FacadeCategoryEnum.Enemy)
            {
                AddToReady(listEnemyBattleModifier, type, id);
            }
            else
            {
                AddToReady(listMyBattleModifier, type, id);
            }
        }

        private static void AddToReady(List<BattleModifier> list, int type, int id)
        {
            int l = list.Count;
            for (int i = 0; i < l; i++)
            {
                // Both Type and Id must match; listReady keeps the order of the side list.
                if (list[i].Type == type && list[i].Id == id)
                {
                    listReady.Add(list[i]);
                }
            }
        }

        /// <summary>
        /// 根据触发类型过滤修正数据
        /// </summary>
        public static void FilterByTrigger(BattleTriggerType triggerType)
        {
            int l = listReady.Count;
            // Walks backwards so that RemoveAt does not shift entries that are still to be
            // checked.
            for (int i = l - 1; i >= 0; i--)
            {
                if (listReady[i].TriggerType != triggerType)
                {
                    listReady.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// 根据条件修正
        /// </summary>
        public static void DoModifier(int index, ref List<string> effectValues, int effectID)
        {
            int l = listReady.Count;
            for (int i = 0; i < l; i++)
            {
                if (listReady[i].Index == index)
                {
                    // An EffectID of 0 applies to any effect; otherwise it must equal effectID.
                    if (listReady[i].EffectID == 0 || listReady[i].EffectID == effectID)
                    {
                        float val = effectValues.GetFloat(listReady[i].ValueIndex, 0f);
                        // Scales, then adds: with 10 stored, a ValuePercent of 0.2 and a ValueAdd
                        // of 3, the result is 10 × 1.2 + 3 = 15. Several matching entries compound
                        // in listReady order.
                        val = val * (1f + listReady[i].ValuePercent) + listReady[i].ValueAdd;
                        // Slots between stay missing (null), so they still read as their defaults.
                        while (effectValues.Count <= listReady[i].ValueIndex)
                        {
                            effectValues.Add(null);
                        }
                        // The list is padded up to ValueIndex first, so this write lands inside
                        // it; with a count of 2 and a ValueIndex of 4, three nulls are added. The
                        // result is stored back as text.
                        effectValues[listReady[i].ValueIndex] = val.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// 根据状态修正属性
        /// </summary>
        public static void AttributeModifier(FacadeCategoryEnum category, int statusid, int index, ref AttributeValue attr)
        {
            List<BattleModifier> list = null;
            if (category == FacadeCategoryEnum.Enemy)
            {
                list = listEnemyBattleModifier;
            }
            else
            {
                list = listMyBattleModifier;
            }
            int l = list.Count;
            for (int i = 0; i < l; i++)
            {
                // Reads the full side list rather than listReady, so no prior CheckModifier is
                // needed; only Status-type entries whose Id and Index both match apply.
                if (list[i].Type == (int)BattleModifierType.Status && list[i].Id == statusid && list[i].Index == index)
                {
                    // A ValueIndex of 0 targets the flat Value and any other index targets
                    // PercentageValue, both with the same scale-then-add formula as DoModifier.
                    if (list[i].ValueIndex == 0)
                    {
                        attr.Value = attr.Value * (1f + list[i].ValuePercent) + list[i].ValueAdd;
                    }
                    else
                    {
                        attr.PercentageValue = attr.PercentageValue * (1f + list[i].ValuePercent) + list[i].ValueAdd;
                    }
                }
            }
        }
    }
}
