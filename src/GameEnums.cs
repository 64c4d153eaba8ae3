/// <summary>
/// Declares the game's named integer constants, one enum per kind of value, with no behaviour of
/// their own. Every member sets its number explicitly, so the numbers are not a running count: many
/// enums skip values, a few list members out of numeric order, and one gives three names the same
/// number. An unassigned field or array slot of any enum holds 0, so the member numbered 0, where
/// there is one, is what it reads as. Conversions to and from int go by number, so renumbering a
/// member changes what any int cast of it produces.
/// </summary>
public enum GameValueType : int
{
    Unknown = 0,
    Money = 1,
    /// <summary>
    /// No member is numbered 3, so casting 3 to GameValueType yields an unnamed value whose
    /// ToString is just "3".
    /// </summary>
    RMB = 2,
    Exp = 4,
    Energy = 5,
    ForgeCoin = 6,
    PvPToken = 7,
    TechCoin = 8,
    HeroExp = 9,
    PetExp = 10,
    ReputationCoin = 11,
    GuildCoin = 12,
    StoneCoin = 13,
    VoidTestCoin = 14,
    ForgeCoinBlue = 15,
    ForgeCoinPurple = 16,
    AchievementPoint = 17,
    RankingPoint = 18,
    OmnesFragment = 19,
    PowerSource = 20,
    FashionCoin = 21,
    TechModule = 22,
    TechBreakCoin = 23,
    ExchangeItem = 24,
    CanteenCoin = 25,
    SmithyCoin = 26,
    /// <summary>
    /// ArenaTimes through GodFood sit apart from the rest, at 99 down to 95 in descending order;
    /// any int from 27 to 94 names no member.
    /// </summary>
    ArenaTimes = 99,
    LotteryTicket = 98,
    AbilityPoint = 97,
    ChallengeTimes = 96,
    GodFood = 95,
}

public enum LocalStorageType : int
{
    UserName = 0,
    LanguageVersion = 1,
    EffectLevel = 2,
    MapUnitPosition = 3,
    NPCCampaignID = 4,
    CampaignIDIndex = 5,
    LoginServerList = 6,
    ResourceVersion = 7,
    NoviceClosed = 8,
    NoviceData = 9,
    DebugCampaignID = 10,
    UserToken = 11,
    UserSDK = 12,
    LastServerID = 13,
    SystemLockClosed = 14,
    DebugBattleMode = 15,
    NPCQuestIDCompleted = 16,
    NPCQuestIDGot = 17,
    MapMissionState = 18,
    LastFixedVersion = 19,
    SoundSetting = 20,
    OutlineSetting = 21,
    ZoneBoss = 22,
    MusicSetting = 23,
    PushSetting = 24,
    ShockSetting = 25,
    NPCJustOnceTalk = 26,
    FirstEnterTown = 27,
    TownLock = 28,
    TownSkin = 29,
    InterfaceItemPhase = 30,
    TownTriggerStory = 31,
    DebugMijingID = 32,
    ClickNPCRecord = 33,
    StoryKeyValue = 34,
    ZoneStoryRecored = 35,
    BattleSceneBuffShow = 36,
    SystemUnlockGuide = 37,
    SystemNoticeVersion = 38,
    SystemNotice = 39,
    HideOtherPlayers = 40,
    ServerListVersion = 41,
    LoginedServerList = 42,
    SmithyChooseOre = 43,
    SmithyChooseOreTime = 44,
    BlackList = 45,
    ChatWhisper = 46,
    LoadingData = 47,
    GMDebug = 48,
    FriendWithGift = 49,
    SpeedUpSetting = 50,
    MiJingDifficulty = 51,
    LoadingMode = 52,
    GuildPoint = 53,
    BattleEffectLevel = 54,
    JumpText_Our_Damage = 55,
    JumpText_Our_Heal = 56,
    JumpText_Enemy_Damage = 57,
    JumpText_Enemy_Heal = 58,
    JumpText_Status_Effect = 59,
    GuildNoticeTimeSign = 60,
    BattleEditor_Destiny = 61,
    EnterdZone = 62,
    BattleEditor_God = 63,
    BattleEditor_BattleDestiny = 64,
    BattleEditor_GroupAbility = 65,
    /// <summary>
    /// The numbers jump from 65 to 70 here and then from 71 to 99 and 100, so 66 to 69 and 72 to 98
    /// name no member.
    /// </summary>
    NoticeImage_Ignore = 70,
    LoadingRandomOnce = 71,
    ErrorMessage = 99,
    ZoneFlag = 100,
}

