 /*
  * Holds game-wide settings as static fields with built-in defaults: limits, costs, durations,
  * feature switches and chat channel formats. Apart from the const fields and the readonly
  * AllResourceVersionKey, every field is public, static and writable. Any code can therefore
  * replace a default at run time, and every reader then sees the new value. Nothing here checks
  * values against each other or against a range.
  */
 using UnityEngine;

static public class GlobalVar
{
#region  
	/// <summary>
	/// Being readonly, this is set once during type initialization and cannot be reassigned, unlike
	/// the writable fields around it.
	/// </summary>
	public static readonly string AllResourceVersionKey = "all";
	
	/// <summary>
	/// A locale code in language_REGION form. As a plain static string, it can be switched during
	/// play.
	/// </summary>
	public static string Location= "zh_CN";
	
	/// <summary>
	/// These are const, so their values are inlined wherever they are used and cannot be changed at
	/// run time.
	/// </summary>
	public const int ScreenWidth = 750;
	public const int ScreenHeight = 1334;

	static public int MaxGamerLevel = 50;
	static public int MaxVIPLevel = 15;
	static public int MaxHeroRank = 5;
	static public int MaxPetLevel = 120;
	static public int RewardExpiredDay = 7;
	static public int MaxDailySignRewardTimes = 3;
	static public int MaxFriendNumber = 50;
	static public int MaxSocialGiftSendTimes = 50;
	static public int EnergyRestoreDuration = 5;
	static public int BatchUpdateTime = 120;
	static public int CostGamerChangeName = 100;
	/// <summary>
	/// Both avatar-change costs default to 0, while a name change defaults to 100.
	/// </summary>
	static public int CostGamerChangeAvtar = 0;
	static public int CostGamerChangeAvtarAura = 0;
	static public int ChangeNameCD = 7;
	static public int DefaultSmithySourceID = 1;
	static public int BaseAdventureQuestCount = 6;
	//墨晶秘境
	public const int MiJingTreasureDiffculty = 999;
	static public int AcademyInitQueueAmount = 2;
	static public int AcademyMaxQueueAmount = 0;
	static public int AcademyNormalCell = 3;
	static public int AcademyGoldCell = 7;
	static public int AcademySpeedUpTime = 10;  //加速一次减少的时间，单位为分钟

	/// <summary>
	/// These two switches are int rather than bool, while EnableVoice and EnableClientLog just
	/// below are bool. Tests against them must compare numbers.
	/// </summary>
	static public int EnableCrossServer = 0;
	static public int EnableNewSystem = 0;
	static public bool EnableVoice = false;

	static public bool EnableClientLog = true;
	//arena
	static public int ArenaBattleSourceID = 201;
	static public int MinArenaLevel = 1;
	static public int MaxArenaChallengeTimes = 5;
	static public int MaxArenaHistoryRecordNumber = 10;
	static public int ArenaWaitTime = 10;
	static public int MaxArenaOpponentNumber = 3;
	static public int MaxArenaDailyCoin = 1000;
	static public int ArenaConsumeEnergyNumber = 6;//体力竞技场point 数量
	//hero
	static public int HeroAbilityPointRecoverTime = 5; //每点体力值恢复的时间
	static public int MaxHeroAbilityPoint = 20;
	static public int HeroEntanglementLevel = 1;//进阶需要的最低英雄等级
	
	//pet
	static public int PetStoneFormationX = 6;
	static public int PetStoneFormationY = 4;
	static public int PetStoneConfigMaxNum = 4;
	
	//adventure
	static public int AdventureQuestMinRefreshMinutes = 180;  //每3个小时系统刷新一次
	static public int AdventurePositionInitialNumber = 3;
	
	//lottery
	static public int LotteryFreeTimesNormal = 5;
	static public int LotteryFreeTimesRMB = 1;
	static public int LotteryCostItemID = 1056;
	
	static public int BuyMoneyMaxTimes = 200;
	
	static public int NewGamerQuestWatchDay = 5;
	static public int NewGamerQuestExpireDay = 7;
	static public int NewGamerActivityItemID = 225;
	static public int GlobalAdventureLotteryID = 6;//全服冒险掉落ID

	//vip
	static public int MonthVIPGainOnce = 3450;
	static public int MonthVIPCompensateOneDay = 30;
	static public int MonthVIPGainDaily = 100;

	static public int DefaultCanteenHeartSourceID = 1;

	//chat
	static public string ChannelWorld	= "1:0";
	/// <summary>
	/// Used as a string.Format template, {0} takes the caller's argument:
	/// string.Format(ChannelGuild, 12) yields "g:12". Calling it with no argument throws a
	/// FormatException.
	/// </summary>
	static public string ChannelGuild	= "g:{0}";
	static public string ChannelTeam	= "t:{0}";
	static public string ChannelMijing = "m:{0}";
	static public string ChannelWhisper = "w:{0}";
	static public int MaxWhisperGamerCount = 20;
	static public int MaxChatMessageCount = 20;

