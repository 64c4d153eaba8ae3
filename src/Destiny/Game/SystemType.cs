/*
 * Names system kinds from None at 0 up to SilverLeague at 62; the explicit values skip several
 * numbers and leave them unnamed.
 */
namespace Destiny.Game
{
  public enum SystemType
  {
    None,
    Tower,
    WorldMap,
    SignDaily,
    Copy,
    /// <summary>
    /// Wiki at 6 and Lottery at 8 leave 5 and 7 unnamed.
    /// </summary>
    Wiki = 6,
    Lottery = 8,
    Social,
    Arena,
    Reputation,
    CampaignSweep,
    RoomHall,
    RoomHQ,
    RoomCanteen,
    RoomSmithy,
    RoomShop,
    RoomWorld,
    RoomAcademy,
    /// <summary>
    /// PetWindow at 22 skips 20 and 21, and Treasuremap at 31 later skips 30.
    /// </summary>
    PetWindow = 22,
    QuestWindow,
    QuestTabAchievement,
    VentureLicence,
    HeroRole,
    HeroMojing,
    DungonSweep,
    CopySweep,
    Treasuremap = 31,
    HeroAbility,
    GodLevelUp,
    HeroLevelUp,
    /// <summary>
    /// HeroEquipRefine at 36 skips 35, and counting then goes on by one up to SilverLeague at 62.
    /// </summary>
    HeroEquipRefine = 36,
    MiJing,
    Guild,
    GodChangeDestinyOrder,
    Group,
    ChatCheck,
    ChatUse,
    Rank,
    GodDestinyOrder3,
    VoidTest,
    AutoFight,
    WorldQuest,
    HeroHire,
    BuyRMB,
    BattleSpeedUp,
    BattleCaptainAbility,
    AdventureGuide,
    Assistance,
    RankingGame,
    Wanted,
    SimBattle,
    GodConfigSet,
    DailyActivity,
    EquipReform,
    SmithySpecialReserve,
    ThemeActivity,
    SilverLeague
  }
}