public enum LogMode : int
{
    None = 0,
    DEBUG = 1,
    PrintOnGUI = 2,
}

public enum MapUnitState : int
{
    None = 0,
    Run = 1,
    Idle = 2,
}

public enum MaterialSouceType : int
{
    Copy = 0,
    Item = 1,
}

public enum MsgDirection : int
{
    Left = 0,
    Right = 1,
}

public enum NPCGuardState : int
{
    Prepare = 0,
    Refuse = 1,
    OnMoving = 2,
    WaitBattle = 3,
    Finished = 4,
    Failed = 5,
    OnMovingAndBattle = 6,
    /// <summary>
    /// None and AcceptWait both equal Prepare (0), so the three are one value. Comparisons can't
    /// tell them apart, a switch can't list more than one of them as a case label, and ToString or
    /// Enum.GetName on 0 may return any of the three.
    /// </summary>
    None = 0,
    AcceptWait = 0,
}

public enum NormalAttackEnum : int
{
    /// <summary>
    /// TheNearest is 0, so an unassigned NormalAttackEnum reads as TheNearest.
    /// </summary>
    TheNearest = 0,
    Random = 1,
    Heal = 2,
    LowParabola = 3,
    HighParabola = 4,
    TheFarest = 5,
}

public enum NotificationType : int
{
    NONE = 0,
    SMITH = 1,
    CANTEEN = 2,
    TECH = 3,
    TREASURE = 4,
    RANKINGGAME = 5,
    ENERGY = 6,
    SIGN = 7,
    LOGIN = 8,
    MIJING = 9,
}

public enum NotifyType : int
{
    Unkown = 0,
    Smithy_Reserve = 1,
    /// <summary>
    /// No member is numbered 2, 7 or 9; the numbers rise through the list but are not contiguous.
    /// </summary>
    Shop_Refresh = 3,
    Hall_Mail = 4,
    Hall_Present = 5,
    Academy_Technology = 6,
    Academy_FreeHero = 8,
    Canteen_Meal = 10,
    Prestige_Reward = 11,
    Shop_NormalLottery = 12,
    Shop_RMBlLottery = 13,
    Canteen_Kitchen = 14,
    Smithy_Forgin = 15,
    Smithy_Refine = 16,
    Arena_BeChallenged = 17,
    /// <summary>
    /// Remove_Bubble stands far from the others at 999.
    /// </summary>
    Remove_Bubble = 999,
}

public enum NoviceActionType : int
{
    /// <summary>
    /// The action numbers run without gaps from None at 0 up to DialogueContinue at 43.
    /// </summary>
    None = 0,
    MaskUI = 1,
    Click = 2,
    LockUIClick = 3,
    Bubble = 4,
    AddPrefab = 5,
    TowerBubble = 6,
    SwitchZoneMap = 7,
    EnterCampaign = 8,
    DeleteGameObject = 9,
    OpenUIWindow = 10,
    OpenHeroDetail = 11,
    OpenTowerRoom = 12,
    RecordData = 13,
    SwitchSceen = 14,
    ShowHideZoneHero = 15,
    MoveTransformPosition = 16,
    MaskGameObject = 17,
    HeroEquipItem = 18,
    HideUI = 19,
    MaskTowerRoom = 20,
    WaitTime = 21,
    Talk = 22,
    OpenFormation = 23,
    WaitNetResponse = 24,
    BattlePause = 25,
    BattleWaitStory = 26,
    BattleWaitDestiny = 27,
    BattleWaitAbilityAttack = 28,
    ShowHideSystemButton = 29,
    SetZoneHeroList = 30,
    SetZoneHeroPosition = 31,
    ShowHideCampaignPoint = 32,
    EnableZoneUnitFollow = 33,
    UseItem = 34,
    SetZoneHeroMoveTo = 35,
    SetNoviceCameraLock = 36,
    EnterTown = 37,
    TweenAlphaScreen = 38,
    AddBattleStory = 39,
    ExecuteScript = 40,
    WaitRubbishNotify = 41,
    WaitSceneLoading = 42,
    DialogueContinue = 43,
}

