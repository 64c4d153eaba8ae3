/// <summary>
/// Gives each named game event, request and notice a fixed integer code. Related names share a
/// numeric block: most feature groups start at a multiple of 0x100, such as 0x200 for gamer codes
/// and 0x1000 for pet codes. Client-side notices sit in the 0xC000 and 0xE000 ranges, and the
/// status and debug codes sit just above 0xFF0000. Source order and numeric order differ in several
/// places, so the next free value in a block has to be found by value, not by the last line of a
/// group. A few names share a value or sit inside another feature's block, which matters when
/// converting codes back to names.
/// </summary>
public enum GameLogType
{
    /// <summary>
    /// 16711680 is 0xFF0000, and the status codes run from 0xFF0000 upward. That is far above every
    /// feature code here, the largest being 57616, so the two ranges cannot collide.
    /// </summary>
    Unknown = 16711680,
    Success = 16711681,
    Fail = 16711682,
    InvalidAuthority = 16711683,
    /// <summary>
    /// DEBUG is 0xFF0009, which leaves 0xFF0004 to 0xFF0008 unassigned. DEBUG_HeroTest (0xFF000A)
    /// is declared after DEBUG_Test (0xFF000B), so this run is not in source order.
    /// </summary>
    DEBUG = 16711689,
    DEBUG_Test = 16711691,
    DEBUG_HeroTest = 16711690,
    /// <summary>
    /// WindowClose has the same value as DEBUG_Test, 16711691. A comparison against either name
    /// matches both, a switch cannot list both as separate cases, and converting 16711691 back to a
    /// name may give either one. Disconnect and ReconnectShow continue at 0xFF000C and 0xFF000D.
    /// </summary>
    WindowClose = 16711691,
    Disconnect = 16711692,
    ReconnectShow = 16711693,
    //操作函数 0x100
    CrossServer_Connect = 57600,
    /// <summary>
    /// The cross-server codes start at 57600 (0xE100) and rise by one per name. The client notices
    /// from 57604 to 57610 further down continue this same 0xE1xx range.
    /// </summary>
    CrossServer_Tick = 57601,
    CrossServer_CancelBattle = 57602,
    /// <summary>
    /// CrossServer_Data is 57603, the last of the CrossServer codes.
    /// </summary>
    CrossServer_Data = 57603,
    /// <summary>
    /// Create opens the 0x100 block at 256. The values below it rise in order but skip 263 and 270,
    /// and the block ends its run at SwitchToLoginScene, 271.
    /// </summary>
    Create = 256,
    Relogin = 257,
    SetConnectionInfo = 258,
    LanguageUpdate = 259,
    ServerVersion = 260,
    ReloginSuccess = 261,

    SetLogMode = 262,

    LoginToken = 264,
    GlobalVar = 265,
    RefreshServerTime = 266,

    GamerCreated = 267,
    Tick = 268,
    ServerReboot = 269,

    SwitchToLoginScene = 271,
    /// <summary>
    /// DepositGain, DepositPay and the ObjectiveRenew entry after them take 336 to 338 (0x150 to
    /// 0x152), a sub-range of the 0x100 block. ObjectiveRenew is listed under the Gamer 0x200
    /// comment, yet its value keeps it in the 0x100 block.
    /// </summary>
    DepositGain = 336,
    DepositPay = 337,
    // Gamer 0x200
    ObjectiveRenew = 338,
    /// <summary>
    /// Gamer codes start at 512 (0x200) and mostly rise by one per line, up to GamerToogleNovice at
    /// 550 (0x226).
    /// </summary>
    GamerInfoQuery = 512,
    GamerGainExp = 513,
    GamerChangeEnergy = 514,
    GamerDailyRenew = 515,
    
    GamerBuyEnergy=516,
    GamerEnergyRestore = 517,
    
    GamerChangeName = 518,
    GamerChangeAvtar = 519,
    GamerChangeAvtarAura = 520,
    GamerFormationRenew = 521,
    GamerGainVIPExp = 522,
    GamerExchangedCDKey = 523,
    GamerOperateConfirmList = 524,

