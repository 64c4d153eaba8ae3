/*
 * Drives scripted tutorial steps. ConditionSatisfied checks a list of typed conditions against the
 * player cache, open windows, the scene and live GameObjects, and passes only when every condition
 * holds. Start either skips a step whose conditions fail or runs each of its actions in order.
 * Each action reports that it is finished by raising a NoviceEvent through ClientNotifier, right
 * away, later from a coroutine, or from a helper component it spawns. Update polls the first
 * action of waiting steps every frame, and flags written by Action_RecordData are read back by the
 * CheckData conditions through LoadedStorageDic.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Reflection;
using UnityEngine;
using Destiny.Core;
using Destiny.Game;
using Destiny.Framework;
using Destiny.Game.Novice;

public static class NoviceHelper
{
    /// <summary>
    /// Evaluates the conditions as a logical AND. It returns false at the first condition that
    /// fails and true only after every entry has passed, so an empty list counts as satisfied. A
    /// condition type with no case here is skipped, so it never blocks a step. Most cases parse
    /// Params1 on each call, so a malformed value throws instead of failing quietly.
    /// </summary>
    public static bool ConditionSatisfied(this List<NoviceCondition> conditionList)
    {
        for (int i = 0; i < conditionList.Count; i++)
        {
            NoviceCondition condition = conditionList[i];

            switch (condition.Type)
            {
                // Params1 must be the exact name of a WindowType member, because it is resolved
                // with Enum.Parse.
                case NoviceConditionType.WindowOpened:
                    if (!WindowManager.IsWindowOpened((WindowType)Enum.Parse(typeof(WindowType), condition.Params1)))
                    {
                        return false;
                    }
                    break;
                case NoviceConditionType.WindowNotOpened:
                    if (WindowManager.IsWindowOpened((WindowType)Enum.Parse(typeof(WindowType), condition.Params1)))
                    {
                        return false;
                    }
                    break;
                // The check is a substring match on the loaded level name, so Params1 "Battle"
                // also matches any level whose name contains "Battle".
                case NoviceConditionType.SceenEqual:
                    if (!LoadManager.loadedLevelName.Contains(condition.Params1))
                    {
                        return false;
                    }
                    break;
                case NoviceConditionType.SceenNotEqual:
                    if (LoadManager.loadedLevelName.Contains(condition.Params1))
                    {
                        return false;
                    }
                    break;
                // Passes when the level is at least Params1. With Params1 "10", level 10 passes
                // and level 9 fails.
                case NoviceConditionType.LevelUpperThen:
                    if (LocalCache.Gamer.Level < Convert.ToInt32(condition.Params1))
                    {
                        return false;
                    }
                    break;
                // Passes when the level is at most Params1. With Params1 "10", level 10 passes and
                // level 11 fails.
                case NoviceConditionType.LevelLowerThen:
                    if (LocalCache.Gamer.Level > Convert.ToInt32(condition.Params1))
                    {
                        return false;
                    }
                    break;
                // Params1 is a hierarchy path. GameObject.Find returns only active objects, so a
                // missing or inactive object both fail this case.
                case NoviceConditionType.UIOpened:
                    {
                        GameObject uiObj = GameObject.Find(condition.Params1);

                        if (uiObj == null)
                        {
                            return false;
                        }
                        else
                        {
                            if (!uiObj.activeSelf)
                            {
                                return false;
                            }
                        }
                    }
                    break;
                // Passes when nothing is found at the path or the object found is inactive.
                case NoviceConditionType.UIClosed:
                    {
                        GameObject uiObj = GameObject.Find(condition.Params1);

                        if (uiObj != null && uiObj.activeSelf)
                        {
                            return false;
                        }
                    }
                    break;
                // A history record with zero wins is treated the same as having no record at all.
                case NoviceConditionType.BattleCompleted:
                    {
                        CampaignHistory campaignHistory = LocalCache.Gamer.CampaignHistoryList.Find(delegate(CampaignHistory a) { return a.CampaignID == int.Parse(condition.Params1); });

                        if (campaignHistory == null || campaignHistory.WinTimes == 0)
                        {
                            return false;
                        }
                    }
                    break;
                case NoviceConditionType.BattleNotCompleted:
                    {
                        CampaignHistory campaignHistory = LocalCache.Gamer.CampaignHistoryList.Find(delegate(CampaignHistory a) { return a.CampaignID == int.Parse(condition.Params1); });

                        if (campaignHistory != null && campaignHistory.WinTimes > 0)
                        {
                            return false;
                        }
                    }
                    break;
                // Params1 is "heroID,itemID,flag". With flag "1" the hero must have the item
                // equipped; with any other flag it must not. For example "3,2005,1" passes only if
                // hero 3 exists and has an equip with ItemID 2005. A missing hero fails only when
                // flag is "1".
                case NoviceConditionType.HeroEquipedItem:
                    {
                        string[] _Params = StringHelper.SplitTrim(condition.Params1, ",");
                        Hero hero = LocalCache.Gamer.HeroList.Find(delegate(Hero a) { return a.HeroID.ToString() == _Params[0]; });

                        if (hero == null)
                        {
                            if (_Params[2] == "1")
                            {
                                return false;
                            }
                        }
                        else
                        {
                            bool bCompare = hero.EquipList.Exists(delegate(Equip a) { return a.ItemID.ToString() == _Params[1]; });

                            if (bCompare && _Params[2] != "1")
                            {
                                return false;
                            }
                            else if (!bCompare && _Params[2] == "1")
                            {
                                return false;
                            }
                        }
                    }
                    break;
                // A quest counts as completed only once its reward has been taken, as reported by
                // QuestHelper.HasRewardedQuest.
                case NoviceConditionType.QuestCompleted:
                    {
                        int questID = int.Parse(condition.Params1);

                        if (!QuestHelper.HasRewardedQuest(questID))
                        {
                            return false;
                        }
                    }
                    break;
                case NoviceConditionType.QuestNotCompleted:
                    {
                        int questID = int.Parse(condition.Params1);

                        if (QuestHelper.HasRewardedQuest(questID))
                        {
                            return false;
                        }
                    }
                    break;
                // The key is the gamer id followed by Params1. The in-memory LoadedStorageDic is
                // checked first, and LocalStorage is read only when the key is absent. Only
                // Action_RecordData writes the value 1, so any other stored value fails this case.
                case NoviceConditionType.CheckDataRecorded:
                    int storageValue1 = !NoviceHelper.LoadedStorageDic.ContainsKey(LocalCache.Gamer.GamerID + condition.Params1) ? (int)LocalStorage.Load<int>(LocalStorageType.NoviceData, LocalCache.Gamer.GamerID + condition.Params1) : NoviceHelper.LoadedStorageDic.Get<string, int>(LocalCache.Gamer.GamerID + condition.Params1);
                    if (storageValue1 == 0)
                    {
                        return false;
                    }
                    break;
                // Fails only when the stored value is exactly 1. A key that was never recorded
                // reads as some other value, so it passes.
                case NoviceConditionType.CheckDataNotRecorded:
                    int storageValue2 = !NoviceHelper.LoadedStorageDic.ContainsKey(LocalCache.Gamer.GamerID + condition.Params1) ? (int)LocalStorage.Load<int>(LocalStorageType.NoviceData, LocalCache.Gamer.GamerID + condition.Params1) : NoviceHelper.LoadedStorageDic.Get<string, int>(LocalCache.Gamer.GamerID + condition.Params1);
                    if (storageValue2 == 1)
                    {
                        return false;
                    }
                    break;
                // CacheCampaignID is set by the OpenFormation, EnterCampaign and EnterTown actions
                // in this class, so this case can check which campaign those actions targeted.
                case NoviceConditionType.CurrentCampaignID:
                    if (LocalCache.CacheCampaignID.ToString() != condition.Params1)
                    {
                        return false;
                    }
                    break;
                case NoviceConditionType.HasItemID:
                    if (!LocalCache.Gamer.ItemList.Has(a => a.ItemID.ToString() == condition.Params1))
                    {
                        return false;
                    }
                    break;
                case NoviceConditionType.NotHasItemID:
                    if (LocalCache.Gamer.ItemList.Has(a => a.ItemID.ToString() == condition.Params1))
                    {
                        return false;
                    }
                    break;
                // Params1 "1" requires the gamer to be created; any other value requires the gamer
                // not to be created yet.
                case NoviceConditionType.GamerCreated:
                    if (LocalCache.Gamer.HasCreated && condition.Params1 != "1")
                    {
                        return false;
                    }
                    if (!LocalCache.Gamer.HasCreated && condition.Params1 == "1")
                    {
                        return false;
                    }
                    break;
                case NoviceConditionType.SpecialState:
                    if (NoviceManager.SpecialState != int.Parse(condition.Params1))
                    {
                        return false;
                    }
                    break;
                // When there is no town info, TownEqual fails.
                case NoviceConditionType.TownEqual:
                    if (BattleCache.GetInstance().TownInfo == null)
                    {
                        return false;
                    }
                    else
                    {
                        if (BattleCache.GetInstance().TownInfo.TownID != int.Parse(condition.Params1))
                        {
                            return false;
                        }
                    }
                    break;
                // When there is no town info, TownNotEqual passes.
                case NoviceConditionType.TownNotEqual:
                    if (BattleCache.GetInstance().TownInfo != null && BattleCache.GetInstance().TownInfo.TownID == int.Parse(condition.Params1))
                    {
                        return false;
                    }
                    break;
                // Both formation cases read the Normal formation only, not the campaign formation.
                case NoviceConditionType.HeroInFormation:
                    {
                        List<int> formationHeroIDList = FormationHelper.GetFormationHeroList(LocalCache.Gamer, FormationType.Normal);
                        if (!formationHeroIDList.Contains(int.Parse(condition.Params1)))
                        {
                            return false;
                        }
                    }
                    break;
                case NoviceConditionType.HeroNotInFormation:
                    {
                        List<int> formationHeroIDList = FormationHelper.GetFormationHeroList(LocalCache.Gamer, FormationType.Normal);
                        if (formationHeroIDList.Contains(int.Parse(condition.Params1)))
                        {
                            return false;
                        }
                    }
                    break;
                // Params1 must be a TowerRoomType member name, because it is resolved with
                // Enum.Parse.
                case NoviceConditionType.TowerRoomOpend:
                    if (!TowerManager.towerController.IsRoomOpen((TowerRoomType)Enum.Parse(typeof(TowerRoomType), condition.Params1)))
                    {
                        return false;
                    }
                    break;
                case NoviceConditionType.TowerRoomNotOpend:
                    if (TowerManager.towerController.IsRoomOpen((TowerRoomType)Enum.Parse(typeof(TowerRoomType), condition.Params1)))
                    {
                        return false;
                    }
                    break;
                // Passes while at least one smithy reservation has a CompleteTime later than the
                // current server time.
                case NoviceConditionType.SmithyInCD:
                    if (!LocalCache.Gamer.SmithyData.ReserveList.Has(a => a.CompleteTime > TimeHelper.GetServerTime()))
                    {
                        return false;
                    }
                    break;
                // Params1 is a "|"-separated list. arr[0] picks the sub-check and the later
                // elements are its arguments, for example "GodLevel|1|5|1". A sub-check name not
                // listed below falls through and passes.
                case NoviceConditionType.ScriptValidate:
                    {
                        string[] arr = StringHelper.SplitTrim(condition.Params1, "|");

                        switch (arr[0])
                        {
                            // 守护神相关
                            case "GodLevel":
                                {
                                    // arr is [name, petID, level, direction]. Direction "1" needs
                                    // a level above arr[2] and "0" needs a level below it, so
                                    // "GodLevel|1|5|1" passes at level 6 and fails at level 5. Any
                                    // other direction only requires the pet to exist.
                                    Pet comPet = LocalCache.Gamer.PetData.PetList.Find(delegate(Pet a) { return a.PetID.ToString() == arr[1]; });
                                    if (comPet == null)
                                    {
                                        return false;
                                    }

                                    if (arr[3] == "1" && comPet.Level <= int.Parse(arr[2]))
                                    {
                                        return false;
                                    }

                                    if (arr[3] == "0" && comPet.Level >= int.Parse(arr[2]))
                                    {
                                        return false;
                                    }
                                }
                                break;
                            case "GodCanLevelUp":
                                {
                                    Pet comPet = LocalCache.Gamer.PetData.PetList.Find(delegate(Pet a) { return a.PetID.ToString() == arr[1]; });
                                    if (comPet == null)
                                    {
                                        return false;
                                    }

                                    if (!PetHelper.HasEnoughItemToLevelUp(comPet.PetID))
                                    {
                                        return false;
                                    }
                                }
                                break;
                            case "HeroEquipCanUp":
                                {
                                    // Looks only at the hero's helmet slot. The check passes while
                                    // the helmet's refine level is below the maximum that
                                    // FormulaHelper computes for it.
                                    Hero comHero = LocalCache.Gamer.HeroList.Find(delegate(Hero a) { return a.HeroID.ToString() == arr[1]; });

                                    if (comHero == null)
                                    {
                                        return false;
                                    }

                                    Equip comEquip = comHero.EquipList.Find(a => a.Position == EquipPosition.Helmet);

                                    if (FormulaHelper.GetEquipMaxRefineLevel(comEquip) <= comEquip.RefineLevel)
                                    {
                                        return false;
                                    }
                                }
                                break;
                            // Both smithy sub-checks fail when SmithyData is null. SmithyFinished
                            // needs TotalReserveTimes above zero, and SmithyNotFinished needs it
                            // at zero or below.
                            case "SmithyFinished":
                                if (LocalCache.Gamer.SmithyData == null)
                                {
                                    return false;
                                }
                                if (LocalCache.Gamer.SmithyData.TotalReserveTimes <= 0)
                                {
                                    return false;
                                }
                                break;
                            case "SmithyNotFinished":
                                if (LocalCache.Gamer.SmithyData == null)
                                {
                                    return false;
                                }
                                if (LocalCache.Gamer.SmithyData.TotalReserveTimes > 0)
                                {
                                    return false;
                                }
                                break;
                            case "HasHero":
                                {
                                    Hero comHero = LocalCache.Gamer.HeroList.Find(delegate(Hero a) { return a.HeroID.ToString() == arr[1]; });

                                    if (comHero == null)
                                    {
                                        return false;
                                    }
                                }
                                break;
                            case "NotHasHero":
                                {
                                    Hero comHero = LocalCache.Gamer.HeroList.Find(delegate(Hero a) { return a.HeroID.ToString() == arr[1]; });

                                    if (comHero != null)
                                    {
                                        return false;
                                    }
                                }
                                break;
                            // arr[2] is an index into the hero's AbilityList. The check passes
                            // only when the ability system is unlocked and that ability is still
                            // below level 2.
                            case "HeroCanAbilityUp":
                                if (SystemLockHelper.IsSystemLock(SystemType.HeroAbility, false))
                                {
                                    return false;
                                }
                                else
                                {
                                    Hero comHero = LocalCache.Gamer.HeroList.Find(delegate(Hero a) { return a.HeroID.ToString() == arr[1]; });

                                    if (comHero == null)
                                    {
                                        return false;
                                    }

                                    if (comHero.AbilityList[int.Parse(arr[2])].Level >= 2)
                                    {
                                        return false;
                                    }
                                }
                                break;
                            case "HeroAbilityUnlock":
                                if (SystemLockHelper.IsSystemLock(SystemType.HeroAbility, false))
                                {
                                    return false;
                                }
                                break;
                            // Passes only for an owned hero whose RoleLevel is below 2 and who can
                            // currently upgrade its role.
                            case "HeroCanRoleUp":
                                {
                                    Hero comHero = LocalCache.Gamer.HeroList.Find(delegate(Hero a) { return a.HeroID.ToString() == arr[1]; });

                                    if (comHero == null)
                                    {
                                        return false;
                                    }

                                    if (comHero.RoleLevel >= 2)
                                    {
                                        return false;
                                    }

                                    if (!comHero.IsHeroCanUpgradeRole())
                                    {
                                        return false;
                                    }
                                }
                                break;
                            // Passes only for an owned hero below level 5 who ranks near the top
                            // of the roster, and only if the gamer owns at least one HeroUseItem
                            // item.
                            case "HeroCanLevelUp":
                                {
                                    Hero comHero = LocalCache.Gamer.HeroList.Find(delegate(Hero a) { return a.HeroID.ToString() == arr[1]; });

                                    if (comHero == null)
                                    {
                                        return false;
                                    }

                                    if (comHero.Level >= 5)
                                    {
                                        return false;
                                    }

                                    // 取战力为前10的英雄，否则不执行相关新手代码
                                    List<Hero> comHeroList = LocalCache.Gamer.HeroList.OrderByDescending(t => t.Fighting).ToList();
                                    // LINQ ordering is stable, and each OrderByDescending call
                                    // replaces the one before it. The final order is therefore
                                    // StarLevel first, then Level to break ties, then Fighting
                                    // from the first sort.
                                    comHeroList = comHeroList.OrderByDescending(t => t.Level).OrderByDescending(t => t.StarLevel).ToList();

                                    int comHeroIndex = comHeroList.IndexOf(comHero);

                                    // The index is zero-based, so positions 0 through 10 pass,
                                    // which is eleven heroes.
                                    if (comHeroIndex > 10)
                                    {
                                        return false;
                                    }

                                    if (!LocalCache.Gamer.ItemList.Has(a => a.Data.Type == ItemType.HeroUseItem))
                                    {
                                        return false;
                                    }
                                }
                                break;
                            // Passes only when the hero has a new life chart to learn and its
                            // LifeChartLevel is still zero.
                            case "HeroCanStarUp":
                                {
                                    Hero comHero = LocalCache.Gamer.HeroList.Find(delegate(Hero a) { return a.HeroID.ToString() == arr[1]; });

                                    if (comHero == null)
                                    {
                                        return false;
                                    }

                                    if (!HeroHelper.HeroHasNewLifeChartToLearn(comHero.HeroID))
                                    {
                                        return false;
                                    }

                                    if (comHero.LifeChartLevel > 0)
                                    {
                                        return false;
                                    }
                                }
                                break;
                            // Compares the unlocked tower room held by NoviceManager with arr[1]
                            // as strings.
                            case "CurrentOpenTowerRoom":
                                if (NoviceManager.CurrentUnlockTowerRomm != arr[1])
                                {
                                    return false;
                                }
                                break;
                            // Fails when no battle info is cached; otherwise the copy ID must
                            // match arr[1] as a string.
                            case "CurrentCopyBattleID":
                                if (BattleCache.GetInstance().BattleInfo == null)
                                {
                                    return false;
                                }

                                if (BattleCache.GetInstance().BattleInfo.Var.CopyID.ToString() != arr[1])
                                {
                                    return false;
                                }
                                break;
                            // Runs the same stone check as CanDestiny2Change, pet 1 and argument
                            // 2.
                            case "FirstDestinyIsNull":
                                {
                                    // 是否出现新守护神石
                                    if (!PetHelper.HasNewStoneToEquip(1, 2))
                                    {
                                        return false;
                                    }
                                    break;
                                }
                            // The scene name must equal "Battle" exactly and BattleMode must be 0.
                            // The inner break leaves the sub-switch so the check passes; in every
                            // other case it returns false.
                            case "InBattle":
                                if (LoadManager.loadedLevelName == "Battle" && BattleCache.GetInstance().BattleMode == 0)
                                {
                                    break;
                                }
                                return false;
                            case "CanDestiny2Change":
                                {
                                    // 是否出现新守护神石
                                    if (!PetHelper.HasNewStoneToEquip(1, 2))
                                    {
                                        return false;
                                    }
                                    break;
                                }
                            case "CanDestiny3Change":
                                {
                                    // 是否出现新守护神石
                                    if (!PetHelper.HasNewStoneToEquip(1, 3))
                                    {
                                        return false;
                                    }
                                    break;
                                }
                            case "CanDestiny4Change":
                                {
                                    // 是否出现新守护神石
                                    if (!PetHelper.HasNewStoneToEquip(1, 4))
                                    {
                                        return false;
                                    }
                                    break;
                                }
                            // Checks pet 1 only. arr[1] is compared with the string form of each
                            // stone's Position.
                            case "HasEquipedDestiny":
                                {
                                    Pet pet = LocalCache.Gamer.GetPet(1);

                                    if (pet == null)
                                    {
                                        return false;
                                    }

                                    if (!pet.StoneList.Has(a => a.Position.ToString() == arr[1]))
                                    {
                                        return false;
                                    }
                                    break;
                                }
                            case "NotEquipedDestiny":
                                {
                                    Pet pet = LocalCache.Gamer.GetPet(1);

                                    if (pet == null)
                                    {
                                        return false;
                                    }

                                    if (pet.StoneList.Has(a => a.Position.ToString() == arr[1]))
                                    {
                                        return false;
                                    }
                                    break;
                                }
                            case "BattleIDEqual":
                                if (BattleCache.GetInstance().CurrentBattleID.ToString() != arr[1])
                                {
                                    return false;
                                }
                                break;
                            // Passes only when energy is below 1000, the server time falls inside
                            // one of the sign-in windows, and the last sign-in is not inside that
                            // same window. DateTime.MinValue marks a gamer who has never signed.
                            case "Sign":
                                {
                                    if (LocalCache.Gamer.Energy >= 1000)
                                    {
                                        return false;
                                    }

                                    List<TimeDurationSpan> tdsList = ActivityUIHelper.GetSignTime();
                                    DateTime nowDate = TimeHelper.GetServerTime();
                                    TimeDurationSpan tdsCurrent = tdsList.Find(t => nowDate.IsBetween(t.StartMinute, t.EndMinute));
                                    DateTime lastSign = LocalCache.Gamer.SignData.LastSignTime;

                                    if (tdsCurrent == null)
                                    {
                                        return false;
                                    }

                                    if (lastSign != DateTime.MinValue && lastSign.IsBetween(tdsCurrent.StartMinute, tdsCurrent.EndMinute))
                                    {
                                        return false;
                                    }

                                    break;
                                }
                            case "HasQuestProgress":
                                {
                                    if (!QuestHelper.HasQuest(int.Parse(arr[1])))
                                    {
                                        return false;
                                    }

                                    break;
                                }
                            case "NotHasQuestProgress":
                                {
                                    if (QuestHelper.HasQuest(int.Parse(arr[1])))
                                    {
                                        return false;
                                    }

                                    break;
                                }
                            // Passes only while no shadow hero is hired.
                            case "CanHire":
                                {
                                    if (LocalCache.Gamer.ShadowHeroData.HireHero != null)
                                    {
                                        return false;
                                    }
                                    break;
                                }
                            // Needs at least two positive hero IDs in the Normal formation, with
                            // hero 1 in slot 0 and hero 6 in slot 1. A formation of [1,6,0,0,0]
                            // passes; [6,1,0,0,0] fails.
                            case "CanChangeTeam":
                                {
                                    List<int> heroIDs = FormationHelper.GetFormationHeroList(LocalCache.Gamer, FormationType.Normal);

                                    if (heroIDs.Count(a => a > 0) < 2)
                                    {
                                        return false;
                                    }

                                    int heroIDIndex0 = heroIDs[0];
                                    int heroIDIndex1 = heroIDs[1];

                                    if (heroIDIndex0 != 1)
                                    {
                                        return false;
                                    }
                                    if (heroIDIndex1 != 6)
                                    {
                                        return false;
                                    }

                                    break;
                                }
                            // Needs a World hire entry whose hired hero exists, has not expired,
                            // and is not already in the Normal formation.
                            case "CanAlertHire":
                                {
                                    ShadowHeroHireTable worldTable = LocalCache.Gamer.ShadowHeroData.HireList.Find(t => t.Type == ShadowHireType.World);

                                    if (worldTable == null)
                                    {
                                        return false;
                                    }

                                    bool hasHire = worldTable.HireHero != null && !worldTable.HireHero.IsExpired;

                                    if (!hasHire)
                                    {
                                        return false;
                                    }

                                    List<int> heroIDs = FormationHelper.GetFormationHeroList(LocalCache.Gamer, FormationType.Normal);

                                    if (heroIDs.Contains(worldTable.HireHero.Hero.HeroID))
                                    {
                                        return false;
                                    }
                                    break;
                                }
                            case "BossAbilityID":
                                {
                                    if (NoviceManager.CurrentBattleBossAbilityID.ToString() != arr[1])
                                    {
                                        return false;
                                    }
                                }
                                break;
                            // 是否未完成副本
                            case "NotCompleteDungeon":
                                // Dungeon progress is read through GetHistory with Guid.Empty. No
                                // history means the dungeon is not complete.
                                if (DungeonsHelper.GetHistory(int.Parse(arr[1]), Guid.Empty) != null)
                                {
                                    return false;
                                }
                                break;
                            // 是否完成副本
                            case "CompleteDungeon":
                                if (DungeonsHelper.GetHistory(int.Parse(arr[1]), Guid.Empty) == null)
                                {
                                    return false;
                                }
                                break;
                            // Reads the slots of the formation window that is currently open and
                            // fails when no such window exists. The check passes while the filled
                            // slots number fewer than the smaller of 5 and the number of heroes
                            // owned. With 3 heroes owned and 3 slots filled it fails; with 2 slots
                            // filled it passes.
                            case "CanMoreHeroAddToFormation":
                                {
                                    FormationWindow formationWindow = UnityEngine.Object.FindObjectOfType<FormationWindow>();
                                    if (formationWindow == null)
                                    {
                                        return false;
                                    }
                                    List<int> heroIDList = formationWindow.formationHeroIDList;

                                    if (heroIDList.Count(a => a > 0) >= Mathf.Min(5, LocalCache.Gamer.HeroList.Count))
                                    {
                                        return false;
                                    }
                                }
                                break;
                            // Passes only when the gamer owns at least one MoJing and no hero has
                            // any PvE MoJing equipped yet.
                            case "CanEquipMojing":
                                if (LocalCache.Gamer.HeroData.MoJingList == null || LocalCache.Gamer.HeroData.MoJingList.Count == 0)
                                {
                                    return false;
                                }
                                if (LocalCache.Gamer.HeroList.Has(h => h.MoJingList_PvE.Count > 0))
                                {
                                    return false;
                                }
                                break;
                            // Passes only when an equip detail panel is on screen and the item it
                            // shows sits in the Weapon position.
                            case "CurrentEquipIsWeapon":
                                {
                                    HeroEquipDetailContent heroEquipDetailContent = UnityEngine.Object.FindObjectOfType<HeroEquipDetailContent>();
                                    if(heroEquipDetailContent == null)
                                    {
                                        return false;
                                    }
                                    if (heroEquipDetailContent.EquipDetail != null && heroEquipDetailContent.EquipDetail.EquipItem != null)
                                    {
                                        //OK
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                    if (heroEquipDetailContent.EquipDetail.EquipItem.Position != EquipPosition.Weapon)
                                    {
                                        return false;
                                    }
                                    break;
                                }
                            // Passes only while adventure guide 2 is the current guide and the
                            // quest of its last config entry has not been rewarded.
                            case "CanNoviceLottery10":
                                {
                                    AdventureGuideSource adventureGuideSource1 = AdventureGuideHelper.GetCurrentGuide();
                                    if (adventureGuideSource1 == null || adventureGuideSource1.AdventureGuideID != 2)
                                    {
                                        return false;
                                    }
                                    AdventureGuideSource adventureGuideSource2 = SourceCache<AdventureGuideSource>.GetSource(2);
                                    if (adventureGuideSource2 == null)
                                    {
                                        return false;
                                    }
                                    if (AdventureGuideHelper.HasGuideQuestRewared(adventureGuideSource2.AdventureGuideID, adventureGuideSource2.ConfigList.Last().QuestID))
                                    {
                                        return false;
                                    }
                                    break;
                                }
                        }
                    }
                    break;
            }
        }

        // Reached only when no condition returned false; this includes an empty list.
        return true;
    }

    /// <summary>
    /// A step whose conditions fail still raises a NoviceEvent, so whatever listens for NoviceEvent
    /// is notified and no action runs. A null or empty condition list always runs the actions. The
    /// actions are dispatched in list order within one call; each one decides for itself when to
    /// raise the event.
    /// </summary>
    public static void Start(this NoviceStep step)
    {
        if (step.ConditionList != null && step.ConditionList.Count > 0 && !step.ConditionList.ConditionSatisfied())
        {
            ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
            return;
        }

        for (int i = 0; i < step.ActionList.Count; i++)
        {
            NoviceAction action = step.ActionList[i];

            switch (action.Type)
            {
                case NoviceActionType.None:
                    break;
                case NoviceActionType.MaskUI:
                    Action_MaskUI(action);
                    break;
                case NoviceActionType.TweenAlphaScreen:
                    Action_TweenAlphaScreen(action);
                    break;
                case NoviceActionType.MaskTowerRoom:
                    Action_MaskTowerRoom(action);
                    break;
                case NoviceActionType.MaskGameObject:
                    Action_MaskGameObject(action);
                    break;
                case NoviceActionType.Click:
                    Action_Click(action);
                    break;
                case NoviceActionType.LockUIClick:
                    Action_LockUIClick(action);
                    break;
                case NoviceActionType.SwitchZoneMap:
                    Action_SwitchZoneMap(action);
                    break;
                case NoviceActionType.OpenUIWindow:
                    Action_OpenUIWindow(action);
                    break;
                case NoviceActionType.OpenFormation:
                    Action_OpenFormation(action);
                    break;
                case NoviceActionType.OpenHeroDetail:
                    Action_OpenHeroDetail(action);
                    break;
                case NoviceActionType.OpenTowerRoom:
                    Action_OpenTowerRoom(action);
                    break;
                case NoviceActionType.RecordData:
                    Action_RecordData(action);
                    break;
                case NoviceActionType.SwitchSceen:
                    Action_SwitchSceen(action);
                    break;
                case NoviceActionType.ShowHideZoneHero:
                    Action_ShowHideZoneHero(action);
                    break;
                case NoviceActionType.MoveTransformPosition:
                    Action_MoveTransformPosition(action);
                    break;
                case NoviceActionType.HeroEquipItem:
                    Action_HeroEquipItem(action);
                    break;
                case NoviceActionType.HideUI:
                    Action_HideUI(action);
                    break;
                case NoviceActionType.WaitTime:
                    Action_WaitTime(action);
                    break;
                case NoviceActionType.Talk:
                    Action_Talk(action);
                    break;
                case NoviceActionType.WaitNetResponse:
                    Action_WaitNetResponse(action);
                    break;
                case NoviceActionType.BattlePause:
                    Action_BattlePause(action);
                    break;
                case NoviceActionType.BattleWaitStory:
                    Action_BattleWaitStory(action);
                    break;
                case NoviceActionType.BattleWaitDestiny:
                    Action_BattleWaitDestiny(action);
                    break;
                case NoviceActionType.BattleWaitAbilityAttack:
                    Action_BattleWaitAbilityAttack(action);
                    break;
                case NoviceActionType.ShowHideSystemButton:
                    Action_ShowHideSystemButton(action);
                    break;
                case NoviceActionType.SetZoneHeroList:
                    Action_SetZoneHeroList(action);
                    break;
                case NoviceActionType.SetZoneHeroPosition:
                    Action_SetZoneHeroPosition(action);
                    break;
                case NoviceActionType.AddPrefab:
                    Action_AddPrefab(action);
                    break;
                case NoviceActionType.ShowHideCampaignPoint:
                    Action_ShowHideCampaignPoint(action);
                    break;
                case NoviceActionType.EnableZoneUnitFollow:
                    Action_EnableZoneUnitFollow(action);
                    break;
                case NoviceActionType.UseItem:
                    Action_UseItem(action);
                    break;
                case NoviceActionType.SetZoneHeroMoveTo:
                    Action_SetZoneHeroMoveTo(action);
                    break;
                case NoviceActionType.DeleteGameObject:
                    Action_DeleteGameObject(action);
                    break;
                case NoviceActionType.Bubble:
                    Action_Bubble(action);
                    break;
                case NoviceActionType.TowerBubble:
                    Action_TowerBubble(action);
                    break;
                case NoviceActionType.EnterCampaign:
                    Action_EnterCampaign(action);
                    break;
                case NoviceActionType.SetNoviceCameraLock:
                    Action_SetNoviceCameraLock(action);
                    break;
                case NoviceActionType.EnterTown:
                    Action_EnterTown(action);
                    break;
                case NoviceActionType.AddBattleStory:
                    Action_AddBattleStory(action);
                    break;
                case NoviceActionType.ExecuteScript:
                    Action_ExecuteScript(action);
                    break;
                // Passing true here resets the shared wait timer; later polls from Update pass
                // false so the time keeps adding up.
                case NoviceActionType.WaitRubbishNotify:
                    Action_WaitRubbishNotify(action, true);
                    break;
                case NoviceActionType.WaitSceneLoading:
                    Action_StopSceneLoading(action);
                    break;
                case NoviceActionType.DialogueContinue:
                    Action_DialogueContinue(action);
                    break;
            }
        }
    }

    /// <summary>
    /// Raises the NoviceEvent once the delay has passed. It is started on NoviceManager.Controller,
    /// so it runs only while that controller is active.
    /// </summary>
    private static IEnumerator WaitSeconds(float sec)
    {
        yield return new WaitForSeconds(sec);
        ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
    }

    /// <summary>
    /// Acts only on the first action of a step and is meant to be called once per frame. For the
    /// wait-type actions listed first, it calls Start again, which re-checks the step's conditions
    /// and re-runs every action of the step.
    /// </summary>
    public static void Update(this NoviceStep step)
    {
        if (step.ActionList.Count == 0)
        {
            return;
        }

        switch (step.ActionList[0].Type)
        {
            case NoviceActionType.WaitNetResponse:
            case NoviceActionType.BattleWaitStory:
            case NoviceActionType.BattleWaitDestiny:
            case NoviceActionType.BattleWaitAbilityAttack:
            case NoviceActionType.ShowHideSystemButton:
            case NoviceActionType.WaitSceneLoading:
                step.Start();
                break;
            // Adds this frame's time to the timer without resetting it.
            case NoviceActionType.WaitRubbishNotify:
                Action_WaitRubbishNotify(step.ActionList[0], false);
                break;
            // For the bottom-bar buttons, it closes the Formation window and any other open
            // window, so the button under the mask can be reached. This happens only while the
            // bottom bar is hidden.
            case NoviceActionType.MaskUI:
                if (WindowManager.BottomButtonContent != null && !WindowManager.BottomButtonContent.IsBottomShow)
                {
                    if (step.ActionList[0].Param1 == "HeroButton" || step.ActionList[0].Param1 == "GodButton" || step.ActionList[0].Param1 == "BagButton" || 
                        step.ActionList[0].Param1 == "QuestButton" || step.ActionList[0].Param1 == "SystemButtonSwitch")
                    {
                        if (WindowManager.IsWindowOpened(WindowType.Formation))
                        {
                            WindowManager.CloseWindow(WindowType.Formation);
                        }
                        if (WindowManager.HasOpenedWindow)
                        {
                            WindowManager.CloseAllWindow(false);
                            WindowManager.HideButtonContent(false);
                        }
                    }
                }

                // Hides talk panels that could cover the masked control.
                if (ZoneController.Instance != null)
                {
                    ZoneController.Instance.ZoneContent.HideTalkContent();
                }
                if (UIContainer.Instance.TransTalkPanelUI != null)
                {
                    if (UIContainer.Instance.TransTalkPanelUI.gameObject.activeSelf)
                    {
                        UIContainer.Instance.TransTalkPanelUI.gameObject.SetActive(false);
                    }
                }

                // Rebuilds the mask only when it is missing or has moved off screen, so it is not
                // refreshed every frame.
                if (NoviceManager.MaskForUI == null || NoviceManager.MaskForUI.IsOutScreen())
                {
                    Action_MaskUI(step.ActionList[0]);
                }

                if (UIContainer.Instance.nguiCamera != null && !UIContainer.Instance.nguiCamera.gameObject.activeSelf)
                {
                    UIContainer.Instance.nguiCamera.gameObject.SetActive(true);
                }

                break;
        }
    }

    /// <summary>
    /// Finds the target among the registered NoviceClickTag objects. Param1 is the tag and Param2
    /// is a zero-based index among the matches. When there are too few tags, it falls back to
    /// BoxColliders named Param1. The index left after the first loop is reused: with Param2 "2"
    /// and one matching tag, the index drops to 1 and the fallback picks the second collider. When
    /// nothing is found, no event is raised.
    /// </summary>
    public static void Action_MaskUI(NoviceAction action)
    {
        List<NoviceClickTag> clickTagList = NoviceClickTag.AllTagList;
        int index = 0;
        NoviceClickTag clickTag = null;

        int.TryParse(action.Param2, out index);

        for (int i = 0; i < clickTagList.Count; i++)
        {
            NoviceClickTag tClickTag = clickTagList[i];

            if (tClickTag == null)
            {
                continue;
            }

            if (tClickTag.Tag != action.Param1)
            {
                continue;
            }

            if (index > 0)
            {
                index--;
            }
            else
            {
                clickTag = tClickTag;
                break;
            }
        }

        if (clickTag == null)
        {
            List<BoxCollider> boxColliderList = UnityEngine.Object.FindObjectsOfType<BoxCollider>().ToList();
            List<BoxCollider> findList = boxColliderList.Where(a => a.name == action.Param1).ToList();

            if (findList.Count > index)
            {
                // Adds a tag to the collider's object, so later lookups find it through
                // AllTagList.
                clickTag = findList[index].gameObject.AddComponent<NoviceClickTag>();
            }
        }

        if (clickTag == null)
        {
            return;
        }

        BoxCollider boxCollider = clickTag.GetComponent<BoxCollider>();

        // The mask is created once and kept in NoviceManager.MaskForUI for reuse by later steps.
        if (NoviceManager.MaskForUI == null)
        {
            GameObject uiObj = AssetBundleLoader.getInstance().CreateGameObject("Novice/NoviceCameraForUI1");
            NoviceManager.MaskForUI = uiObj.GetComponent<NoviceCover1>();
        }
        int spanX = 0;
        // Param4 is read as an integer passed to Refresh, with 0 when it is missing. Param5 other
        // than "1" and Param3 equal to "1" supply the two boolean arguments.
        int.TryParse(action.Param4, out spanX);
        NoviceManager.MaskForUI.Refresh(clickTag.transform, boxCollider, false, spanX, action.Param5 != "1", true, action.Param3 == "1");

        // Masking a bottom-bar button also closes any tower build UI and the Formation window.
        if (action.Param1 == "HeroButton" || action.Param1 == "GodButton" || action.Param1 == "BagButton" || 
            action.Param1 == "QuestButton" || action.Param1 == "SystemButtonSwitch")
        {
            TowerManager.CloseBuild();

            if (WindowManager.IsWindowOpened(WindowType.Formation))
            {
                WindowManager.CloseWindow(WindowType.Formation);
            }
        }
    }

    /// <summary>
    /// Param1 "2" passes true to StartTween. Param1 "3" destroys the tween object and raises the
    /// event right away. For other values, this method does not raise the event.
    /// </summary>
    private static void Action_TweenAlphaScreen(NoviceAction action)
    {
        NoviceTweenAlpha tweenAlpha = UnityEngine.Object.FindObjectOfType<NoviceTweenAlpha>();

        if (tweenAlpha == null)
        {
            tweenAlpha = AssetBundleLoader.getInstance().CreateGameObject("Novice/NoviceTweenAlpha").GetComponent<NoviceTweenAlpha>();
        }

        tweenAlpha.StartTween(action.Param1 == "2");

        if (action.Param1 == "3")
        {
            GameObject.Destroy(tweenAlpha.gameObject);
            ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
        }
    }

    private static void Action_MaskTowerRoom(NoviceAction action)
    {
        // Param5 "1" hides any existing tower mask and finishes the action immediately.
        if (action.Param5 == "1")
        {
            NoviceMaskTower maskForTower = UnityEngine.Object.FindObjectOfType<NoviceMaskTower>();

            if (maskForTower != null)
            {
                maskForTower.OnHide(new GameEvent());
            }
            ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
            return;
        }

        NoviceMaskTower maskForTower1 = UnityEngine.Object.FindObjectOfType<NoviceMaskTower>();

        // A tower mask that already exists is told to start moving instead of being recreated.
        if (maskForTower1 == null)
        {
            maskForTower1 = AssetBundleLoader.getInstance().CreateGameObject("Novice/NoviceMaskTower").GetComponent<NoviceMaskTower>();

        }
        else
        {
            maskForTower1.StartMove();
        }

        TowerRoom[] rooms = UnityEngine.Object.FindObjectsOfType<TowerRoom>();
        TowerRoom targetRoom = null;

        // Uses the first TowerRoom whose CurrentFloor equals Param1.
        for (int i = 0; i < rooms.Length; i++)
        {
            TowerRoom tRoom = rooms[i];

            if (tRoom == null)
            {
                continue;
            }

            if (tRoom.CurrentFloor != int.Parse(action.Param1))
            {
                continue;
            }

            targetRoom = tRoom;

            break;
        }

        Transform roomTransform = targetRoom != null ? targetRoom.transform.FindChild("Room") : null;

        // When no room or no "Room" child is found, it logs and returns without raising the event.
        if (roomTransform == null)
        {
            Logger.Log("error mask tower room");
            return;
        }

        BoxCollider boxCollider = roomTransform.GetComponent<BoxCollider>();

        // Param4 is "x,y", and both values are passed to the mask as integers.
        string[] posStrArr = StringHelper.SplitTrim(action.Param4, ",");

        ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());

        maskForTower1.Refresh(roomTransform, boxCollider, int.Parse(posStrArr[0]), int.Parse(posStrArr[1]));
    }

    /// <summary>
    /// Uses the same tag lookup as Action_MaskUI but has no collider fallback. A missing tag raises
    /// the event at once so the step can move on. Param3 is the path of a GameObject whose Camera
    /// is passed to the mask.
    /// </summary>
    private static void Action_MaskGameObject(NoviceAction action)
    {
        List<NoviceClickTag> clickTagList = NoviceClickTag.AllTagList;
        int index = 0;
        NoviceClickTag clickTag = null;

        int.TryParse(action.Param2, out index);

        for (int i = 0; i < clickTagList.Count; i++)
        {
            NoviceClickTag tClickTag = clickTagList[i];

            if (tClickTag == null)
            {
                continue;
            }

            if (tClickTag.Tag != action.Param1)
            {
                continue;
            }

            if (index > 0)
            {
                index--;
            }
            else
            {
                clickTag = tClickTag;
                break;
            }
        }

        if (clickTag == null)
        {
            ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
            return;
        }

        // This mask is also created once and stored in NoviceManager.MaskForGO; it is activated
        // again on each use.
        if (NoviceManager.MaskForGO == null)
        {
            GameObject uiObj = AssetBundleLoader.getInstance().CreateGameObject("Novice/NoviceCamera");
            NoviceManager.MaskForGO = uiObj.GetComponent<NoviceCoverGameObj>();
        }
        NoviceManager.MaskForGO.gameObject.SetActive(true);
        NoviceManager.MaskForGO.Refresh(clickTag.gameObject, GameObject.Find(action.Param3).GetComponent<Camera>());
    }

    /// <summary>
    /// Simulates a tap on the index-th tag matching Param1, using Param3 as the delay passed to
    /// TriggerTouch. It falls back to a BoxCollider with that name, as Action_MaskUI does. When no
    /// target exists, it raises the event so the step does not stall.
    /// </summary>
    public static void Action_Click(NoviceAction action)
    {
        List<NoviceClickTag> clickTagList = NoviceClickTag.AllTagList;
        int index = 0;
        int.TryParse(action.Param2, out index);
        float time = 0;
        float.TryParse(action.Param3, out time);
        bool foundClickTag = false;

        for (int i = 0; i < clickTagList.Count; i++)
        {
            NoviceClickTag tClickTag = clickTagList[i];

            if (tClickTag == null)
            {
                continue;
            }

            if (tClickTag.Tag != action.Param1)
            {
                continue;
            }

            if (index > 0)
            {
                index--;
            }
            else
            {
                tClickTag.TriggerTouch(time);
                foundClickTag = true;
                break;
            }
        }

        if (!foundClickTag)
        {
            NoviceClickTag clickTag = null;

            List<BoxCollider> boxColliderList = UnityEngine.Object.FindObjectsOfType<BoxCollider>().ToList();
            List<BoxCollider> findList = boxColliderList.Where(a => a.name == action.Param1).ToList();

            if (findList.Count > index)
            {
                clickTag = findList[index].gameObject.AddComponent<NoviceClickTag>();
            }

            if (clickTag == null)
            {
                ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
            }
            else
            {
                clickTag.TriggerTouch(time);
            }
        }
    }

    private static void Action_LockUIClick(NoviceAction action)
    {
        // Param1 "1" disables UI clicks; any other value enables them. The event is raised right
        // away.
        NoviceManager.UICanClick = action.Param1 != "1";
        ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
    }

    /// <summary>
    /// Completion is left to the spawned NoviceSwitchMap component; this method does not raise the
    /// event.
    /// </summary>
    private static void Action_SwitchZoneMap(NoviceAction action)
    {
        GameObject conditionContainer = new GameObject();
        NoviceSwitchMap maskForMap = conditionContainer.AddComponent<NoviceSwitchMap>();
        maskForMap.SetData(action.Param1);
    }

    /// <summary>
    /// Hands all three parameters to a spawned NoviceOpenWindow component, which decides when the
    /// action finishes.
    /// </summary>
    private static void Action_OpenUIWindow(NoviceAction action)
    {
        GameObject conditionContainer = new GameObject();
        NoviceOpenWindow openWindow = conditionContainer.AddComponent<NoviceOpenWindow>();
        openWindow.SetData(action.Param1, action.Param2, action.Param3);
    }

    /// <summary>
    /// Uses NoviceDoSomeThingAndWait, which takes the three parameters, an action and a condition
    /// that reports when the action's effect is visible. Param1 is the campaign ID.
    /// </summary>
    private static void Action_OpenFormation(NoviceAction action)
    {
        GameObject conditionContainer = new GameObject();
        NoviceDoSomeThingAndWait doSomething = conditionContainer.AddComponent<NoviceDoSomeThingAndWait>();

        string p1 = action.Param1;
        string p2 = action.Param2;
        string p3 = action.Param3;

        Action<string, string, string> dele = delegate(string param1, string param2, string param3)
        {
            // The campaign ID is cached before the window opens, so the CurrentCampaignID
            // condition can match it.
            LocalCache.CacheCampaignID = int.Parse(param1);
            WindowManager.OpenFormationWindow(WindowType.Formation, false, FormationType.Campaign, int.Parse(param1));
        };

        Func<string, string, string, bool> conditionDele = delegate(string param1, string param2, string param3)
        {
            if (WindowManager.listOpenedWindows.Has(a => a.windowType == WindowType.Formation))
            {
                return true;
            }

            return false;
        };

        doSomething.SetData(p1, p2, p3, dele, conditionDele);
    }

    /// <summary>
    /// Param1 is a hero ID. The condition passes once the hero window shows the detail view,
    /// ShowType 2, for that hero.
    /// </summary>
    private static void Action_OpenHeroDetail(NoviceAction action)
    {
        GameObject conditionContainer = new GameObject();
        NoviceDoSomeThingAndWait doSomething = conditionContainer.AddComponent<NoviceDoSomeThingAndWait>();

        string p1 = action.Param1;
        string p2 = action.Param2;
        string p3 = action.Param3;

        Action<string, string, string> dele = delegate(string param1, string param2, string param3)
        {
            int heroID = int.Parse(param1);
            HeroWindowController heroWindow = HeroWindowController.Instance;
            if (heroWindow == null)
            {
                return;
            }
            heroWindow.OpenDetailContent(LocalCache.Gamer.HeroList.Find(a => a.HeroID == heroID));
        };

        Func<string, string, string, bool> conditionDele = delegate(string param1, string param2, string param3)
        {
            int heroID = int.Parse(param1);
            Hero hero = LocalCache.Gamer.HeroList.Find(a => a.HeroID == heroID);
            HeroWindowController heroWindow = HeroWindowController.Instance;
            if (heroWindow == null)
            {
                return false;
            }
            if (heroWindow.ShowType == 2
                && heroWindow.HeroDetailContent != null
                && heroWindow.HeroDetailContent.BaseInfo != null
                && heroWindow.HeroDetailContent.MHero.HeroID == hero.Data.HeroID)
            {
                return true;
            }

            return false;
        };

        doSomething.SetData(p1, p2, p3, dele, conditionDele);
    }

    /// <summary>
    /// Clicks the tower room whose CurrentFloor equals Param1, with 0 when Param1 does not parse.
    /// The event is raised from a zero-second coroutine rather than right away. Any exception is
    /// logged and swallowed. When no room matches, no event is raised.
    /// </summary>
    private static void Action_OpenTowerRoom(NoviceAction action)
    {
        try
        {
            NoviceMaskTower maskForTower = UnityEngine.Object.FindObjectOfType<NoviceMaskTower>();

            if (maskForTower != null)
            {
                maskForTower.OnHide(new GameEvent());
            }

            TowerRoom[] rooms = UnityEngine.Object.FindObjectsOfType<TowerRoom>();
            int index = 0;

            int.TryParse(action.Param1, out index);

            for (int i = 0; i < rooms.Length; i++)
            {
                TowerRoom tRoom = rooms[i];

                if (tRoom == null)
                {
                    continue;
                }

                if (tRoom.CurrentFloor == index)
                {
                    tRoom.OnClickFun(tRoom);
                    NoviceManager.Controller.StartCoroutine(WaitSeconds((0)));
                    break;
                }
            }
        }
        catch (Exception e)
        {
            Logger.Log(e.ToString());
        }
    }

    /// <summary>
    /// Writes 1 both to persistent storage and to LoadedStorageDic under the key gamer id followed
    /// by Param1. The CheckDataRecorded condition reads this key and sees the change without
    /// reloading.
    /// </summary>
    private static void Action_RecordData(NoviceAction action)
    {
        LocalStorage.Save<int>(LocalStorageType.NoviceData, 1, LocalCache.Gamer.GamerID + action.Param1);

        NoviceHelper.LoadedStorageDic.Set<string, int>(LocalCache.Gamer.GamerID + action.Param1, 1);

        ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
    }

    private static void Action_SwitchSceen(NoviceAction action)
    {
        GameObject conditionContainer = new GameObject();
        NoviceDoSomeThingAndWait doSomething = conditionContainer.AddComponent<NoviceDoSomeThingAndWait>();

        string p1 = action.Param1;
        string p2 = action.Param2;
        string p3 = action.Param3;

        // Param2 "1" loads Param1 as a raw scene name through Unity's SceneManager. Otherwise
        // Param1 must name a SceneType member for LoadManager.
        Action<string, string, string> dele = delegate(string param1, string param2, string param3)
        {
            if (param2 == "1")
            {
                UnityEngine.SceneManagement.SceneManager.LoadScene(param1);
            }
            else
            {
                LoadManager.LoadSceneIgnoreLock((SceneType)Enum.Parse(typeof(SceneType), param1));
            }
        };

        Func<string, string, string, bool> conditionDele = delegate(string param1, string param2, string param3)
        {
            // Unlike the SceenEqual condition, this needs an exact name match.
            if (LoadManager.loadedLevelName == param1)
            {
                return true;
            }

            return false;
        };

        doSomething.SetData(p1, p2, p3, dele, conditionDele);
    }

    private static void Action_ShowHideZoneHero(NoviceAction action)
    {
        // Param1 "1" shows the zone unit list; any other value hides it.
        GameObject go = GameObject.Find("Zone/ZoneContent/UnitList");

        go.SetActive(action.Param1 == "1");

        ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
    }

    /// <summary>
    /// Completion is left to the spawned NoviceTweenPosition component.
    /// </summary>
    private static void Action_MoveTransformPosition(NoviceAction action)
    {
        GameObject conditionContainer = new GameObject();
        NoviceTweenPosition tweenPos = conditionContainer.AddComponent<NoviceTweenPosition>();

        tweenPos.SetData(action.Param1, action.Param2, action.Param3);
    }

    /// <summary>
    /// Param1 is a hero ID and Param2 an item ID. The wait condition reuses ConditionSatisfied with
    /// a HeroEquipedItem string such as "3,2005,1", so it passes once hero 3 has item 2005
    /// equipped.
    /// </summary>
    private static void Action_HeroEquipItem(NoviceAction action)
    {
        GameObject conditionContainer = new GameObject();
        NoviceDoSomeThingAndWait doSomething = conditionContainer.AddComponent<NoviceDoSomeThingAndWait>();

        string p1 = action.Param1;
        string p2 = action.Param2;
        string p3 = action.Param3;

        Action<string, string, string> dele = delegate(string param1, string param2, string param3)
        {
            HeroWindowController heroWindow = UnityEngine.Object.FindObjectOfType<HeroWindowController>();
            HeroWindowController heroWindow1 = heroWindow.GetComponent<HeroWindowController>();
            heroWindow1.HeroEquip(int.Parse(param1), int.Parse(param2));
        };

        Func<string, string, string, bool> conditionDele = delegate(string param1, string param2, string param3)
        {
            List<NoviceCondition> conditionList = new List<NoviceCondition>();
            conditionList.Add(new NoviceCondition { Type = NoviceConditionType.HeroEquipedItem, Params1 = param1 + "," + param2 + ",1" });
            return conditionList.ConditionSatisfied();
        };

        doSomething.SetData(p1, p2, p3, dele, conditionDele);
    }

    /// <summary>
    /// The event is raised whether or not the object was found.
    /// </summary>
    private static void Action_HideUI(NoviceAction action)
    {
        GameObject uiObj = GameObject.Find(action.Param1);

        if (uiObj != null)
        {
            uiObj.SetActive(false);
        }

        ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
    }

    /// <summary>
    /// Param1 is the wait in seconds, parsed as a float; the coroutine raises the event afterwards.
    /// </summary>
    private static void Action_WaitTime(NoviceAction action)
    {
        NoviceManager.Controller.StartCoroutine(WaitSeconds((float.Parse(action.Param1))));
    }

    /// <summary>
    /// Reuses an existing tips panel or creates one under the UIRoot on the Novice layer. Param1
    /// goes to Refresh. When Param2 is set, Param2 and Param3 become an integer x,y offset from the
    /// panel's origin.
    /// </summary>
    private static void Action_Talk(NoviceAction action)
    {
        NoviceTalk talk = UnityEngine.Object.FindObjectOfType<NoviceTalk>();

        if (talk == null)
        {
            GameObject talkObj = AssetBundleLoader.getInstance().CreateGameObject("Novice/NoviceTips");
            UIRoot[] uiRoots = UnityEngine.Object.FindObjectsOfType<UIRoot>();
            UIRoot noviceUIRoot = uiRoots.FirstOrDefault(a => a.gameObject.layer == Layer.Novice);

            if (noviceUIRoot != null)
            {
                talkObj.transform.parent = noviceUIRoot.transform;
                talkObj.transform.localScale = Vector3.one;
            }

            talk = talkObj.GetComponent<NoviceTalk>();
        }

        talk.Refresh(action.Param1);

        if (!string.IsNullOrEmpty(action.Param2))
        {
            talk.ChildTrans.localPosition = Vector3.zero;
            talk.ChildTrans.localPosition += new Vector3(Convert.ToInt32(action.Param2), Convert.ToInt32(action.Param3));
        }

        ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
    }

    /// <summary>
    /// Polled through Update. The first call arms NoviceManager to watch for the GameLogType named
    /// in Param1. Once HasGameLogReceived is true, it clears both fields and raises the event.
    /// </summary>
    private static void Action_WaitNetResponse(NoviceAction action)
    {
        if (NoviceManager.WatchingGameLogType == GameLogType.Unknown)
        {
            GameLogType gameLogType = (GameLogType)Enum.Parse(typeof(GameLogType), action.Param1);
            NoviceManager.WatchingGameLogType = gameLogType;
        }

        if (NoviceManager.HasGameLogReceived)
        {
            NoviceManager.WatchingGameLogType = GameLogType.Unknown;
            NoviceManager.HasGameLogReceived = false;
            ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
        }
    }

    /// <summary>
    /// Param1 "1" pauses the battle and freezes every animator that does not drive itself by
    /// zeroing its speeds. Any other value resumes through BattleUI's continue handler. The event
    /// is raised in both cases.
    /// </summary>
    private static void Action_BattlePause(NoviceAction action)
    {
        if (action.Param1 == "1")
        {
            if (GameControl.Instance != null)
            {
                GameControl.Instance.GamePause();
                GameControl.Instance.CoreExecutor.StopAddTurn();
            }

            AnimatorEx[] normalAnimatorExs = UnityEngine.Object.FindObjectsOfType<AnimatorEx>();

            for (int i = 0; i < normalAnimatorExs.Length; i++)
            {
                if (!normalAnimatorExs[i].DriveSelf)
                {
                    normalAnimatorExs[i].speedRate = 0;
                    normalAnimatorExs[i].animator.speed = 0f;
                }
            }
        }
        else
        {
            if (UIContainer.Instance != null && UIContainer.Instance.UIRoot != null)
            {
                UIContainer.Instance.UIRoot.GetComponent<BattleUI>().OnClickContinue();
            }
        }
        ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
    }

    /// <summary>
    /// Polled through Update. With no Param1 it waits until the game leaves the Story state; with
    /// Param1 it waits until the main story list's curIndex reaches that number.
    /// </summary>
    private static void Action_BattleWaitStory(NoviceAction action)
    {
        if (GameControl.Instance == null)
        {
            return;
        }

        if (string.IsNullOrEmpty(action.Param1))
        {
            //早期的等待剧情需要
            if (GameControl.Instance.state == GameState.Story)
            {
                return;
            }
        }
        else
        {
            if (StoryManager.Instance == null)
            {
                return;
            }
            if (StoryManager.Instance.GetMainStoryList() == null)
            {
                return;
            }
            if (StoryManager.Instance.GetMainStoryList().curIndex < int.Parse(action.Param1))
            {
                return;
            }
        }

        ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
    }

    /// <summary>
    /// Polled through Update. Param1 indexes the Destiny2Manager arrays. The action waits until
    /// that slot can be used and, when Param2 is given, until its Index equals Param2.
    /// </summary>
    private static void Action_BattleWaitDestiny(NoviceAction action)
    {
        if (GameControl.Instance.state == GameState.Story || !Destiny2Manager.CanUse[int.Parse(action.Param1)])
        {
            return;
        }

        if (!string.IsNullOrEmpty(action.Param2))
        {
            if (Destiny2Manager.Index[int.Parse(action.Param1)]!= int.Parse(action.Param2))
            {
                return;
            }
        }

        ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
    }

    /// <summary>
    /// Polled through Update. It finishes at once when the gamer has no main unit; otherwise it
    /// waits until the final-ability energy reaches that unit's MaxRage attribute.
    /// </summary>
    private static void Action_BattleWaitAbilityAttack(NoviceAction action)
    {
        if (GameControl.Instance == null)
        {
            return;
        }

        if (Destiny2Manager.MainUnits == null || !Destiny2Manager.MainUnits.ContainsKey(LocalCache.Gamer.GamerID)
                || Destiny2Manager.MainUnits[LocalCache.Gamer.GamerID] == null)
        {
            ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
            return;
        }

        int rage = Destiny2Manager.MainUnits[LocalCache.Gamer.GamerID].MobModel.GetAttribute(AttributeType.MaxRage);

        if (BattleCache.GetInstance().FinalAbilityEnergy >= rage)
        {
            ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
        }
    }

    /// <summary>
    /// Param1 "1" shows the system buttons and anything else hides them. Update lists this type, so
    /// while it is the first action it is re-applied every frame.
    /// </summary>
    private static void Action_ShowHideSystemButton(NoviceAction action)
    {
        WindowManager.HideButtonContent(action.Param1 != "1");
        ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
    }

    /// <summary>
    /// The five parameters are hero IDs, and blank or invalid ones become 0. Parameters "1", "6",
    /// "", "", "" produce [1,6,0,0,0].
    /// </summary>
    private static void Action_SetZoneHeroList(NoviceAction action)
    {
        List<string> heroIDList = new List<string>
        {
            action.Param1,
            action.Param2,
            action.Param3,
            action.Param4,
            action.Param5
        };

        ZoneController.Instance.ZoneContent.InitUnits(heroIDList.Select(a =>
        {
            int id = 0;
            int.TryParse(a, out id);
            return id;
        }).ToList());

        ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
    }

    private static void Action_SetZoneHeroPosition(NoviceAction action)
    {
        // In a battle scene, it reuses the first controller for the mob ID in Param1, or creates a
        // controllable unit from that mob's source data.
        if (LoadManager.loadedLevelName.Contains("Battle"))
        {
            List<MobController> controllerList = UnitContainer.Instance.GetControllerByMobID(int.Parse(action.Param1));
            MobController mobC = null;
            if (controllerList != null)
            {
                mobC = controllerList.FirstOrDefault();
            }

            if (mobC == null)
            {
                MobSource mobSource = SourceCache<MobSource>.GetSource(int.Parse(action.Param1));
                BattleUnitData data = new BattleUnitData();
                data.id = "Novice" + action.Param1;
                data.category = FacadeCategoryEnum.Hero;//可操控的
                data.unitTag = "Novice" + action.Param1;
                data.ai = AIEnum.Controllable;
                data.Height = mobSource.Model.ModelHeight;
                data.MobID = int.Parse(action.Param1);
                data.loadPath = mobSource.Model.Model;

                mobC = BattleManager.CreateUnit(data, 0, AnimateType.Idle, false, false) as MobController;
            }

            // Param2 is "x,y,z" for the local position and Param3 is the Y rotation in degrees.
            string[] posStrArr = StringHelper.SplitTrim(action.Param2, ",");
            mobC.transform.localPosition = new Vector3(float.Parse(posStrArr[0]), float.Parse(posStrArr[1]), float.Parse(posStrArr[2]));
            mobC.transform.localEulerAngles = new Vector3(0, float.Parse(action.Param3), 0);

            ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
        }
        else
        {
            // Outside battle, it moves the zone MapUnit with that mob ID and snaps the camera
            // region. The event is raised only when the unit is found.
            ZoneContent content = ZoneController.Instance.ZoneContent;
            MapUnit unit = content.UnitList.Find(a =>
                {
                    return a != null && a.MobID.ToString() == action.Param1;
                });

            if (unit != null)
            {
                string[] posStrArr = StringHelper.SplitTrim(action.Param2, ",");
                unit.transform.localPosition = new Vector3(float.Parse(posStrArr[0]), float.Parse(posStrArr[1]), float.Parse(posStrArr[2]));
                unit.transform.localEulerAngles = new Vector3(0, float.Parse(action.Param3), 0);
                unit.transform.parent.localPosition = Vector3.zero;
                content.CameraFollow.SetRegionImmedi();

                ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
            }
        }
    }

    /// <summary>
    /// Param2, when set, is the path of the parent object. Param3 "1" suppresses the event, leaving
    /// completion to something else.
    /// </summary>
    private static void Action_AddPrefab(NoviceAction action)
    {
        GameObject obj = AssetBundleLoader.getInstance().CreateGameObject(action.Param1);

        if (!string.IsNullOrEmpty(action.Param2))
        {
            GameObject parent = GameObject.Find(action.Param2);
            obj.transform.parent = parent.transform;
        }

        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;

        if (action.Param3 != "1")
        {
            ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
        }
    }

    /// <summary>
    /// Param1 selects town points by MapPosTag. Param2 "1" shows them and their direction arrows;
    /// any other value hides them.
    /// </summary>
    private static void Action_ShowHideCampaignPoint(NoviceAction action)
    {
        ZoneContent content = ZoneController.Instance.ZoneContent;
        List<MapMark> campaignPointList = content.TownPointList.Where(a => a.TownSource.MapPosTag == action.Param1).ToList();

        for (int i = 0; i < campaignPointList.Count; i++)
        {
            campaignPointList[i].gameObject.SetActive(action.Param2 == "1");
            campaignPointList[i].DirectionArrow.gameObject.SetActive(action.Param2 == "1");
        }

        ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
    }

    private static void Action_EnableZoneUnitFollow(NoviceAction action)
    {
        ZoneController controller = ZoneController.Instance;
        controller.EnableFollow = action.Param1 == "1";
        ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
    }

    /// <summary>
    /// Sends one UseItem request for item Param1. The wait condition passes once no item with that
    /// ID is left in the bag.
    /// </summary>
    private static void Action_UseItem(NoviceAction action)
    {
        GameObject conditionContainer = new GameObject();
        NoviceDoSomeThingAndWait doSomething = conditionContainer.AddComponent<NoviceDoSomeThingAndWait>();

        doSomething.SetData(action.Param1, action.Param2, action.Param3, delegate(string p1, string p2, string p3)
            {
                ClientHelper.SendRequest(NoviceManager.Controller, GameRequestType.UseItem, action.Param1, 1);
            }, 
            delegate(string p1, string p2, string p3)
            {
                return !LocalCache.Gamer.ItemList.Has(a => a.ItemID.ToString() == action.Param1);
            });
    }

    /// <summary>
    /// Starts the move toward Param2 "x,y,z" and raises the event immediately, without waiting for
    /// the unit to arrive.
    /// </summary>
    private static void Action_SetZoneHeroMoveTo(NoviceAction action)
    {
        ZoneContent content = ZoneController.Instance.ZoneContent;
        MapUnit unit = content.UnitList.Find(a =>
        {
            return a.MobID.ToString() == action.Param1;
        });
        string[] posStrArr = StringHelper.SplitTrim(action.Param2, ",");

        unit.StartMove(new Vector3(float.Parse(posStrArr[0]), float.Parse(posStrArr[1]), float.Parse(posStrArr[2])));
        ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
    }

    private static void Action_DeleteGameObject(NoviceAction action)
    {
        GameObject go = GameObject.Find(action.Param1);

        // Param2 "1" only deactivates the object; otherwise it is destroyed immediately.
        if (action.Param2 == "1" && go != null)
        {
            go.SetActive(false);
        }
        else
        {
            GameObject.DestroyImmediate(go);
        }

        ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
    }

    /// <summary>
    /// Param2, when set, is the path of the object the bubble is placed against. The bubble is
    /// parented to the first UIRoot and given Param1 as its first argument. This method does not
    /// raise the event.
    /// </summary>
    private static void Action_Bubble(NoviceAction action)
    {
        GameObject bubbleObj = AssetBundleLoader.getInstance().CreateGameObject("Novice/BubbleChangtaiMedium");

        NoviceBubble bubble = bubbleObj.GetComponent<NoviceBubble>();
        Vector3 targetPos = Vector3.zero;

        if (!string.IsNullOrEmpty(action.Param2))
        {
            GameObject target = GameObject.Find(action.Param2);
            bubble.SetPosition(target.transform);
        }

        bubbleObj.transform.parent = UIRoot.list[0].transform;
        bubbleObj.transform.localScale = Vector3.one;
        
        bubble.SetData(action.Param1, targetPos, string.Empty, string.Empty);
    }

    private static void Action_TowerBubble(NoviceAction action)
    {
        // Param3 is an "x,y" offset added to the bubble's child transform after SetData. Any
        // disabled camera on the Novice layer is enabled first.
        GameObject bubbleObj = AssetBundleLoader.getInstance().CreateGameObject("Novice/NoviceTowerBubble");

        NoviceBubble bubble = bubbleObj.GetComponent<NoviceBubble>();
        string[] offsetPosArr = StringHelper.SplitTrim(action.Param3, ",");
        Vector3 offsetPos = new Vector3(float.Parse(offsetPosArr[0]), float.Parse(offsetPosArr[1]), 0f);

        List<Camera> camList = Camera.allCameras.ToList();
        Camera targetCamera = camList.Find(delegate(Camera a)
        {
            return a != null && a.gameObject.layer == Layer.Novice;
        });

        if (targetCamera != null)
        {
            if (!targetCamera.enabled)
            {
                targetCamera.enabled = true;
            }
        }
        
        bubble.SetData(action.Param1, Vector3.zero, action.Param4, action.Param2, action.Param5 != "1");

        bubble.ChildTransform.localPosition += offsetPos;
    }

    /// <summary>
    /// Param1 is the campaign ID, Param2 and Param3 are passed to SendBattleStart, and the action
    /// ends once a scene whose name contains "Battle" is loaded.
    /// </summary>
    public static void Action_EnterCampaign(NoviceAction action)
    {
        GameObject conditionContainer = new GameObject();
        NoviceDoSomeThingAndWait doSomething = conditionContainer.AddComponent<NoviceDoSomeThingAndWait>();

        string p1 = action.Param1;
        string p2 = action.Param2;
        string p3 = action.Param3;

        Action<string, string, string> dele = delegate(string param1, string param2, string param3)
        {
            BattleMessageControl battleMsg = BattleMessageControl.GetInstance();
            LocalCache.CacheCampaignID = int.Parse(param1);
            battleMsg.SendBattleStart(FormationType.Campaign, param2, int.Parse(param3),0,0,0,1,0, int.Parse(param1));
        };

        Func<string, string, string, bool> conditionDele = delegate(string param1, string param2, string param3)
        {
            return LoadManager.loadedLevelName.Contains("Battle");
        };

        doSomething.SetData(p1, p2, p3, dele, conditionDele);
    }

    /// <summary>
    /// Param1 "1" disables the camera follow script. The follow target is the first zone unit, or a
    /// new empty GameObject at Param2 "x,y,z" when Param2 is set.
    /// </summary>
    private static void Action_SetNoviceCameraLock(NoviceAction action)
    {
        MapCameraFllow controller = UnityEngine.Object.FindObjectOfType<MapCameraFllow>();
        controller.enabled = action.Param1 != "1";

        if (string.IsNullOrEmpty(action.Param2))
        {
            ZoneContent content = ZoneController.Instance.ZoneContent;
            controller.SetFollowSmooth(content.FirstUnit.myTransform);
        }
        else
        {
            GameObject targetObj = new GameObject();
            string[] posStrArr = StringHelper.SplitTrim(action.Param2, ",");
            targetObj.transform.position = new Vector3(float.Parse(posStrArr[0]), float.Parse(posStrArr[1]), float.Parse(posStrArr[2]));
            controller.SetFollowSmooth(targetObj.transform);
        }
        ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
    }

    /// <summary>
    /// Sends an enter-town request for Param1 and caches it as the campaign ID. Like EnterCampaign,
    /// it finishes once a "Battle" scene is loaded.
    /// </summary>
    private static void Action_EnterTown(NoviceAction action)
    {
        GameObject conditionContainer = new GameObject();
        NoviceDoSomeThingAndWait doSomething = conditionContainer.AddComponent<NoviceDoSomeThingAndWait>();

        string p1 = action.Param1;
        string p2 = action.Param2;
        string p3 = action.Param3;

        Action<string, string, string> dele = delegate(string param1, string param2, string param3)
        {
            BattleMessageControl battleMsg = BattleMessageControl.GetInstance();
            LocalCache.CacheCampaignID = int.Parse(param1);
            battleMsg.SendEnterTown(int.Parse(param1));
        };

        Func<string, string, string, bool> conditionDele = delegate(string param1, string param2, string param3)
        {
            return LoadManager.loadedLevelName.Contains("Battle");
        };

      doSomething.SetData(p1, p2, p3, dele, conditionDele);
    }

    /// <summary>
    /// Starts the steps of story Param1 in StoryManager and raises the event right away.
    /// </summary>
    private static void Action_AddBattleStory(NoviceAction action)
    {
        StorySource story = SourceCache<StorySource>.GetSource(int.Parse(action.Param1));

        StoryManager.Instance.StartNewStory(story.StepList);
        ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
    }

    /// <summary>
    /// Resolves the type "Destiny.Game.Novice." followed by Param1 and invokes its static Execute
    /// method with Param2 to Param5 as four arguments. The event is not raised here.
    /// </summary>
    private static void Action_ExecuteScript(NoviceAction action)
    {
        MethodInfo method = Type.GetType("Destiny.Game.Novice." + action.Param1).GetMethod("Execute");
        method.Invoke(null, new object[] { action.Param2, action.Param3, action.Param4, action.Param5 });
    }

    /// <summary>
    /// Time accumulated by the current WaitRubbishNotify action. It is shared static state, reset
    /// from Start and increased on each Update poll.
    /// </summary>
    private static float Action_WaitRubbishNotify_WaitTime = 0f;

    /// <summary>
    /// Waits until no notification, message, zone story, dialogue or drama is showing. Outside
    /// battle scenes, after 30 seconds it clears all notifications and raises the event anyway.
    /// </summary>
    private static void Action_WaitRubbishNotify(NoviceAction action, bool firstTime)
    {
        if (firstTime)
        {
            Action_WaitRubbishNotify_WaitTime = 0;
        }
        Action_WaitRubbishNotify_WaitTime += Time.deltaTime;

        if (Action_WaitRubbishNotify_WaitTime >= 30f)
        {
            if (LoadManager.LoadSceneName.IndexOf("Battle") < 0)
            {
                Notify.RemoveAllContent();
                UIManager.RemoveAllMsgNotify();
                ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
            }
        }

        if (Action_WaitRubbishNotify_WaitTime <= 1.15f) //为保证之前的操作全部完毕，延迟点击时间
        {
            return;
        }

        // During a town story in battle, a mouse release clicks every active text component that
        // has an enabled BoxCollider. That path returns without raising the event.
        if (GameControl.Instance != null
            && BattleCache.GetInstance().TownInfo != null && GameControl.Instance.state == GameState.Story)
        {
            if (Input.GetMouseButtonUp(0))
            {
                TextShowComponent[] textShowObjs = UnityEngine.Object.FindObjectsOfType<TextShowComponent>();

                for (int i = 0; i < textShowObjs.Length; i++)
                {
                    if (textShowObjs[i].isActiveAndEnabled && textShowObjs[i].GetComponent<BoxCollider>() != null && textShowObjs[i].GetComponent<BoxCollider>().enabled)
                    {
                        textShowObjs[i].SendMessage("OnClick");
                    }
                }
            }

            return;
        }

        // Attaches NoviceNotifyUI to the notify panel once.
        if (Notify.getPanel() != null && Notify.getPanel().GetComponent<NoviceNotifyUI>() == null)
        {
            Notify.getPanel().gameObject.AddComponent<NoviceNotifyUI>();
        }

        if (Notify.HasContent)
        {
            return;
        }

        if (LocalCache.IsMsgContentDisplay)
        {
            return;
        }

        if (UIManager.HasMsgToNotify())
        {
            return;
        }

        if (ZoneController.Instance != null)
        {
            if (ZoneController.Instance.ZoneContent.InStory || ZoneController.Instance.ZoneContent.IsInDialog)
            {
                return;
            }
        }

        if (LocalCache.IsInZoneDrama)
        {
            return;
        }

        ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
    }

    /// <summary>
    /// Polled through Update; finishes only when neither Unity nor LoadManager is still loading.
    /// </summary>
    private static void Action_StopSceneLoading(NoviceAction action)
    {
        if (Application.isLoadingLevel)
        {
            return;
        }

        if (LoadManager.HasLoadingProgress)
        {
            return;
        }

        ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
    }

    /// <summary>
    /// Creates the dialogue-continue panel once and keeps it on NoviceManager.Controller. Param1
    /// and Param2 are handed to it, and this method does not raise the event.
    /// </summary>
    private static void Action_DialogueContinue(NoviceAction action)
    {
        if (NoviceManager.Controller.DialogueContinueController == null)
        {
            GameObject obj = AssetBundleLoader.getInstance().CreateGameObject("Novice/DailogueContinuePanel");
            NoviceManager.Controller.DialogueContinueController = obj.GetComponent<NoviceDialogueContinueController>();
        }

        NoviceManager.Controller.DialogueContinueController.SetData(action.Param1, action.Param2);
    }

    /// <summary>
    /// In-memory cache of recorded flags, keyed by the gamer id followed by the record key, so
    /// condition checks can skip LocalStorage.
    /// </summary>
    private static Dictionary<string, int> LoadedStorageDic = new Dictionary<string, int>();
}
