/*
 * Rebuilds lookup tables in LocalCache from the static source lists in SourceCache, resets
 * per-session caches, and applies the daily reset to a gamer's counters. FixedCampaignData is the
 * entry point for the tables: it builds the next-campaign map, initializes TreasuremapCache, then
 * calls each private builder in turn. Most builders keep only rows with SourceVersion >= 0 and
 * clear their table before refilling it. Clear empties the caches and replaces LocalCache.Gamer
 * with a fresh LocalGamer. DailyRenew is an extension on LocalGamer that zeroes daily counters,
 * and weekly or monthly data when its flags say so.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using Destiny;
using Destiny.Framework;
using Destiny.Game;
using Destiny.Mijing;

public static class FixDataManager
{
    /// <summary>
    /// Static listener set outside this class; Clear null-checks it before emptying its effects and
    /// resetting its ImageNoticeController.
    /// </summary>
    public static MSGNotifyListener msgListenter;

    /// <summary>
    /// Builds every derived table; it must run after SourceCache holds its source lists, since each
    /// builder reads them.
    /// </summary>
    public static void FixedCampaignData()
    {
        var campaignList = SourceCache<CampaignSource>.GetSourceList().ToList();

        // Maps a required campaign ID to the campaign that requires it. For example, if campaign
        // 102 requires 101, the entry is 101 -> 102.
        var nextHash = new Dictionary<int, int>();

        for (int i = 0, iMax = campaignList.Count; i < iMax; i++)
        {
            var source = campaignList[i];
            // Always-available campaigns and those with no requirement (0) are left out of the
            // chain.
            if (source.IsAlways)
            {
                continue;
            }
            var requireID = source.RequireCampaignID;
            // For a required ID shared by several campaigns, only the first one in list order is
            // kept. A later campaign 103 that also requires 101 is skipped.
            if (requireID == 0 || nextHash.ContainsKey(requireID))
            {
                continue;
            }
            nextHash.Add(requireID, source.CampaignID);
        }
        LocalCache.HashNextCampaigns = nextHash;
        //singlton
        TreasuremapCache.Instance.InitData();

        fixedEquipSourceData();
        fixedHeroMoJingData();
        fixedHeroBookAbilityData();
        fixedItemEquipFightingData();
        fixedItemFashionData();
        fixedMealSourceData();
        fixedFoodSourceData();
        fixedCollectionData();
    }

    /// <summary>
    /// For each MoJing, finds the first suit whose MoJingList has an entry equal to that MoJing's
    /// RootID and records MoJingID -&gt; MoJingSuitID. MoJings in no suit get no entry. This
    /// builder does not clear the table before adding; Clear empties it.
    /// </summary>
    static void fixedHeroMoJingData()
    {
        var sourceList = SourceCache<MoJingSuitSource>.GetSourceList().ToList();
        var mojingList = SourceCache<MoJingSource>.GetSourceList().ToList();
        foreach (var mojing in mojingList)
        {
            var suitSource = sourceList.Find(t => t.MoJingList.Has(m => m == mojing.RootID));                      
            if (suitSource != null)
            {
                LocalCache.HeroMoJingSuitTable.Renew(mojing.MoJingID, suitSource.MoJingSuitID);
            }
        }
    }

    /// <summary>
    /// Maps each equip's ItemID to the first equip in list order whose MaterialList names this
    /// equip's ItemID or RootID as a material. Equips used by no other equip get no entry.
    /// </summary>
    static void fixedEquipSourceData()
    {

        // Only versioned equips with a known EquipPosition take part, both as keys and as
        // candidate targets.
        var equipList = SourceCache<ItemSource>.GetSourceList().Where(t =>
                t.SourceVersion >= 0 &&
                t.Type == ItemType.Equip &&
                t.EquipPosition != EquipPosition.Unknown).ToList();

        LocalCache.DicNewEquipTable.Clear();

        for (int index = 0; index < equipList.Count; index++)
        {
            var equip = equipList.Get(index);

            ItemSource targetEquip = null;

            // The search covers the whole list, including the equip itself. The break keeps the
            // first match.
            foreach (var t in equipList)
            {
                if (t.MaterialList.Has(m => m.ItemID == equip.ItemID || m.ItemID == equip.RootID))
                {
                    targetEquip = t;
                    break;
                }
            }
            if (targetEquip == null)
            {
                continue;
            }

            LocalCache.DicNewEquipTable.Renew(equip.ItemID, targetEquip);
        }
    }
    /// <summary>
    /// Links each ability to the ability with the same RootID and a rarity exactly one higher. For
    /// example, rarity 3 maps to the first rarity 4 entry, and the highest rarity gets no entry.
    /// </summary>
    static void fixedHeroBookAbilityData()
    {
        var abilityList = SourceCache<AbilitySource>.GetSourceList().Where(t => t.SourceVersion >= 0).ToList();
        LocalCache.HeroBookAbilityTable.Clear();
        for (int index = 0; index < abilityList.Count; index++)
        {
            var ability = abilityList.Get(index);
            var nextAbility = abilityList.FirstOrDefault(t => t.RootID == ability.RootID && (t.Rarity.ToInt() == ability.Rarity.ToInt() + 1));
            if (nextAbility != null)
            {
                LocalCache.HeroBookAbilityTable.Renew(ability.AbilityID, nextAbility);
            }
        }
    }
    /// <summary>
    /// Stores the fighting value from GetCalFighting for every versioned equip, keyed by ItemID.
    /// </summary>
    static void fixedItemEquipFightingData()
    {
        var itemList = SourceCache<ItemSource>.GetSourceList().Where(t => t.SourceVersion >= 0 && t.Type == ItemType.Equip).ToList();
        LocalCache.ItemEquipFightingTable.Clear();
        for (int index = 0; index < itemList.Count; index++)
        {
            var item = itemList.Get(index);
            LocalCache.ItemEquipFightingTable.Renew(item.ItemID, item.GetCalFighting());
        }
    }
    /// <summary>
    /// Indexes versioned fashion items by FashionID. There is no zero check here, unlike the meal
    /// and food builders.
    /// </summary>
    static void fixedItemFashionData()
    {
        var itemList = SourceCache<ItemSource>.GetSourceList().Where(t => t.SourceVersion >= 0 && t.Type == ItemType.Fashion).ToList();
        LocalCache.ItemFashionTable.Clear();
        for (int index = 0; index < itemList.Count; index++)
        {
            var item = itemList.Get(index);
            LocalCache.ItemFashionTable.Renew(item.FashionID, item);
        }
    }
    /// <summary>
    /// Indexes meal items by MealID, skipping items whose MealID is 0.
    /// </summary>
    static void fixedMealSourceData()
    {
        var itemList = SourceCache<ItemSource>.GetSourceList().Where(t => t.SourceVersion >= 0 && t.Type == ItemType.Meal).ToList();
        LocalCache.DicItemMealTable.Clear();
        for (int index = 0, iMax = itemList.Count; index < iMax; index++)
        {
            var item = itemList.Get(index);
            if (item.MealID == 0)
            {
                continue;
            }
            LocalCache.DicItemMealTable.Renew(item.MealID, item);
        }
    }
    /// <summary>
    /// Food items are keyed by their MealID too, into their own table, and a MealID of 0 is
    /// skipped.
    /// </summary>
    static void fixedFoodSourceData()
    {
        var itemList = SourceCache<ItemSource>.GetSourceList().Where(t => t.SourceVersion >= 0 && t.Type == ItemType.Food).ToList();
        LocalCache.DicItemFoodTable.Clear();
        for (int index = 0, iMax = itemList.Count; index < iMax; index++)
        {
            var item = itemList.Get(index);
            if (item.MealID == 0)
            {
                continue;
            }
            LocalCache.DicItemFoodTable.Renew(item.MealID, item);
        }
    }
    /// <summary>
    /// Indexes versioned collection items by CollectionID, with no zero check.
    /// </summary>
    static void fixedCollectionData()
    {
        var itemList = SourceCache<ItemSource>.GetSourceList().Where(t => t.SourceVersion >= 0 && t.Type == ItemType.Collection).ToList();
        LocalCache.ItemCollectionTable.Clear();
        for (int index = 0; index < itemList.Count; index++)
        {
            var item = itemList.Get(index);
            LocalCache.ItemCollectionTable.Renew(item.CollectionID, item);
        }
    }
    #region fixData
    /// <summary>
    /// Empties session caches and singletons. The old gamer's TechData is cleared before
    /// LocalCache.Gamer is replaced with a new LocalGamer, and LocalCache.Initialize runs after
    /// that replacement.
    /// </summary>
    public static void Clear()
    {
        BattleCache.GetInstance().ClearInLogout();
        GuildCache.Instance.Clear();
        LocalCache.HeroMoJingSuitTable.Clear();
        LocalCache.SocialGamerHeroTable.Clear();
        LocalCache.SocialGamerSloganTable.Clear();
        LocalCache.MailTable.Clear();
        LocalCache.MailTemplateList.Clear();
        LocalCache.ServerShopList.Clear();
        LocalCache.ClosedWindowList.Clear();
        LocalCache.ArenaRankTable.Clear();
        LocalCache.AcademyActivityList.Clear();
        // BattleRecordList may be null here, so it is checked before clearing.
        if (LocalCache.BattleRecordList != null)
        {
            LocalCache.BattleRecordList.Clear();
        }
        LocalCache.ArenaRankTable.Clear();
        LocalCache.ChatMessageList.Clear();
        LocalCache.WhispterList.Clear();
        LocalCache.OperateConfirmList.Clear();
        LocalCache.HeroExpItemTable.Clear();

        LocalCache.AdvanceFriendList.Clear();
        LocalCache.ServerSecretLandList.Clear();

        LocalCache.NewQuestList.Clear();
        LocalCache.NewQuestList.Clear();
        LocalCache.SendAddFriendList.Clear();
        MijingCache.Instance.Clear();
        BattleCache.GetInstance().Clear();
        LocalCache.MiJingQueryLadderTimeTable.Clear();
        LocalCache.MiJingLadderTable.Clear();
        WantedControl.Clear();
        LocalCache.CacehGainValue.Clear();


        TeamChatCache.Instance.Clear();
        LocalCache.Gamer.TechData.Clear();
        LocalCache.MijingBattleFieldTable.Clear();
        LocalCache.MijingRefuseList.Clear();
        LocalCache.Gamer = new LocalGamer();

        BubbleManager.Instance.Clear();
        DirectionManager.Reset();

        LocalCache.Initialize();
        // Flags that force the cached query data and the rank data to be fetched again.
        LocalCache.HasQueryData = false;
        RankCache.Instance.NeedQuery = true;
        if (msgListenter != null)
        {
            msgListenter.listEffects.Clear();
        }
        // Resetting HasTrigger lets ImageNoticeController open the notice window again on the next
        // game view initialization.
        if (msgListenter != null && msgListenter.GetComponent<ImageNoticeController>() != null)
        {
            msgListenter.GetComponent<ImageNoticeController>().HasTrigger = false;
        }
    }


    /// <summary>
    /// Daily reset for a gamer. questData may be null, which keeps the current quest data.
    /// isWeeklyRenew and isMonthRenew add the weekly sign and total-sign cleanup, and
    /// isVoidTestWeekly is passed on to VoidTestCache.Reset.
    /// </summary>
    public static void DailyRenew(this LocalGamer gamer, GamerQuestData questData, bool isVoidTestWeekly, bool isMonthRenew, bool isWeeklyRenew)
    {
        gamer.DailyRenewTime = TimeHelper.Now;
        if (isWeeklyRenew)
        {
            // Weekly: drops Sign reward history. Entries whose Data is null are kept.
            // ShareRewardID is reset on LocalCache.Gamer, not on the gamer parameter.
            gamer.RewardHistoryList.RemoveAll(his => { return his.Data != null && his.Data.Type == RewardType.Sign; });
            LocalCache.Gamer.ShareRewardID = 0;
        }
     
        ActivityHelper.RenewFiveDaysQuestData(gamer);
        if (questData != null)
        {
            gamer.QuestData = questData;
            gamer.QuestList = questData.ProgressList;
            gamer.QuestHistoryList = questData.QuestHistory;
        }
        gamer.LoginDays++;
        gamer.LastRenewTime = TimeHelper.Now;

        // ArenaData is null-checked before its daily counters are reset, while the other
        // sub-objects are used without a check.
        if (gamer.ArenaData != null)
        {
            gamer.ArenaData.DailyBuyTimes = 0;
            gamer.ArenaData.DailyChallengeTimes = 0;
            gamer.ArenaData.DailySpecialChallengeTimes = 0;
            gamer.ArenaData.DailyWinTimes = 0;
            gamer.ArenaData.DailyArenaCoin = 0;
            gamer.ArenaData.DailyLoseTimes = 0;
        }
        gamer.SignData.DailySignRewardTimes = 0;
        gamer.SignData.SignIndexList = new List<int>();
        if (isMonthRenew)
        {
            gamer.SignData.MonthlySignTimes = 0;
            gamer.RewardHistoryList.RemoveAll(his => { return his.Data != null && his.Data.Type == RewardType.TotalSign; });
        }

        gamer.DailyBuyEnergyTimes = 0;
        for (int i = 0, iMax = gamer.CopyHistoryList.Count; i < iMax; i++)
        {
            var copyData = gamer.CopyHistoryList[i];
            copyData.DailyBuyTimes = 0;
            copyData.DailyWinTimes = 0;
        }
        if (gamer.TechData.HasReset)
        {
            TechnologyHelper.ResetTechnology(gamer);
        }

        // A failure inside RenewRewardHistory is logged and swallowed, so the remaining resets
        // still run.
        try
        {
            RewardHelper.RenewRewardHistory(gamer);
        }
        catch (Exception er)
        {
            Logger.Log("daily renew renew reward history error: " + er);
        }

        gamer.DailyQuestPoint = 0;
        gamer.DailyQuestRewardList = new List<int>();

        gamer.SocialData.FriendGiftSendList = new List<Guid>();

        for (int i = 0, iMax = gamer.ShopList.Count; i < iMax; i++)
        {
            var shop = gamer.ShopList[i];
            shop.DailyRefreshTimes = 0;
        }

        gamer.SmithyData.DailyRefreshTimes = 0;

        gamer.CanteenData.FullValue = 0;
        gamer.HeroData.DailyBuyAbilityPointTimes = 0;

        gamer.LotteryData.DailyFreeTimes = new List<LotteryTimes>();
        gamer.LotteryData.NextFreeDrawTime = new List<LotteryFreeDrawTime>();
        gamer.LotteryData.DailyPayTimes = new List<LotteryTimes>();
        gamer.LotteryData.DailyLotteryItems = new List<LotteryTimes>();

        gamer.DailyBuyMoneyTimes = 0;
        // Removes null entries and Daily or DailyActivity VIP purchases; other purchase types
        // stay.
        gamer.VIPData.BuyHistoryList.RemoveAll(h => h == null || h.Type == VIPRewardType.Daily || h.Type == VIPRewardType.DailyActivity);

        for (int i = 0, iMax = gamer.SecretLandData.SecretLandHistoryList.Count; i < iMax; i++)
        {
            var history = gamer.SecretLandData.SecretLandHistoryList[i];
            history.DailyTimes = 0;
        }

        for (int i = 0, iMax = gamer.MiJingData.SingleHistoryList.Count; i < iMax; i++)
        {
            var history = gamer.MiJingData.SingleHistoryList[i];
            history.DailyTimes = 0;
        }

        gamer.GuildData.DailyWantTimes = 0;

        gamer.TreasuremapData.DailyQuickFinishTimes = 0;

        VoidTestCache.Instance.Reset(isVoidTestWeekly);
        gamer.ShadowHeroData.Reset();

        gamer.WorldQuestData.DailyChangedTimes = 0;

        gamer.RewardOnlineTime = 0;
        gamer.TodayOnlineTime = 0;
        gamer.OnlineRewardData.HistoryList.Clear();
        gamer.SocialData.FriendGiftSendList = new List<Guid>();
        gamer.SocialData.AcceptGiftList = new List<Guid>();

        gamer.MiJingData.DailyForgeTreasureKeyTimes = 0;

        //重置自动锦标活动数据
        var rankingMatchUnionFormation = FormationHelper.GetFormation(gamer, FormationType.RankingMatchScuffle);
        // The scuffle formation may not exist; when it does, its hero list is emptied.
        if (rankingMatchUnionFormation != null)
        {
            rankingMatchUnionFormation.HeroList = new List<int>();
        }

        //重置每日活动相关数据
        gamer.DailyActivityData.ProgressList = new List<DailyActivityProgress>();
        gamer.DailyActivityData.BuffType = DailyActivityBuffType.Unknown;
        gamer.DailyActivityData.BuffLevel = 0;
        gamer.DailyActivityData.ExtraBuffType = DailyActivityBuffType.Unknown;
        gamer.DailyActivityData.RewardList = new List<DailyActivityReward>();

        //重置礼品
        SocialHelper.CleanGiveFriend();
        LocalCache.MijingBattleFieldTable.Clear();
        LocalCache.MijingRefuseList.Clear();
        gamer.FollowerData.FollowerList.Clear();
        gamer.GuildData.DailyWantTimes = 0;
        gamer.GuildData.DailyPointAttackNumber = 0;
        gamer.GuildData.DailyPointBuildNumber = 0;
        gamer.GuildData.DailyPointAttackBuyNumber = 0;
        

        // Called last, after every reset above, with the same gamer.
        AddHotFixExtraEvent(gamer);
    }

    public static void AddHotFixExtraEvent(LocalGamer gamer)
    {

    }

    #endregion
}