    GamerSign = 525,
    /// <summary>
    /// PetReset is declared among the gamer codes, but its value 4113 (0x1011) puts it in the Pet
    /// block directly after PetStoneAutoEquip at 4112. Any range check on the value therefore
    /// groups it with the pet codes.
    /// </summary>
    PetReset = 4113,
    GamerSignQuery = 526,

    GamerFightingChange = 527,

    GamerBuyMoney = 528,

    GamerChargedRMB = 529,
    GamerVIPBuyHistoryQuery = 530,
    GamerVIPBuyRMBHistoryQuery = 531,

    GamerSloganChange = 532,

    GamerVIPCardBuy = 533,
    GamerAddAvatar = 534,
    GamerAddAura = 535,

    GamerSimpleDisplayQuery = 536,
    GamerLicenceDisplayQuery = 537,

    GamerGainReward = 538,
    GamerHasNoMiJing = 539,

    GamerVIPMonthCardRenew = 540,
    GamerVIPSavingPotRenew = 541,
    GamerVIPCardBuffRenew = 542,

    GamerOnlineRewardGet = 543,
    
    GamerGroupRenew = 544,

	GamerRedPointQuery = 545,

    GamerAddFashion = 546,

    GamerBuyOnceRMBGift = 547,

    GamerFashionRemove = 548,
    GamerFashionRenew = 549,
    GamerToogleNovice = 550,

    /// <summary>
    /// GamerSimpleDisplayRenew (chat's gamer displays renewed) and MapSpeedUpNotify (a story sped up)
    /// are client-side notices with values of their own.
    /// </summary>
    GamerSimpleDisplayRenew = 665,
	
    /// <summary>
    /// The notices from 663 to 667 (0x297 to 0x29B) are declared out of numeric order:
    /// GamerInfoDataNotify is 664 and MapSpeedUpNotify is 663. They stay in the 0x200 block, well
    /// above the run of gamer codes that ends at 550.
    /// </summary>
    GamerInfoDataNotify = 664,
    
    MapSpeedUpNotify = 663,
    CrossBattleNotInBattle = 666,
    
    SettingChange = 667,

    // Hero 0x300
    HeroQuery = 768,
    /// <summary>
    /// Hero codes start at 768 (0x300). Values 771 and 776 are unassigned, so HeroFightingChange at
    /// 772 and HeroUpgradeLifeChart at 777 are not adjacent to the entries before them.
    /// </summary>
    HeroAdd = 769,

    HeroUpgradeAbility = 770,
    HeroFightingChange = 772,

    HeroGainExp = 773,


    HeroUnLockAbility = 774,
    HeroForge = 775,

    HeroUpgradeLifeChart = 777,
    HeroUpgradeRoleLevel = 778,

    HeroPositionUpgrade = 779,

    HeroBuyAbilityPoint = 780,

    HeroEquipUpgrade = 781,
    HeroAbilityChange = 782,

    HeroEntanglementRenew = 783,

    HeroAutoEatExpItem = 784,
	
    HeroMoJingSuitRenew = 785,

    HeroEquipEnchant = 786,
    HeroEquipEnchantChoose = 787,

    HeroLearnAbility = 788,
    HeroFashionRenew = 789,
    HeroDetailQuery = 790,


    HeroIgnoreNoticeRenew = 791,
    HeroAwaken = 792,

    HeroEquipRemould = 793,
    HeroUpgradeAbilityList = 794,

    /// <summary>
    /// The MoJing codes take 848 to 853 (0x350 to 0x355), a sub-range inside the Hero 0x300 block
    /// rather than a block of their own.
    /// </summary>
    MoJingBagChange = 848,
    MoJingHeroChange = 849,
    MoJingRenew = 850,
    MoJingBuyBag = 851,
    MoJingForge = 852,
    MoJingConfigRenew = 853,

    //Item 0x400
    ItemEquip = 1024,
    ItemForge = 1026,
    ItemUse = 1027,
    ItemUseGain = 1028,

