using System.Collections.Generic;

namespace Destiny.Game
{
    /// <summary>
    /// Reads the gamer's values and adds up lists of game values.
    /// </summary>
    public static class GameValueHelper
    {
        /// <summary>
        /// What the gamer holds of a value type, 0 for a type the gamer does not keep.
        /// </summary>
        public static int GetGameValue(this LocalGamer gamer, GameValueType type)
        {
            switch (type)
            {
                case GameValueType.Money: return gamer.Money;
                case GameValueType.RMB: return gamer.RMB;
                case GameValueType.Exp: return gamer.Exp;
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

        /// <summary>
        /// The value entries of a material list (no item ID, a value type); ItemHelper.ToItemList takes the items.
        /// </summary>
        public static List<GameValue> ToGameValueList(this List<MaterialItem> materialList)
        {
            List<GameValue> valueList = new List<GameValue>();
            foreach (MaterialItem material in materialList)
            {
                if (material.ItemID <= 0 && material.ValueType != GameValueType.Unknown)
                {
                    valueList.Add(new GameValue(material.ValueType, material.Number));
                }
            }
            return valueList;
        }

        /// <summary>
        /// Adds newList into list, one entry a type, and returns list.
        /// </summary>
        public static List<GameValue> Combine(this List<GameValue> list, List<GameValue> newList)
        {
            foreach (GameValue value in newList)
            {
                GameValue same = list.Find(t => t.Type == value.Type);
                if (same == null)
                {
                    list.Add(new GameValue(value.Type, value.Value, value.Bonus));
                }
                else
                {
                    same.Value += value.Value;
                }
            }
            return list;
        }

        /// <summary>
        /// The total of a type in the list, 0 without one.
        /// </summary>
        public static int Get(List<GameValue> list, GameValueType type)
        {
            int total = 0;
            foreach (GameValue value in list)
            {
                if (value.Type == type)
                {
                    total += value.Value;
                }
            }
            return total;
        }

        /// <summary>
        /// Combine into list itself, or (inPlace false) into a copy, leaving list as it was.
        /// </summary>
        public static List<GameValue> Combine(this List<GameValue> list, List<GameValue> newList, bool inPlace)
        {
            return Combine(inPlace ? list : Combine(new List<GameValue>(), list), newList);
        }
    }
}
