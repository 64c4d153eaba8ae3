/*
 * Brings one dead hero back for the caster's side and places it just in front of that side's
 * destiny unit. The battle result is Left when a unit was revived and Right when none was.
 * ApplyBattleEffect works out the group IDs and the spawn pose. ReviveUnit searches the matching
 * groups for dead heroes and spawns one at random. GetDeadList works out which heroes are dead. It
 * prefers heroes not yet revived, using the per-side MyHeroesHadRevived and EnemyHeroesHadRevived
 * lists from UnitContainer, which persist across calls.
 */
using Destiny.Framework;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
namespace Destiny.Game
{
    internal class Revive
    {
        public Revive()
        {
        }
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            // The targets list is reused as the output. After the call it holds only the revived
            // unit, or nothing.
            targets.Clear();
            List<BaseController> list = new List<BaseController>();
            Vector3 position;
            bool isReviveCorrect = false;
            int myGroupID = 1;
            int otherGroupID = 0;
            // myGroupID comes from the local gamer's entry. otherGroupID comes from the last entry
            // belonging to anyone else, and the two keep their defaults of 1 and 0 when no such
            // entry exists.
            for (int i = 0; i < BattleCache.GetInstance().BattleInfo.GroupList.Count; i++)
            {
                if (BattleCache.GetInstance().BattleInfo.GroupList[i].GamerID == LocalCache.Gamer.GamerID)
                {
                    myGroupID = BattleCache.GetInstance().BattleInfo.GroupList[i].Group;
                }
                else
                {
                    otherGroupID = BattleCache.GetInstance().BattleInfo.GroupList[i].Group;
                }
            }
            if (instance.CasterUnit.OriginalCategory == FacadeCategoryEnum.Enemy)
            {
                list = UnitContainer.Instance.GetControllerFromCategory(FacadeCategoryEnum.Enemy);
                // Enemy revivals spawn 5 units toward -z from the enemy destiny unit and face 180
                // degrees. Hero revivals spawn 5 units toward +z and face forward.
                position = UnitContainer.Instance.DictEnemyDestinyUnit[instance.CasterUnit.GamerID].transform.position;
                position.z -= 5f;
                Vector3 angle = new Vector3(0, 180, 0);
                if (otherGroupID > 1)
                {
                    isReviveCorrect = ReviveUnit(list, otherGroupID, position, angle, FacadeCategoryEnum.Enemy
                        , targets);
                }
                else
                {
                    isReviveCorrect = ReviveUnit(list, myGroupID, position, angle, FacadeCategoryEnum.Enemy
                        , targets);
                }
            }
            else
            {
                list = UnitContainer.Instance.GetControllerFromCategory(FacadeCategoryEnum.Hero);
                position = UnitContainer.Instance.DictDestinyUnit[instance.CasterUnit.GamerID].transform.position;
                position.z += 5f;
                Vector3 angle = Vector3.zero;
                if (myGroupID > 1)
                {
                    isReviveCorrect = ReviveUnit(list, otherGroupID, position, angle, FacadeCategoryEnum.Hero
                        , targets);
                }
                else
                {
                    isReviveCorrect = ReviveUnit(list, myGroupID, position, angle, FacadeCategoryEnum.Hero
                        , targets);
                }
            }

            if (isReviveCorrect)
            {
                BattleEffectResult result = new BattleEffectResult();
                result.ResultMode = BattleEffectResultMode.Left;
                return result;
            }
            BattleEffectResult result2 = new BattleEffectResult();
            result2.ResultMode = BattleEffectResultMode.Right;
            return result2;
        }

