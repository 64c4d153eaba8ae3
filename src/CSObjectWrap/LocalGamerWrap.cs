/*
 * Builds the Lua binding for LocalGamer under XLua. __Register looks up the translator for the
 * given Lua state, then fills the instance metatable's getter and setter tables with one C#
 * callback per property name, then builds the class table with a constructor callback and one
 * class-level field. The work runs in two bracketed phases, object registration and then class
 * registration. The index constants used inside each phase refer to tables that the matching Begin
 * call pushes onto the Lua stack and the End call consumes, so the phases cannot be interleaved or
 * reordered. Only property access is exposed: no instance methods, meta functions or static
 * accessors are registered, and each of the 167 property names gets both a getter and a setter.
 */
using System;
using UnityEngine;
using XLua;
using RealStatePtr = System.IntPtr;
namespace CSObjectWrap
{
    using Utils = XLua.Utils;
    public partial class LocalGamerWrap
    {
        /// <summary>
        /// Takes the raw Lua state pointer (RealStatePtr is only an alias for IntPtr, declared at
        /// the top) and populates LocalGamer's metatable and class table in that state. All work
        /// happens through the Lua stack of L, so the method must run on the thread that owns that
        /// state. It returns with the stack balanced, because each Begin call is matched by its End
        /// call.
        /// </summary>
        public static void __Register(RealStatePtr L)
        {
            // The translator is looked up per Lua state. The Begin and End calls use it to store
            // the metatable and class table, and RegisterObject uses it to push the Type value
            // later. Using the translator that belongs to L keeps every registration below in the
            // same state that was passed in.
            XLua.ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            // The same Type object goes to all four Begin/End calls. That is what ties the
            // getter/setter tables and the class table to one entry for LocalGamer; passing a
            // different type to any of them would split the registration across two types.
            System.Type type = typeof(LocalGamer);
            // The four counts are, in order, meta functions (0), instance methods (0), getters
            // (167) and setters (167), and they size the tables this call pushes. Example: the
            // getter block runs from Money to SilverLeagueData and holds 167 RegisterFunc calls,
            // matching the fifth argument; the setter block holds another 167, matching the sixth.
            // Adding or removing a property means adjusting both numbers so they keep describing
            // the lists below.
            Utils.BeginObjectRegister(type, L, translator, 0, 0, 167, 167);
            
			// GETTER_IDX addresses the getter table pushed by BeginObjectRegister. The string is
			// the key Lua code reads, so obj.Money in a script resolves to this callback. Keys are
			// case-sensitive and independent of the C# member name: renaming the property in C#
			// changes nothing for Lua unless this string changes too.
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "Money", _g_get_Money);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "Level", _g_get_Level);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "MaxLevel", _g_get_MaxLevel);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "Exp", _g_get_Exp);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "LotteryTicket", _g_get_LotteryTicket);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "Passport", _g_get_Passport);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "UserName", _g_get_UserName);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "Token", _g_get_Token);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "GamerID", _g_get_GamerID);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "GamerName", _g_get_GamerName);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "UniqueCode", _g_get_UniqueCode);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "Version", _g_get_Version);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "NextSoundChatTime", _g_get_NextSoundChatTime);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "CreatedTime", _g_get_CreatedTime);
            // Each RegisterFunc call converts the stack index to an absolute position, pushes the
            // name and the function, and stores them with a raw set. The stack depth therefore
            // ends where it started, which keeps GETTER_IDX and SETTER_IDX pointing at the same
            // tables for every following line. Any extra push between these calls would shift
            // those relative indices.
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "RMB", _g_get_RMB);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "ForgeCoin", _g_get_ForgeCoin);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "ForgeCoinBlue", _g_get_ForgeCoinBlue);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "ForgeCoinPurple", _g_get_ForgeCoinPurple);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "Gender", _g_get_Gender);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "Energy", _g_get_Energy);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "Avatar", _g_get_Avatar);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "AvatarAura", _g_get_AvatarAura);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "ZoneID", _g_get_ZoneID);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "ChapterOrder", _g_get_ChapterOrder);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "TechCoin", _g_get_TechCoin);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "PvPToken", _g_get_PvPToken);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "GuildCoin", _g_get_GuildCoin);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "StoneCoin", _g_get_StoneCoin);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "VoidTestCoin", _g_get_VoidTestCoin);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "ReputationCoin", _g_get_ReputationCoin);
            // Lookup ignores the order of these lines, because the entries are plain string keys
            // in a Lua table. The getter and setter blocks list names in the same order, which
            // makes it straightforward to check that every name appears in both and that each
            // block still totals 167.
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "ArenaTotalWin", _g_get_ArenaTotalWin);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "ArenaTotalLose", _g_get_ArenaTotalLose);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "ArenaBestWinStreak", _g_get_ArenaBestWinStreak);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "ArenaBestRank", _g_get_ArenaBestRank);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "ArenaBestKingsRank", _g_get_ArenaBestKingsRank);
            // A name registered twice in the same table does not add a second entry. The later raw
            // set replaces the earlier function under that key, so the last registration wins and
            // the declared count of 167 would then overstate the real number of entries.
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "TotalOnlineTime", _g_get_TotalOnlineTime);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "UsedRMB", _g_get_UsedRMB);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "UsedMoney", _g_get_UsedMoney);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "TodayOnlineTime", _g_get_TodayOnlineTime);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "RewardOnlineTime", _g_get_RewardOnlineTime);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "DailyRenewTime", _g_get_DailyRenewTime);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "LastRenewTime", _g_get_LastRenewTime);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "TotalOmnesFragment", _g_get_TotalOmnesFragment);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "TotalPowerSource", _g_get_TotalPowerSource);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "TotalFashionCoin", _g_get_TotalFashionCoin);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "TechModule", _g_get_TechModule);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "TechBreakCoin", _g_get_TechBreakCoin);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "CanteenCoin", _g_get_CanteenCoin);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "SmithyCoin", _g_get_SmithyCoin);
            // The second argument is a C# method group that must convert to XLua's LuaCSFunction
            // delegate. A misspelled handler name or a wrong signature therefore fails at compile
            // time, not when a script first reads the property.
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "AvatarList", _g_get_AvatarList);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "AvatarAuraList", _g_get_AvatarAuraList);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "Slogan", _g_get_Slogan);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "Fighting", _g_get_Fighting);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "HasCreated", _g_get_HasCreated);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "HasMiJingInvite", _g_get_HasMiJingInvite);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "NextEnergyRestoreTime", _g_get_NextEnergyRestoreTime);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "DailyBuyEnergyTimes", _g_get_DailyBuyEnergyTimes);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "LoginDays", _g_get_LoginDays);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "AchievementPoint", _g_get_AchievementPoint);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "RankingPoint", _g_get_RankingPoint);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "OmnesFragment", _g_get_OmnesFragment);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "PowerSource", _g_get_PowerSource);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "FashionCoin", _g_get_FashionCoin);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "UnreadMailNumber", _g_get_UnreadMailNumber);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "ListWeiXinShared", _g_get_ListWeiXinShared);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "ItemList", _g_get_ItemList);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "HeroList", _g_get_HeroList);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "QuestList", _g_get_QuestList);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "QuestHistoryList", _g_get_QuestHistoryList);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "CampaignHistoryList", _g_get_CampaignHistoryList);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "CopyHistoryList", _g_get_CopyHistoryList);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "AdventureData", _g_get_AdventureData);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "MoneyHouseList", _g_get_MoneyHouseList);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "LotteryData", _g_get_LotteryData);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "WikiList", _g_get_WikiList);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "FormationList", _g_get_FormationList);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "GroupList", _g_get_GroupList);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "EventDataList", _g_get_EventDataList);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "AcademyData", _g_get_AcademyData);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "AcademyActivityList", _g_get_AcademyActivityList);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "AcademyFreeHeroList", _g_get_AcademyFreeHeroList);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "AcademyNextRefreshFreeHeroTime", _g_get_AcademyNextRefreshFreeHeroTime);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "ShopList", _g_get_ShopList);
            // Names are pushed as ASCII strings. Every key here is plain ASCII, and any new key
            // should stay within that range so the pushed bytes match the string Lua scripts
            // write.
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "ArenaData", _g_get_ArenaData);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "ArenaShadowData", _g_get_ArenaShadowData);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "ArenaShadowDisplay", _g_get_ArenaShadowDisplay);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "ArenaOpponentDisplayList", _g_get_ArenaOpponentDisplayList);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "HeroData", _g_get_HeroData);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "PetData", _g_get_PetData);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "QuestData", _g_get_QuestData);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "SmithyData", _g_get_SmithyData);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "GuildData", _g_get_GuildData);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "GuildPointData", _g_get_GuildPointData);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "GuildPointReplayResult", _g_get_GuildPointReplayResult);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "ExtraData", _g_get_ExtraData);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "CanteenData", _g_get_CanteenData);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "RewardList", _g_get_RewardList);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "RewardHistoryList", _g_get_RewardHistoryList);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "SignData", _g_get_SignData);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "SignRewardList", _g_get_SignRewardList);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "SocialData", _g_get_SocialData);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "ReputationData", _g_get_ReputationData);
            // Registration treats every entry the same way, whatever the property holds. How a
            // number, string, list or nested object reaches Lua is decided entirely inside the
            // getter callback, not by this table.
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "AirshipID", _g_get_AirshipID);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "AirshipList", _g_get_AirshipList);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "VentureLicenceID", _g_get_VentureLicenceID);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "TodayLicenceRewardTimes", _g_get_TodayLicenceRewardTimes);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "MissionHistoryList", _g_get_MissionHistoryList);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "SecretLandData", _g_get_SecretLandData);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "RewardedMapChestList", _g_get_RewardedMapChestList);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "LadderData", _g_get_LadderData);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "UnlockRoomList", _g_get_UnlockRoomList);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "DailyBuyMoneyTimes", _g_get_DailyBuyMoneyTimes);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "VIPData", _g_get_VIPData);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "NextVIPBuyTime", _g_get_NextVIPBuyTime);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "NoviceQuestList", _g_get_NoviceQuestList);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "NoviceRewardDays", _g_get_NoviceRewardDays);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "NoviceQuestExpireTime", _g_get_NoviceQuestExpireTime);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "SpecialActivityData", _g_get_SpecialActivityData);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "TreasuremapData", _g_get_TreasuremapData);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "SpecialActivityList", _g_get_SpecialActivityList);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "SpecialVIPSourceIDList", _g_get_SpecialVIPSourceIDList);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "MiJingData", _g_get_MiJingData);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "MiJingList", _g_get_MiJingList);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "MiJingDisplayList", _g_get_MiJingDisplayList);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "DailyQuestPoint", _g_get_DailyQuestPoint);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "DailyQuestRewardList", _g_get_DailyQuestRewardList);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "PrestigeDailyQuestList", _g_get_PrestigeDailyQuestList);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "PrestigeWeeklyQuestList", _g_get_PrestigeWeeklyQuestList);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "VoidTestData", _g_get_VoidTestData);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "HasNewMail", _g_get_HasNewMail);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "HasBindMobile", _g_get_HasBindMobile);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "ShadowHeroData", _g_get_ShadowHeroData);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "AllowHireBasicRoleList", _g_get_AllowHireBasicRoleList);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "ShadowHeroTable", _g_get_ShadowHeroTable);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "WorldQuestData", _g_get_WorldQuestData);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "TechData", _g_get_TechData);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "OnlineRewardData", _g_get_OnlineRewardData);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "SpecialShopList", _g_get_SpecialShopList);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "RedPointTable", _g_get_RedPointTable);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "AdventureGuideData", _g_get_AdventureGuideData);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "CurListAstrology", _g_get_CurListAstrology);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "RedPacketList", _g_get_RedPacketList);
            // Keys are stored exactly as written. Scripts must use this exact spelling and case to
            // reach the property, and a reference that spells it differently finds no getter
            // entry.
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "CuRedPacketDisplay", _g_get_CuRedPacketDisplay);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "ListRMBBuyRMBRecord", _g_get_ListRMBBuyRMBRecord);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "RmbBuyRmbActivity", _g_get_RmbBuyRmbActivity);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "RankingMatchData", _g_get_RankingMatchData);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "WantedData", _g_get_WantedData);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "IsIgnoreExpandMojingBag", _g_get_IsIgnoreExpandMojingBag);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "NextAirshipTransportTime", _g_get_NextAirshipTransportTime);
            // As with every key, this string is the name scripts must use verbatim. Changing it
            // requires changing the matching setter key and every Lua caller that uses it at the
            // same time.
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "AirshipTranportTimes", _g_get_AirshipTranportTimes);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "ShareRewardID", _g_get_ShareRewardID);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "NextShareRewardTime", _g_get_NextShareRewardTime);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "NextChangeNameDate", _g_get_NextChangeNameDate);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "CurrentSpecialActivityCollectionIDList", _g_get_CurrentSpecialActivityCollectionIDList);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "SpecialActivityCollectionList", _g_get_SpecialActivityCollectionList);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "WantedNPCList", _g_get_WantedNPCList);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "DailyActivityData", _g_get_DailyActivityData);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "DicCommentTable", _g_get_DicCommentTable);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "ListCacheComment", _g_get_ListCacheComment);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "DicGamerCommentNum", _g_get_DicGamerCommentNum);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "FollowerData", _g_get_FollowerData);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "ServerFollowerList", _g_get_ServerFollowerList);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "CollectionList", _g_get_CollectionList);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "InviteCode", _g_get_InviteCode);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "InviteNumber", _g_get_InviteNumber);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "CommentData", _g_get_CommentData);
            // This is the last getter entry. Counting from Money down to here gives 167, the
            // getter count passed to BeginObjectRegister, and the setter block below repeats the
            // same 167 names.
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "SilverLeagueData", _g_get_SilverLeagueData);
            
			// SETTER_IDX addresses the setter table pushed by BeginObjectRegister. An assignment
			// in Lua such as obj.Money = v looks up "Money" here and calls this callback with the
			// value. The getter and setter tables are separate, so the same key in both does not
			// collide.
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "Money", _s_set_Money);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "Level", _s_set_Level);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "MaxLevel", _s_set_MaxLevel);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "Exp", _s_set_Exp);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "LotteryTicket", _s_set_LotteryTicket);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "Passport", _s_set_Passport);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "UserName", _s_set_UserName);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "Token", _s_set_Token);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "GamerID", _s_set_GamerID);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "GamerName", _s_set_GamerName);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "UniqueCode", _s_set_UniqueCode);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "Version", _s_set_Version);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "NextSoundChatTime", _s_set_NextSoundChatTime);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "CreatedTime", _s_set_CreatedTime);
            // Getters and setters are registered independently. Dropping a line here leaves the
            // name readable from Lua but with no setter entry to route assignments to C#. Dropping
            // only the getter line does the opposite, so both lines must be edited together to
            // keep a property fully exposed.
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "RMB", _s_set_RMB);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "ForgeCoin", _s_set_ForgeCoin);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "ForgeCoinBlue", _s_set_ForgeCoinBlue);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "ForgeCoinPurple", _s_set_ForgeCoinPurple);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "Gender", _s_set_Gender);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "Energy", _s_set_Energy);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "Avatar", _s_set_Avatar);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "AvatarAura", _s_set_AvatarAura);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "ZoneID", _s_set_ZoneID);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "ChapterOrder", _s_set_ChapterOrder);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "TechCoin", _s_set_TechCoin);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "PvPToken", _s_set_PvPToken);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "GuildCoin", _s_set_GuildCoin);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "StoneCoin", _s_set_StoneCoin);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "VoidTestCoin", _s_set_VoidTestCoin);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "ReputationCoin", _s_set_ReputationCoin);
            // The setter keys must match the getter keys exactly, including case, for reads and
            // writes of one property to use the same name in scripts. Because the two blocks share
            // one order, a mismatch shows up as a line that no longer lines up with its getter
            // counterpart.
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "ArenaTotalWin", _s_set_ArenaTotalWin);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "ArenaTotalLose", _s_set_ArenaTotalLose);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "ArenaBestWinStreak", _s_set_ArenaBestWinStreak);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "ArenaBestRank", _s_set_ArenaBestRank);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "ArenaBestKingsRank", _s_set_ArenaBestKingsRank);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "TotalOnlineTime", _s_set_TotalOnlineTime);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "UsedRMB", _s_set_UsedRMB);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "UsedMoney", _s_set_UsedMoney);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "TodayOnlineTime", _s_set_TodayOnlineTime);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "RewardOnlineTime", _s_set_RewardOnlineTime);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "DailyRenewTime", _s_set_DailyRenewTime);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "LastRenewTime", _s_set_LastRenewTime);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "TotalOmnesFragment", _s_set_TotalOmnesFragment);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "TotalPowerSource", _s_set_TotalPowerSource);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "TotalFashionCoin", _s_set_TotalFashionCoin);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "TechModule", _s_set_TechModule);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "TechBreakCoin", _s_set_TechBreakCoin);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "CanteenCoin", _s_set_CanteenCoin);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "SmithyCoin", _s_set_SmithyCoin);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "AvatarList", _s_set_AvatarList);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "AvatarAuraList", _s_set_AvatarAuraList);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "Slogan", _s_set_Slogan);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "Fighting", _s_set_Fighting);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "HasCreated", _s_set_HasCreated);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "HasMiJingInvite", _s_set_HasMiJingInvite);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "NextEnergyRestoreTime", _s_set_NextEnergyRestoreTime);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "DailyBuyEnergyTimes", _s_set_DailyBuyEnergyTimes);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "LoginDays", _s_set_LoginDays);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "AchievementPoint", _s_set_AchievementPoint);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "RankingPoint", _s_set_RankingPoint);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "OmnesFragment", _s_set_OmnesFragment);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "PowerSource", _s_set_PowerSource);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "FashionCoin", _s_set_FashionCoin);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "UnreadMailNumber", _s_set_UnreadMailNumber);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "ListWeiXinShared", _s_set_ListWeiXinShared);
            // The raw set used by RegisterFunc bypasses metamethods on the setter table.
            // Registration therefore cannot trigger any Lua-side hook, even when a key is already
            // present.
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "ItemList", _s_set_ItemList);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "HeroList", _s_set_HeroList);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "QuestList", _s_set_QuestList);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "QuestHistoryList", _s_set_QuestHistoryList);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "CampaignHistoryList", _s_set_CampaignHistoryList);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "CopyHistoryList", _s_set_CopyHistoryList);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "AdventureData", _s_set_AdventureData);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "MoneyHouseList", _s_set_MoneyHouseList);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "LotteryData", _s_set_LotteryData);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "WikiList", _s_set_WikiList);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "FormationList", _s_set_FormationList);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "GroupList", _s_set_GroupList);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "EventDataList", _s_set_EventDataList);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "AcademyData", _s_set_AcademyData);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "AcademyActivityList", _s_set_AcademyActivityList);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "AcademyFreeHeroList", _s_set_AcademyFreeHeroList);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "AcademyNextRefreshFreeHeroTime", _s_set_AcademyNextRefreshFreeHeroTime);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "ShopList", _s_set_ShopList);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "ArenaData", _s_set_ArenaData);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "ArenaShadowData", _s_set_ArenaShadowData);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "ArenaShadowDisplay", _s_set_ArenaShadowDisplay);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "ArenaOpponentDisplayList", _s_set_ArenaOpponentDisplayList);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "HeroData", _s_set_HeroData);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "PetData", _s_set_PetData);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "QuestData", _s_set_QuestData);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "SmithyData", _s_set_SmithyData);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "GuildData", _s_set_GuildData);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "GuildPointData", _s_set_GuildPointData);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "GuildPointReplayResult", _s_set_GuildPointReplayResult);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "ExtraData", _s_set_ExtraData);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "CanteenData", _s_set_CanteenData);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "RewardList", _s_set_RewardList);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "RewardHistoryList", _s_set_RewardHistoryList);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "SignData", _s_set_SignData);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "SignRewardList", _s_set_SignRewardList);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "SocialData", _s_set_SocialData);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "ReputationData", _s_set_ReputationData);
            // The duplicate-key rule applies per table. A repeated name in this block would
            // replace the earlier setter, while leaving the getter of the same name untouched.
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "AirshipID", _s_set_AirshipID);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "AirshipList", _s_set_AirshipList);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "VentureLicenceID", _s_set_VentureLicenceID);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "TodayLicenceRewardTimes", _s_set_TodayLicenceRewardTimes);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "MissionHistoryList", _s_set_MissionHistoryList);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "SecretLandData", _s_set_SecretLandData);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "RewardedMapChestList", _s_set_RewardedMapChestList);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "LadderData", _s_set_LadderData);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "UnlockRoomList", _s_set_UnlockRoomList);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "DailyBuyMoneyTimes", _s_set_DailyBuyMoneyTimes);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "VIPData", _s_set_VIPData);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "NextVIPBuyTime", _s_set_NextVIPBuyTime);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "NoviceQuestList", _s_set_NoviceQuestList);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "NoviceRewardDays", _s_set_NoviceRewardDays);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "NoviceQuestExpireTime", _s_set_NoviceQuestExpireTime);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "SpecialActivityData", _s_set_SpecialActivityData);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "TreasuremapData", _s_set_TreasuremapData);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "SpecialActivityList", _s_set_SpecialActivityList);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "SpecialVIPSourceIDList", _s_set_SpecialVIPSourceIDList);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "MiJingData", _s_set_MiJingData);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "MiJingList", _s_set_MiJingList);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "MiJingDisplayList", _s_set_MiJingDisplayList);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "DailyQuestPoint", _s_set_DailyQuestPoint);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "DailyQuestRewardList", _s_set_DailyQuestRewardList);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "PrestigeDailyQuestList", _s_set_PrestigeDailyQuestList);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "PrestigeWeeklyQuestList", _s_set_PrestigeWeeklyQuestList);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "VoidTestData", _s_set_VoidTestData);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "HasNewMail", _s_set_HasNewMail);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "HasBindMobile", _s_set_HasBindMobile);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "ShadowHeroData", _s_set_ShadowHeroData);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "AllowHireBasicRoleList", _s_set_AllowHireBasicRoleList);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "ShadowHeroTable", _s_set_ShadowHeroTable);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "WorldQuestData", _s_set_WorldQuestData);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "TechData", _s_set_TechData);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "OnlineRewardData", _s_set_OnlineRewardData);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "SpecialShopList", _s_set_SpecialShopList);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "RedPointTable", _s_set_RedPointTable);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "AdventureGuideData", _s_set_AdventureGuideData);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "CurListAstrology", _s_set_CurListAstrology);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "RedPacketList", _s_set_RedPacketList);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "CuRedPacketDisplay", _s_set_CuRedPacketDisplay);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "ListRMBBuyRMBRecord", _s_set_ListRMBBuyRMBRecord);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "RmbBuyRmbActivity", _s_set_RmbBuyRmbActivity);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "RankingMatchData", _s_set_RankingMatchData);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "WantedData", _s_set_WantedData);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "IsIgnoreExpandMojingBag", _s_set_IsIgnoreExpandMojingBag);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "NextAirshipTransportTime", _s_set_NextAirshipTransportTime);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "AirshipTranportTimes", _s_set_AirshipTranportTimes);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "ShareRewardID", _s_set_ShareRewardID);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "NextShareRewardTime", _s_set_NextShareRewardTime);
            // The second argument again binds through the LuaCSFunction delegate type, so the
            // _s_set_ handler named here must exist with that signature for the class to compile.
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "NextChangeNameDate", _s_set_NextChangeNameDate);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "CurrentSpecialActivityCollectionIDList", _s_set_CurrentSpecialActivityCollectionIDList);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "SpecialActivityCollectionList", _s_set_SpecialActivityCollectionList);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "WantedNPCList", _s_set_WantedNPCList);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "DailyActivityData", _s_set_DailyActivityData);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "DicCommentTable", _s_set_DicCommentTable);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "ListCacheComment", _s_set_ListCacheComment);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "DicGamerCommentNum", _s_set_DicGamerCommentNum);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "FollowerData", _s_set_FollowerData);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "ServerFollowerList", _s_set_ServerFollowerList);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "CollectionList", _s_set_CollectionList);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "InviteCode", _s_set_InviteCode);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "InviteNumber", _s_set_InviteNumber);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "CommentData", _s_set_CommentData);
            // This is the last setter entry, and it brings the setter block to 167, matching the
            // setter count given to BeginObjectRegister. All index-relative registrations must
            // come before the following EndObjectRegister, which removes the tables from the
            // stack.
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "SilverLeagueData", _s_set_SilverLeagueData);
            
            // Closes the object phase. The null arguments supply no custom indexer or new-indexer
            // callbacks, no base type and no array indexers. Member access on LocalGamer instances
            // from Lua therefore resolves through the getter and setter tables built above. After
            // this call GETTER_IDX and SETTER_IDX no longer refer to those tables.
            Utils.EndObjectRegister(type, L, translator, null, null,
                null, null, null);

            // Opens the class phase with __CreateInstance as the constructor callback Lua uses
            // when the class table is called. The counts are one class-level field and zero static
            // getters and setters. The single field matches the one RegisterObject call that
            // follows; adding class-level entries means raising that count.
            Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
            // CLS_IDX refers to the class table pushed by BeginClassRegister, so this call is only
            // valid between that call and EndClassRegister. It stores the Type object under
            // "UnderlyingSystemType", letting Lua code obtain the System.Type for LocalGamer from
            // the class table.
            Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", type);
            // Finishes the class table for LocalGamer and balances BeginClassRegister. Like
            // EndObjectRegister, it consumes the tables its Begin call pushed, so it must come
            // last and exactly once.
            Utils.EndClassRegister(type, L, translator);
        }
    }
}
