/*
 * Checks whether the local player can afford a cost by comparing the matching balance on
 * LocalGamer with the required amount. The list overload and the type-plus-amount overload both
 * come down to the single-GameValue switch, which is where any new currency type has to be
 * handled.
 */
using System;
using System.Collections.Generic;

namespace Destiny.Game
{
	public static class GamerValidateHelper
	{
		/// <summary>
		/// 验证玩家是否符合一个花费
		/// </summary>
		public static bool ValidateCost(this LocalGamer gamer, GameValue cost)
		{
			bool result = false;
			// A balance equal to the cost passes, so 100 Money against a cost of 100 is true. Exp
			// has no case and falls to default, so it always fails, as does any other unlisted
			// type.
			switch (cost.Type)
			{
				case GameValueType.Money:
					result = gamer.Money >= cost.Value;
					break;
				case GameValueType.RMB:
					result = gamer.RMB >= cost.Value;
					break;
				case GameValueType.Energy:
					result = gamer.Energy >= cost.Value;
					break;
				case GameValueType.ForgeCoin:
					result = gamer.ForgeCoin >= cost.Value;
					break;
				case GameValueType.ForgeCoinBlue:
					result = gamer.ForgeCoinBlue >= cost.Value;
					break;
				case GameValueType.ForgeCoinPurple:
					result = gamer.ForgeCoinPurple >= cost.Value;
					break;
				case GameValueType.TechCoin:
					result = gamer.TechCoin >= cost.Value;
					break;
				case GameValueType.PvPToken:
					result = gamer.PvPToken >= cost.Value;
					break;
				case GameValueType.GuildCoin:
					result = gamer.GuildCoin >= cost.Value;
					break;
				case GameValueType.StoneCoin:
					result = gamer.StoneCoin >= cost.Value;
					break;
				case GameValueType.LotteryTicket:
					result = gamer.LotteryTicket >= cost.Value;
					break;
				case GameValueType.VoidTestCoin:
					result = gamer.VoidTestCoin >= cost.Value;
					break;
				case GameValueType.ReputationCoin:
					result = gamer.ReputationCoin >= cost.Value;
					break;
				case GameValueType.AchievementPoint:
					result = gamer.AchievementPoint >= cost.Value;
					break;
				case GameValueType.RankingPoint:
					result = gamer.RankingPoint >= cost.Value;
					break;
				case GameValueType.OmnesFragment:
					result = gamer.OmnesFragment >= cost.Value;
					break;
				case GameValueType.PowerSource:
					result = gamer.PowerSource >= cost.Value;
					break;
				case GameValueType.FashionCoin:
					result = gamer.FashionCoin >= cost.Value;
					break;
				case GameValueType.TechModule:
					result = gamer.TechModule >= cost.Value;
					break;
				case GameValueType.TechBreakCoin:
					result = gamer.TechBreakCoin >= cost.Value;
					break;
				case GameValueType.CanteenCoin:
					result = gamer.CanteenCoin >= cost.Value;
					break;
				case GameValueType.SmithyCoin:
					result = gamer.SmithyCoin >= cost.Value;
					break;
				default:
					result = false;
					break;
			}
			return result;
		}

		/// <summary>
		/// 验证玩家是否符合花费
		/// </summary>
		public static bool ValidateCost(this LocalGamer gamer, List<GameValue> valueList)
		{
			// An empty list returns true. Each entry is checked alone against the full balance, so
			// two Money costs of 60 against 100 Money both pass and the result is true. The loop
			// stops at the first entry that fails, and a null list throws at the foreach.
			bool result = true;

			foreach (GameValue value in valueList)
			{
				result = ValidateCost(gamer, value);
				if (!result)
				{
					break;
				}
			}

			return result;
		}

		/// <summary>
		/// 验证玩家是否符合一个花费
		/// </summary>
		public static bool ValidateCost(this LocalGamer gamer, GameValueType type, int value)
		{
			// Wraps the type and amount in a GameValue so the same switch decides.
			GameValue valueData = new GameValue() { Type = type, Value = value };
			return ValidateCost(gamer, valueData);
		}
	}
}