    //Quest	 0x500
    QuestAccept = 1280,
    QuestComplete = 1281,
    /// <summary>
    /// Event data codes start at 1296 (0x510), a sub-range of the Quest 0x500 block. QuestCancel
    /// and QuestPrestigeRenew continue at 1300 and 1301, directly after DailyQuestPointRenew.
    /// </summary>
    EventDataQuery = 1296,
    EventDataRenew = 1297,
    EventDataRemove = 1298,
    DailyQuestPointRenew = 1299,

    QuestCancel = 1300,

    QuestPrestigeRenew=1301,

    //Campaign 0x600
    CampaignEnter = 1536,


    CampaignRenewHistory = 1537,

    CampaignRenewHistoryList = 1539,

    CampaignZoneEnter = 1540,

    /// <summary>
    /// Mission codes use 1616 and 1617 (0x650 and 0x651) inside the Campaign 0x600 block. Value
    /// 1538 is unassigned between the two campaign history codes.
    /// </summary>
    MissionHistoryChange = 1616,
    MissionReward = 1617,
    //Reward	 0x700
    RewardAdd = 1792,
    RewardRemove = 1793,
    RewardHistoryQuery = 1794,
    RewardHistoryAdd = 1795,

    //额外获取(逻辑确认正确后有Gain方法)
    RewardGet = 1796,

    RewardRemove_UniqueID = 1797,
    //Battle 0x800
    BattleResult = 2048,
    BattleStart = 2049,
    BattleOfflineResult = 2050,


    //Mail 0x900
    MailListQuery = 2304,
    MailRead = 2305,
    MailGetReward = 2306,
    MailListDelete = 2307,

    //普通的常规请求回复
    MailListAdd = 2308,
    //全部收取回复
    MailReceiveAll = 2309,
    
    //通告模块
    NoticeRenew = 2384,
    /// <summary>
    /// Notice codes take 2384 to 2386 (0x950 to 0x952), a sub-range of the Mail 0x900 block that
    /// follows MailReceiveAll at 2309.
    /// </summary>
    NoticeQuery = 2385,
    NoticeRemove = 2386,


    //Pet 0x1000
    PetQuery = 4096,
    /// <summary>
    /// The block numbers in these group comments are hexadecimal. Pet at 0x1000 is 4096, Arena at
    /// 0x2000 is 8192 and Chat at 0x2300 is 8960.
    /// </summary>
    PetAdd = 4097,
    PetFeed = 4098,
    PetGainExp = 4099,
    PetFightingChange = 4100,


    PetStoneRenew = 4101,
    PetBagStoneRenew = 4102,
    PetTalentRenew = 4103,
    PetFaithPointRenew = 4104,
    PetFaithChange = 4105,

    PetRuneRenew = 4106,
    PetCurrentSuitChange = 4107,
    PetApplyStoneConfig = 4108,
    PetBuyStoneConfig = 4109,
    PetConfigChange = 4110,
    PetConfigStoneRenew = 4111,
    PetStoneAutoEquip = 4112,
	
    /// <summary>
    /// PetRedPointChange and PetGainNewStone jump to 4120 and 4121 (0x1018 and 0x1019), leaving
    /// 4114 to 4119 unassigned after PetReset's 4113.
    /// </summary>
    PetRedPointChange = 4120,
    PetGainNewStone = 4121,

    //钱庄 0x1100
    MoneyHouseListQuery = 4352,
    MoneyHouseUnLock = 4353,
    MoneyHouseReward = 4354,
    MoneyHouseRenew = 4355,


    //Shop		0x1200
    ShopQuery = 4608,
    ShopBuyItem = 4609,
    ShopRefresh = 4610,
    
    //Tech		0x1300
	TechQuery=4864,
	TechRefresh=4865,
	TechTempRefresh=4866,
	TechBuffRenew=4867,
	TechAdd=4868,
	TechRemove=4869,
	TechBuyRenew=4870,
	TechRankRenew=4871,
	TechProductLineRenew=4872,
	TechProductLineReward=4873,
	TechReset=4874,
	TechResetExcute=4875,
    