public enum NoviceConditionType : int
{
    None = 0,
    /// <summary>
    /// Conditions mostly step by 10 and come in positive and negative pairs. The early pairs take
    /// separate tens (LevelUpperThen is 10, LevelLowerThen is 20). From SceenEqual onward, a
    /// negation takes the next number instead (SceenEqual is 170, SceenNotEqual is 171).
    /// </summary>
    LevelUpperThen = 10,
    LevelLowerThen = 20,
    UIOpened = 30,
    UIClosed = 40,
    BattleCompleted = 50,
    BattleNotCompleted = 60,
    QuestCompleted = 70,
    QuestNotCompleted = 80,
    RewardAcquired = 90,
    RewardNotAcquired = 100,
    MoviePlayed = 110,
    MovieNotPlayed = 120,
    FunctionOpend = 130,
    FunctionNotOpend = 140,
    NoviceNodeCompleted = 150,
    NoviceNodeNotCompleted = 160,
    SceenEqual = 170,
    SceenNotEqual = 171,
    HeroEquipedItem = 180,
    CheckDataRecorded = 190,
    CheckDataNotRecorded = 191,
    WindowOpened = 200,
    WindowNotOpened = 201,
    TowerRoomOpend = 202,
    TowerRoomNotOpend = 203,
    CurrentCampaignID = 210,
    HasItemID = 220,
    NotHasItemID = 221,
    GamerCreated = 230,
    SpecialState = 240,
    TownEqual = 250,
    TownNotEqual = 251,
    AcceptedMission = 260,
    NotAcceptedMission = 261,
    HeroInFormation = 270,
    HeroNotInFormation = 271,
    SmithyInCD = 280,
    ScriptValidate = 290,
}

public enum NoviceTriggerType : int
{
    None = 0,
    ClickTownInNovice = 1,
    ClickTownKaYi = 2,
    EnterGame = 3,
    FinishBattle = 4,
    EnterZone = 5,
    NoviceEnterTower = 6,
    NoviceClickTown = 7,
    EnterZoneFinished = 8,
    LevelUp = 9,
    CompleteQuest = 10,
    FirstTransport = 11,
    EnterCampaign = 12,
    TowerRoomOpen = 13,
    GainNewHero = 14,
    ClickFormationBack = 15,
    EnterBattle = 16,
    OpenWindow = 17,
    FinishEquipRefineAndCanForging = 18,
    FinishedCampaign = 19,
    EnterGameAfterData = 20,
    OnClickMapInTown = 21,
    TriggerBattleStory = 22,
    EnterTown = 23,
    AcceptQuest = 24,
    EnterFormation = 25,
    BattleBossSkillPer90 = 26,
    NoviceTrigger = 27,
    DestinyUseFinish = 28,
    HeroStarUpgrade = 29,
    HeroEquipItemRarity = 30,
}

public enum OperateConfirmType : int
{
    Unknown = 0,
    HeroEquip = 1,
    SetMoJingAffect = 2,
}

public enum OperatorActionType : int
{
    MouseDown = 0,
    MouseHold = 1,
    MouseUp = 2,
}

public enum PetAIEnum : int
{
    /// <summary>
    /// IceFairy is 0, so an unassigned PetAIEnum reads as IceFairy.
    /// </summary>
    IceFairy = 0,
    FuguBaby = 1,
    ElectromagnetismMan = 2,
}

public enum PosStatus : int
{
    /// <summary>
    /// The sign gives the side: Left is -1, Middle is 0 and Right is +1. For example,
    /// (int)PosStatus.Left * 5 is -5 and (int)PosStatus.Right * 5 is 5.
    /// </summary>
    Left = -1,
    Middle = 0,
    Right = 1,
}

public enum QuestGuideType : int
{
    None = 0,
    NPC = 1,
    SecretLand = 2,
    TownInvestigate = 3,
    Copy = 4,
    CampaignBoss = 5,
}

public enum Rarity : int
{
    /// <summary>
    /// Numbers rise by one at each step of the listed order, from Common at 1 to Heirloom at 7.
    /// Comparing the int values therefore ranks the tiers in this order, with Unknown at 0 below
    /// all of them.
    /// </summary>
    Unknown = 0,
    Common = 1,
    Uncommon = 2,
    Rare = 3,
    Epic = 4,
    Legendary = 5,
    Artifact = 6,
    Heirloom = 7,
}

