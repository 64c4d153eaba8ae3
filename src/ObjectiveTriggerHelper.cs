/*
 * Maps a quest objective's trigger type to the place where the player can work on it: a window, a
 * tower room view, a shop or the zone map. Guide returns whether such a destination exists. With
 * isExecute false it only answers that question and opens nothing, so callers can check whether to
 * offer a guide before acting on it. Types with no destination return false, either explicitly or
 * through the default branch, and dataID is read only for ShopBuyItem.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using Destiny.Game;

/// <summary>
/// 任务目标触发帮助
/// </summary>
public static class ObjectiveTriggerHelper {
    /// <summary>
    /// 目标引导
    /// </summary>
    /// <param name="type">目标类型</param>
    /// <param name="dataID">源编号</param>
    /// <param name="isExecute">是否执行</param>
    /// <returns>是否存在</returns>
    public static Boolean Guide(ObjectiveTriggerType type, Int32 dataID = 0, Boolean isExecute = true) {
        // Every branch returns from inside the switch, so the result depends only on the type,
        // except for the shop lookup below.
        switch (type) {
            // 竞技场进入
            case ObjectiveTriggerType.FinishRankingMatch:
            // All ranking-match objectives, including weekly rewards and win streaks, share the
            // ranking game window.
            case ObjectiveTriggerType.FinishRankingMatchWin:
            case ObjectiveTriggerType.FinishScuffleMatch:
            case ObjectiveTriggerType.WeeklyRankingMatchReward:
            case ObjectiveTriggerType.FinishRankingMatchWinStreak:
                if (isExecute) {
                    WindowManager.OpenWindow(WindowType.RankingGame);
                }
                return true;
            // 通缉令
            case ObjectiveTriggerType.WantedFinish:
            // Every wanted-list variant, whatever its time limit or hero restriction, opens the
            // same wanted list window.
            case ObjectiveTriggerType.WantedFinishIn30s:
            case ObjectiveTriggerType.WantedFinishNoSupport:
            case ObjectiveTriggerType.WantedFinishLimitHero:
            case ObjectiveTriggerType.WantedFinishNoDestiny:
            case ObjectiveTriggerType.WantedFinishIn60s:
            case ObjectiveTriggerType.WantedFinishIn80s:
            case ObjectiveTriggerType.WantedFinishByRarity:
                if (isExecute) {
                    WindowManager.OpenWindow(WindowType.WantedList);
                }
                return true;
            case ObjectiveTriggerType.SendPMWithEmot:
                // Types that return false have no destination; nothing is opened even when
                // isExecute is true.
                return false;
            // 秘境
            case ObjectiveTriggerType.MiJingFinish:
            case ObjectiveTriggerType.MiJingPickCard:
            case ObjectiveTriggerType.MiJingPickCardRMB:
            case ObjectiveTriggerType.MiJingTotalScore:
                if (isExecute) {
                    WindowManager.OpenWindow(WindowType.SecretLand);
                }
                return true;
            case ObjectiveTriggerType.MiJingForgeKey:
                if (isExecute) {
                    // Forging a key opens the same secret land window as the other MiJing types,
                    // but with the extra arguments false and 1.
                    WindowManager.OpenWindow(WindowType.SecretLand, false, 1);
                }
                return true;
            case ObjectiveTriggerType.MiJingFinishWithMealBuff:
            // Meal-buff and eat-meal objectives open the canteen with room argument 1, as
            // MealCannotEatMore and TotalMealBuff do below, while MakeMeal opens the canteen
            // without it.
            case ObjectiveTriggerType.EatMeal:
                if (isExecute) {
                    TowerManager.OpenRoom(TowerRoomType.Canteen, 1);
                }
                return true;
            case ObjectiveTriggerType.MiJingFinishTeam:
                if (isExecute) {
                    WindowManager.OpenWindow(WindowType.SecretLand);
                }
                return true;
            // 寻宝
            case ObjectiveTriggerType.TreasuremapStart:
            // Treasure map objectives open the treasure window with argument 0, and digging uses
            // argument 1.
            case ObjectiveTriggerType.TreasuremapFinish:
            case ObjectiveTriggerType.TreasuremapHeroReward:
            case ObjectiveTriggerType.TreasuremapMoneyReward:
            case ObjectiveTriggerType.TreasuremapStartByTime:
                if (isExecute) {
                    WindowManager.OpenWindow(WindowType.Treasure, false, 0);
                }
                return true;
            case ObjectiveTriggerType.TreasuremapDig:
                if (isExecute) {
                    WindowManager.OpenWindow(WindowType.Treasure, false, 1);
                }
                return true;
            case ObjectiveTriggerType.GainRelic:
                return false;
            case ObjectiveTriggerType.MakeMeal:
                if (isExecute) {
                    TowerManager.OpenRoom(TowerRoomType.Canteen);
                }
                return true;
            case ObjectiveTriggerType.MealCannotEatMore:
            case ObjectiveTriggerType.TotalMealBuff:
                if (isExecute) {
                    TowerManager.OpenRoom(TowerRoomType.Canteen, 1);
                }
                return true;
            // 购买符能
            case ObjectiveTriggerType.BuyMoney:
                if (isExecute) {
                    UIManager.OpenBuyGold();
                }
                return true;
            // 购买体力
            case ObjectiveTriggerType.BuyEnergy:
                if (isExecute) {
                    UIManager.OpenBuyEnergy();
                }
                return true;
            // 充值
            case ObjectiveTriggerType.GainRMB:
            // Every charge and recharge objective opens the RMB shop.
            case ObjectiveTriggerType.ChargeRMB:
            case ObjectiveTriggerType.TotalChargedRMB:
            case ObjectiveTriggerType.DailyCharge:
            case ObjectiveTriggerType.DailyTotalCharge:
            case ObjectiveTriggerType.DailyTotalChargerFinish:
            case ObjectiveTriggerType.ActivityChargeAny:
                if(isExecute) {
                    UIManager.OpenRMBShop();
                }
                return true;
            //进入剧情副本
            case ObjectiveTriggerType.CompleteCampaign:
                if(isExecute) {
                    // Completing a campaign leads to loading the zone map instead of opening a
                    // window.
                    LoadManager.LoadZoneMap();
                }
                return true;
            // 英雄升级
            case ObjectiveTriggerType.HeroLevelUp:
                if (isExecute) {
                    WindowManager.OpenWindow(WindowType.Hero);
                }
                return true;
            // 装备洗练
            case ObjectiveTriggerType.EquipRefine:
                if (isExecute) {
                    // The smithy view is passed to OpenRoom as an Int32 cast of SmithyViewType.
                    TowerManager.OpenRoom(TowerRoomType.Smithy, (Int32)SmithyViewType.Baptise);
                }
                return true;
            // 装备附魔
            case ObjectiveTriggerType.EquipEnchant:
                if (isExecute) {
                    // Enchanting opens the same Baptise smithy view as refining.
                    TowerManager.OpenRoom(TowerRoomType.Smithy, (Int32)SmithyViewType.Baptise);
                }
                return true;
            // 获得物品
            case ObjectiveTriggerType.ItemGainByType:
                return false;
            // 墨晶遗忘，升级
            case ObjectiveTriggerType.RelearnMoJing:
            case ObjectiveTriggerType.MoJingUpgrade:
                if (isExecute) {
                    // The hero list is converted for the UI; its first hero, or null when the
                    // player has none, is passed along with the full list.
                    List<Hero_UI> heroList = HeroUIHelper.ToHeroListUI(LocalCache.Gamer.HeroList);
                    WindowManager.OpenWindow(WindowType.MoJingManager, false, heroList.FirstOrDefault(), 0, MoJingConfigType.Normal, heroList);
                }
                return true;
            // 墨晶合成
            case ObjectiveTriggerType.ForgeMoJing:
            case ObjectiveTriggerType.ForgeMoJingWithSame:
            case ObjectiveTriggerType.ForgeMoJingWithDifferent:
                if (isExecute) {
                    List<Hero_UI> heroList = HeroUIHelper.ToHeroListUI(LocalCache.Gamer.HeroList);
                    // Identical to the relearn and upgrade call above apart from the trailing
                    // argument 1.
                    WindowManager.OpenWindow(WindowType.MoJingManager, false, heroList.FirstOrDefault(), 0, MoJingConfigType.Normal, heroList, 1);
                }
                return true;
            // 墨晶获得
            case ObjectiveTriggerType.MoJingGain_Rarity:
                return false;
            // 副本
            case ObjectiveTriggerType.CompleteCopy:
            case ObjectiveTriggerType.ResetCopy:
            case ObjectiveTriggerType.CopyHeroReward:
            case ObjectiveTriggerType.CopyMoneyReward:
                if (isExecute) {
                    WindowManager.OpenWindow(WindowType.Copy);
                }
                return true;
            // 竞技场
            case ObjectiveTriggerType.ArenaRank:
            case ObjectiveTriggerType.ArenaChallenge:
            case ObjectiveTriggerType.ArenaChallenge_King:
                if (isExecute) {
                    WindowManager.OpenWindow(WindowType.Arena);

                }
                return true;
            // 炼金炉储备
            case ObjectiveTriggerType.SmithyReserve:
                if (isExecute) {
                    TowerManager.OpenRoom(TowerRoomType.Smithy, (Int32)SmithyViewType.Reserve);
                }
                return true;
            // 炼金炉分解
            case ObjectiveTriggerType.SmithyDisenchantReagent:
            case ObjectiveTriggerType.SmithyDisenchantEquip:
                if (isExecute) {
                    TowerManager.OpenRoom(TowerRoomType.Smithy, (Int32)SmithyViewType.Disenchant);
                }
                return true;
            // 萌宠升级
            case ObjectiveTriggerType.PetLevelUp:
            case ObjectiveTriggerType.PetLevelUp_MaxLevel:
                if (isExecute) {
                    WindowManager.OpenWindow(WindowType.Pet, false, -1, 1);
                }
                return true;
            // 购买
            case ObjectiveTriggerType.ShopBuyItem:
                if (isExecute) {
                    // With dataID 0 the general shop room opens; any other value is looked up as a
                    // shop definition.
                    if (dataID == 0) {
                        TowerManager.OpenRoom(TowerRoomType.Shop);
                    } else {
                        ShopSource source = SourceCache<ShopSource>.GetSource(dataID);
                        if (source == null) {
                            // An unknown shop id makes Guide return false, but only when isExecute
                            // is true; a query-only call returns true without doing the lookup.
                            return false;
                        }
                        // Shop types other than these two open nothing yet still return true.
                        switch (source.Type) {
                            case ShopType.SmithyCoinMarket:
                                TowerManager.OpenRoom(TowerRoomType.Smithy, (Int32)SmithyViewType.Shop);
                                break;
                            case ShopType.Canteen:
                                TowerManager.OpenRoom(TowerRoomType.Canteen, (Int32)CanteenViewType.Shop);
                                break;
                        }
                    }
                }
                return true;
            // 好友PK、赠送体力
            case ObjectiveTriggerType.FriendPK:
            case ObjectiveTriggerType.FriendSendGift:
                if (isExecute) {
                    WindowManager.OpenWindow(WindowType.Social);
                }
                return true;
            // 公会寻宝
            case ObjectiveTriggerType.GuildCompleteTreasuremap:
                if (isExecute) {
                    WindowManager.OpenWindow(WindowType.Association, false, 1);
                }
                return true;
            case ObjectiveTriggerType.HireFriendShadowHero:
                return false;
            // 完成世界任务
            case ObjectiveTriggerType.WorldQuestComplete:
                if (isExecute) {
                    // The quest window opens on the world tab, passed as an Int32 cast of
                    // QuestWindowTabType.
                    WindowManager.OpenWindow(WindowType.Quest, false, (Int32)Destiny.Tools.UI.QuestWindowTabType.World);
                }
                return true;
            // 完成英雄竞技场战斗
            case ObjectiveTriggerType.FinishArenaBattle:
                if (isExecute) {
                    WindowManager.OpenWindow(WindowType.Arena);
                }
                return true;
            // 完成冒险手册
            case ObjectiveTriggerType.CompleteAdventureQuest:
                if (isExecute) {
                    WindowManager.OpenWindow(WindowType.AdventureGuide);
                }
                return true;
            // Any type not listed above, including enum members added later, returns false and
            // opens nothing.
            default:
                return false;
        }
    }
}
