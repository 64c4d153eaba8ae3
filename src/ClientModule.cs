/*
 * Runs as a Unity component that connects the network client to the game. On Start it measures the
 * UI scale, registers a handler with GameClient for every incoming log type and binds itself to
 * ClientNotifier. Each frame, Update runs actions queued through RunOnUIThread, sends heartbeats
 * to the main and cross-server connections, purges unanswered requests every 10 seconds, lets
 * GameClient process received messages and drives reconnection. Observer methods record relogin,
 * reboot and disconnect events in reloginStatus; the next Update turns that status into a dialog
 * whose callback returns to the login scene through QuitGamer. LoadSource is a separate static
 * coroutine that loads data sources and prepares the local caches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Destiny.Framework;
using Destiny.Game;

/// <summary>
/// Awake keeps this GameObject alive across scene loads, so Update keeps servicing the connection
/// while scenes change. The action queue, RunOnUIThread, LoadSource and QuitGamer are static, so
/// code without a reference to the component can still reach them.
/// </summary>
public class ClientModule : MonoBehaviour
{
    /// <summary>
    /// Holds pending main-thread work. The field is static, so every RunOnUIThread caller and every
    /// instance's Update_ActionList share one list. The list object is also the lock that guards
    /// it, so it must not be reassigned, or the lock would stop covering all users.
    /// </summary>
    static List<Action> _ActionList = new List<Action>();
    /// <summary>
    /// Registers one handler per GameLogType with GameClient through RenewRoute, keyed by the
    /// enum's integer value; each handler is a static method that takes the received Message.
    /// StartInit calls this once, before binding to ClientNotifier. The grouping comments are only
    /// headings: several entries send a type to a dispatcher other than the one the heading names,
    /// and some handlers serve more than one type. A new log type needs a line here, or this method
    /// registers no route for it.
    /// </summary>
    public void InitializeDispatcherRouteTable()
    {
        // The DEBUG type goes to DEBUGDispatcher, as does DEBUG_HeroTest under Others; the this.
        // qualifier makes no difference to the call.
        this.RenewRoute(GameLogType.DEBUG, DEBUGDispatcher.DEBUG);

        // Core Dispatch
        RenewRoute(GameLogType.Success, CoreDispatcher.Success);
        // Fail and InvalidAuthority go to CoreDispatcher along with Success on the line above, so
        // results of requests land in one class.
        RenewRoute(GameLogType.Fail, CoreDispatcher.Fail);
        RenewRoute(GameLogType.InvalidAuthority, CoreDispatcher.InvalidAuthority);
        // WindowClose is the only entry in the core block routed to WindowDispatcher;
        // RefreshServerTime further down goes to GamerDispatcher instead of CoreDispatcher.
        RenewRoute(GameLogType.WindowClose, WindowDispatcher.WindowCloseReceive);
        // Relogin, ServerReboot, ReloginSuccess and SetLogMode also have [Observer] methods at the
        // end of this class. The routes here feed CoreDispatcher, while the observers set
        // reloginStatus or reset the reconnect state; the two paths are registered separately.
        RenewRoute(GameLogType.Relogin, CoreDispatcher.Relogin);
        RenewRoute(GameLogType.LoginToken, CoreDispatcher.LoginToken);
        // Tick shares its name with GameRequestType.Tick, the request HeartBeat sends once more
        // than 30 seconds have passed since the last one.
        RenewRoute(GameLogType.Tick, CoreDispatcher.Tick);
        RenewRoute(GameLogType.ServerReboot, CoreDispatcher.ServerReboot);
        RenewRoute(GameLogType.DepositGain, CoreDispatcher.DepositGain);
        RenewRoute(GameLogType.DepositPay, CoreDispatcher.DepositPay);
        RenewRoute(GameLogType.ObjectiveRenew, CoreDispatcher.ObjectiveRenew);
        RenewRoute(GameLogType.LanguageUpdate, CoreDispatcher.LanguageUpdate);
        RenewRoute(GameLogType.ServerVersion, CoreDispatcher.ServerVersion);
        RenewRoute(GameLogType.ReloginSuccess, CoreDispatcher.ReLoginSuccess);
        RenewRoute(GameLogType.SetLogMode, CoreDispatcher.SetLogMode);
        RenewRoute(GameLogType.GlobalVar, CoreDispatcher.GlobalVarInfo);
        RenewRoute(GameLogType.RefreshServerTime, GamerDispatcher.OnQueryServerTime);
        RenewRoute(GameLogType.GamerDailyRenew, CoreDispatcher.DailyRenew);
        RenewRoute(GameLogType.PaymentCreated, CoreDispatcher.PaymentCreated);
        RenewRoute(GameLogType.PaymentDone, CoreDispatcher.PaymentDone);

        // Gamer Dispatch
        RenewRoute(GameLogType.Create, GamerDispatcher.Create);
        RenewRoute(GameLogType.GamerCreated, GamerDispatcher.GamerCreated);
        RenewRoute(GameLogType.GamerInfoQuery, GamerDispatcher.GamerInfoQuery);
        RenewRoute(GameLogType.GamerGainExp, GamerDispatcher.GainExp);
        RenewRoute(GameLogType.GamerChangeName, GamerDispatcher.ChangeNameReturn);
        // Energy change and energy purchase are handled by CoreDispatcher, while energy restore
        // two lines below goes to GamerDispatcher.
        RenewRoute(GameLogType.GamerChangeEnergy, CoreDispatcher.GamerEnergyChange);
        RenewRoute(GameLogType.GamerBuyEnergy, CoreDispatcher.GamerBuyEnergy);
        RenewRoute(GameLogType.GamerEnergyRestore, GamerDispatcher.GamerEnergyRestore);
        RenewRoute(GameLogType.GamerChangeAvtar, GamerDispatcher.ChangeAvtarReturn);
        RenewRoute(GameLogType.GamerChangeAvtarAura, GamerDispatcher.ChangeAvtarAuraReturn);
        RenewRoute(GameLogType.GamerFormationRenew, GamerDispatcher.FormationRenew);
        // Several VIP-related gamer types are routed to VIPDispatcher although they sit in the
        // Gamer block: VIP exp, charge and buy history, month card buy, month card, saving pot and
        // card buff renewals, and the one-time gift.
        RenewRoute(GameLogType.GamerGainVIPExp, VIPDispatcher.OnGainVIPExp);
        RenewRoute(GameLogType.GamerOperateConfirmList, GamerDispatcher.GamerOperateConfirmList);
        RenewRoute(GameLogType.GamerSignQuery, GamerDispatcher.QuerySign);
        RenewRoute(GameLogType.GamerSign, GamerDispatcher.Sign);
        RenewRoute(GameLogType.GamerFightingChange, GamerDispatcher.GamerFightingChange);
        RenewRoute(GameLogType.GamerBuyMoney, GamerDispatcher.GamerBuyMoney);
        RenewRoute(GameLogType.GamerVIPBuyRMBHistoryQuery, VIPDispatcher.OnChargeHistory);
        RenewRoute(GameLogType.GamerVIPBuyHistoryQuery, VIPDispatcher.OnBuyVIPHistory);
        RenewRoute(GameLogType.GamerSloganChange, GamerDispatcher.GamerSloganChange);
        RenewRoute(GameLogType.GamerVIPCardBuy, VIPDispatcher.OnMonthVIPBuy);
        RenewRoute(GameLogType.GamerAddAvatar, GamerDispatcher.GamerAddAvatar);
        RenewRoute(GameLogType.GamerAddAura, GamerDispatcher.GamerAddAura);
        RenewRoute(GameLogType.GamerSimpleDisplayQuery, GamerDispatcher.GamerSimpleDisplayQuery);
		RenewRoute(GameLogType.GamerLicenceDisplayQuery, GamerDispatcher.GamerLicenceDisplayQuery);
		RenewRoute(GameLogType.GamerGainReward, GamerDispatcher.GamerGainReward);
        RenewRoute(GameLogType.GamerHasNoMiJing, GamerDispatcher.GamerHasNoMiJing);
        RenewRoute(GameLogType.GamerVIPMonthCardRenew, VIPDispatcher.GamerVIPMonthCardRenew);
        RenewRoute(GameLogType.GamerVIPSavingPotRenew, VIPDispatcher.GamerVIPSavingPotRenew);
        RenewRoute(GameLogType.GamerVIPCardBuffRenew, VIPDispatcher.GamerVIPCardBuffRenew);
        RenewRoute(GameLogType.GamerOnlineRewardGet, GamerDispatcher.GamerOnlineRewardGet);
        // The same log type is registered again near the end of this method with
        // GroupDispatcher.GroupRenew. If GameClient.RenewRoute replaces an earlier entry for a
        // key, the later call decides which handler receives the message.
        RenewRoute(GameLogType.GamerGroupRenew, GamerDispatcher.GroupRenew);
        RenewRoute(GameLogType.GamerRedPointQuery, CoreDispatcher.GamerRedPointQuery);
        // Gamer fashion add, remove and renew are handled by HeroDispatcher, next to
        // HeroFashionRenew in the Hero block.
        RenewRoute(GameLogType.GamerAddFashion, HeroDispatcher.GamerAddFashion);
        RenewRoute(GameLogType.GamerBuyOnceRMBGift, VIPDispatcher.GamerBuyOnceRMBGift);
        RenewRoute(GameLogType.GamerFashionRemove, HeroDispatcher.GamerFashionRemove);
        RenewRoute(GameLogType.GamerFashionRenew, HeroDispatcher.GamerFashionRenew);
        RenewRoute(GameLogType.GamerToogleNovice, CoreDispatcher.GamerToogleNovice);

        // Battle Dispatch
        RenewRoute(GameLogType.CampaignEnter, BattleDispatcher.EnterCampaignBattle);
        // Campaign entry, whose registration precedes this line, goes to BattleDispatcher with
        // start, result and offline result, so a campaign battle's whole message sequence is
        // handled by one class.
        RenewRoute(GameLogType.BattleResult, BattleDispatcher.BattleFinish);
        RenewRoute(GameLogType.BattleStart, BattleDispatcher.BattleStart);
        RenewRoute(GameLogType.BattleOfflineResult, BattleDispatcher.BattleOfflineResult);

        // Mission Dispatcher
        RenewRoute(GameLogType.MissionHistoryChange, MissionDispatcher.MissionHistoryChange);
        // Both mission types go to MissionDispatcher; mission rewards are handled here, separately
        // from the RewardDispatcher entries under Others.
        RenewRoute(GameLogType.MissionReward, MissionDispatcher.MissionReward);

        // Item Dispatcher
        RenewRoute(GameLogType.ItemUse, ItemDispatcher.ItemUse);
        RenewRoute(GameLogType.ItemForge, ItemDispatcher.ItemForge);
        RenewRoute(GameLogType.ItemUseGain, ItemDispatcher.ItemUseGain);

        // Hero Dispatch
        RenewRoute(GameLogType.HeroQuery, HeroDispatcher.HeroQuery);
        RenewRoute(GameLogType.HeroAdd, HeroDispatcher.HeroAdd);
        // ItemEquip belongs to the item family by name but is handled by
        // HeroDispatcher.HeroEquipItem, not by ItemDispatcher.
        RenewRoute(GameLogType.ItemEquip, HeroDispatcher.HeroEquipItem);
        RenewRoute(GameLogType.HeroForge, HeroDispatcher.HeroForge);
        RenewRoute(GameLogType.HeroGainExp, HeroDispatcher.HeroGainExp);
        RenewRoute(GameLogType.HeroUnLockAbility, HeroDispatcher.HeroUnLockAbility);
        RenewRoute(GameLogType.HeroUpgradeLifeChart, HeroDispatcher.UpgradeLifeChart);
        RenewRoute(GameLogType.HeroUpgradeRoleLevel, HeroDispatcher.HeroUpgradeRoleLevel);
        RenewRoute(GameLogType.HeroPositionUpgrade, HeroDispatcher.HeroPositionUpgrade);
        RenewRoute(GameLogType.HeroFightingChange, HeroDispatcher.HeroFightingChange);
        RenewRoute(GameLogType.HeroUpgradeAbility, HeroDispatcher.HeroAbilityUpgrade);
        RenewRoute(GameLogType.HeroBuyAbilityPoint, HeroDispatcher.HeroBuyAbilityPoint);
        RenewRoute(GameLogType.HeroEquipUpgrade, HeroDispatcher.HeroEquipUpgrade);
        RenewRoute(GameLogType.HeroAbilityChange, HeroDispatcher.HeroAbilityChange);
        RenewRoute(GameLogType.HeroEntanglementRenew, HeroDispatcher.HeroEntanglementRenew);
        RenewRoute(GameLogType.HeroAutoEatExpItem, HeroDispatcher.HeroAutoEatExpItem);
        RenewRoute(GameLogType.HeroEquipEnchant, HeroDispatcher.HeroEquipEnchant);
        RenewRoute(GameLogType.HeroEquipEnchantChoose, HeroDispatcher.HeroEquipEnchantChoose);
        RenewRoute(GameLogType.HeroLearnAbility, HeroDispatcher.HeroLearnAbility);
        RenewRoute(GameLogType.HeroFashionRenew, HeroDispatcher.HeroFashionRenew);
        RenewRoute(GameLogType.HeroDetailQuery, HeroDispatcher.HeroDetailQuery);
        RenewRoute(GameLogType.HeroIgnoreNoticeRenew, HeroDispatcher.HeroIgnoreNoticeRenew);
        RenewRoute(GameLogType.HeroEquipRemould, HeroDispatcher.HeroEquipRemould);
        RenewRoute(GameLogType.HeroUpgradeAbilityList, HeroDispatcher.HeroUpgradeAbilityList);

        // MoJing Dispatch
        RenewRoute(GameLogType.HeroMoJingSuitRenew, MoJingDispatcher.HeroMoJingSuitRenew);
        // The hero-level MoJing suit renewal, registered just above, goes to MoJingDispatcher with
        // the bag, hero, forge and config entries, not to HeroDispatcher.
        RenewRoute(GameLogType.MoJingBagChange, MoJingDispatcher.MoJingBagChange);
        RenewRoute(GameLogType.MoJingHeroChange, MoJingDispatcher.MoJingHeroChange);
        RenewRoute(GameLogType.MoJingRenew, MoJingDispatcher.MoJingRenew);
        RenewRoute(GameLogType.MoJingBuyBag, MoJingDispatcher.MoJingBuyBag);
        RenewRoute(GameLogType.MoJingForge, MoJingDispatcher.MoJingForge);
        RenewRoute(GameLogType.MoJingConfigRenew, MoJingDispatcher.MoJingConfigRenew);

        // Campaign Dispatch
        RenewRoute(GameLogType.CampaignRenewHistory, CampaignDispatcher.CampaignRenewHistory);
        // Both the single history renewal and the list renewal for campaigns go to
        // CampaignDispatcher.
        RenewRoute(GameLogType.CampaignRenewHistoryList, CampaignDispatcher.CampaignRenewHistoryList);

        // Quest Dispatch
        RenewRoute(GameLogType.QuestComplete, QuestDispatcher.QuestComplete);
        RenewRoute(GameLogType.QuestAccept, QuestDispatcher.QuestAccept);
        // The three EventData types are handled by QuestDispatcher under quest-event method names.
        RenewRoute(GameLogType.EventDataQuery, QuestDispatcher.QuestEventQuery);
        RenewRoute(GameLogType.EventDataRenew, QuestDispatcher.QuestEventRenew);
        RenewRoute(GameLogType.EventDataRemove, QuestDispatcher.QuestEventRemove);
        RenewRoute(GameLogType.DailyQuestPointRenew, QuestDispatcher.DailyQuestPointRenew);
        RenewRoute(GameLogType.QuestCancel, QuestDispatcher.QuestCancel);
        RenewRoute(GameLogType.QuestPrestigeRenew, QuestDispatcher.QuestPrestigeRenew);

        // Shop Dispatch
        RenewRoute(GameLogType.ShopQuery, ShopDispatcher.ShopQuery);
        RenewRoute(GameLogType.ShopBuyItem, ShopDispatcher.ShopBuyItem);
        RenewRoute(GameLogType.ShopRefresh, ShopDispatcher.ShopRefresh);

        // Tech Dispatch
        RenewRoute(GameLogType.TechQuery, TechDispatcher.TechQuery);
        RenewRoute(GameLogType.TechRefresh, TechDispatcher.TechRefresh);
        RenewRoute(GameLogType.TechTempRefresh, TechDispatcher.TechTempRefresh);
        RenewRoute(GameLogType.TechBuffRenew, TechDispatcher.TechBuffRenew);
        RenewRoute(GameLogType.TechAdd, TechDispatcher.TechAdd);
        RenewRoute(GameLogType.TechRemove, TechDispatcher.TechRemove);
        RenewRoute(GameLogType.TechBuyRenew, TechDispatcher.TechBuyRenew);
        RenewRoute(GameLogType.TechRankRenew, TechDispatcher.TechRankRenew);
        RenewRoute(GameLogType.TechProductLineRenew, TechDispatcher.TechProductLineRenew);
        RenewRoute(GameLogType.TechProductLineReward, TechDispatcher.TechProductLineReward);
        RenewRoute(GameLogType.TechReset, TechDispatcher.TechReset);
        // TechReset and TechResetExcute are separate log types with separate handlers.
        RenewRoute(GameLogType.TechResetExcute, TechDispatcher.TechResetExcute);

        // AdventureQuest Dispatch
        RenewRoute(GameLogType.AdventureQuestQuery, AdventureQuestDispatcher.Query);
        RenewRoute(GameLogType.AdventureQuestStart, AdventureQuestDispatcher.StartQuest);
        RenewRoute(GameLogType.AdventureQuestComplete, AdventureQuestDispatcher.CompleteQuest);
        RenewRoute(GameLogType.AdventurePositionUnlock, AdventureQuestDispatcher.UnlockPosition);

        // MoneyHouse Dispatch
        RenewRoute(GameLogType.MoneyHouseListQuery, MoneyHouseDispatcher.ListQuery);
        // MoneyHouseUnLock and MoneyHouseRenew share MoneyHouseDispatcher.Renew, so both messages
        // go through one handler.
        RenewRoute(GameLogType.MoneyHouseUnLock, MoneyHouseDispatcher.Renew);
        RenewRoute(GameLogType.MoneyHouseRenew, MoneyHouseDispatcher.Renew);

        // Pet Dispatch
        RenewRoute(GameLogType.PetQuery, PetDispatcher.PetQuery);
        RenewRoute(GameLogType.PetAdd, PetDispatcher.PetAdd);
        RenewRoute(GameLogType.PetFeed, PetDispatcher.PetFeed);
        RenewRoute(GameLogType.PetGainExp, PetDispatcher.PetGainExp);
        RenewRoute(GameLogType.PetFightingChange, PetDispatcher.PetFightingChange);
        RenewRoute(GameLogType.PetStoneRenew, PetDispatcher.PetStoneRenew);
        RenewRoute(GameLogType.PetBagStoneRenew, PetDispatcher.PetBagStoneRenew);
        RenewRoute(GameLogType.PetTalentRenew, PetDispatcher.PetTalentRenew);
        RenewRoute(GameLogType.PetFaithChange, PetDispatcher.PetFaithChange);
        RenewRoute(GameLogType.PetFaithPointRenew, PetDispatcher.PetFaithPointRenew);
        RenewRoute(GameLogType.PetRuneRenew, PetDispatcher.PetRuneRenew);
        RenewRoute(GameLogType.PetCurrentSuitChange, PetDispatcher.PetCurrentSuitChange);
        RenewRoute(GameLogType.PetApplyStoneConfig, PetDispatcher.PetApplyStoneConfig);
        RenewRoute(GameLogType.PetBuyStoneConfig, PetDispatcher.PetBuyStoneConfig);
        RenewRoute(GameLogType.PetConfigChange, PetDispatcher.PetConfigChange);
        RenewRoute(GameLogType.PetConfigStoneRenew, PetDispatcher.PetConfigStoneRenew);
        RenewRoute(GameLogType.PetStoneAutoEquip, PetDispatcher.PetStoneAutoEquip);
        RenewRoute(GameLogType.PetReset, PetDispatcher.PetReset);

        // Mail Dispatch
        RenewRoute(GameLogType.MailListQuery, MailDispatcher.MailListQuery);
        RenewRoute(GameLogType.MailRead, MailDispatcher.MailRead);
        RenewRoute(GameLogType.MailGetReward, MailDispatcher.MailGetReward);
        RenewRoute(GameLogType.MailListDelete, MailDispatcher.MailListDelete);
        RenewRoute(GameLogType.MailListAdd, MailDispatcher.MailListAdd);
        // MailReceiveAll maps to a handler named MailAllReceive; the word order differs between
        // the enum and the method.
        RenewRoute(GameLogType.MailReceiveAll, MailDispatcher.MailAllReceive);

        // Notice Dispatch
        RenewRoute(GameLogType.NoticeRenew, NoticeDispatcher.NoticeRenew);
        RenewRoute(GameLogType.NoticeQuery, NoticeDispatcher.NoticeQuery);
        RenewRoute(GameLogType.NoticeRemove, NoticeDispatcher.NoticeRemove);

        // Lottery Dispatch
        RenewRoute(GameLogType.LotteryQuery, LotteryDispatcher.Query);
        RenewRoute(GameLogType.LotteryDraw, LotteryDispatcher.LotteryDraw);
        RenewRoute(GameLogType.LotteryExchange, LotteryDispatcher.LotteryExchange);

        // Smithy Dispatch
        RenewRoute(GameLogType.SmithyQuery, SmithyDispatcher.SmithyQuery);
        RenewRoute(GameLogType.SmithyRefreshShop, SmithyDispatcher.RefreshShop);
        RenewRoute(GameLogType.SmithyReserve, SmithyDispatcher.Reserve);
        RenewRoute(GameLogType.SmithyBuyItem, SmithyDispatcher.BuySmithyItem);
        RenewRoute(GameLogType.SmithyGetReserveItem, SmithyDispatcher.GetReserveItem);
        RenewRoute(GameLogType.SmithyExpandReserve, SmithyDispatcher.ExpandReserve);
        RenewRoute(GameLogType.SmithySellReagent, SmithyDispatcher.SellReagent);
        RenewRoute(GameLogType.SmithyCompleteReserve, SmithyDispatcher.CompleteReserve);
        RenewRoute(GameLogType.SmithyRefine, SmithyDispatcher.Refine);
        RenewRoute(GameLogType.SmithyResetRefine, SmithyDispatcher.ResetRefine);
        RenewRoute(GameLogType.SmithyBreakthrough, SmithyDispatcher.SmithyBreakthrough);

        // Wiki Dispatch
        RenewRoute(GameLogType.WikiQuery, WikiDispatcher.WikiQuery);
        RenewRoute(GameLogType.WikiChange, WikiDispatcher.WikiChange);

        // Academy Dispatch
        RenewRoute(GameLogType.AcademyQuery, AcademyDispatcher.QueryAcademy);
        // Academy types map to handlers with different names, e.g. AcademyOrder to
        // ProduceHeroFragment and AcademySpeedUp to FastProduce.
        RenewRoute(GameLogType.AcademyOrder, AcademyDispatcher.ProduceHeroFragment);
        RenewRoute(GameLogType.AcademyCancel, AcademyDispatcher.CancelProduce);
        RenewRoute(GameLogType.AcademySpeedUp, AcademyDispatcher.FastProduce);
        RenewRoute(GameLogType.AcademyQueueUnlock, AcademyDispatcher.UnlockQueue);
        RenewRoute(GameLogType.AcademyGainReward, AcademyDispatcher.GainReward);
        RenewRoute(GameLogType.AcademyDecomposeStone, AcademyDispatcher.DecomposeStone);

        // BattleRecord Dispatch
        RenewRoute(GameLogType.BattleRecordQuery, BattleRecordDispatch.QueryBattleRecord);
        RenewRoute(GameLogType.BattleRecordSave, BattleRecordDispatch.SaveBattleRecord);
        RenewRoute(GameLogType.BattleRecordLoad, BattleRecordDispatch.LoadBattleRecord);
        // The cross-server types and the stone battlefield query sit under the BattleRecord
        // heading but go to BattleDispatcher; the record entries above use the class
        // BattleRecordDispatch.
        RenewRoute(GameLogType.CrossServer_Connect, BattleDispatcher.CrossServer_Connect);
        // CrossServer_Tick is also observed by OnCrossServer_Tick below, which refreshes the
        // cross-server heartbeat timestamp.
        RenewRoute(GameLogType.CrossServer_Tick, BattleDispatcher.CrossServer_Tick);
        RenewRoute(GameLogType.CrossServer_CancelBattle, BattleDispatcher.CrossServer_CancelBattle);
        RenewRoute(GameLogType.CrossServer_Data, BattleDispatcher.CrossServer_Data);
        RenewRoute(GameLogType.StoneBattleFieldQuery, BattleDispatcher.StoneBattleFieldQuery);

        // DailyActivity Dispatch
        RenewRoute(GameLogType.DailyActivityQuery, DailyActivityDispatcher.DailyActivityQuery);
        RenewRoute(GameLogType.DailyActivityRewardRenew, DailyActivityDispatcher.DailyActivityRewardRenew);
        RenewRoute(GameLogType.DailyActivityDailyBuffRenew, DailyActivityDispatcher.DailyActivityDailyBuffRenew);
        RenewRoute(GameLogType.DailyActivityQuestComplete, DailyActivityDispatcher.DailyActivityQuestComplete);

        // BattleVerification Dispatch
        RenewRoute(GameLogType.BattleVerification, BattleVerificationDispatch.Verification);

        // Arena Dispatch
        RenewRoute(GameLogType.ArenaQuery, ArenaDispatcher.ArenaQuery);
        RenewRoute(GameLogType.ArenaQueryRank, ArenaDispatcher.ArenaQueryRank);
        RenewRoute(GameLogType.ArenaBeChallenged, ArenaDispatcher.ArenaBeChallenged);
        RenewRoute(GameLogType.ArenaChallenge, ArenaDispatcher.ArenaChallenge);
        RenewRoute(GameLogType.ArenaFinishChallenge, ArenaDispatcher.ArenaFinishChallenge);
        RenewRoute(GameLogType.ArenaCleanCooldown, ArenaDispatcher.ArenaCleanCooldown);
        RenewRoute(GameLogType.ArenaReset, ArenaDispatcher.ArenaReset);
        RenewRoute(GameLogType.ArenaDefenceChange, ArenaDispatcher.ArenaDefenceChange);
        RenewRoute(GameLogType.ArenaBuffRenew, ArenaDispatcher.ArenaBuffRenew);
        RenewRoute(GameLogType.ArenaGamerBestRankRenew, ArenaDispatcher.ArenaGamerBestRankRenew);

        // Copy Dispatch
        RenewRoute(GameLogType.CopyHistoryQuery, CopyDispatcher.CopyHistoryQuery);
        RenewRoute(GameLogType.CopyEnter, CopyDispatcher.CopyEnter);
        RenewRoute(GameLogType.CopyRenewHistory, CopyDispatcher.CopyHistoryRenew);
        RenewRoute(GameLogType.CopyAuto, CopyDispatcher.CopyAuto);
        RenewRoute(GameLogType.CopyChestReward, CopyDispatcher.GetChestReward);

        // PVPBattle Dispatch
        RenewRoute(GameLogType.PVPBattleEnter, PVPBattleDispatch.JoinPVPBattle);
        // PVP battle sync types go to PVPBattleDispatch; the loading-progress entry pairs with the
        // isLoading flag that HeartBeat_CrossServer reports.
        RenewRoute(GameLogType.BattleSyncCheck, PVPBattleDispatch.BattleSync);
        RenewRoute(GameLogType.BattleSyncOperate, PVPBattleDispatch.BattleOperate);
        RenewRoute(GameLogType.BattleSyncLoadingProgress, PVPBattleDispatch.BattleSyncLoadingProgress);
        RenewRoute(GameLogType.BattleSyncOverTime, PVPBattleDispatch.BattleSyncOverTime);

        // Chat Dispatch
        RenewRoute(GameLogType.ChatMessageQuery, ChatDispatcher.ChatMessageQuery);
        RenewRoute(GameLogType.ChatWhisperQuery, ChatDispatcher.ChatWhisperQuery);
        RenewRoute(GameLogType.ChatDailyTimesUpdate, ChatDispatcher.ChatDailyTimesUpdate);
        RenewRoute(GameLogType.ChatMessage, ChatDispatcher.ChatMessage);
        RenewRoute(GameLogType.ChatWhisper, ChatDispatcher.ChatWhisper);
        RenewRoute(GameLogType.ChatSoundMessage, ChatDispatcher.ChatSoundMessage);
        RenewRoute(GameLogType.ChatOfflineWhisper, ChatDispatcher.ChatOfflineWhisper);

        // Guild Dispatch
        RenewRoute(GameLogType.GuildCreate, GuildDispatcher.GuildCreate);
        RenewRoute(GameLogType.GuildJoinRequest, GuildDispatcher.GuildJoinRequest);
        RenewRoute(GameLogType.GuildGamerQuit, GuildDispatcher.GuildGamerQuit);
        RenewRoute(GameLogType.GuildListQuery, GuildDispatcher.GuildListQuery);
        RenewRoute(GameLogType.GuildQuery, GuildDispatcher.GuildQuery);
        RenewRoute(GameLogType.GamerGuildDataUpdate, GuildDispatcher.GamerGuildDataUpdate);
        RenewRoute(GameLogType.GuildApprovalJoin, GuildDispatcher.GuildApprovalJoin);
        RenewRoute(GameLogType.GuildApplyListQuery, GuildDispatcher.GuildApplyListQuery);
        RenewRoute(GameLogType.GuildApplyRemove, GuildDispatcher.GuildApplyRemove);
        RenewRoute(GameLogType.GuildDataChange, GuildDispatcher.GuildDataChange);
        RenewRoute(GameLogType.GuildDissolve, GuildDispatcher.GuildDissolve);
        RenewRoute(GameLogType.GuildKick, GuildDispatcher.GuildKick);
        RenewRoute(GameLogType.GuildTitleChange, GuildDispatcher.GuildTitleChange);
        RenewRoute(GameLogType.GuildIconChange, GuildDispatcher.GuildIconChange);
        RenewRoute(GameLogType.GuildLeaderTransfer, GuildDispatcher.GuildLeaderTransfer);
        RenewRoute(GameLogType.GuildRefuseMyApply, GuildDispatcher.GuildRefuseMyApply);
        RenewRoute(GameLogType.GuildGive, GuildDispatcher.GuildGive);
        RenewRoute(GameLogType.GuildGamerList, GuildDispatcher.GuildGamerList);
        RenewRoute(GameLogType.GuildGamerDisplayQuery, GuildDispatcher.GuildGamerDisplayQuery);
        RenewRoute(GameLogType.GuildEventQuery, GuildDispatcher.GuildEventQuery);
        RenewRoute(GameLogType.GuildGamerDonate, GuildDispatcher.GuildGamerDonate);
        // Underscore-named guild types such as Guild_GainExp are separate enum members from their
        // neighbours without underscores; GuildWant and Guild_Want in particular are routed to two
        // different handlers.
        RenewRoute(GameLogType.Guild_GainExp, GuildDispatcher.Guild_GainExp);
        RenewRoute(GameLogType.GuildWant, GuildDispatcher.GuildWant);
        RenewRoute(GameLogType.Guild_MemberLeave, GuildDispatcher.Guild_MemberLeave);
        RenewRoute(GameLogType.Guild_MemberTitleChange, GuildDispatcher.Guild_MemberTitleChange);
        RenewRoute(GameLogType.Guild_Want, GuildDispatcher.Guild_Want);
        RenewRoute(GameLogType.Guild_MemberAdd, GuildDispatcher.Guild_MemberAdd);
        RenewRoute(GameLogType.Guild_BossRenew, GuildDispatcher.Guild_BossRenew);
        // GuildPointAutoRenew is handled by GuildDispatcher, not by GuildPointDispatcher in the
        // next block.
        RenewRoute(GameLogType.GuildPointAutoRenew, GuildDispatcher.GuildPointAutoRenew);
        RenewRoute(GameLogType.Guild_MessageRefresh, GuildDispatcher.GuildMessageRefresh);
        RenewRoute(GameLogType.Guild_ReplayShare, GuildDispatcher.GuildReplayShare);

        // GuildPoint Dispatch
        RenewRoute(GameLogType.GuildPointQuery, GuildPointDispatcher.GuildPointQuery);
        RenewRoute(GameLogType.GuildPointAttack, GuildPointDispatcher.GuildPointAttack);
        RenewRoute(GameLogType.GuildPointEnterBattle, GuildPointDispatcher.GuildPointEnterBattle);
        RenewRoute(GameLogType.GuildPointBuild, GuildPointDispatcher.GuildPointBuild);
        RenewRoute(GameLogType.GuildPointDisplayQuery, GuildPointDispatcher.GuildPointDisplayQuery);
        RenewRoute(GameLogType.GuildPointDefenderSet, GuildPointDispatcher.GuildPointDefenderSet);
        RenewRoute(GameLogType.GuildPointTimesRenew, GuildPointDispatcher.GuildPointTimesRenew);
        RenewRoute(GameLogType.GuildPointQuerySelf, GuildPointDispatcher.GuildPointQuerySelf);
        RenewRoute(GameLogType.GuildPointBattleRepChange, GuildPointDispatcher.GuildPointBattleRepChange);

        // Canteen Dispatch
        RenewRoute(GameLogType.CanteenQuery, CanteenDispatcher.CanteenQuery);
        RenewRoute(GameLogType.CanteenDining, CanteenDispatcher.CanteenDining);
        RenewRoute(GameLogType.CanteenRecipeAdd, CanteenDispatcher.RecipeAdd);
        RenewRoute(GameLogType.CanteenMakeMeal, CanteenDispatcher.MakeMeal);
        RenewRoute(GameLogType.CanteenExpandQueue, CanteenDispatcher.ExpandQueue);
        RenewRoute(GameLogType.CanteenHearthComplete, CanteenDispatcher.HearthComplete);
        RenewRoute(GameLogType.CanteenHearthRenew, CanteenDispatcher.HearthRenew);
        // Meal types without the Canteen prefix still go to CanteenDispatcher.
        RenewRoute(GameLogType.MealRenew, CanteenDispatcher.MealRenew);
        RenewRoute(GameLogType.MealActive, CanteenDispatcher.MealActive);
        RenewRoute(GameLogType.MealEat, CanteenDispatcher.MealEat);

        //Others
        RenewRoute(GameLogType.DEBUG_HeroTest, DEBUGDispatcher.CheckHeroAttriute);
        // Reward add, remove, history and get go to RewardDispatcher; removal by unique ID has its
        // own type and handler.
        RenewRoute(GameLogType.RewardAdd, RewardDispatcher.AddReward);
        RenewRoute(GameLogType.RewardRemove, RewardDispatcher.RemoveReward);
        RenewRoute(GameLogType.RewardHistoryQuery, RewardDispatcher.QuestRewardHistory);
        RenewRoute(GameLogType.RewardHistoryAdd, RewardDispatcher.AddRewardHistory);
        RenewRoute(GameLogType.RewardGet, RewardDispatcher.GetReward);
        RenewRoute(GameLogType.RewardRemove_UniqueID, RewardDispatcher.RewardRemove_UniqueID);

        //Friend Dispatch
        RenewRoute(GameLogType.SocialFriendListQuery, SocialDispatcher.SocialFriendListQuery);
        RenewRoute(GameLogType.SocialFriendAdd, SocialDispatcher.SocialFriendAdd);
        RenewRoute(GameLogType.SocialFriendAccept, SocialDispatcher.SocialFriendAccept);
        RenewRoute(GameLogType.SocialFriendDecline, SocialDispatcher.SocialFriendDecline);
        RenewRoute(GameLogType.SocialFriendRemove, SocialDispatcher.SocialFriendRemove);
        RenewRoute(GameLogType.SocialGiftSend, SocialDispatcher.SocialGiftSend);
        RenewRoute(GameLogType.SocialAdvanceFriendQuery, SocialDispatcher.SocialAdvanceFriendQuery);
        RenewRoute(GameLogType.SocialFriendHeroQuery, SocialDispatcher.SocialFriendHeroQuery);
        RenewRoute(GameLogType.SocialFriendSearch, SocialDispatcher.SocialFriendSearch);
        RenewRoute(GameLogType.SocialFightFriendSend, SocialDispatcher.SocialFightFriendSend);
        RenewRoute(GameLogType.SocialFightReceive, SocialDispatcher.SocialFightReceive);
        RenewRoute(GameLogType.SocialFightRefused, SocialDispatcher.SocialFightRefused);
        RenewRoute(GameLogType.SocialFightAccept, SocialDispatcher.SocialFightAccept);
        RenewRoute(GameLogType.SocialFightReady, SocialDispatcher.SocialFightReady);
        RenewRoute(GameLogType.SocialFightCancel, SocialDispatcher.SocialFightCancel);
        RenewRoute(GameLogType.SocialFriendAcceptAll, SocialDispatcher.SocialFriendAcceptAll);
        RenewRoute(GameLogType.SocialApplyClear, SocialDispatcher.SocialApplyClear);
		// Share-code and friend-point types belong to SocialDispatcher along with the friend and
		// fight-invite entries.
		RenewRoute(GameLogType.SocialShareCodeQuery, SocialDispatcher.SocialShareCodeQuery);
		RenewRoute(GameLogType.SocialShareBind, SocialDispatcher.SocialShareBind);
		RenewRoute(GameLogType.SocialShareCodeBindResult, SocialDispatcher.SocialShareCodeBindResult);
		RenewRoute(GameLogType.SocialFriendPointSend, SocialDispatcher.SocialFriendPointSend);
        RenewRoute(GameLogType.SocialAcceptFriendPoint, SocialDispatcher.SocialAcceptFriendPoint);
        RenewRoute(GameLogType.SocialFriendPointChestReward, SocialDispatcher.SocialFriendPointChestReward);

        // ReputationDispatcher
        RenewRoute(GameLogType.ReputationQuery, ReputationDispatcher.Query);
        RenewRoute(GameLogType.ReputationGainReward, ReputationDispatcher.GainReward);
        RenewRoute(GameLogType.ReputationCrownChange, ReputationDispatcher.CrownChange);
        RenewRoute(GameLogType.ReputationGainExp, ReputationDispatcher.GainExp);
        RenewRoute(GameLogType.ReputationCrownUnlock, ReputationDispatcher.UnlockCrown);

        // AirshipDispatch
        RenewRoute(GameLogType.AirshipQuery, AirshipDispatcher.AirshipQuery);
        RenewRoute(GameLogType.AirshipChange, AirshipDispatcher.AirshipChange);
        RenewRoute(GameLogType.AirshipCDRenew, AirshipDispatcher.AirshipCDRenew);
        RenewRoute(GameLogType.AirshipTimesRestore, AirshipDispatcher.AirshipTimesRestore);
        RenewRoute(GameLogType.AirshipTimesChange, AirshipDispatcher.AirshipTimesChange);

		// VenturenLicenceDispatcher
		RenewRoute(GameLogType.VentureLicenceQuery, VentureLicenceDispatcher.OnQuery);

		// TownDispatcher
		RenewRoute(GameLogType.TownEnter, TownDispatcher.TownEnter);
        RenewRoute(GameLogType.TownNPCTalk, TownDispatcher.TownNPCTalk);
        RenewRoute(GameLogType.TownDramaQuestHistoryRenew, TownDispatcher.DramaQuestHistoryRenew);
        RenewRoute(GameLogType.TownGamerMove, TownDispatcher.TownGamerMove);
        RenewRoute(GameLogType.TownGamerIn, TownDispatcher.TownGamerIn);
        RenewRoute(GameLogType.TownGamerLeave, TownDispatcher.TownGamerLeave);
        RenewRoute(GameLogType.TownLeave, TownDispatcher.TownLeave);

        //SecretLandDispatcher
        RenewRoute(GameLogType.SecretLandQuery, SecretLandDispatcher.SecretLandQuery);
        RenewRoute(GameLogType.SecretLandEnter, SecretLandDispatcher.SecretLandEnter);
        RenewRoute(GameLogType.SecretLandRenewHistory, SecretLandDispatcher.SecretLandRenewHistory);
        RenewRoute(GameLogType.SecretLandAuto, SecretLandDispatcher.SecretLandAuto);

        //MapChestDispatcher
        RenewRoute(GameLogType.MapChestRewarded, MapChestDispatcher.GetMapChestReward);

        //RankDispatcher
        RenewRoute(GameLogType.LadderQuery_ChargeRMB, RankDispatcher.ChargeLaderQuery);
        RenewRoute(GameLogType.LadderQuery_ConsumeRMB, RankDispatcher.ConsumeLaderQuery);
        RenewRoute(GameLogType.LadderQuery_Level, RankDispatcher.LevelLaderQuery);
        RenewRoute(GameLogType.LadderQuery_Strength, RankDispatcher.StrengthLaderQuery);
        RenewRoute(GameLogType.LadderQuery_Guild, RankDispatcher.GuildLaderQuery);
        // Each ladder kind has its own RankDispatcher method, so a new ranking kind needs its own
        // enum member and handler.
        RenewRoute(GameLogType.LadderQuery_VoidTest, RankDispatcher.VoidLaderQuery);
        RenewRoute(GameLogType.LadderQuery_StoneNumber, RankDispatcher.StoneNumberQuery);
        RenewRoute(GameLogType.LadderQuery_MiJing, RankDispatcher.MiJingQuery);
        RenewRoute(GameLogType.LadderQuery_RankingLadder, RankDispatcher.RankingLadderQuery);

        //TowerRoom Dispatcher
        RenewRoute(GameLogType.TowerRoomUnlock, GamerDispatcher.UnlockRoomReturn);

        //ZoneDispatcher
        RenewRoute(GameLogType.ZoneEnter, ZoneDispatcher.ZoneEnter);
        RenewRoute(GameLogType.ZoneNPCTalk, ZoneDispatcher.ZoneNPCTalk);
        RenewRoute(GameLogType.ZoneNPCStartGuard, ZoneDispatcher.ZoneNPCStartGuard);
        RenewRoute(GameLogType.ZoneNPCGuardBattleStart, ZoneDispatcher.ZoneNPCGuardBattleStart);
        RenewRoute(GameLogType.ZoneNPCGuardRenew, ZoneDispatcher.ZoneNPCGuardRenew);
        RenewRoute(GameLogType.ZoneNPCGuardEnd, ZoneDispatcher.ZoneNPCGuardEnd);

        //FiveDaysQuestDispatcher
        RenewRoute(GameLogType.FiveDaysQuestQuery, GamerDispatcher.OnFiveDaysQuery);
        // Five-day quest query and reward are handled by GamerDispatcher, although the heading
        // names a separate dispatcher.
        RenewRoute(GameLogType.FiveDaysQuestReward, GamerDispatcher.OnFiveQuestReward);

        //ActivityDispatcher
        RenewRoute(GameLogType.SpecialActivityListQuery, SpecialActivityDispatcher.SpecialActivityListQuery);
        RenewRoute(GameLogType.SpecialActivityQuery, SpecialActivityDispatcher.SpecialActivityQuery);
        RenewRoute(GameLogType.SpecialActivityBuyVIPItemListQuery, SpecialActivityDispatcher.SpecialActivityBuyVIPItemListQuery);

        //LoopRewardDispatcher
        RenewRoute(GameLogType.LoopRewardQuery, SpecialActivityDispatcher.LoopRewardQuery);
        // Loop reward entries, and the collection entries below, are handled by
        // SpecialActivityDispatcher.
        RenewRoute(GameLogType.LoopRewardGet, SpecialActivityDispatcher.LoopRewardGet);

        //CollectionDispatcher
        RenewRoute(GameLogType.SpecialActivityCollectionOpen, SpecialActivityDispatcher.SpecialActivityCollectionOpen);
        RenewRoute(GameLogType.SpecialActivityCollectionQuery, SpecialActivityDispatcher.SpecialActivityCollectionQuery);
        RenewRoute(GameLogType.SpecialActivityDataQuery, SpecialActivityDispatcher.SpecialActivityDataQuery);
        RenewRoute(GameLogType.SpecialActivityCollectionClose, SpecialActivityDispatcher.SpecialActivityCollectionClose);

        //TreasureMap
        RenewRoute(GameLogType.TreasuremapListQuery, TreasureDispatcher.TreasuremapListQuery);
        RenewRoute(GameLogType.TreasuremapEventQuery, TreasureDispatcher.TreasuremapEventQuery);
        RenewRoute(GameLogType.TreasuremapQuery, TreasureDispatcher.TreasuremapQuery);
        RenewRoute(GameLogType.TreasuremapBuyQueue, TreasureDispatcher.TreasuremapBuyQueue);


        //MiJingDispatcher 
        RenewRoute(GameLogType.MiJingQuery, MiJingDispatcher.MiJingQuery);
        // MiJing is the largest block; every type goes to MiJingDispatcher, including battle
        // results, ladders, invitations and auto-run results.
        RenewRoute(GameLogType.MiJingEnter, MiJingDispatcher.MiJingEnter);
        RenewRoute(GameLogType.MiJingBattleEnter, MiJingDispatcher.MiJingBattleEnter);
        RenewRoute(GameLogType.MiJingDoorOpen, MiJingDispatcher.MiJingDoorOpen);
        RenewRoute(GameLogType.MiJingEventAdd, MiJingDispatcher.MiJingEventAdd);
        RenewRoute(GameLogType.MiJingEventRemove, MiJingDispatcher.MiJingEventRemove);
        RenewRoute(GameLogType.MiJingMonsterChange, MiJingDispatcher.MiJingMonsterChange);
        RenewRoute(GameLogType.MiJingMemberHeroHPChange, MiJingDispatcher.MiJingMemberHeroHPChange);
        RenewRoute(GameLogType.MiJingEventHistory, MiJingDispatcher.MiJingEventHistory);
        RenewRoute(GameLogType.MiJingEnterRoom, MiJingDispatcher.MiJingEnterRoom);
        RenewRoute(GameLogType.MiJingPickChest, MiJingDispatcher.MiJingPickChest);
        RenewRoute(GameLogType.MiJingDigMine, MiJingDispatcher.MiJingDigMine);
        // MiJingLeave maps to MijingLeave, and MiJingMonsterFormationRenew to
        // MijingMonsterFormationRenew below, with a lower-case j in the method names.
        RenewRoute(GameLogType.MiJingLeave, MiJingDispatcher.MijingLeave);
        RenewRoute(GameLogType.MiJingGearTrigger, MiJingDispatcher.MiJingGearTrigger);
        RenewRoute(GameLogType.MiJingMemberMove, MiJingDispatcher.MiJingMemberMove);
        RenewRoute(GameLogType.MiJingGamerItemChange, MiJingDispatcher.MiJingGamerItemChange);
        RenewRoute(GameLogType.MiJingGameValueChange, MiJingDispatcher.MiJingGameValueChange);
        RenewRoute(GameLogType.MiJingMonsterTrigger, MiJingDispatcher.MiJingMonsterTrigger);
        RenewRoute(GameLogType.MiJingRenewHistory, MiJingDispatcher.MiJingRenewHistory);
        RenewRoute(GameLogType.MiJingTalkToSelf, MiJingDispatcher.MiJingTalkToSelf);
        RenewRoute(GameLogType.MiJingMonsterAllDown, MiJingDispatcher.MiJingMonsterAllDown);
        RenewRoute(GameLogType.MiJingItemForge, MiJingDispatcher.MiJingItemForge);
        RenewRoute(GameLogType.MiJingBattleMemberChange, MiJingDispatcher.MiJingBattleMemberChange);
        RenewRoute(GameLogType.MiJingMonsterFormationRenew, MiJingDispatcher.MijingMonsterFormationRenew);
        RenewRoute(GameLogType.MiJingGamerRevive, MiJingDispatcher.MiJingGamerRevive);
        RenewRoute(GameLogType.MiJingNPCBuyItem, MiJingDispatcher.MiJingNPCBuyItem);
        RenewRoute(GameLogType.MiJingScoreRenew, MiJingDispatcher.MiJingScoreRenew);
        RenewRoute(GameLogType.MiJingLeaveReward, MiJingDispatcher.MiJingLeaveReward);
        RenewRoute(GameLogType.MiJingQuestRenew, MiJingDispatcher.MiJingQuestRenew);
        RenewRoute(GameLogType.MiJingVarRenew, MiJingDispatcher.MiJingVarRenew);
        RenewRoute(GameLogType.MiJingBattleResult, MiJingDispatcher.MiJingBattleResult);
        RenewRoute(GameLogType.MiJingDetailQuery, MiJingDispatcher.MiJingDetailQuery);
        RenewRoute(GameLogType.MiJingTimeChange, MiJingDispatcher.MiJingTimeChange);
        RenewRoute(GameLogType.MiJingSlotDataRenew, MiJingDispatcher.MiJingSlotDataRenew);
        RenewRoute(GameLogType.MiJingMemberPickCard, MiJingDispatcher.MiJingMemberPickCard);
        RenewRoute(GameLogType.MiJingMemberCalculated, MiJingDispatcher.MiJingMemberCalculated);
        RenewRoute(GameLogType.MiJingTryAgain, MiJingDispatcher.MiJingTryAgain);
        RenewRoute(GameLogType.MiJingHistoryReset, MiJingDispatcher.MiJingHistoryReset);
        RenewRoute(GameLogType.MiJingBossDown, MiJingDispatcher.MiJingBossDown);
        RenewRoute(GameLogType.MiJingUseKey, MiJingDispatcher.MiJingUseKey);
        RenewRoute(GameLogType.MiJingCardRenewCost, MiJingDispatcher.MiJingCardRenewCost);
        RenewRoute(GameLogType.MiJingBestRecordRenew, MiJingDispatcher.MiJingBestRecordRenew);
        RenewRoute(GameLogType.MiJingMemberCardList, MiJingDispatcher.MiJingMemberCardList);
        RenewRoute(GameLogType.MiJingKeyForge, MiJingDispatcher.MiJingKeyForge);
        RenewRoute(GameLogType.MiJingTopLadderList, MiJingDispatcher.MiJingTopLadderList);
        RenewRoute(GameLogType.MiJingMonsterHPChange, MiJingDispatcher.MiJingMonsterHPChange);
        RenewRoute(GameLogType.MiJingBossDamageRenew, MiJingDispatcher.MiJingBossDamageRenew);
        RenewRoute(GameLogType.MiJingInviteRenew, MiJingDispatcher.MiJingInviteRenew);
        RenewRoute(GameLogType.MiJingInvite, MiJingDispatcher.MiJingInvite);
        RenewRoute(GameLogType.MiJingGuildOpen, MiJingDispatcher.MiJingGuildOpen);
        RenewRoute(GameLogType.MiJingNewMultipleFound, MiJingDispatcher.MiJingNewMultipleFound);
        RenewRoute(GameLogType.MiJingMultipleQuery, MiJingDispatcher.MiJingMultipleQuery);
        RenewRoute(GameLogType.MiJingGamerEnter, MiJingDispatcher.MiJingGamerEnter);
        RenewRoute(GameLogType.MiJingGuildBattleResult, MiJingDispatcher.MiJingGuildBattleResult);
        RenewRoute(GameLogType.MiJingException, MiJingDispatcher.MiJingException);
        RenewRoute(GameLogType.MiJingTopLadder, MiJingDispatcher.MiJingTopLadder);
        RenewRoute(GameLogType.MiJingMultipleOpen, MiJingDispatcher.MiJingMultipleOpen);
        RenewRoute(GameLogType.MiJingGuildDisplayRenew, MiJingDispatcher.MiJingGuildDisplayRenew);
        RenewRoute(GameLogType.MiJingInviteQuery, MiJingDispatcher.MiJingInviteQuery);
        RenewRoute(GameLogType.MiJingBestRecordQuery, MiJingDispatcher.MiJingBestRecordQuery);
        RenewRoute(GameLogType.MiJingCardRedrop, MiJingDispatcher.MiJingCardRedrop);
        RenewRoute(GameLogType.MiJingAutoCardRenew, MiJingDispatcher.MiJingAutoCardRenew);
        RenewRoute(GameLogType.MiJingAutoResult, MiJingDispatcher.MiJingAutoResult);
        RenewRoute(GameLogType.MiJingAutoCardRedrop, MiJingDispatcher.MiJingAutoCardRedrop);
        RenewRoute(GameLogType.MiJingMemberPickCardAuto, MiJingDispatcher.MiJingMemberPickCardAuto);
        RenewRoute(GameLogType.MiJingAutoReward, MiJingDispatcher.MiJingAutoReward);
        RenewRoute(GameLogType.MiJingNPCTrigger, MiJingDispatcher.MiJingNPCTrigger);
        RenewRoute(GameLogType.MiJingEventHide, MiJingDispatcher.MiJingEventHide);

        //Team Dispatcher
        RenewRoute(GameLogType.TeamCreate, TeamDispatcher.TeamCreate);
        RenewRoute(GameLogType.TeamRemove, TeamDispatcher.TeamRemove);
        RenewRoute(GameLogType.TeamMemberInvite, TeamDispatcher.TeamMemberInvite);
        RenewRoute(GameLogType.TeamMemberChange, TeamDispatcher.TeamMemberChange);
        RenewRoute(GameLogType.TeamMemberLeave, TeamDispatcher.TeamMemberLeave);
        RenewRoute(GameLogType.TeamMemberHeroChange, TeamDispatcher.TeamMemberHeroChange);
        RenewRoute(GameLogType.TeamMemberReady, TeamDispatcher.TeamMemberReady);
        RenewRoute(GameLogType.TeamRecommendGamer, TeamDispatcher.TeamRecommendGamer);

        //VoidTest Dispatcher
        RenewRoute(GameLogType.VoidTestQuery, VoidTestDispatcher.VoidTestQuery);
        RenewRoute(GameLogType.VoidTestRankQuery, VoidTestDispatcher.VoidTestRankQuery);
        RenewRoute(GameLogType.VoidTestGoToNext, VoidTestDispatcher.VoidTestGoToNext);
        RenewRoute(GameLogType.VoidTestCoinChange, VoidTestDispatcher.VoidTestCoinChange);
        RenewRoute(GameLogType.VoidTestChestOpen, VoidTestDispatcher.VoidTestChestOpen);
        RenewRoute(GameLogType.VoidTestBuffBuy, VoidTestDispatcher.VoidTestBuffBuy);
        RenewRoute(GameLogType.VoidTestChallenge, VoidTestDispatcher.VoidTestChallenge);
        RenewRoute(GameLogType.VoidTestHeroHpChange, VoidTestDispatcher.VoidTestHeroHpChange);
        RenewRoute(GameLogType.VoidTestCurrentRenew, VoidTestDispatcher.VoidTestCurrentRenew);
        RenewRoute(GameLogType.VoidTestEnemyWeak, VoidTestDispatcher.VoidTestEnemyWeak);
        RenewRoute(GameLogType.VoidTestFreeJumpFloor, VoidTestDispatcher.VoidTestFreeJumpFloor);
        RenewRoute(GameLogType.VoidTestJump, VoidTestDispatcher.VoidTestJump);

        //ShadowHero Dispatch
        RenewRoute(GameLogType.ShadowHeroQuery, ShadowHeroDispatcher.ShadowHeroQuery);
        RenewRoute(GameLogType.ShadowHeroHireTableRenew, ShadowHeroDispatcher.ShadowHeroHireTableRenew);
        RenewRoute(GameLogType.ShadowHeroSet, ShadowHeroDispatcher.ShadowHeroSet);
        RenewRoute(GameLogType.ShadowHeroHire, ShadowHeroDispatcher.ShadowHeroHire);
        RenewRoute(GameLogType.ShadowHeroCurrentHireRenew, ShadowHeroDispatcher.ShadowHeroCurrentHireRenew);

        //WorldQuestDispatcher
        RenewRoute(GameLogType.WorldQuestQuery, WorldQuestDispatcher.WorldQuestQuery);
        RenewRoute(GameLogType.WorldQuestCopyEnter, WorldQuestDispatcher.WorldQuestCopyEnter);
        RenewRoute(GameLogType.WorldQuestGetReward, WorldQuestDispatcher.WorldQuestGetReward);
        RenewRoute(GameLogType.WorldQuestChange, WorldQuestDispatcher.WorldQuestChange);

        //VeldeLioDispatcher
        RenewRoute(GameLogType.MobileBindGetVerifySuccess, VeldeLioDispatcher.MobileBindGetVerifySuccess);
        // VeldeLioDispatcher handles mobile binding, level investment and special-shop types in
        // one class.
        RenewRoute(GameLogType.MobileBindSuccess, VeldeLioDispatcher.MobileBindSuccess);
        RenewRoute(GameLogType.LevelInvestmentBought, VeldeLioDispatcher.LevelInvestmentBought);
        RenewRoute(GameLogType.LevelInvestmentGetReward, VeldeLioDispatcher.LevelInvestmentGetReward);
        RenewRoute(GameLogType.SpecialShopQuery, VeldeLioDispatcher.SpecialShopQuery);
        RenewRoute(GameLogType.SpecialShopHistoryRenew, VeldeLioDispatcher.SpecialShopHistoryRenew);
        RenewRoute(GameLogType.SpecialShopBuySuccess, VeldeLioDispatcher.SpecialShopBuySuccess);

        // AdventureGuideDispatcher
        RenewRoute(GameLogType.AdventureGuideHistoryRenew, AdventureGuideDispatcher.AdventureGuideHistoryRenew);
        RenewRoute(GameLogType.AdventureGuideQuestFinish, AdventureGuideDispatcher.AdventureGuideQuestFinish);

        // RedPacketDispatcher
        RenewRoute(GameLogType.RedPacketListQuery, RedPacketDispatcher.RedPacketListQuery);
        RenewRoute(GameLogType.RedPacketQuery, RedPacketDispatcher.RedPacketQuery);
        RenewRoute(GameLogType.RedPacketReward, RedPacketDispatcher.RedPacketReward);

        // RankingMatchDispatcher
        RenewRoute(GameLogType.RankingMatchQuery, RankingMatchDispatcher.RankingMatchQuery);
        RenewRoute(GameLogType.RankingMatchWaiting, RankingMatchDispatcher.RankingMatchWaiting);
        RenewRoute(GameLogType.RankingMatchCancelled, RankingMatchDispatcher.RankingMatchCancelled);
        RenewRoute(GameLogType.RankingMatchReward, RankingMatchDispatcher.RankingMatchReward);
        RenewRoute(GameLogType.RankingMatchDailyReward, RankingMatchDispatcher.RankingMatchDailyReward);
        RenewRoute(GameLogType.RankingMatchFightingChange, RankingMatchDispatcher.RankingMatchFightingChange);

        //RMBBuyRMBDispatcher
        RenewRoute(GameLogType.RMBBuyRMBQuery, RMBBuyRMBDispatcher.RMBBuyRMBQuery);
        RenewRoute(GameLogType.RMBBuyRMBResult, RMBBuyRMBDispatcher.RMBBuyRMBResult);

        //WantedDispatcher
        RenewRoute(GameLogType.WantedQuery, WantedDispatcher.WantedQuery);
        RenewRoute(GameLogType.WantedEnter, WantedDispatcher.WantedEnter);
        RenewRoute(GameLogType.WantedAdd, WantedDispatcher.WantedAdd);
        RenewRoute(GameLogType.WantedRemove, WantedDispatcher.WantedRemove);
        RenewRoute(GameLogType.WantedReward, WantedDispatcher.WantedReward);
        RenewRoute(GameLogType.WantedQueryHistoryList, WantedDispatcher.WantedQueryHistoryList);
        RenewRoute(GameLogType.WantedHistoryRenew, WantedDispatcher.WantedHistoryRenew);

        //Headquatar Dispatch
        RenewRoute(GameLogType.SciamachyEnter, HeadquaterDispatcher.SciamachyEnter);

        //Report Dispatcher
        RenewRoute(GameLogType.ReportSuccess, CoreDispatcher.ReportSuccess);

        //CommentDispatcher
        RenewRoute(GameLogType.CommentListQuery,CommentDispatcher.CommentListQuery);
        RenewRoute(GameLogType.CommentUp, CommentDispatcher.CommentUp);
        RenewRoute(GameLogType.CommentDown, CommentDispatcher.CommentDown);
        RenewRoute(GameLogType.CommentSubmit, CommentDispatcher.CommentSubmit);
        RenewRoute(GameLogType.CommentNumberQuery, CommentDispatcher.CommentNumberQuery);
        RenewRoute(GameLogType.CommentMyDataQuery, CommentDispatcher.CommentMyDataQuery);

        //FollowDispatcher
        RenewRoute(GameLogType.FollowerQuery, FollowDispatcher.FollowerQuery);
        RenewRoute(GameLogType.FollowerInvite, FollowDispatcher.FollowerInvite);

        //Share
        RenewRoute(GameLogType.ShareDataRenew, GamerDispatcher.GamerShareReward);
        // Share data, collection add and replay share all go to GamerDispatcher.
        RenewRoute(GameLogType.CollectionAdd, GamerDispatcher.CollectionAdd);
        RenewRoute(GameLogType.ReplayShareSuccess, GamerDispatcher.ReplayShareSuccess);

        // GroupDispatch
        RenewRoute(GameLogType.GamerGroupRenew, GroupDispatcher.GroupRenew);
        // Group types go to GroupDispatcher; the first entry of this block repeats a log type
        // already registered in the Gamer block.
        RenewRoute(GameLogType.GroupMaxLevelRenew, GroupDispatcher.GroupMaxLevelRenew);
        RenewRoute(GameLogType.GroupFightingChange, GroupDispatcher.GroupFightingChange);
        RenewRoute(GameLogType.GroupReset, GroupDispatcher.GroupReset);
    }

    /// <summary>
    /// Keeps the object across scene loads, so Update keeps running when QuitGamer loads FirstLoad
    /// or when any other scene loads.
    /// </summary>
    private void Awake()
    {
        DontDestroyOnLoad(this.transform.gameObject);
    }

    /// <summary>
    /// Undoes the Bind made in StartInit, so ClientNotifier no longer holds this destroyed
    /// component.
    /// </summary>
    private void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind(this);
    }

    /// <summary>
    /// Setup runs in Start rather than Awake, so the UI cameras that InitializeScaleRatio searches
    /// for have been through their own Awake.
    /// </summary>
    private void Start()
    {
        StartInit();
    }

    /// <summary>
    /// Static coroutine. The caller passes any MonoBehaviour to host the nested coroutine and must
    /// start the result itself. It waits for SourceLoader.LoadSources(true, false) to finish and
    /// one more frame, then initializes caches and helpers in a fixed order, recomputes hero
    /// attributes and broadcasts that gamer data is ready.
    /// </summary>
    public static IEnumerator LoadSource(MonoBehaviour behav)
    {
        yield return behav.StartCoroutine(SourceLoader.LoadSources(true, false));

        // Yields one frame between the end of the source load and the cache setup below.
        yield return null;

        //初始化缓存数据
        LocalCache.Initialize();
        Calculation.Instance().Initialize();

        // Campaign data fixing and novice setup run after LocalCache and Calculation are
        // initialized. NoviceManager.Init comes before Controller.InitData, and the trigger near
        // the end of this method uses that controller.
        FixDataManager.FixedCampaignData();
        NoviceManager.Init();
        NoviceManager.Controller.InitData();
        //全局信息管理
        GlobalDataHelper.Initialize();

        
        // Recomputes attributes for every hero in LocalCache.Gamer once the caches above exist; an
        // empty hero list skips the loop.
        for (int i = 0; i < LocalCache.Gamer.HeroList.Count; i++)
        {
            Hero hero = LocalCache.Gamer.HeroList[i];
            HeroHelper.RenewAttribute(hero);
        }
        // Direction renewal and the unlock guide run after hero attributes are current.
        DirectionManager.AutoRenewDirection();
        SystemLockHelper.InitUnlockGuide();
        // Fires the EnterGameAfterData novice trigger with an empty argument, after heroes and
        // guides are ready.
        NoviceManager.Controller.NoviceTrigger(NoviceTriggerType.EnterGameAfterData, string.Empty);

        // Broadcast last, so GamerInfoDataNotify listeners see the results of every step above.
        ClientNotifier.GetInstance().NotifyAll(GameLogType.GamerInfoDataNotify, null);
    }

    /// <summary>
    /// UI scale is measured first, routes are registered before this component binds to
    /// ClientNotifier, and CacheCampaignID is reset to 0 in between.
    /// </summary>
    void StartInit()
    {
        InitializeScaleRatio();
        InitializeDispatcherRouteTable();
        LocalCache.CacheCampaignID = 0;
        // Binding is undone in OnDestroy; until then ClientNotifier holds this component.
        ClientNotifier.GetInstance().Bind(this);
    }

    /// <summary>
    /// Realtime of the last main-server Tick request. Because it starts at 0, the first Tick goes
    /// out once realtimeSinceStartup exceeds BeatTime and the gamer guards pass.
    /// </summary>
    float _LastHearBeatTime = 00f;

    /// <summary>
    /// Timing base for cross-server ticks, compared with realtimeSinceStartup in
    /// HeartBeat_CrossServer. It is set to 0 after a reconnect, to the current time by
    /// OnCrossServer_Tick, and 15 seconds ahead after each send.
    /// </summary>
    float _LastHeartBeatTime_CrossServer = 0;

    /// <summary>
    /// Steps run in this order each frame: queued actions, heartbeats, the cross-server disconnect
    /// deadline, the periodic purge of unanswered requests, message processing, timeout and
    /// reconnect handling, then the reloginStatus switch. Everything sits in one try, so an
    /// exception is logged and only the rest of that frame is skipped.
    /// </summary>
    void Update()
    {
        try
        {
            Update_ActionList();
            HeartBeat();
            HeartBeat_CrossServer();
            // Closes the cross-server socket once it exists, is open and DateTime.Now has passed
            // Disconnect_CrossServer_Time; the check runs every frame.
            if (GameClient.Instance().SocketClient_CrossServer != null)
            {
                if (!GameClient.Instance().SocketClient_CrossServer.IsClosed)
                {
                    if (GameClient.Instance().Disconnect_CrossServer_Time < DateTime.Now)
                    {
                        GameClient.Instance().Disconnect_CrossServer();
                    }
                }
            }

            GameClient client = GameClient.Instance();
            // NextCleanClientTime starts at DateTime.MinValue, so the first frame purges at once.
            // After that the purge runs at most every 10 seconds: a purge at 12:00:00 schedules
            // the next one for the first frame at or after 12:00:10.
            if (DateTime.Now > NextCleanClientTime)
            {
                // The pending count is logged before CleanUnResponseList runs, and only when it is
                // non-zero.
                if (client.UnResponsedRequestTable.Count > 0)
                {
                    Logger.Log("未响应请求数: ", client.UnResponsedRequestTable.Count);
                }
                client.CleanUnResponseList();
                NextCleanClientTime = DateTime.Now.AddSeconds(10);
            }

            // ProcessMessage returns how many messages were handled this frame. While
            // reconnecting, any count above zero is taken as proof the link works again: the
            // loading screen is hidden, the reconnect flag and counter are cleared and the timeout
            // is cancelled.
            int processed = client.ProcessMessage();
            if (client.IsReconnecting && processed > 0)
            {
                if (UIManager.IsLoading)
                {
                    UIManager.HideLoading();
                }
                client.IsReconnecting = false;
                client.ReconnectTimes = 0;
                client.CancelTimeoutTime();
            }

            // Each frame with HasTimeout set counts as one reconnect attempt. Starting from 0, the
            // first three timeouts raise the counter to 1, 2 and 3 and call StartReconnect. The
            // fourth raises it to 4, which exceeds 3, so the counter resets, the timeout is
            // cancelled and reloginStatus becomes Shutdown, which the switch below handles in the
            // same frame.
            if (client.HasTimeout)
            {
                // The loading screen stays up during attempts; it is hidden by the success path
                // above or when the attempts are given up.
                UIManager.ShowLoading(string.Empty);
                client.ReconnectTimes++;
                Logger.Log("try reconnect: ", client.ReconnectTimes);
                if (client.ReconnectTimes > 3)
                {
                    // 断线重连失败
                    client.ReconnectTimes = 0;
                    client.CancelTimeoutTime();
                    reloginStatus = ReloginStatus.Shutdown;
                    UIManager.HideLoading();
                }
                else
                {
                    // 请求重新连接
                    client.StartReconnect();
                }
            }

            // Acts on the status set by the observer methods or by the timeout path above;
            // ReloginStatus.None matches no case and does nothing.
            switch (reloginStatus)
            {
                // Shows the reconnect dialog with ReturnToLogin as its callback. It stops both
                // heartbeats through StopHeartBeat, disconnects, replaces the unanswered-request
                // table with a new empty dictionary and broadcasts ReconnectShow through
                // MessageHelper.
                case ReloginStatus.Shutdown:
                    ReconnectConfirm.Show(ReturnToLogin);
                    LocalCache.StopHeartBeat = true;
                    UIManager.HideLoading();
                    client.Disconnect();
                    client.UnResponsedRequestTable = new Dictionary<int, RequestData>();
                    Message evt = new Message(GameLogType.ReconnectShow, 0);
                    Destiny.Game.MessageHelper.NotifyAll(evt, null);
                    break;
                // Closes any reconnect dialog first, then shows an alert whose title and body are
                // translation keys looked up through TranslationHelper with "!" appended and whose
                // callback is ReturnToLogin. Pending requests are cleared in place rather than
                // replaced.
                case ReloginStatus.PassportChange:
                    ReconnectConfirm.CloseConfirm();
                    Alert.Show(TranslationHelper.Translate("Msg_YZSB") + "!", TranslationHelper.Translate("Msg_SFXXFSBHQZXDL") + "!",
                              ReturnToLogin,string.Empty,false);
                    client.UnResponsedRequestTable.Clear();
                    break;
                // Handled like PassportChange and differs only in the body key passed to
                // TranslationHelper.
                case ReloginStatus.ServerReboot:
                    ReconnectConfirm.CloseConfirm();
                    Alert.Show(TranslationHelper.Translate("Msg_YZSB") + "!", TranslationHelper.Translate("Msg_NDZHWDLQCXDL") + "!",
                              ReturnToLogin,string.Empty,false);
                    client.UnResponsedRequestTable.Clear();
                    break;
            }
            // Reset every frame, so each status runs its branch once. If an exception is thrown
            // earlier in Update, this line is skipped and the same branch runs again on the next
            // frame.
            reloginStatus = ReloginStatus.None;
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }

    /// <summary>
    /// Written by the observer methods and the timeout path, read and reset by Update, and also
    /// reset by ReturnToLogin.
    /// </summary>
    private ReloginStatus reloginStatus = ReloginStatus.None;

    /// <summary>
    /// Closes both the main and the cross-server connection when the application exits.
    /// </summary>
    void OnApplicationQuit()
    {
        GameClient.Instance().Disconnect();
        GameClient.Instance().Disconnect_CrossServer();
    }

    /// <summary>
    /// Time of the next purge of unanswered requests; Update moves it 10 seconds ahead after each
    /// purge.
    /// </summary>
    DateTime NextCleanClientTime = DateTime.MinValue;

    #region 心跳

    /// <summary>
    /// Seconds of realtime that must be exceeded between main-server Tick requests.
    /// </summary>
    const float BeatTime = 30;

    /// <summary>
    /// Sends a Tick only when more than BeatTime seconds have passed, heartbeats are not stopped
    /// and the gamer has a usable ID. The timestamp moves only after a send, so a tick sent at 31.2
    /// s allows the next once realtime passes 61.2 s.
    /// </summary>
    void HeartBeat()
    {
        if (Time.realtimeSinceStartup - _LastHearBeatTime <= BeatTime) return;
        if (LocalCache.StopHeartBeat) return;
        // An ID that is null, empty or equal to the string form of Guid.Empty gets no heartbeat;
        // HeartBeat_CrossServer uses the same guards.
        if (string.IsNullOrEmpty(LocalCache.Gamer.GamerID)) return;
        if (LocalCache.Gamer.GamerID == Guid.Empty.ToString()) return;
        ClientHelper.SendRequest(this, GameRequestType.Tick);
        _LastHearBeatTime = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// Runs only for a gamer with a usable ID while BattleCache reports a cross-server battle. It
    /// first reconnects when the battle server has been silent too long, then sends a
    /// Tick_CrossServer request when its own timer allows.
    /// </summary>
    void HeartBeat_CrossServer()
    {
        if (LocalCache.StopHeartBeat) return;
        if (string.IsNullOrEmpty(LocalCache.Gamer.GamerID)) return;
        if (LocalCache.Gamer.GamerID == Guid.Empty.ToString()) return;
        if (!BattleCache.GetInstance().IsCrossServer) return;
        if (GameClient.Instance().SocketClient_CrossServer != null && BattleCache.GetInstance().IsCrossServer)
        {
            // More than 10 seconds since LastReceiveTime_CrossServer triggers a reconnect; e.g. a
            // last receive at 12:00:00 allows a reconnect from just after 12:00:10.
            TimeSpan LastReceive = DateTime.Now - GameClient.Instance().LastReceiveTime_CrossServer;
            if (LastReceive.TotalSeconds > 10)//如果10秒没收到服务器的返回，则重连
            {
                Logger.Log("重连战斗服务器");
                // The callback passed to Connect_CrossServer resets the tick timer and then queues
                // the battle-state resync.
                GameClient.Instance().Connect_CrossServer(GameClient.Instance().ServerIP_CrossServer, GameClient.Instance().ServerPort_CrossServer, () =>
                {
                    // Setting the timestamp to 0 lets the 5-second check below pass on the next
                    // call, provided more than 5 seconds have passed since startup, so a tick
                    // follows the reconnect at once.
                    _LastHeartBeatTime_CrossServer = 0;
                    // The callback's Unity work goes through RunOnUIThread, so it runs inside
                    // Update_ActionList.
                    ClientModule.RunOnUIThread(() =>
                    {
                        //如果战斗在加载中
                        if (LoadManager.loadedLevelName.Contains("Battle") && BattleCache.GetInstance().BattleMode == (int)BattleMode.PVP)
                        {
                            // In a PVP battle scene, if the PK load is still running, SyncReady is
                            // sent only once GameControl reports the load finished; otherwise
                            // SendReconnect is sent.
                            if (LoadManager.IsPKLoading)
                            {
                                if (GameControl.Instance.LoadFinished)
                                {
                                    GameControl.Instance.SyncReady();
                                }
                            }
                            else
                            {
                                GameControl.Instance.SendReconnect();
                            }
                        }
                    });
                });
                // Set right after the connect call, so the 10-second check does not fire again on
                // the following frames; another attempt needs another 10 seconds without data.
                GameClient.Instance().LastReceiveTime_CrossServer = DateTime.Now;
            }
        }
        // No tick is sent while 5 seconds or less have passed since the stored timestamp.
        if (Time.realtimeSinceStartup - _LastHeartBeatTime_CrossServer <= 5) return;

        // Reported to the battle server as the third string: true when a Battle scene is loaded
        // and the battle mode is PVP.
        bool isLoading = LoadManager.loadedLevelName.Contains("Battle") && BattleCache.GetInstance().BattleMode == (int)BattleMode.PVP;


        // The payload carries the serialized passport as bytes, and as strings the gamer ID, the
        // current IsCrossLag flag and isLoading, in that order.
        List<byte[]> requestData = new List<byte[]>();
        requestData.Add(SerializationHelper.Serialize<object>(LocalCache.Gamer.Passport));
        List<string> listString = new List<string>();
        listString.Add(LocalCache.Gamer.GamerID.ToString());
        listString.Add(BattleCache.GetInstance().IsCrossLag.ToString());
        listString.Add(isLoading.ToString());
        ClientHelper.SendRequestDataToCross((int)GameRequestType.Tick_CrossServer, listString, requestData);
        // IsCrossLag is cleared once it is reported, so each lag flag is sent in one tick only.
        BattleCache.GetInstance().IsCrossLag = false;
        // Pushing the timestamp 15 seconds ahead, combined with the 5-second check, makes a
        // 20-second gap: a tick sent at 100 s stores 115, and the next may go once realtime
        // exceeds 120 s. A CrossServer_Tick arriving at 103 s resets the field to 103 through
        // OnCrossServer_Tick, so the next tick can go after 108 s.
        _LastHeartBeatTime_CrossServer = Time.realtimeSinceStartup + 15;
    }

    /// <summary>
    /// 交叉战斗服协程函数---更新协程时间戳
    /// </summary>
    private void HeartBeat_RenewBeatTime() { _LastHeartBeatTime_CrossServer = Time.realtimeSinceStartup; }
    #endregion

    /// <summary>
    /// The queue is taken and cleared on the main thread each frame, then run. Actions added while
    /// it runs wait for the next frame.
    /// </summary>
    void Update_ActionList()
    {
        // The list is copied and cleared under the lock, and the actions run outside it, so
        // threads calling RunOnUIThread are blocked only for the copy.
        Action[] actions;
        lock (_ActionList)
        {
            // With an empty queue the method returns without allocating an array.
            if (_ActionList.Count == 0) return;
            actions = _ActionList.ToArray();
            _ActionList.Clear();
        }
        for (int i = 0; i < actions.Length; i++)
        {
            // Each action has its own try, so one failing action is logged and the remaining ones
            // still run.
            try
            {
                actions[i].Invoke();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }

    /// <summary>
    /// Callable from any thread. The action runs on the next Update_ActionList, in the order added;
    /// a null action is stored and then throws when invoked, which the per-action catch logs.
    /// </summary>
    public static void RunOnUIThread(Action act)
    {
        lock (_ActionList)
        {
            _ActionList.Add(act);
        }
    }

    /// <summary>
    /// Converts the enum to int for GameClient.RenewRoute; the route table itself is kept in
    /// GameClient, not in this component.
    /// </summary>
    void RenewRoute(GameLogType logType, Action<Message> action)
    {
        GameClient.Instance().RenewRoute((int)logType, action);
    }

    /// <summary>
    /// Records the UI root's design size and its ratio to the UI panel's size in LocalCache for
    /// each qualifying UI camera.
    /// </summary>
    void InitializeScaleRatio()
    {
        // A stored width above 1 means the values were already measured, so they are not measured
        // again.
        if (LocalCache.ScreenWidth > 1f) return;
        var cams = FindObjectsOfType<UICamera>();

        for (int i = 0, imax = cams.Length; i < imax; ++i)
        {
            UICamera cam = cams[i];
            Transform trans = cam.transform.parent;
            UIRoot root = trans.GetComponent<UIRoot>();
            UIPanel panel = trans.GetComponent<UIPanel>();
            // Cameras whose parent lacks either UIRoot or UIPanel are skipped; if several qualify,
            // the last one found overwrites the values.
            if (root == null || panel == null) continue;
            int manualWidth = root.manualWidth;
            float panelWidth = panel.width;
            int manualHeight = root.manualHeight;
            float panelHeight = panel.height;
            LocalCache.ScreenWidth = manualWidth;
            LocalCache.ScreenHeight = manualHeight;
            // Dividing the integer manual size by the float panel size gives a float ratio; e.g.
            // manualWidth 1280 with a panel width of 1920 gives about 0.667.
            LocalCache.ScreenWidthScale = manualWidth / panelWidth;
            LocalCache.ScreenHeightScale = manualHeight / panelHeight;
        }
    }

    /// <summary>
    /// Callback for the reconnect dialog and both alerts in Update. It clears the status before
    /// leaving so no stale branch runs afterwards.
    /// </summary>
    void ReturnToLogin()
    {
        reloginStatus = ReloginStatus.None;
        QuitGamer();
    }

    /// <summary>
    /// Replaces the local gamer and hides the loading screen. It sends Logout if the socket is
    /// open, clears fixed data, moves to the FirstLoad scene if not already there, and finally
    /// drops pending requests and disconnects.
    /// </summary>
    public static void QuitGamer()
    {
        // The local gamer is replaced first; both heartbeat guards read LocalCache.Gamer.GamerID,
        // so from now on they see the new object's ID.
        LocalCache.Gamer = new LocalGamer();

        UIManager.HideLoading();
        //清理socket
        if (!GameClient.Instance().IsClosed)
        {
            ClientHelper.SendRequest(ClientListener.getInstance(), GameRequestType.Logout);
        }
        FixDataManager.Clear();
        // Scenes are switched only when not already in FirstLoad, so calling QuitGamer from that
        // scene neither reloads it nor broadcasts SwitchToLoginScene.
        if (LoadManager.loadedLevelName != "FirstLoad")
        {
            LoadManager.LoadScene(SceneType.FirstLoad);
            ClientNotifier.GetInstance().NotifyAll(GameLogType.SwitchToLoginScene, null);
        }
        // Pending requests are dropped by giving GameClient a new empty table before the
        // disconnect.
        Destiny.Framework.GameClient.Instance().UnResponsedRequestTable = new Dictionary<int, RequestData>();
        Destiny.Framework.GameClient.Instance().Disconnect();
    }

    /// <summary>
    /// Clears the reconnect flag and counter, calls client.Reconnect, cancels the timeout and hides
    /// the loading screen, the same clean-up Update does when messages arrive while reconnecting.
    /// </summary>
    [Observer(GameLogType.ReloginSuccess)]
    public void OnReloginSucess(GameEvent evt)
    {
        GameClient client = GameClient.Instance();
        client.IsReconnecting = false;
        client.ReconnectTimes = 0;
        client.Reconnect();
        client.CancelTimeoutTime();
        UIManager.HideLoading();
        Logger.Log("重新连接成功");
    }

    /// <summary>
    /// Only records the status; Update shows the alert on its next run.
    /// </summary>
    [Observer(GameLogType.Relogin)]
    public void OnRelogin(GameEvent evt)
    {
        Logger.Log("身份变化, 需要重新登录");
        reloginStatus = ReloginStatus.PassportChange;
    }

    /// <summary>
    /// Only records the status; Update shows the alert on its next run, as for a relogin.
    /// </summary>
    [Observer(GameLogType.ServerReboot)]
    public void OnServerReboot(GameEvent evt)
    {
        Logger.Log("身份消失, 需要重新登录");
        reloginStatus = ReloginStatus.ServerReboot;
    }

    /// <summary>
    /// Setting Shutdown here leads Update to show the reconnect dialog, stop heartbeats and
    /// disconnect, the same path taken after too many failed reconnects.
    /// </summary>
    [Observer(GameLogType.Disconnect)]
    public void OnDisconnect(GameEvent evt)
    {
        Logger.Log("服务器关闭");
        reloginStatus = ReloginStatus.Shutdown;
    }

    [Observer(GameLogType.SetLogMode)]
    public void OnLogModeChange(GameEvent evt)
    {
    }

    /// <summary>
    /// The timestamp update is queued through RunOnUIThread, so the field is written during
    /// Update_ActionList, on the same thread where HeartBeat_CrossServer reads it.
    /// </summary>
    [Observer(GameLogType.CrossServer_Tick)]
    public void OnCrossServer_Tick(GameEvent evt)
    {
        RunOnUIThread(HeartBeat_RenewBeatTime);
    }

}