public enum RedPointSystemType : int
{
    None = 0,
    Canteen = 1,
    Reputation = 2,
    NormalShop = 3,
    ArenaShop = 4,
    VoidTestShop = 5,
    Sign = 6,
    Smithy = 7,
    Lottery = 8,
    Social = 9,
    /// <summary>
    /// RedPointSystemType and RedPointTye share names such as TreasureMap, Arena, ArenaShop,
    /// VoidTest and VoidTestShop but not their numbers. TreasureMap is 10 here and 17 in
    /// RedPointTye, so casting one enum to the other through int lands on a different name.
    /// </summary>
    TreasureMap = 10,
    Arena = 11,
    VoidTest = 12,
    MyShadow = 13,
    Technology = 14,
}

public enum RedPointTye : int
{
    None = 0,
    HeroWhole = 1,
    HeroSingle = 2,
    QuestWhole = 3,
    QuestDaily = 4,
    HeroSummary = 5,
    HeroLife = 6,
    HeroFood = 7,
    Pet = 8,
    PetFaith = 9,
    PetDestiny = 10,
    QuestAchievement = 11,
    HeroAbility = 12,
    QuestRegion = 13,
    PetRune = 14,
    Tower = 15,
    QuestPrestige = 16,
    TreasureMap = 17,
    Arena = 18,
    VoidTest = 19,
    ExtraButton = 20,
    ArenaShop = 21,
    SocialApply = 22,
    VoidTestShop = 23,
    Association = 24,
    FightBtn = 25,
    ArenaReward = 26,
    ArenaWinBoxReward = 27,
    GuildWant = 28,
    GuildDonate = 29,
}

public enum ReloginStatus : int
{
    None = 0,
    PassportChange = 1,
    Shutdown = 2,
    ServerReboot = 3,
}

public enum ReturnMode : int
{
    CLOSEOBJECT = 0,
    SWITCHSCENE = 1,
}

public enum RoomStatus : int
{
    /// <summary>
    /// Numbering starts at 1, so an unassigned RoomStatus holds 0, which matches no member.
    /// </summary>
    Opened = 1,
    Locked = 2,
    Opening = 3,
    Disable = 4,
}

public enum SceneType : int
{
    Loading = 0,
    UserLogin = 1,
    /// <summary>
    /// No member is numbered 2; Battle follows UserLogin at 3.
    /// </summary>
    Battle = 3,
    Tower = 4,
    Zone = 5,
    FirstLoad = 6,
    CG = 7,
    Drama = 8,
    MijingScene = 9,
    VoidScene = 10,
}

public enum SelectAIEnum : int
{
    InCamp = 0,
    InRangeBySelf = 1,
    TheNearest = 2,
    RandomInRangeBySelf = 3,
    /// <summary>
    /// None is 4, not 0, so an unassigned SelectAIEnum reads as InCamp rather than None.
    /// </summary>
    None = 4,
    Cone60 = 5,
    Cone120 = 6,
    /// <summary>
    /// The cone variants are not numbered by angle: Cone60 is 5, Cone120 is 6, Cone90 is 11 and
    /// Cone45 is 15.
    /// </summary>
    HeroFront = 7,
    HeroBack = 8,
    CurrentTarget = 9,
    Farest = 10,
    Cone90 = 11,
    Rectangle = 12,
    FarestRectangle = 13,
    Destiny = 14,
    Cone45 = 15,
    MinHpPercent = 16,
    RandomDebuff = 17,
    FarestNoCurrent = 18,
}

public enum SelectOperatorEnum : int
{
    None = 0,
    Range = 1,
    Direction = 2,
    Summon = 3,
    DragLine = 4,
    MultiSelect = 5,
}

public enum SelectTargerCampEnum : int
{
    /// <summary>
    /// Friend is 0, so an unassigned SelectTargerCampEnum reads as Friend.
    /// </summary>
    Friend = 0,
    Enemy = 1,
    Myself = 2,
    All = 3,
    Pet = 4,
}

public enum ShareType : int
{
    None = 0,
    GainHero = 1,
    PassMiJing = 2,
    BeatBoss = 3,
    PassCopyTreasure = 4,
    Fashion = 5,
}

