namespace Destiny.Game
{
    /// <summary>
    /// Reads the gamer's game values.
    /// </summary>
    public static class GameValueHelper
    {
        /// <summary>
        /// How much of the value the gamer holds; 0 for a type the gamer does not keep.
        /// </summary>
        public static int GetGameValue(this LocalGamer gamer, GameValueType type)
        {
            switch (type)
            {
                case GameValueType.Money: return gamer.Money;
                case GameValueType.RMB: return gamer.RMB;
                case GameValueType.Energy: return gamer.Energy;
                case GameValueType.ForgeCoin: return gamer.ForgeCoin;
                case GameValueType.ForgeCoinBlue: return gamer.ForgeCoinBlue;
                case GameValueType.ForgeCoinPurple: return gamer.ForgeCoinPurple;
                case GameValueType.TechCoin: return gamer.TechCoin;
                case GameValueType.PvPToken: return gamer.PvPToken;
                case GameValueType.GuildCoin: return gamer.GuildCoin;
                case GameValueType.StoneCoin: return gamer.StoneCoin;
                case GameValueType.LotteryTicket: return gamer.LotteryTicket;
                case GameValueType.VoidTestCoin: return gamer.VoidTestCoin;
                case GameValueType.ReputationCoin: return gamer.ReputationCoin;
                case GameValueType.AchievementPoint: return gamer.AchievementPoint;
                case GameValueType.RankingPoint: return gamer.RankingPoint;
                case GameValueType.OmnesFragment: return gamer.OmnesFragment;
                case GameValueType.PowerSource: return gamer.PowerSource;
                case GameValueType.FashionCoin: return gamer.FashionCoin;
                case GameValueType.TechModule: return gamer.TechModule;
                case GameValueType.TechBreakCoin: return gamer.TechBreakCoin;
                case GameValueType.CanteenCoin: return gamer.CanteenCoin;
                case GameValueType.SmithyCoin: return gamer.SmithyCoin;
                default: return 0;
            }
        }
    }
}
