namespace Destiny.Game
{
    /// <summary>
    /// Activity hall tabs the town's activity buttons open, as codes of ActivityTabType.
    /// </summary>
    public enum ActivitySecondTabType
    {
        Christmas = ActivityTabType.OnlyShow2,
        ChristmasRoll = ActivityTabType.TopUp,
        ChristmasGet = ActivityTabType.DailyCharge2,
        ShareSeriesReward = ActivityTabType.InviteShare,
        ExchangeGift = ActivityTabType.InviteFriends
    }
}
