/*
 * Drives ability effects in battle. Trigger, TriggerAbility and TriggerForInstance send a trigger
 * type to each of a unit's abilities and statuses. CastDestiny builds a cast instance for a
 * destiny ability, picks its targets and fires its DestinyUse chain. Targets come from
 * GetTargetsByAbilitySource, which reads the row's camp, select type, range and amount, or from
 * GetTargetForDragLine for drag-line rows. Destiny2Manager's static AbilityDestPos and
 * AbilityColorType are shared state: CastDestiny writes them, and CastDestinyAbility and
 * GetTargetForDragLine read AbilityDestPos, so it must be set before a drag-line search.
 */
using System.Collections.Generic;
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// Runs units' ability and status chains on triggers, casts destiny abilities, and picks an
    /// ability's targets from its table row.
    /// </summary>
    public static class BattleAbilityHelper
    {
        /// <summary>
        /// Runs the trigger's chains of the unit's abilities and statuses.
        /// </summary>
        public static void Trigger(MobController mob, BattleTriggerType type, List<MobController> targets = null)
        {
            TriggerAbility(mob, type, targets);
            // The status list is copied before the loop, so a chain that adds or removes statuses
            // on this unit cannot disturb the iteration. Statuses added during the loop are not
            // triggered this time.
            List<BattleStatus> statuses = new List<BattleStatus>(mob.StatusList);
            for (int i = 0; i < statuses.Count; i++)
            {
                // Each status gets a fresh empty instance, and an empty target list when none was
                // given, never null.
                statuses[i].TriggerForInstance(type, mob, new BattleActionInstance(), targets ?? new List<MobController>());
            }
        }

        /// <summary>
        /// Runs the trigger's chains of the unit's abilities only.
        /// </summary>
        public static void TriggerAbility(MobController mob, BattleTriggerType type, List<MobController> targets = null)
        {
            // Copied for the same reason as the status list. Here the abilities receive a null
            // instance, unlike in TriggerForInstance.
            List<BattleAbility> abilities = new List<BattleAbility>(mob.AbilityList);
            for (int i = 0; i < abilities.Count; i++)
            {
                abilities[i].Trigger(mob, null, type, targets ?? new List<MobController>());
            }
        }

        /// <summary>
        /// Runs the trigger's chains of the unit's abilities and statuses as part of the cast
        /// instance (each chain on its own copy of it).
        /// </summary>
        public static void TriggerForInstance(MobController mob, BattleTriggerType type, BattleActionInstance instance, List<MobController> targets, bool recordTargets = true)
        {
            List<BattleAbility> abilities = new List<BattleAbility>(mob.AbilityList);
            for (int i = 0; i < abilities.Count; i++)
            {
                // Each ability works on its own clone, with caster and ability set to this unit
                // and ability. One chain's changes to the instance therefore never reach the next
                // chain or the caller's instance.
                BattleActionInstance copy = instance.Clone();
                copy.CasterUnit = mob;
                copy.CastAbility = abilities[i];
                abilities[i].Trigger(mob, copy, type, targets, recordTargets);
            }
            List<BattleStatus> statuses = new List<BattleStatus>(mob.StatusList);
            for (int i = 0; i < statuses.Count; i++)
            {
                // Statuses also get clones, but their caster and ability fields keep the caller's
                // values.
                statuses[i].TriggerForInstance(type, mob, instance.Clone(), targets, recordTargets);
            }
        }

        /// <summary>
        /// Casts a destiny (stone) ability from the caster at the destiny's aim point. Without
        /// isSent the cast waits for the server's record of it (CastDestinyAbilityByOther).
        /// </summary>
        public static void CastDestinyAbility(MobController caster, int abilityID, int level, int colorType, int index, bool isSent, int stoneID)
        {
            // Without isSent nothing is cast here. Otherwise the cast lands at
            // Destiny2Manager.AbilityDestPos, the aim point already stored there.
            if (!isSent) return;
            UseDestinyInfo info = new UseDestinyInfo();
            info.Index = index;
            info.StoneID = stoneID;
            CastDestiny(caster, abilityID, level, colorType, Destiny2Manager.AbilityDestPos, caster.GamerID, info);
        }

        /// <summary>
        /// Casts a destiny ability a gamer's record tells of, at vec.
        /// </summary>
        public static void CastDestinyAbilityByOther(MobController mob, int abilityID, int level, int colorType, Vector3 vec, bool localClient, string gamerID,
            int index, int soundID, string systemUniqueTag, StoneEffectType effectType, bool getMsg, int stoneID)
        {
            // Unlike CastDestinyAbility, this path casts at the given vec, and the info also
            // carries the stone effect type.
            UseDestinyInfo info = new UseDestinyInfo();
            info.Index = index;
            info.EffectType = effectType;
            info.StoneID = stoneID;
            CastDestiny(mob, abilityID, level, colorType, vec, gamerID, info);
        }

        private static void CastDestiny(MobController caster, int abilityID, int level, int colorType, Vector3 position, string gamerID, UseDestinyInfo info)
        {
            // Level and stone are set before the data check. An ID whose row is missing (Data
            // null) turns the whole cast into a no-op.
            BattleAbility ability = new BattleAbility(abilityID);
            ability.SetLevel(level);
            ability.StoneID = info.StoneID;
            if (ability.Data == null) return;
            // Written before the target search because GetTargetForDragLine reads AbilityDestPos.
            // Both statics stay set after the cast.
            Destiny2Manager.AbilityColorType = colorType;
            Destiny2Manager.AbilityDestPos = position;
            BattleActionInstance instance = new BattleActionInstance();
            instance.CasterUnit = caster;
            instance.CastAbility = ability;
            instance.GamerID = gamerID;
            instance.DestinyInfo = info;
            // Direction holds the aim position itself, not an offset from the caster.
            instance.Direction = position;
            List<MobController> targets = ability.Data.SelectOperator == SelectOperatorEnum.DragLine
                ? GetTargetForDragLine(ability.Data, caster)
                : GetTargetsByAbilitySource(ability.Data, caster, ability.Data.SelectRange, true);
            instance.TargetList = targets;
            ability.Trigger(caster, instance, BattleTriggerType.DestinyUse, targets);
        }

        public static List<MobController> GetTargets(BattleAbility ability, MobController caster, float range)
        {
            return GetTargetsByAbilitySource(ability.Data, caster, range, true);
        }

        /// <summary>
        /// The living units of the ability's camp that its select type picks, within range
        /// (0: the row's range, or anywhere); limitAmount keeps at most the row's amount.
        /// </summary>
        public static List<MobController> GetTargetsByAbilitySource(AbilitySource source, MobController caster, float range, bool limitAmount)
        {
            List<MobController> targets = new List<MobController>();
            // A Myself camp or a None select type returns just the caster, with no liveness, range
            // or amount check.
            if (source.SelectCamp == SelectTargerCampEnum.Myself || source.SelectType == SelectAIEnum.None)
            {
                targets.Add(caster);
                return targets;
            }
            if (source.SelectType == SelectAIEnum.CurrentTarget)
            {
                // CurrentTarget takes the caster's living current targets as they stand, with no
                // range, sorting or amount limit.
                targets.AddRange(caster.targetController.FindAll(mob => mob != null && mob.CheckIsTarget()));
                return targets;
            }
            // A range of zero or less falls back to the row's SelectRange; if that is also zero or
            // less, no distance check is made. For example, range 0 with SelectRange 6 keeps units
            // within 6 of the caster, while both at 0 keep every living unit of the camp.
            if (range <= 0) range = source.SelectRange;
            Vector3 center = caster.transform.position;
            List<BaseController> list = UnitContainer.Instance.GetControllerFromCategorys(GetCampCategories(source.SelectCamp, caster));
            for (int i = 0; i < list.Count; i++)
            {
                MobController mob = list[i] as MobController;
                if (mob == null || !mob.CheckIsTarget()) continue;
                // InCamp skips the range test and keeps the whole camp.
                if (source.SelectType != SelectAIEnum.InCamp && range > 0 && Vector3.Distance(mob.transform.position, center) > range) continue;
                targets.Add(mob);
            }
            switch (source.SelectType)
            {
                case SelectAIEnum.RandomInRangeBySelf:
                case SelectAIEnum.RandomDebuff:
                    // Shuffles by walking from the end and swapping each slot with a randomly
                    // chosen index from 0 up to i, so the amount cut below keeps a random set.
                    for (int i = targets.Count - 1; i > 0; i--)
                    {
                        int j = MathHelper.GetRandom(0, i);
                        MobController swap = targets[i];
                        targets[i] = targets[j];
                        targets[j] = swap;
                    }
                    break;
                case SelectAIEnum.Farest:
                case SelectAIEnum.FarestRectangle:
                case SelectAIEnum.FarestNoCurrent:
                    // Comparing b before a sorts farthest first. For example, distances 2, 7 and 4
                    // come out as 7, 4, 2.
                    targets.Sort((a, b) => Vector3.Distance(b.transform.position, center).CompareTo(Vector3.Distance(a.transform.position, center)));
                    break;
                case SelectAIEnum.MinHpPercent:
                    // Lowest health fraction first. A unit with max hit points of 0 counts as full
                    // (1).
                    targets.Sort((a, b) => HpPercent(a).CompareTo(HpPercent(b)));
                    break;
                default:
                    // Every other select type, InCamp included, is ordered nearest first.
                    targets.Sort((a, b) => Vector3.Distance(a.transform.position, center).CompareTo(Vector3.Distance(b.transform.position, center)));
                    break;
            }
            // The cut comes after sorting, so the first units in that order survive. For example,
            // SelectAmount 2 with 5 candidates keeps indices 0 and 1, and SelectAmount 0 keeps
            // all.
            if (limitAmount && source.SelectAmount > 0 && targets.Count > source.SelectAmount)
            {
                targets.RemoveRange(source.SelectAmount, targets.Count - source.SelectAmount);
            }
            return targets;
        }

        /// <summary>
        /// The hostile units near the line from the unit to the destiny's aim point (within the
        /// row's damage radius, at least 1).
        /// </summary>
        public static List<MobController> GetTargetForDragLine(AbilitySource source, MobController unit)
        {
            List<MobController> targets = new List<MobController>();
            Vector3 from = unit.transform.position;
            // Height is dropped from both the line and the offsets, so the hit test runs on the
            // ground plane only.
            Vector3 line = Destiny2Manager.AbilityDestPos - from;
            line.y = 0;
            // For example, a DamageRadio of 0.5 still gives a radius of 1.
            float radius = Mathf.Max(1f, source.DamageRadio);
            // Searches only the unit's target categories, whatever the row's SelectCamp.
            List<BaseController> list = UnitContainer.Instance.GetControllerFromCategorys(unit.listTargetCategory);
            for (int i = 0; i < list.Count; i++)
            {
                MobController mob = list[i] as MobController;
                if (mob == null || !mob.CheckIsTarget()) continue;
                Vector3 offset = mob.transform.position - from;
                offset.y = 0;
                // The projection fraction is clamped to 0..1, so distance is measured to the
                // segment, not the infinite line. A zero-length line measures from the unit
                // itself. For example, line (10,0,0) and offset (5,0,2) give along 0.5, closest
                // point (5,0,0) and distance 2.
                float along = line.sqrMagnitude > 0 ? Mathf.Clamp01(Vector3.Dot(offset, line) / line.sqrMagnitude) : 0;
                if ((offset - line * along).magnitude <= radius) targets.Add(mob);
            }
            return targets;
        }

        /// <summary>
        /// Where the rearmost (lowest z) living unit of the categories stands; zero if none.
        /// </summary>
        public static Vector3 GetLowPartPos(List<FacadeCategoryEnum> categories)
        {
            Vector3 position = Vector3.zero;
            bool found = false;
            List<BaseController> list = UnitContainer.Instance.GetControllerFromCategorys(categories);
            for (int i = 0; i < list.Count; i++)
            {
                MobController mob = list[i] as MobController;
                if (mob == null || !mob.CheckIsTarget()) continue;
                // Lowest z wins, and ties keep the unit found first. The found flag ensures the
                // first living unit is taken even when its z is above 0.
                if (!found || mob.transform.position.z < position.z) position = mob.transform.position;
                found = true;
            }
            return position;
        }

        private static List<FacadeCategoryEnum> GetCampCategories(SelectTargerCampEnum camp, MobController caster)
        {
            switch (camp)
            {
                case SelectTargerCampEnum.Friend:
                    return caster.listFriendCategory;
                case SelectTargerCampEnum.Pet:
                    // Pet searches both pet categories, whichever side they belong to.
                    return new List<FacadeCategoryEnum> { FacadeCategoryEnum.Pet, FacadeCategoryEnum.EnemyPet };
                case SelectTargerCampEnum.All:
                    // The friend list is copied before adding, so the caster's own category list
                    // is left unchanged.
                    List<FacadeCategoryEnum> all = new List<FacadeCategoryEnum>(caster.listFriendCategory);
                    all.AddRange(caster.listTargetCategory);
                    return all;
                default:
                    // Any other camp value searches the caster's target categories.
                    return caster.listTargetCategory;
            }
        }

        private static float HpPercent(MobController mob)
        {
            int max = mob.MobModel.GetAttribute(AttributeType.MaxHitPoint);
            // The float cast avoids integer division. For example, 30 of 120 hit points gives
            // 0.25, not 0.
            return max <= 0 ? 1 : (float)mob.MobModel.GetAttribute(AttributeType.HitPoint) / max;
        }
    }
}