    //AdventureQuest 0x1400
	AdventureQuestQuery=5120,
	AdventureQuestStart=5121,
	AdventureQuestComplete=5122,
    AdventurePositionUnlock=5123,
    
    
    //铁匠	0x1500
    SmithyQuery = 5376,
    SmithyRefreshShop = 5377,
    SmithyBuyItem = 5378,
    SmithyReserve = 5379,
    SmithyExpandReserve = 5380,
    SmithyGetReserveItem = 5381,
    SmithySellReagent = 5382,
    SmithyCompleteReserve = 5383,
    SmithyRefine = 5384,
    SmithyResetRefine = 5385,
    SmithyBreakthrough = 5386,
    
    //Lottery    0x1600
    LotteryDraw = 5632,
    LotteryQuery = 5633,
    LotteryRenew = 5634,
    LotteryExchange = 5635,

    //Academy    0x1700
    AcademyQuery = 5888,
    AcademyOrder = 5889,
    AcademyCancel = 5890,
    AcademySpeedUp = 5891,
    AcademyQueueUnlock = 5892,
    AcademyGainReward = 5893,
    AcademyDecomposeStone = 5894,
    
    //Wiki		0x1800
    WikiQuery = 6144,
    WikiChange = 6145,
    
    //BattleRecord	0x1900
    BattleRecordSave = 6400,
    BattleRecordLoad = 6401,
    BattleRecordQuery = 6402,

    //BattleVerification	0x1910
    BattleVerification = 6416,
    
    //Arenr	0x2000
    ArenaQuery = 8192,
    ArenaQueryRank = 8193,
    /// <summary>
    /// Arena values skip 8194 to 8196 and 8201, so ArenaBeChallenged starts at 8197 and ArenaReset
    /// sits at 8202.
    /// </summary>
    ArenaBeChallenged = 8197,
    ArenaChallenge = 8198,
    ArenaFinishChallenge = 8199,
    ArenaCleanCooldown = 8200,
    ArenaReset = 8202,
    ArenaDefenceChange = 8203,
    ArenaBuffRenew = 8204,
    ArenaGamerBestRankRenew = 8205,

    //Copy 0x2100
    CopyHistoryQuery = 8448,
    CopyEnter = 8449,
    CopyRenewHistory = 8450,
    CopyAuto = 8451,
    CopyChestReward = 8452,

    //QuestBattle 0x2200
    PVPBattleEnter = 8704,

    /// <summary>
    /// The battle sync codes 8705 to 8708 follow PVPBattleEnter at 8704 (0x2200) inside the
    /// QuestBattle block.
    /// </summary>
    BattleSyncCheck = 8705,
    BattleSyncOperate = 8706,
    BattleSyncLoadingProgress = 8707,
    BattleSyncOverTime = 8708,

    //Chat		0x2300
    ChatMessageQuery = 8960,
    ChatWhisperQuery = 8961,
    ChatDailyTimesUpdate = 8962,
    ChatMessage = 8963,
    ChatWhisper = 8964,
    ChatSoundMessage = 8965,
    ChatOfflineWhisper = 8966,

    //工会	0x2400
    GuildCreate = 9216,
    GuildJoinRequest = 9217,
    GuildGamerQuit = 9218,
    GuildListQuery = 9219,
    GuildQuery = 9220,
    GamerGuildDataUpdate = 9221,
    GuildApprovalJoin = 9222,
    GuildApplyListQuery = 9223,
    GuildApplyRemove = 9224,
    GuildDataChange = 9225,
    GuildDissolve = 9226,
    GuildKick = 9227,
    GuildChangeTitle = 9228,
    GuildIconChange = 9229,
    GuildLeaderTransfer = 9230,
    GuildRefuseMyApply = 9231,
    GuildTitleChange = 9232,
    GuildGive = 9233,
    GuildGamerList = 9234,
    GuildGamerDisplayQuery = 9235,
    GuildEventQuery = 9236,
    GuildGamerDonate = 9237,
    Guild_GainExp = 9238,
    GuildWant = 9239,
    Guild_MemberLeave = 9240,
    Guild_MemberTitleChange = 9241,
    /// <summary>
    /// Guild_Want (9242) and GuildWant (9239) are distinct values, so any lookup by name has to
    /// keep the underscore to reach the intended code.
    /// </summary>
    Guild_Want = 9242,
    Guild_MemberAdd = 9243,

