/*
 * Names technology buff kinds in two runs: 0 to 27 by implicit counting, and then 100 to 107.
 */
namespace Destiny.Game
{
  public enum TechnologyBuffType
  {
    Unknown,
    SmithyPositionUnlock,
    SmithyDecomposeRewardIncrease,
    CanteenHearthUnlock,
    MealBuffDurationIncrease,
    MealFullValueIncrease,
    ShopRefreshHeroFragmentChanceIncrease,
    ShopRefreshMiJingKeyChanceIncrease,
    SecretLandMoneyIncrease,
    CopyMoneyIncrease,
    CopyResetTimesIncrease,
    ArenaFailCDDecrease,
    ShadowHeroGiveRewardIncrease,
    TreasureMapPositionUnlock,
    MiJingBlingCardChanceIncrease,
    MiJingTryTimesIncrease,
    MiJingDeadPunishTimeDecrease,
    WorldQuestReputationCoinIncrease,
    MoJingSellPriceIncrease,
    BuyEnergyTimesIncrease,
    BuyMoneyTimesIncrease,
    ArenaChallengeTimes,
    ShadowHeroSetTimes1,
    ShadowHeroSetTimes2,
    HireShadowHeroTimes,
    MoJingRelearnPrefixNum,
    AirshipCDReduce,
    AirshipDailyTimes,
    /// <summary>
    /// The jump to 100 leaves 28 to 99 unnamed, so a member added after AirshipDailyTimes would get
    /// 28, while one added after PetRuneUpgradeCostDecrease would get 108.
    /// </summary>
    ShopRefreshCostDecrease = 100,
    SmithyReserveIncrease,
    PetLevelUpReturn,
    WeaponEnchantCostDecrease,
    MoJingPowerUpCostDecrease,
    HeroUpgradeBornAbilityCostDecrease,
    EquipPowerUpCostDecrease,
    PetRuneUpgradeCostDecrease
  }
}