	static public int ChatTimeStampTime = 3600;	// 一个小时
	static public int ChatMessageInterval = 3;	// cd
	static public int MaxChatMessageLength = 100;
	static public int MinChatLevel = 5;
	static public int MaxChatMessageQueueLength = 50;
	static public int MaxChatWhisperQueueLength = 50;

	//guild
	static public int GuildGovernorNum = 5;
	static public int GuildGiveMaxTimes = 20;
	static public int MaxGuildLevel = 50;
	static public int CreateGuildRMBValue = 200;
	static public int GuildApplyExpiredTime = 168;// 入会需求失效时间 7天 24*7
	static public int GuildMaxNumberInitialValue = 30;
	static public int ExitsGuildTimeInterval = 24; // 退出公会后 再加入公会的时间间隔 24小时
	static public int GuildRequestMaxTimes = 10;
	static public int GuildAnnouncementMaxLength = 200;
	static public int GuildGamerRequestMaxTimes = 10;
	
	//treasure map
	static public int TreasuremapInitNumber = 2;
	static public int TreasuremapMaxNumber = 8;
	static public int TreasuremapQuickFinishDailyTimes = 5;
	
	//prestige quest
	static public int PrestigeQuestDailyNum = 3;//声望任务每日没项任务数
	static public int PrestigeQuestWeeklyNum = 2;//声望任务每周每项次数
	static public int PrestigeWeeklyQuestRefreshDay = 1;//周声望任务刷新时间
	
	//void_test
	static public int VoidTestMinGamerLevel = 30;
	static public int VoidTestMaxFloor = 50;
	static public int VoidTestChestOpenMaxTimes = 10;
	static public int VoidTestInitFloor = 10;
	static public int VoidTestOpenFloor = 5;
	
	//charge
	static public int IsChargeOpen = 1;
	
	//cdkey
	static public int IsCDKeyOpen = 1;
	
	//share
	static public int IsShareOpen = 1;
	
	//bindmobile
	static public int IsBindMobileOpen = 1;
	
	static public int MaxSocialGiftRewardTimes = 50;
	
	static public int SocialFriendGiftRewardID = 3;
	static public int SocialFriendGiftRewardExpiredDay = 1;
	
	//MoJing
	static public int MoJingBagNumber = 50;
	static public int MoJingBagNumberMax = 100;
	static public int MoJingBagIncreaseNumber = 5;
	static public int MoJingExpiredTime = 48;//答题冷却时间
	static public int MoJingRelearnPrefixLevel = 40;
	static public int MaxHireShadowHeroDailyTimes = 10;
	
	static public int ShadowHeroSuccessUseTimes = 1;//影子雇佣获胜奖励次数
	static public int ShadowHeroSetTimes = 1;
	static public int ShadowHeroMaxHireTimes = 5;
	
	static public int HeroEnchantMaxLevel = 50;
	
	//month card
	static public int MonthCardLevel1RMB = 100;
	static public int MonthCardLevel2RMB = 300;
	
	static public int MiJingTryTimes = 1;
	static public int MiJingHealCost = 25;
	
	static public int PetConfigRMB1 = 50;
	static public int PetConfigRMB2 = 100;
	static public int PetResetMinLevel = 35;
	static public int PetResetEnableMinLevel = 1;
	static public int PetResetCost = 200;
	static public int PetResetReturnRatio = 100;
	
	//base
	static public string SignTime = "0_720;720_1080;1080_1440";
	/// <summary>
	/// Uses the same start_end format, but with two pairs that leave a gap between 840 and 1170.
	/// </summary>
	static public string RankingMatchTime = "720_840;1170_1290";
	/// <summary>
	/// A semicolon-separated list of three numbers stored as text, so it must be split and parsed
	/// before use.
	/// </summary>
	static public string HeroGetAbilityLevel = "3;4;5";
	static public int AirShipTransportCD = 300;
	
	//level_invest
	static public int LevelInvestmentCost = 450;
	
	//fill sign
	static public int FillSignRMB = 50;
	
	//technology
	
	static public int TechnologyDailyTotalNumber = 4;
	static public int TechnologyDailyForeverNumber = 3;
	static public int TechnologyMinLevel = 15;
	static public int TechnologyProduceReward = 1;
	static public int TechnologyProduceDuration = 720;//12个小时，配置为分钟
	static public int TechnologyProduceRewardHigher = 1;
	static public int TechnologyProduceDurationHigher = 180;
	static public int TechnologyResetRMB = 200;
	static public int TechnologyProduceRequireTechCoin = 2;
	static public int TechnologyProduceRequireTechCoinHigher = 4;
	static public int TechnologyProduceRequireTechRMBHigher = 50;

	//home
	static public int MaxGuildBadgeIconNum = 50;
	
	//Mi Jing
	static public int MaxMijingDifficulty = 102;//最高难度
	static public int MaxActivityMiJingDifficulty = 102;
	static public int MiJingMultipleOpenLevel = 40;
	static public int MiJingMultiplePickCardTimes = 3;
	static public int MiJingInviteTargetLevelDelta = 0;// 允许别人的等级比我高
	static public int MiJingInviteTimeLimit = 120; // 邀请通牒的有效期, 2分钟
	static public int MiJingMaxInviteNumber = 30;
	//Guild Boss
	static public int GuildBossRequireGuildLevel = 0;
	static public int WantedRefreshTime = 900;//悬赏刷新间隔
	