    Guild_BossRenew = 9244,
    GuildPointAutoRenew = 9245,
    Guild_MessageRefresh = 9246,
    
    Guild_ReplayShare = 9247,
    GuildChatMsgList = 9248,
    GuildChatGamerRenew = 9249,
    /// <summary>
    /// Canteen codes start at 9472 (0x2500), the block after Guild, and the meal codes below sit at
    /// 9552 (0x2550) inside it.
    /// </summary>
    CanteenQuery=9472,

    CanteenDining=9473,
    CanteenRecipeAdd=9474,

    CanteenMakeMeal=9475,
    CanteenExpandQueue=9476,
    CanteenHearthComplete=9477,
    CanteenHearthRenew=9478,
    
    MealActive=9552,
    MealEat=9553,
    MealRenew=9554,

    //Secretland 0x2600
    SecretLandQuery = 9728,

    SecretLandEnter = 9729,

    SecretLandRenewHistory = 9730,
    SecretLandAuto = 9731,

    //Social 0x2700
    SocialFriendListQuery = 9984,
    /// <summary>
    /// SocialFriendAdd is 9986, so 9985 is unassigned. The social codes then rise by one up to
    /// 10007.
    /// </summary>
    SocialFriendAdd = 9986,
    SocialFriendAccept = 9987,
    SocialFriendDecline = 9988,
    SocialFriendRemove = 9989,
    SocialGiftSend = 9990,
    SocialAdvanceFriendQuery = 9991,
    SocialFriendHeroQuery = 9992,
    SocialFriendSearch = 9993,
    SocialFightFriendSend = 9994,
    SocialFightReceive = 9995,
    SocialFightRefused = 9996,
    SocialFightAccept = 9997,
    SocialFightReady = 9998,
    SocialFightCancel = 9999,
    SocialFriendAcceptAll = 10000,
    SocialApplyClear = 10001,
    SocialShareCodeQuery = 10002,
    SocialShareBind = 10003,
    SocialShareCodeBindResult = 10004,
    SocialFriendPointSend = 10005,
    SocialAcceptFriendPoint = 10006,
    SocialFriendPointChestReward = 10007,
    /// <summary>
    /// SocialFriendAlreadyAccept is 10239 (0x27FF), the last value of the Social block and one
    /// below ReputationQuery at 0x2800.
    /// </summary>
    SocialFriendAlreadyAccept = 10239,
    
    //Reputation 0x2800
    ReputationQuery = 10240,
    ReputationGainReward = 10241,
    ReputationCrownChange = 10242,
    ReputationGainExp = 10243,
    ReputationCrownUnlock = 10244,

    //Airship 0x2900
    AirshipQuery = 10496,
    AirshipChange = 10497,
    AirshipCDRenew = 10498,
    AirshipTimesRestore = 10499,
    AirshipTimesChange = 10500,
    //Venture licence 0x3000
    VentureLicenceQuery = 12288,

    /// <summary>
    /// Town codes start at 12544 (0x3100), between the Venture licence block at 0x3000 and the
    /// ladder block at 0x3200.
    /// </summary>
    TownEnter = 12544,
    TownNPCTalk = 12545,
    TownNPCCasting = 12546,
    TownInvestigate = 12547,
    TownDramaQuestHistoryRenew = 12548,
    TownGamerMove = 12549,
    TownGamerIn = 12550,
    TownGamerLeave = 12551,
    TownLeave = 12552,

    //排行榜 0x3200
    LadderQuery_Level = 12800,
    LadderQuery_Strength = 12801,
    LadderQuery_ChargeRMB = 12802,
    LadderQuery_ConsumeRMB = 12803,
    LadderQuery_Guild = 12804,
    //虚空排行
    LadderQuery_VoidTest = 12805,

    //客户端数据
    MapChestRewarded = 13056,

    //Tower	0x3400
    TowerRoomUnlock = 13312,

    TeamCreate = 13568,
    TeamRemove = 13569,
    TeamMemberInvite = 13570,
    TeamMemberChange = 13571,
    TeamMemberLeave = 13572,
    TeamMemberHeroChange = 13573,
    TeamMemberReady = 13574,

