/*
 * Numbers trigger kinds in blocks that mostly start at a multiple of ten, such as 30 for copies,
 * 50 for heroes and 200 for MiJing. Inside a block, members count up by one from the block's
 * start. Some numbers, such as 3, 21 to 29 and 145, carry no name, so casting them gives a value
 * that Enum.IsDefined rejects.
 */
namespace Destiny.Game
{
  /// <summary>
  /// DefaultValue only records Unknown as metadata for code that reads it;
  /// default(ObjectiveTriggerType) is 0 either way, which is also Unknown.
  /// </summary>
  [System.ComponentModel.DefaultValue(ObjectiveTriggerType.Unknown)]
  public enum ObjectiveTriggerType
  {
    Unknown,
    GamerLevelUp,
    GamerLevelUp_Level,
    /// <summary>
    /// The explicit 4 leaves 3 unnamed; GainRMB then follows as 5, and the run goes on up to
    /// CompleteCampaign at 20.
    /// </summary>
    GainMoney = 4,
    GainRMB,
    BuyMoney,
    ChargeRMB,
    TotalChargedRMB,
    UseRMB,
    TotalUseRMB,
    TotalGainMoney,
    DailyCharge,
    DailyTotalCharge,
    DailyTotalChargerFinish,
    DailyNormalLogin,
    BuyEnergy,
    ActivityChargeAny,
    GetOnlineReward,
    PayMoney,
    CompleteCampaign,
    CompleteCopy = 30,
    ResetCopy,
    CopyHeroReward,
    CopyMoneyReward,
    ItemRefineTotal = 40,
    ItemPotential,
    ItemGain_Rarity,
    EquipRefine,
    EquipEnchant,
    ItemGainByType,
    EquipWeapon,
    HeroLevelUp = 50,
    HeroGain,
    HeroMaxStar,
    HeroStar,
    PetGain = 60,
    PetLevelUp,
    PetLevelUp_MaxLevel,
    GainRelic,
    UpgradeTechnology = 70,
    CompleteAdventureQuest = 80,
    CompleteSecretLand = 90,
    FinishArenaBattle = 100,
    GainDifferentStone = 110,
    GainStoneFragment,
    GainFoodNumber = 120,
    WorldbossKill = 130,
    /// <summary>
    /// ServerDailyLogin is 144 and ServerDailyLoginLevel10 is 146, so 145 and 147 to 149 stay
    /// unnamed.
    /// </summary>
    ServerDailyLogin = 144,
    ServerDailyLoginLevel10 = 146,
    FindNPC = 150,
    FindAreaNPC,
    FindNPCAndCasting,
    NPCGuard,
    CompleteAreaQuest = 160,
    ArenaRank = 170,
    ArenaRank_King,
    ArenaChallenge,
    ArenaChallenge_King,
    ReputationMaxLevel = 180,
    TownInvestigate = 190,
    MiJingKillBossTime = 200,
    MiJingBattleTimes,
    MiJingEnter,
    MiJingFinish,
    MiJingForgeKey,
    MiJingPickCard,
    MiJingPickCardRMB,
    MiJingTotalScore,
    MiJingFinishWithMealBuff,
    MiJingFinishTeam,
    /// <summary>
    /// No value is set here: the Treasuremap members follow MiJingFinishTeam at 209, so
    /// TreasuremapStart is 210 and TreasuremapStartByTime is 215, and inserting a member above
    /// shifts them all.
    /// </summary>
    TreasuremapStart,
    TreasuremapDig,
    TreasuremapFinish,
    TreasuremapHeroReward,
    TreasuremapMoneyReward,
    TreasuremapStartByTime,
    EatMeal = 220,
    DrawNormalLottery = 230,
    SmithyReserve = 240,
    SmithyDisenchantReagent,
    SmithyDisenchantEquip,
    CompletePrestigeQuest = 250,
    CompleteTower = 260,
    FriendAdd = 270,
    FriendPKWin,
    FriendPK,
    FriendSendGift,
    VoidTestReachFloor = 280,
    VoidTestJoin,
    MoJingGain_Rarity = 290,
    RelearnMoJing,
    ForgeMoJing,
    ForgeMoJingWithSame,
    ForgeMoJingWithDifferent,
    MoJingUpgrade,
    FinishWorldQuestCopy = 300,
    WorldQuestCompleteNumber = 310,
    WorldQuestComplete,
    JoinGuild = 320,
    GuildCompleteTreasuremap,
    TotalGainAchievement = 330,
    MakeMeal = 340,
    MealCannotEatMore,
    TotalMealBuff,
    FinishRankingMatch = 350,
    FinishRankingMatchWin,
    FinishScuffleMatch,
    FinishScuffleMatchWin,
    WeeklyRankingMatchReward,
    FinishRankingMatchWinStreak,
    WantedFinish = 360,
    WantedFinishIn30s,
    WantedFinishNoSupport,
    WantedFinishLimitHero,
    WantedFinishNoDestiny,
    WantedFinishIn60s,
    WantedFinishIn80s,
    WantedFinishByRarity,
    SendPMWithEmot = 375,
    ShopBuyItem = 380,
    /// <summary>
    /// The explicit 381 equals what counting on from ShopBuyItem at 380 would give.
    /// </summary>
    SpecialShopBuy = 381,
    HireFriendShadowHero = 390
  }
}
