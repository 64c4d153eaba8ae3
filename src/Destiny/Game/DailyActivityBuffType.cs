/*
 * Daily buff kinds; Unknown is 0 and the rest count up implicitly to WantedCostDown at 22.
 * Inserting a member mid-list would shift every later value by one.
 */
namespace Destiny.Game
{
    public enum DailyActivityBuffType
    {
        Unknown = 0,
        RefineEquipCostDown,
        TreasuremapMoneyRewardUp,
        PetLevelUpCostDown,
        MoJingUpgradeCostDown,
        MealBuffEffectUp,
        MiJingAttributeUp,
        CopyCostDown,
        MiJingPickCardCostDown,
        WantedRewardUp,
        PvPRewardUp,
        TickRestoreEnergyUp,
        SmithyRewardUp,
        TreasuremapMapRewardUp,
        NoLimitResetPet,
        MoJingForgeCostDown,
        MealBuffTimeUp,
        FriendSendGiftRewardUp,
        CopyHeroRewardUp,
        MiJingShopShowUp,
        WantedRefreshTimeUp,
        RankingMatchRewardLimitUp,
        WantedCostDown,
    }
}