    TeamRecommendGamer = 13575,
    
    /// <summary>
    /// LadderQuery_StoneNumber, LadderQuery_MiJing and LadderQuery_RankingLadder are declared after
    /// the team codes. Their values, 12806 to 12808, continue the ladder range after
    /// LadderQuery_VoidTest at 12805.
    /// </summary>
    LadderQuery_StoneNumber = 12806,
    
    LadderQuery_MiJing = 12807,
    
    LadderQuery_RankingLadder = 12808,
	
	//记录游戏存档
    GamerSaveData = 13824,
    
    /// <summary>
    /// Zone codes start at 14080 (0x3700), after GamerSaveData at 0x3600 and the team codes at
    /// 0x3500.
    /// </summary>
    ZoneEnter = 14080,
    ZoneNPCTalk=14081,
    ZoneNPCCasting=14082,
    ZoneNPCStartGuard=14083,
    ZoneNPCGuardBattleStart=14084,
    ZoneNPCGuardRenew=14085,
    ZoneNPCGuardEnd=14086,
	
	/// 特殊活动
    SpecialActivityListQuery = 14336,
    SpecialActivityQuery = 14337,
    SpecialActivityCollectionQuery = 14338,
    SpecialActivityCollectionOpen = 14339,
    SpecialActivityDataQuery = 14340,
    SpecialActivityCollectionClose = 14341,
	
    //循环每日奖励
    LoopRewardQuery = 14416,
    LoopRewardGet = 14417,
	
    //连续7天领取  完成任务
	FiveDaysQuestQuery=14592,
	FiveDaysQuestReward=14593,
	
	//RMB购买RMB
    RMBBuyRMBResult = 14624,
	RMBBuyRMBQuery = 14625,
	
    //中洲打宝
	TreasuremapListQuery=16384,
	TreasuremapQuery=16385,
	TreasuremapEventQuery=16386,
	TreasuremapBuyQueue=16387,
	
	SpecialActivityBuyVIPItemListQuery=16640,
	
	
	//消耗参与返利
    LevelInvestmentBought=14608,
    LevelInvestmentGetReward=14609,
    
    //商店
    SpecialShopQuery=16656,
	SpecialShopHistoryRenew=16657,
	SpecialShopBuySuccess=16658,
        
    //红包系统
    RedPacketListQuery = 14672,
    RedPacketQuery = 14673,
    RedPacketReward = 14674,

	//米境降临	
	MiJingQuery=16896,
	MiJingEnter=16897,
	MiJingPickChest=16898,
	MiJingDigMine=16899,
	MiJingGearTrigger=16900,
	MiJingEventHistory=16901,
	MiJingDoorOpen=16902,
	MiJingEnterRoom=16903,
	MiJingMemberMove=16904,
	MiJingBattleMemberChange=16905,
	MiJingMonsterFormationRenew=16906,
	MiJingBattleEnter=16907,
	MiJingEventAdd=16908,
	MiJingEventRemove=16909,
	MiJingMonsterChange=16910,
	MiJingLeave=16911,
	MiJingMemberHeroHPChange=16912,
	MiJingGamerItemChange=16913,
	MiJingGameValueChange=16914,
	MiJingMonsterTrigger=16915,
	MiJingRenewHistory=16916,
	MiJingTalkToSelf=16917,
	MiJingMonsterAllDown=16918,
	MiJingItemForge=16919,
	MiJingGamerRevive=16920,
	MiJingNPCBuyItem=16921,
	MiJingScoreRenew=16922,
	MiJingLeaveReward=16923,
	MiJingQuestRenew=16924,
	MiJingVarRenew=16925,
	MiJingBattleResult=16926,
	MiJingDetailQuery=16927,
	MiJingTimeChange=16928,
	MiJingSlotDataRenew=16929,
	MiJingMemberPickCard=16930,
	MiJingMemberCalculated=16931,
	MiJingTryAgain = 16932,
	MiJingHistoryReset = 16933,
	MiJingBossDown = 16934,
    MiJingUseKey = 16935,
    MiJingCardRenewCost = 16938,
    MiJingBestRecordRenew = 16939,
    MiJingMemberCardList = 16940,
    MiJingKeyForge = 16941,
    MiJingTopLadderList = 16942,
    MiJingMonsterHPChange = 16943,
    MiJingBossDamageRenew = 16944,
    MiJingInviteRenew = 16945,
    MiJingInvite = 16946,
    MiJingGuildOpen = 16947,
    MiJingNewMultipleFound = 16948,
    MiJingMultipleQuery = 16949,
    MiJingGamerEnter = 16950,
    MiJingGuildBattleResult = 16951,
    MiJingException = 16952,
    MiJingTopLadder = 16953,
    MiJingMultipleOpen = 16954,
    MiJingGuildDisplayRenew = 16955,
    MiJingInviteQuery = 16956,
    MiJingBestRecordQuery = 16957,
    MiJingCardRedrop = 16958,
    MiJingAutoCardRenew = 16959,
    MiJingAutoResult = 16960,
    MiJingAutoCardRedrop = 16961,
    MiJingMemberPickCardAuto = 16962,
    MiJingAutoReward = 16963,
    MiJingNPCTrigger = 16964,
    MiJingEventHide = 16965,

