/*
 * Names redirect targets from None at 0 up to Gruop at 51, each one above the last except at a
 * single gap.
 */
namespace Destiny.Game
{
  public enum RedirectionType
  {
    None,
    Campaign,
    Copy,
    Dungeons,
    /// <summary>
    /// Achievement is set to 5, so 4 is unnamed, and every later member is one above the one before
    /// it, such as Quest at 10.
    /// </summary>
    Achievement = 5,
    ArenaShop,
    Shop,
    AcademyShop,
    Acitivity,
    Quest,
    EquipDecompose,
    AdventureHotel,
    Lottery,
    Arena,
    MiJingUI,
    Canteen,
    EquipRefine,
    BuyEnergy,
    BuyMoney,
    EquipForge,
    Treasuremap,
    VoidTestShop,
    TotalSign,
    NoviceReward,
    PrestigeShop,
    DailyQuest,
    TreasuremapBox,
    PrestigeReward,
    SmithyOre,
    GainGod,
    DramaQuest,
    DramaBranchQuest,
    ReputatioinNPC,
    WorldQuest,
    AdventureGuide,
    RankingGame,
    Wanted,
    SpecialShop,
    AdventurePoint,
    ThemeActivityShop,
    CopyTreasure,
    EquipReform,
    HeroUnlock,
    ExchangeCDKey,
    Fashion,
    SpecialActivity,
    TestReward,
    GuildPointBattle,
    ThemeActivity,
    VoidTest,
    Gruop
  }
}