public enum Slider : int
{
    None = 0,
    /// <summary>
    /// This uses the same sign scheme as PosStatus: Left is -1, None is 0 and Right is +1, even
    /// though None is listed first.
    /// </summary>
    Left = -1,
    Right = 1,
}

public enum SpecialPropertyEnum : int
{
    /// <summary>
    /// Invincible is 0, so an unassigned SpecialPropertyEnum reads as Invincible.
    /// </summary>
    Invincible = 0,
    OneHpHurt = 1,
    Immobilize = 2,
    HurtReduce = 3,
    IceCream = 4,
}

public enum SummonEnum : int
{
    Arrow = 0,
    Shield = 1,
    Sword = 2,
    Wand = 3,
    /// <summary>
    /// None is -1, so an unassigned SummonEnum reads as Arrow (0); a value meaning None has to be
    /// assigned explicitly.
    /// </summary>
    None = -1,
}

public enum TipPosition : int
{
    Normal = 0,
    Crosswise = 1,
    LeftTop = 2,
    Left = 3,
    LeftAbreast = 4,
    RightAbreast = 5,
}

public enum TipType : int
{
    Message = 0,
    HeroInfo = 1,
}

public enum TowerActionStatus : int
{
    /// <summary>
    /// Numbering starts at 1, so an unassigned TowerActionStatus holds 0, which matches no member.
    /// </summary>
    Playing = 1,
    Pause = 2,
    Stop = 3,
}

public enum TowerRoomType : int
{
    None = 0,
    Smithy = 1,
    Hotel = 2,
    Academy = 3,
    MoneyHouse = 4,
    Hall = 5,
    Canteen = 6,
    Headquater = 7,
    /// <summary>
    /// Shop, Prestige and Lottery are listed as 10, 9 and 8, the reverse of their numbers, but
    /// source order doesn't affect the values. Airport_Map and Airport_Plane jump to 100 and 101.
    /// </summary>
    Shop = 10,
    Prestige = 9,
    Lottery = 8,
    Airport = 11,
    Airport_Map = 100,
    Airport_Plane = 101,
}

public enum VoidActionStatus : int
{
    None = 0,
    /// <summary>
    /// None is 0, so an unassigned VoidActionStatus reads as None rather than Start.
    /// </summary>
    Start = 1,
    Run = 2,
    End = 3,
}

public enum WindowType : int
{
    None = 0,
    Package = 1,
    Hero = 2,
    Quest = 3,
    Formation = 4,
    ItemFrom = 5,
    AdventureGuide = 6,
    /// <summary>
    /// The numbers skip many values (7 to 9, 12 to 16, 20, 27 and more), so a window's number is
    /// not its position in this list.
    /// </summary>
    Lottery = 10,
    Wiki = 11,
    Arena = 17,
    Copy = 18,
    Pet = 19,
    CopyTreasure = 21,
    Sign = 22,
    Social = 23,
    VentureLicence = 24,
    DramaQuest = 25,
    ChangeName = 26,
    Dungeons = 28,
    CanteenBuffList = 29,
    Rank = 30,
    SecretLand = 32,
    CopyDetail = 33,
    SecretLandDetail = 34,
    DungeonDetail = 35,
    VIP = 38,
    FirstCharge = 39,
    NoviceReward = 40,
    Treasure = 41,
    TreasureMapDetail = 42,
    ActivityHall = 43,
    NPCShop = 44,
    Worldmap = 46,
    QuestDaily = 49,
    VoidWindow = 50,
    Association = 51,
    FightWindow = 52,
    Achievement = 53,
    OnlineWindow = 54,
    ReputationNPC = 55,
    SecretlandUseKey = 56,
    MailWindow = 57,
    RedPacket = 59,
    WantedList = 60,
    WantedDetail = 61,
    MoJingManager = 62,
    ThemeActivity = 63,
    Chat = 64,
    GoodsShop = 66,
    NoticeActivity = 67,
    /// <summary>
    /// PopupContent, ConfirmPanel and Setting take 96 to 98, and the entries from RankingGame on
    /// run from 100 to 105.
    /// </summary>
    PopupContent = 96,
    ConfirmPanel = 97,
    Setting = 98,
    RankingGame = 100,
    GuildPointWindow = 101,
    // Where GameControl sends the gamer back after a battle (BattleCache.ReturnWindowType).
    ToSmithy = 102,
    CopyList = 103,
    ToCopy = 104,
    ToMoJingManager = 105,
}