    //虚空试炼
    VoidTestQuery = 17152,//客户端请求
    VoidTestRankQuery = 17153,//客户端请求
    VoidTestGoToNext = 17154,
    VoidTestCoinChange = 17155,
    VoidTestChestOpen = 17156,
    VoidTestBuffBuy = 17157,
    VoidTestChallenge = 17158,
    VoidTestHeroHpChange = 17159,
    VoidTestCurrentRenew = 17160,
    VoidTestEnemyWeak = 17161,
    VoidTestFreeJumpFloor = 17162,
    VoidTestJump = 17163,
    VoidTestTowerMove=17168,

    ShadowHeroQuery = 17408,
    ShadowHeroHireTableRenew =17409,
    ShadowHeroSet =17410,
    ShadowHeroHire=17411,
    ShadowHeroCurrentHireRenew=17412,

    WorldQuestQuery = 17664,
    WorldQuestCopyEnter = 17665,
    WorldQuestGetReward = 17666,
    WorldQuestChange = 17667,

    MobileBindGetVerifySuccess = 17920,
    MobileBindSuccess = 17921,

    AdventureGuideHistoryRenew=18176,
    AdventureGuideQuestFinish=18177,

    RankingMatchQuery=18432,
    RankingMatchWaiting=18433,
    RankingMatchCancelled=18434,
    RankingMatchReward=18435,
    RankingMatchDailyReward=18436,
    RankingMatchFightingChange=18437,

    WantedQuery = 18688,
    WantedEnter = 18689,
    WantedAdd = 18690,
    WantedRemove = 18691,
    WantedReward = 18692,
    WantedQueryHistoryList=18693,
    WantedHistoryRenew=18694,

    /// <summary>
    /// SciamachyEnter (0x5000), StoneBattleFieldQuery (0x5100) and ReportSuccess (0x5200) each hold
    /// a block of their own with a single value.
    /// </summary>
    SciamachyEnter = 20480,//战场
    StoneBattleFieldQuery = 20736,//圣战

    ReportSuccess=20992, //举报

    //日常活跃
    DailyActivityQuery = 21760,
    DailyActivityRewardRenew = 21761,
    DailyActivityDailyBuffRenew = 21762,
    DailyActivityQuestComplete = 21763,

    //公会战
    GuildPointQuery = 22016,
    GuildPointAttack = 22017,
    GuildPointEnterBattle = 22018,
    GuildPointBuild = 22019,
    GuildPointDisplayQuery = 22020,
    GuildPointDefenderSet = 22021,
    GuildPointTimesRenew = 22022,
    GuildPointQuerySelf = 22023,
    GuildPointBattleRepChange =22024,

    //留言板
    CommentListQuery = 22272,
    CommentUp = 22273,
    CommentDown = 22274,
    CommentSubmit = 22275,
    CommentNumberQuery=22276,
    CommentMyDataQuery=22277,