	static public int AirshipDailyTimes = 10;//飞船补充次数
	
	//GuildPointBattle
	static public int GuildPointReputation = 10000;
	static public int GuildPointAttackDailyMaxNumber = 5;
	static public int GuildPointAttackDailyBuyTimes = 5;
	static public int GuildPointBuildDailyMaxNumber = 3;
	static public int GuildPointDefenderCooldown = 600;//被攻击后，再次设置为防守方，必须隔锻10分钟，单位：秒
	static public int GuildPointDefenderMaxCooldown = 3600;//领地到达保护状态，再次设置为防守方，必须隔一段时间，单位：秒
	static public int GuildPointMinGamerLevel = 30;
	static public int GuildPointProsperityLosePercent = 10;
	static public int GuildPointProtectTime = 720;//领地保护时间配置为分钟，现在为12小时
	static public int GuildPointBattleDamageRatio = 2500;//castlebattle系数
	static public bool EnableGuildPointBattle = true;//castlebattle开关
	static public int GuildPointBattleMoneyRatio = 3000;//castlebattle币系数
	static public int GuildPointDailyRewardMoneyRatio = 30000;//castlebattle日奖励币系数
	/// <summary>
	/// This is a double, unlike the int fields around it, so the default 0.3 keeps its fraction.
	/// </summary>
	static public double GuildPointProsperityLoseWhenOverFull = 0.3;//城堡战场占领地繁荣值计算系数
	
	//Social
	static public int MinSoundChatLevel = 10;
	static public int SocialFriendPointSingle = 2;
	static public int SocialFriendPointMax = 20;
	static public int SocialFriendPointChestRewardTimes = 1;
	static public int SocialFriendPointChestDropGroupID = 73;
	static public int SocialFriendPointForMJ = 5;
	
	//STORYTALK Talk
	static public int StoryTalkControl = -1;
	static public double StoryTalkTime = 0;
	//登塔空闲时间
	static public int TowerIdleDuration = 20;
	static public int CommentAdvanceRequireUp = 100;
	static public int CommentDeleteRequireDown = 100;
	static public int CommentQueryOnceCount = 20;
	static public int AppPauseDelayMinutes = 5;

	static public int MiJingAutoReqireItemID = 2422;
	
	static public int BuyEnergyGainValue = 120;
	
	//Treasuremap
	static public string TreasuremapExploreTimes = "3;6;12";
	/// <summary>
	/// A decimal stored as text, which needs parsing, for example with float.Parse, before any
	/// arithmetic. Under a culture that uses a comma as the decimal separator, "11.5" parses
	/// correctly only when an invariant culture is supplied.
	/// </summary>
	static public string TreasuremapExploreSetTime = "11.5";
	
	
	static public int MaxGroupLevel = 50;
	static public int GroupCheckMaxLevelNumber = 5;
	static public int GroupUpgradeCostItem = 2524;
	static public int ImageNoticeShowLevel = 2;

	/// <summary>
	/// The value ends with an empty query value after "number=", so the link is complete only after
	/// something is appended. As a writable static string, it can also be replaced at run time.
	/// </summary>
	static public string InviteLink = "http://invite.example/code?number=";
	static public int ShareCodeRewardRequireLevel = 15;
	static public bool EnableReport = false;
	static public bool EnableEncrypt = false;
	static public bool EnablePushMessage = false;
	static public bool EnableEncrypt_Cross = false;
	static public int LoadingTipMode = 0;
	
	
	# region Activity
	static public bool EnableArenaCanteenBuff = false;
	# endregion
	static public int PurpleEquipDecomposeGainItem = 2555;
	static public int BUGSubmitCD = 60;
	static public bool IsSystemCommentOpen = true;
	static public bool ChatGuildNoticeOpen = true;
	static public bool EnableShareCode = true;
	
	# region Activity
	static public bool ActivityInvest = true;
	# endregion

	// BUG回顾开关
	static public bool EnableBugReplay = true;

	// 货币兑换比例
	static public int FastReserveCostRadio = 2;
	static public int MoJingBuyMaterialTimesCostRadio = 1;
	static public int QuickFinishCostRadio = 50;

	static public bool IsHeroAwakenOpen = false;

#endregion
	/// <summary>
	/// This switch and each one after it default to false.
	/// </summary>
	static public bool IsMoJingRelearnOpen = false;

	static public bool IsMultipleMiJingOpen = false;
	// 是否开启公会秘境
	static public bool IsGuildMiJingOpen = false;
	// 洗练装备
	static public bool IsEquipRemouldOpen = false;
	// 装备商店
	static public bool IsEquipShopOpen = false;
	// 食堂商店
	static public bool IsCanteenShopOpen = false;

	static public bool CollectionWikiSwitch = false;
}
