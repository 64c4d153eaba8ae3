namespace Destiny.Game
{
    /// <summary>
    /// Tab codes of the activity hall. The server names a special activity's tab by this number
    /// (its Icon); other windows open the hall on a tab by it (3 the card tab, 7 the special shop,
    /// 13 the one-off gift, 21 and 22 the fashion skins).
    /// </summary>
    public enum ActivityTabType
    {
        DailyRecharge,
        VIPReward,
        SumRecharge,
        VIPCard,
        LoginSum,
        MobileBind,
        Invest,
        SpecialShop,
        ActPop,
        Achievement,
        TopUp,
        DailyCharge2,
        OnlyShow2,
        OnceRMBGift,
        Lottery,
        FestivalNotice,
        CatchMoney,
        Information,
        ValRecharge,
        Valentine,
        Adventure,
        FashionSkin,
        TimeFashionSkin,
        InviteShare,
        InviteFriends
    }
}