    FollowerQuery=22528,
    FollowerInvite=22529,

    ShareDataRenew = 22784,

    CollectionAdd = 24576,
    
    //分组数据相关操作
    GroupMaxLevelRenew = 24832,
    GroupFightingChange = 24833,
    GroupReset = 24834,

    //回放推送
    ReplayShareSuccess = 25088,

    //支付
    PaymentCreated=56577,
    PaymentDone=56578,

    /// <summary>
    /// Novice codes open the 0xC000 range at 49152. The map client codes that follow occupy 0xC100
    /// to 0xC10F, that is 49408 to 49423.
    /// </summary>
    NoviceEvent = 49152,
    NoviceTalkHide = 49153,
    NoviceClick = 49154,
    NoviceFinish = 49155,
    MijingGetTouch = 49408,
    MijingMyMove = 49409,
    MijingCameraReposition=49410,
    MijingClickItem = 49411,
    MijingTriggerItem = 49412,
    MijingCannotTouch = 49413,
    MijingOtherPlayerChangeMap = 49414,
    MijingCloseItemPanel=49415,
    MijingLeaveConfirm=49416,
    MijingSelectReviveTeam=49417,
    MijingShopOpen=49418,
    MiJingLeaveToTown=49419,
    MiJingPickCardOpen=49420,
    MiJingCalculateOpen=49421,
    MiJingSlotInfoRenew = 49422,
    MijingTalkFinish=49423,
    DestinyCD = 49664,
    DestinyAbilityFinish = 49665,
    DestinyCDFinish = 49666,
    DestinyScaleFinish = 49667,
    DestinyStartAuto = 49668,
    DestinyReset = 49669,
    DestinyAbilitySave=49673,
    DestinyReplace=49674,
    DestinyCancelByTempActive=49675,
    /// <summary>
    /// Destiny codes use 49664 to 49669 and 49673 to 49675, and these three Lottery notices take
    /// 49670 to 49672 between them. A new Destiny value has to skip that run.
    /// </summary>
    LotteryHeroFixtoFragment = 49670,
    LotterNotifyGainHeroReturn = 49671,
    LotteryNotifyFragPanelReturn = 49672,
    
    /// <summary>
    /// NPCGuideRenew is 57344 (0xE000). The codes from LoadingFinished to SystemOpening fill 57345
    /// to 57349 right after it, although they are declared further down.
    /// </summary>
    NPCGuideRenew = 57344,
    
    ClientAnimatorEvent_Client = 57605,

    ClientMessageNotify_Client = 57606,
    //有的奖励对话需要等高速进场播完之后。
    GainRewardContentClose = 57610,
    /// <summary>
    /// GamerGainNewMoJing (57604) is declared after GainRewardContentClose (57610). The client
    /// codes 57604 to 57610 follow CrossServer_Data at 57603 without a gap, and
    /// ClientGameViewInitialize jumps to 57616 (0xE110).
    /// </summary>
    GamerGainNewMoJing = 57604,
    GamerAddFashion_Client = 57607,

    LotteryRedPointNotify_Client = 57608,

    GameCutIn_Client=57609,

    //进度条
    LoadingFinished = 57348,

    CustomMessageShow = 57345,
    Quest_RenewData  = 57346,
    Quest_CompleteTownAllDrama = 57347,

    SystemOpening = 57349,
         
    /// <summary>
    /// LoopRewardCD_Client (49920, 0xC300), BlackListChanged_Client (0xC400), ZoneShowEgg_Client
    /// (0xC500) and QuestListRefreshed_Client (0xC600) each start a fresh 0x100 block in the 0xC000
    /// range, though they are declared after the 0xE000 codes.
    /// </summary>
    LoopRewardCD_Client=49920,
    ClientGameViewInitialize = 57616,

    BlackListChanged_Client=50176,
    ZoneShowEgg_Client=50432,
    /// <summary>
    /// QuestListRefreshed_Client is the last member but not the largest value; the status codes
    /// near 0xFF0000 at the top of the enum are larger.
    /// </summary>
    QuestListRefreshed_Client=50688
}