        /// <summary>
        /// The revive history is picked by GroupID alone: group 1 uses MyHeroesHadRevived and any
        /// other group uses EnemyHeroesHadRevived.
        /// </summary>
        private static bool ReviveUnit(List<BaseController> list, int GroupID, Vector3 pos, Vector3 angle, FacadeCategoryEnum category, List<MobController> targets)
        {
            List<int> dieIDs = new List<int>();
            List<int> dieIDsAll = new List<int>();
            BattleGroupInfo group = null;
            List<int> HeroesHadRevived = null;
            if (GroupID == 1)
            {
                HeroesHadRevived = UnitContainer.Instance.MyHeroesHadRevived;
            }
            else
            {
                HeroesHadRevived = UnitContainer.Instance.EnemyHeroesHadRevived;
            }
            int count = BattleCache.GetInstance().BattleInfo.GroupList.Count;
            for (int i = 0; i < count; i++)
            {
                group = BattleCache.GetInstance().BattleInfo.GroupList[i];
                // Groups with no gamer ID or owned by the local gamer fill dieIDs, while other
                // gamers' groups fill dieIDsAll. The loop stops at the first non-empty result, so
                // group still refers to the entry that produced it when the spawn below runs.
                if (group.Group == GroupID && (string.IsNullOrEmpty(group.GamerID) || group.GamerID == LocalCache.Gamer.GamerID))
                {
                    dieIDs = GetDeadList(group, list, HeroesHadRevived);
                    if (dieIDs.Count > 0)
                    {
                        break;
                    }
                }
                else if (group.Group == GroupID)
                {
                    dieIDsAll = GetDeadList(group, list, HeroesHadRevived);
                    if (dieIDsAll.Count > 0)
                    {
                        break;
                    }
                }
            }
            if (dieIDs.Count > 0)
            {
                // The chosen hero ID is added to the history before spawning, so the next call
                // will prefer a different dead hero.
                int index = MathHelper.GetRandom(0, dieIDs.Count - 1);
                HeroesHadRevived.Add(dieIDs[index]);
                MobController mc = BattleManager.AddUnit(group, pos, angle, group.HeroInfoList, category, group.Pet
                                                         , dieIDs[index], group.AttributeList, group.EntanglementList);
                // The revived unit's start-of-battle abilities are triggered, and it is returned
                // through targets.
                BattleManager.TriggerMobAbilityStart(mc);
                targets.Add(mc);
                return true;
            }
            else if (dieIDsAll.Count > 0)
            {
                int index = MathHelper.GetRandom(0, dieIDsAll.Count - 1);
                HeroesHadRevived.Add(dieIDsAll[index]);
                MobController mc = BattleManager.AddUnit(group, pos, angle, group.HeroInfoList, category, group.Pet
                                                         , dieIDsAll[index], group.AttributeList, group.EntanglementList);
                BattleManager.TriggerMobAbilityStart(mc);
                targets.Add(mc);
                return true;
            }
            return false;
        }

        /// <summary>
        /// A hero counts as dead when no controller in the list carries the MobID of its hero
        /// source. The result is the dead heroes not yet in the revive history. When every dead
        /// hero is already there, the history is reset and all dead heroes become candidates again.
        /// </summary>
        private static List<int> GetDeadList(BattleGroupInfo group, List<BaseController> list
            , List<int> HeroesHadRevived)
        {
            List<int> dieIDs = new List<int>();
            List<int> newDieIDs = new List<int>();
            bool isAllRevive = false;
            int heroCount = group.HeroInfoList.Count;
            for (int i = 0; i < heroCount; i++)
            {
                HeroSource heroSource = SourceCache<HeroSource>.GetSource(group.HeroInfoList[i].HeroID);
                int count = list.Count;
                bool isExist = false;
                for (int j = 0; j < count; j++)
                {
                    // Entries that are not MobController become null here.
                    MobController mc = list[j] as MobController;
                    if (heroSource.MobID == mc.MobModel.mobID)
                    {
                        isExist = true;
                        break;
                    }
                }
                if (!isExist)
                {
                    int id = group.HeroInfoList[i].HeroID;
                    dieIDs.Add(id);
                    if (!HeroesHadRevived.Contains(id))
                    {
                        newDieIDs.Add(id);
                        isAllRevive = true;
                    }
                }
            }

            // The history is trimmed to its last entry, and that hero is dropped from the
            // candidates so it is not chosen twice in a row. For example, history [A,B,C] with A,
            // B and C dead leaves history [C] and candidates A and B. A history of exactly one
            // entry is simply cleared.
            if (!isAllRevive && dieIDs.Count > 0)
            {
                newDieIDs = dieIDs;
                if (HeroesHadRevived.Count == 1)
                {
                    HeroesHadRevived.Clear();
                }
                else
                {
                    HeroesHadRevived.RemoveRange(0, HeroesHadRevived.Count - 1);
                    newDieIDs.Remove(HeroesHadRevived[0]);
                }
            }

            return newDieIDs;
        }
    }
}
