/*
 * Holds the client's process-wide state in public static fields of LocalCache: the single
 * LocalGamer in Gamer, login and server settings, local toggles, cached tables and values passed
 * between screens. Nothing here synchronizes access, so any code may read or overwrite any field
 * at any time. Most collections are created empty at type load, while several reference fields
 * stay null until assigned. Initialize fills HeroExpItemTable from whatever
 * SourceCache<ItemSource> holds when it is called, so an empty cache leaves the table unchanged.
 * LocalGamer carries the player's own record; its Money is stored transformed by
 * CheatPreventManager, and LotteryTicket and CanAcceptQuest compute their results from helpers
 * rather than fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny;
using Destiny.Framework;
using Destiny.Game;

public static class LocalCache
{
    /// <summary>
    /// LocalGamer.LotteryTicket reads its item list through this field, so replacing the instance
    /// also changes what that property reports on every LocalGamer.
    /// </summary>
    public static LocalGamer Gamer = new LocalGamer();
    public static bool IS_TEST = true;
    public static string Version = "1.2.2.17092622";
    public static bool Is_DisplayAllButtons = false;
    /// <summary>
    /// WinType starts as InterfaceType.None and VersionData as null; nothing in this class assigns
    /// them, so readers must accept those starting values.
    /// </summary>
    public static InterfaceType WinType = InterfaceType.None;
    public static VersionData VersionData = null;

    // 当前游戏区域
    public static int CacheZoneID = 0;
    // 当前关卡
    public static int CacheCampaignID = 1;

    // 重ロ加载游戏
    public static bool GameFromFirstLoad = false;

    public static int CachePetID = 0;         //野外被抓捕(航海大抵，须召唤)宠物ID

    public static string CacheSelectedHeroID = string.Empty;

    public static int CacheAttackIndex = 0;    //攻击排序
    public static int CacheDefenseIndex = 0;   //守卫排序

    /// <summary>
    /// Typed as Object, so readers must cast to whatever type the writer stored; it starts null.
    /// </summary>
    public static Object CacheTargerGamerID = null;

    public static int CacheChapterID = 0;   //当获得新章节时候,记录当日章节ID，登录时候，将这个ID下的任务列取出，然后记录为章节完成
    /// <summary>
    /// The two group ids start at different values, 0 and 1, so code comparing them sees a
    /// difference before either is set.
    /// </summary>
    public static int CacheGroupID = 0;
    public static int CacheWantGroupID = 1;




    #region 客户端动态配置选项

    /// <summary>
    /// Screen sizes and scale factors hold 0 until assigned; nothing in this class computes them,
    /// so a scale read too early is 0.
    /// </summary>
    public static float ScreenWidth;
    public static float ScreenHeight;
    public static float ScreenWidthScale;
    public static float ScreenHeightScale;

    /// <summary>
    /// Account and session strings start null, not empty, so checks on them should allow for null
    /// until they are filled.
    /// </summary>
    public static string UserName;
    public static string SDKAccount;
    public static string Token;
    public static string CrossServerToken;
    public static string SDKTag;

    public static string ServerID;
    public static string ServerName;
    public static string ServerIP;
    public static int ServerWebPort;
    public static string ServerVersion;

    public static string PatchUrl;

    public static ServerList ServerList;

    public static string IOSUpdateUrl;

    public static int CacheLastTownID;

    public static bool StopHeartBeat = false;

    #endregion 客户端动态配置选项

    #region 玩家本地当前状态

    /// <summary>
    /// These toggles are plain fields with starting values; this class never saves or loads them
    /// through LocalStorage, so their values last only for the running process.
    /// </summary>
    public static bool EnableOutline = true;
    public static bool EnablePushMsg = true;
    //是否采用加速模式
    public static bool EnableSpeedUp = false;
    //是否有震动模式
    public static bool EnableShock = true;
    //麻将牌是否折叠到底部
    public static bool IsMjBottomCollapse = true;
    //玩家本地-是否锁定[新手英雄]
    public static bool IsNoviceGodLocked = false;
    //玩家本地-转盘获得道具是否震动/播放特效
    public static bool IsLotteryEffectDisplay = true;
    //玩家本地-领取在线奖励时候是否通知
    public static bool IsOnlineRewardNotify = false;

    #endregion 玩家本地当前状态

    #region 玩家数据缓存

    /// <summary>
    /// Mail records keyed by a string id; Dictionary.Add with a key already present throws
    /// ArgumentException, so writers should check first or use the indexer.
    /// </summary>
    public static Dictionary<string, MailRecord> MailTable = new Dictionary<string, MailRecord>();
    public static List<GameMailTemplate> MailTemplateList = new List<GameMailTemplate>();
    public static List<AcademyActivity> AcademyActivityList = new List<AcademyActivity>();
    public static List<ServerShop> ServerShopList = new List<ServerShop>();

    public static BattleModeEnum BattleMode = BattleModeEnum.Normal;

    // 最新记录的战斗ID 标识唯一战斗
    public static Guid BattleUniqueID;

    /// <summary>
    /// Server time and the two client timing values are stored independently; ClientStartTime is a
    /// float and ClientOffsetTime a double, and no code here relates them.
    /// </summary>
    public static DateTime ServerDateTime;
    public static float ClientStartTime;
    public static double ClientOffsetTime;

    public static List<int> ClosedWindowList = new List<int>();

    /// <summary>
    /// Each int key maps to a list that is held by reference, so a caller that changes a list taken
    /// from here changes what every other reader sees.
    /// </summary>
    public static Dictionary<int, List<ArenaGamerDisplay>> ArenaRankTable = new Dictionary<int, List<ArenaGamerDisplay>>();

    public static Dictionary<int, int> HashNextCampaigns = new Dictionary<int, int>();
    /// <summary>
    /// Unlike the tables around it this one starts null, so callers must create it or check for
    /// null before indexing.
    /// </summary>
    public static Dictionary<string, List<BattleRecord>> BattleRecordList;

    public static List<ChatMessage> ChatMessageList = new List<ChatMessage>();
    public static List<ChatMessage> WhispterList = new List<ChatMessage>();
    public static List<OperateConfirmType> OperateConfirmList = new List<OperateConfirmType>();
    public static Dictionary<int, int> HeroExpItemTable = new Dictionary<int, int>();

    public static List<SocialGamer> AdvanceFriendList = new List<SocialGamer>();

    public static Dictionary<string, List<HeroDisplay>> SocialGamerHeroTable = new Dictionary<string, List<HeroDisplay>>();
    public static Dictionary<string, string> SocialGamerSloganTable = new Dictionary<string, string>();

    public static List<string> SendAddFriendList = new List<string>();
    /// <summary>
    /// The default DateTime is DateTime.MinValue, earlier than any real time, so a check of the
    /// current time against this date passes until a later date is stored.
    /// </summary>
    public static DateTime NextSocialQueryDate;

    public static List<SecretLand> ServerSecretLandList = new List<SecretLand>();

    public static Dictionary<int, List<MiJingLadder>> MiJingLadderTable = new Dictionary<int, List<MiJingLadder>>();
    /// <summary>
    /// Maps an int key to a DateTime; a key with no entry means no time has been stored for it, and
    /// reading it with the indexer would throw KeyNotFoundException.
    /// </summary>
    public static Dictionary<int, DateTime> MiJingQueryLadderTimeTable = new Dictionary<int, DateTime>();

    public static bool IsInZoneDrama = false;

    public static Dictionary<int, int> HeroMoJingSuitTable = new Dictionary<int, int>();

    public static Dictionary<int, AbilitySource> HeroBookAbilityTable = new Dictionary<int, AbilitySource>();

    public static Dictionary<int, ItemSource> DicNewEquipTable = new Dictionary<int, ItemSource>();
    public static Dictionary<int, int> ItemEquipFightingTable = new Dictionary<int, int>();
    public static Dictionary<int, ItemSource> ItemFashionTable = new Dictionary<int, ItemSource>();
    public static Dictionary<int, ItemSource> DicItemMealTable = new Dictionary<int, ItemSource>();
    public static Dictionary<int, ItemSource> DicItemFoodTable = new Dictionary<int, ItemSource>();
    public static Dictionary<int, ItemSource> ItemCollectionTable = new Dictionary<int, ItemSource>();
    public static bool IsMsgContentDisplay = false;
    public static bool IsHeroUpgradePromptDisplay = false;
    public static List<int> NewQuestList = new List<int>();
    public static int WeiXinShareRewardID = 153;

    #endregion 玩家数据缓存

    #region 界面传参

    public static int AutoEquipPetStoneID = 0;
    /// <summary>
    /// CurrentNPCGuardData and Team start null while the lists beside them start empty; screens
    /// reading these parameters must allow for null.
    /// </summary>
    public static NPCGuardData CurrentNPCGuardData;
    public static bool HasVIPReward = true;
    public static Team Team = null;
    public static List<GameValue> ListCopyTreasureValues = new List<GameValue>();
    public static List<Item> ListCopyTreasureItems = new List<Item>();
    public static List<MiJingLadderTopDisplay> MijingLadderListTop5 = new List<MiJingLadderTopDisplay>();
    public static List<int> MijingBattleFieldTable = new List<int>();
    public static List<Guid> MijingRefuseList = new List<Guid>();
    public static int SmithyOreItem = 0;

    public static Destiny.Game.Fashion CacheGainFashion;
    public static List<int> CacheListUnlockPetID = new List<int>();
    public static List<GameValue> CacehGainValue = new List<GameValue>();

    public static bool HasQueryData = false;
    public static bool HasNewMailNotify = false;
    public static bool HasNotifyArenaChallenged = false;

    /// <summary>
    /// Kept apart from BattleUniqueID; both start as Guid.Empty and each is written independently
    /// of the other.
    /// </summary>
    public static Guid CurrentBattleID;
    public static string CurrentFriendBattleUniqueID;
    public static string CurrentFriendID;

    /// <summary>
    /// Scratch strings shared between screens; they start null and keep whatever the last writer
    /// put in them.
    /// </summary>
    public static string TempStr;
    public static string TempStr1;

    public static GuildPointDisplay CurrentGuildPointDisplay;
    /// <summary>
    /// Starts null, unlike most lists in this class.
    /// </summary>
    public static List<GuildPointSimpleDisplay> MapSimpleGuildPointList;

    #endregion 界面传参

    /// <summary>
    /// EncryptKey and EncryptIV below return these two fields on each read, so assigning either
    /// field changes what those properties yield from then on.
    /// </summary>
    public static string EIXU_wno = "temp";
    public static string MOE_howyCT = "Destiny";

    public static int EnemyFighting;

    /// <summary>
    /// Scans every item source and, for each source of type HeroUseItem whose effect id is 3,
    /// stores the integer LinqHelper.GetInt takes from its effect values at position 0 under that
    /// item's id in HeroExpItemTable. Entries are overwritten, never removed, so calling it again
    /// refreshes matching items but keeps ids that no longer match.
    /// </summary>
    public static void Initialize()
    {
        // Copies the cached sequence into a list so the loop can index it and read Count only
        // once.
        List<ItemSource> source = Enumerable.ToList<ItemSource>(SourceCache<ItemSource>.GetSourceList());

        for (int i = 0, max = source.Count; i < max; i++)
        {
            ItemSource itemSource = source[i];

            if (itemSource.Type != ItemType.HeroUseItem)
            {
                continue;
            }

            // Sources without an Effect are skipped before EffectID is read, so a null effect
            // never throws here.
            if (itemSource.Effect == null || itemSource.Effect.EffectID != 3)
            {
                continue;
            }

            int value = LinqHelper.GetInt(itemSource.Effect.EffectValues, 0);

            // Example: if two sources with id 101 gave values 50 then 80, HeroExpItemTable[101]
            // ends as 80, because the else branch overwrites and the later source wins.
            if (!HeroExpItemTable.ContainsKey(itemSource.ItemID))
            {
                HeroExpItemTable.Add(itemSource.ItemID, value);
            }
            else
            {
                HeroExpItemTable[itemSource.ItemID] = value;
            }
        }
    }

    public static float FollowerBubbleTime;

    // The AES key and salt of encrypted battle data, under the names GuildPointDispatcher reads.
    public static string EncryptKey { get { return EIXU_wno; } }
    public static string EncryptIV { get { return MOE_howyCT; } }

    // The quests the zone may offer, and the ids of those no longer valid.
    public static List<QuestSource> QuestList = new List<QuestSource>();
    public static List<int> InvalidQuestIDList = new List<int>();

    /// <summary>
    /// The quests the NPCs of the current area offer.
    /// </summary>
    public static List<AreaNPCData> CurrentAreaNPCDataList = new List<AreaNPCData>();
}

public partial class LocalGamer : IExpUser
{
    /// <summary>
    /// Holds Money only in the form CheatPreventManager.Encrypt returned; read and write it through
    /// Money, because this raw number is not the amount.
    /// </summary>
    private int _Money;
    public object Passport;
    /// <summary>
    /// GamerID and InviteCode start empty, while the other strings of LocalGamer start null.
    /// </summary>
    public string GamerID = string.Empty;
    public string UserName;
    public string Token;
    public string GamerName;
    public string UniqueCode;
    public string Version;
    private int _level = 1;
    public DateTime NextSoundChatTime;
    public DateTime CreatedTime;
    public int RMB;
    public int ForgeCoin;
    public int ForgeCoinBlue;
    public int ForgeCoinPurple;
    public int Gender;
    public int Energy;
    /// <summary>
    /// Avatar and ZoneID start at 1, while the other int fields start at 0.
    /// </summary>
    public int Avatar = 1;
    public int AvatarAura;
    public int ZoneID = 1;
    public int ChapterOrder;
    public int TechCoin;
    public int PvPToken;
    public int GuildCoin;
    public int StoneCoin;
    public int VoidTestCoin;
    public int ReputationCoin;
    public int ArenaTotalWin;
    public int ArenaTotalLose;
    public int ArenaBestWinStreak;
    public int ArenaBestRank;
    public int ArenaBestKingsRank;
    public int TotalOnlineTime;
    public int UsedRMB;
    public double UsedMoney;
    public int TodayOnlineTime;
    public int RewardOnlineTime;
    public DateTime DailyRenewTime;
    public DateTime LastRenewTime;
    public int TotalOmnesFragment;
    public int TotalPowerSource;
    public int TotalFashionCoin;
    public int TechModule;
    public int TechBreakCoin;
    public int CanteenCoin;
    public int SmithyCoin;
    /// <summary>
    /// AcademyData, the arena fields, PetData, GuildPointData and VoidTestData start null, while
    /// most other data objects are created together with the gamer.
    /// </summary>
    public GamerAcademyData AcademyData;
    public string Slogan;
    public int Fighting;

    public GamerArenaData ArenaData;
    public ArenaGamerData ArenaShadowData;
    public ArenaGamerDisplay ArenaShadowDisplay;

    public GamerPetData PetData;

    public GuildPointDisplay GuildPointData;

    public int AirshipID;
    public int VentureLicenceID;
    public int TodayLicenceRewardTimes;
    public int DailyBuyMoneyTimes;

    public bool HasCreated;

    public DateTime NextEnergyRestoreTime;
    public int DailyBuyEnergyTimes;
    public int LoginDays;
    public int AchievementPoint;
    public int RankingPoint;
    public int OmnesFragment;
    public int PowerSource;
    public int FashionCoin;
    public int NoviceRewardDays;
    public int UnreadMailNumber;
    public bool HasMiJingInvite = false;
    public string InviteCode = string.Empty;

    public int DailyQuestPoint;
    /// <summary>
    /// Starts null, unlike the other lists of LocalGamer.
    /// </summary>
    public List<int> DailyQuestRewardList;

    public GamerVoidTestData VoidTestData;
    public bool HasNewMail;
    public bool HasBindMobile;

    public bool IsIgnoreExpandMojingBag;

    public List<int> AvatarList = new List<int>();
    public List<int> AvatarAuraList = new List<int>();
    public Dictionary<int, bool> ListWeiXinShared = new Dictionary<int, bool>();
    public List<Item> ItemList = new List<Item>();
    public List<Hero> HeroList = new List<Hero>();
    public List<QuestProgress> QuestList = new List<QuestProgress>();
    public List<int> QuestHistoryList = new List<int>();
    public List<CampaignHistory> CampaignHistoryList = new List<CampaignHistory>();
    public List<CopyHistory> CopyHistoryList = new List<CopyHistory>();
    public GamerAdventureData AdventureData = new GamerAdventureData();
    public List<MoneyHouseData> MoneyHouseList = new List<MoneyHouseData>();
    public GamerLotteryData LotteryData = new GamerLotteryData();
    public List<Wiki> WikiList = new List<Wiki>();
    public List<Formation> FormationList = new List<Formation>();
    public List<FormationGroup> GroupList = new List<FormationGroup>();
    public List<EventData> EventDataList = new List<EventData>();
    public List<AcademyActivity> AcademyActivityList = new List<AcademyActivity>();
    public List<int> AcademyFreeHeroList = new List<int>();
    /// <summary>
    /// new DateTime() equals DateTime.MinValue, earlier than any real refresh time.
    /// </summary>
    public DateTime AcademyNextRefreshFreeHeroTime = new DateTime();
    public List<Shop> ShopList = new List<Shop>();
    public List<ArenaGamerDisplay> ArenaOpponentDisplayList = new List<ArenaGamerDisplay>();
    public GamerHeroData HeroData = new GamerHeroData();
    public GamerQuestData QuestData = new GamerQuestData();
    public Smithy SmithyData = new Smithy();
    public GamerGuildData GuildData = new GamerGuildData();
    public GuildPointReplayResult_UI GuildPointReplayResult = new GuildPointReplayResult_UI();
    public GamerExtraData ExtraData = new GamerExtraData();
    public GamerCanteenData CanteenData = new GamerCanteenData();
    public List<Reward> RewardList = new List<Reward>();
    public List<RewardHistory> RewardHistoryList = new List<RewardHistory>();
    public GamerSignData SignData = new GamerSignData();
    public List<DailySignReward> SignRewardList = new List<DailySignReward>();

    public GamerSocialData SocialData = new GamerSocialData();
    public GamerReputationData ReputationData = new GamerReputationData();

    public List<Airship> AirshipList = new List<Airship>();
    public List<MissionHistory> MissionHistoryList = new List<MissionHistory>();

    public GamerSecretLandData SecretLandData = new GamerSecretLandData();

    public DateTime NextAirshipTransportTime;
    public int AirshipTranportTimes;

    public List<int> RewardedMapChestList = new List<int>();

    public GamerLadderData LadderData = new GamerLadderData();

    public GamerVIPData VIPData = new GamerVIPData();
    public DateTime NextVIPBuyTime = new DateTime();

    public List<QuestProgress> NoviceQuestList = new List<QuestProgress>();
    public DateTime NoviceQuestExpireTime = new DateTime();

    public GamerSpecialActivityData SpecialActivityData = new GamerSpecialActivityData();
    public GamerTreasureMapData TreasuremapData = new GamerTreasureMapData();
    public List<SpecialActivity> SpecialActivityList = new List<SpecialActivity>();
    public List<int> SpecialVIPSourceIDList = new List<int>();
    public GamerMiJingData MiJingData = new GamerMiJingData();
    public List<int> UnlockRoomList = new List<int>();

    public List<MiJingActivity> MiJingList = new List<MiJingActivity>();
    public List<MiJingDisplay> MiJingDisplayList = new List<MiJingDisplay>();

    public List<PrestigeQuest> PrestigeDailyQuestList = new List<PrestigeQuest>();
    public List<PrestigeQuest> PrestigeWeeklyQuestList = new List<PrestigeQuest>();

    public DateTime NextShareRewardTime;
    public int ShareRewardID;
    public DateTime NextChangeNameDate;

    public GamerShadowHeroData ShadowHeroData = new GamerShadowHeroData();
    public List<int> AllowHireBasicRoleList = new List<int>();
    public List<ShadowHero> ShadowHeroTable = new List<ShadowHero>();
    public GamerWorldQuestData WorldQuestData = new GamerWorldQuestData();
    public GamerTechData TechData = new GamerTechData();
    public GamerOnLineRewardData OnlineRewardData = new GamerOnLineRewardData();

    public List<SpecialShop> SpecialShopList = new List<SpecialShop>();

    public int InviteNumber;
    //玩家自己的红点系统
    public Dictionary<RedPointSystemType, bool> RedPointTable = new Dictionary<RedPointSystemType, bool>();

    //冒险指引
    public GamerAdventureGuideData AdventureGuideData = new GamerAdventureGuideData();

    //基础属性
    public List<Astrology> CurListAstrology = new List<Astrology>();


    /// <summary>
    /// 红包数据
    /// </summary>
    public List<RedPacketDisplay> RedPacketList = new List<RedPacketDisplay>();
    //当前红包
    public RedPacketDisplay CuRedPacketDisplay = new RedPacketDisplay();

    //魔晶抵扣详情
    public List<RMBBuyRMBRecord> ListRMBBuyRMBRecord = new List<RMBBuyRMBRecord>();

    //充值抵扣费
    public RMBBuyRMBActivity RmbBuyRmbActivity = new RMBBuyRMBActivity();

    //巅峰对决活动
    public RankingMatchGamerDisplay RankingMatchData = new RankingMatchGamerDisplay();


    public Destiny.Game.GamerWantedData WantedData = new Destiny.Game.GamerWantedData();

    //当前玩家身上的班线活动所有ID

    public List<int> CurrentSpecialActivityCollectionIDList = new List<int>();
    //如果ListSpecialActivityCollection有错误，请参考以上ID
    public List<SpecialActivityCollection> SpecialActivityCollectionList = new List<SpecialActivityCollection>();

    public List<Destiny.Game.WantedRefreshData> WantedNPCList = new List<WantedRefreshData>();
    public GamerDailyActivityData DailyActivityData = new GamerDailyActivityData();

    public Dictionary<string, List<Comment>> DicCommentTable = new Dictionary<string, List<Comment>>();
    public List<Comment> ListCacheComment = new List<Comment>();
    public Dictionary<string, int> DicGamerCommentNum = new Dictionary<string, int>();

    /// <summary>
    /// Computed on each read by counting GlobalVar.LotteryCostItemID in LocalCache.Gamer's
    /// ItemList, not in this instance's list. The setter discards its value, so assigning has no
    /// effect and the count changes only when that item list does.
    /// </summary>
    public int LotteryTicket
    {
        get
        {
            return ItemHelper.GetItemNumber(LocalCache.Gamer.ItemList, GlobalVar.LotteryCostItemID);
        }
        set
        {
        }
    }

    public GamerFollowerData FollowerData = new GamerFollowerData();
    public List<int> ServerFollowerList = new List<int>();
    public List<Collection> CollectionList = new List<Collection>();
    public GamerCommentData CommentData = new GamerCommentData();
    public GamerSilverLeagueData SilverLeagueData = new GamerSilverLeagueData();

    #region IExpUser 成员

    /// <summary>
    /// The setter stores Encrypt(value) in _Money and the getter returns Decrypt of it, so callers
    /// deal in the plain amount as long as Decrypt reverses Encrypt.
    /// </summary>
    public int Money
    {
        get
        {
            return CheatPreventManager.Decrypt(_Money);
        }
        set
        {
            _Money = CheatPreventManager.Encrypt(value);
        }
    }

    /// <summary>
    /// Level, MaxLevel and Exp are plain auto-properties that satisfy IExpUser; Level starts at 0.
    /// </summary>
    public int Level
    {
        get;
        set;
    }

    public int MaxLevel { get; set; }

    public int Exp { get; set; }

    #endregion IExpUser 成员

    public int BiographyID { get; set; }

    /// <summary>
    /// Whether the gamer may take the quest now (QuestHelper.CanAccept); false for an unknown quest.
    /// </summary>
    public bool CanAcceptQuest(int questID)
    {
        // The null check lets an id with no source return false without QuestHelper.CanAccept ever
        // being called.
        QuestSource quest = SourceCache<QuestSource>.GetSource(questID);
        return quest != null && QuestHelper.CanAccept(quest);
    }

    /// <summary>
    /// When each repeatable quest may be taken again.
    /// </summary>
    public List<QuestLogData> QuestLogList = new List<QuestLogData>();
}
