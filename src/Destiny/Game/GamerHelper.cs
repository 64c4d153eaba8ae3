/*
 * Helpers for the local player: energy caps, quest expiry, energy purchase checks, turning three
 * kinds of player records into one GamerSimpleDisplay, and labels and tip texts for deposit and
 * value types. GainGameValue is the only method here that changes state. It adds a GameValue to
 * the matching balance on LocalCache.Gamer and then broadcasts through ClientNotifier, so
 * listeners run after the balance has already changed. The tip methods and GetDepositeTypeStr are
 * plain lookups that return empty or default text for types they don't list.
 */
using System;
using System.Collections.Generic;
namespace Destiny.Game
{
	/// <summary>
	/// The xLua Hotfix attribute lets these methods be replaced by Lua at runtime, so in-game
	/// behaviour can differ from this C# when a patch is loaded.
	/// </summary>
	[XLua.Hotfix]
	public static class GamerHelper
	{
		public static int GetMaxEnergy(this LocalGamer gamer)
		{
			// Level 1 is handled apart from the formula below, which would give 61 for it. Level 1
			// gets 60, level 2 gets 62 and level 10 gets 70; level 0 also falls through to the
			// formula and gets 60.
			if (gamer.Level == 1)
			{
				return 60;
			}

			return gamer.Level + 60;
		}

		public static bool IsNoviceQuestExpired(this LocalGamer gamer)
		{
			// Reads the expiry from LocalCache.Gamer rather than from the gamer argument, so the
			// answer follows the cached player whatever instance is passed.
			int remainTime = (int)TimeHelper.GetRemainTime(LocalCache.Gamer.NoviceQuestExpireTime);

			// Only a negative remaining time counts as expired; a value of exactly 0 after the int
			// cast still returns false.
			return remainTime < 0;
		}

		public static bool HasBuyEnergyTimes(this LocalGamer gamer)
		{
			// The daily cap comes from the VIP level. With a cap of 3 and 3 purchases already
			// made, 3 - 3 = 0 and the method returns false; if purchases ever exceed the cap, the
			// negative difference also returns false.
			int maxTime = Calculation.Instance().GetDailyBuyEnergyTimes(gamer.VIPData.Level);
			int times = maxTime - gamer.DailyBuyEnergyTimes;

			return times > 0;
		}

		public static GamerSimpleDisplay ToSimpleDisplay(this LocalGamer gamer)
		{
			GamerSimpleDisplay result = new GamerSimpleDisplay();
			// The Guid constructor throws when given an invalid id, so a malformed GamerID aborts
			// the whole conversion.
			result.GamerID = new System.Guid(gamer.GamerID);
			result.Name = gamer.GamerName;
			// Avatar is turned into text here, while the guild and arena overloads assign their
			// Avatar field directly.
			result.Avatar = gamer.Avatar.ToString();
			result.AvatarAura = gamer.AvatarAura;
			result.Level = gamer.Level;
			// Uses DisplayVIPLevel, not the VIPData.Level that HasBuyEnergyTimes uses for purchase
			// limits.
			result.VIPLevel = gamer.VIPData.DisplayVIPLevel;
			result.Fighting = gamer.Fighting;
			return result;
		}

		public static GamerSimpleDisplay ToSimpleDisplay(this GuildGamerDisplay gamer)
		{
			GamerSimpleDisplay result = new GamerSimpleDisplay();
			// The guild record's id already fits the GamerID field, so every field is copied as
			// is.
			result.GamerID = gamer.GamerID;
			result.Name = gamer.GamerName;
			result.Avatar = gamer.Avatar;
			result.AvatarAura = gamer.AvatarAura;
			result.Level = gamer.Level;
			result.VIPLevel = gamer.VipLevel;
			result.Fighting = gamer.Fighting;
			return result;
		}

		public static GamerSimpleDisplay ToSimpleDisplay(this ArenaGamerDisplay gamer)
		{
			// Fighting is not assigned here, so arena conversions keep the default value of
			// GamerSimpleDisplay.Fighting.
			GamerSimpleDisplay result = new GamerSimpleDisplay();
			result.GamerID = gamer.GamerID;
			result.VIPLevel = gamer.VIPLevel;
			result.Level = gamer.Level;
			result.Avatar = gamer.Avatar;
			result.AvatarAura = gamer.AvatarAura;
			result.Name = gamer.Name;

			return result;
		}

		/// <summary>
		/// Same rule as the extension version, for callers that have only a level: 1 gives 60, 5
		/// gives 65.
		/// </summary>
		public static int GetMaxEnergy(int level)
		{

			if (level == 1)
			{
				return 60;
			}

			return level + 60;
		}

		public static string GetDepositeTypeStr(DepositType type)
		{
			// Default label. It is returned for any type without a case below and for the cases
			// that only break, such as ChangeName, ChangeAvatar and OnceRMBGift.
			string sourceType = "未记录";
			switch (type)
			{
				case DepositType.ChargeRMB: { sourceType = "充值"; break; }
				case DepositType.BuyEnergy: { sourceType = "恢复体力"; break; }
				case DepositType.BuyMoney: { sourceType = "购买金钱"; break; }
				case DepositType.ChangeName: { break; }


				case DepositType.Sign: { sourceType = "Sign"; break; }

				case DepositType.BuyMonthVIP: { sourceType = "月卡VIP"; break; }
				case DepositType.ExchangeCDKey: { sourceType = "兑换CDKey"; break; }
				case DepositType.FirstChargeRMB: { sourceType = "首次充值"; break; }
				case DepositType.ChangeAvatar: { break; }

				case DepositType.ChangeAvatarAura: { break; }

				case DepositType.ChargeRMBDouble: { break; }

				case DepositType.TotalSign: { break; }

				case DepositType.BuyMonthVIPCompensate: { break; }

				case DepositType.MonthVIPDaily: { sourceType = "月卡每日"; break; }

				case DepositType.VIPSavingPotReward: { break; }

				case DepositType.OnceRMBGift: { break; }
				case DepositType.OpenItemChest: { sourceType = "打开宝箱"; break; }
				case DepositType.AcademyProduce: { sourceType = "领取奖励"; break; }
				// GetMailReward and GetMailRewardAll share one label, as do AcademyProduce and
				// GetAllReward, so the label alone can't tell these types apart.
				case DepositType.GetMailReward: { sourceType = "领取邮件奖励"; break; }
				case DepositType.GetSpecialActivityReward: { sourceType = "获取运营活动奖励"; break; }
				case DepositType.GetOnlineReward: { sourceType = "领取在线奖励"; break; }
				case DepositType.GetMailRewardAll: { sourceType = "领取邮件奖励"; break; }
				case DepositType.GetAllReward: { sourceType = "领取奖励"; break; }
				case DepositType.LotteryDraw: { sourceType = "抽奖"; break; }
				case DepositType.AcademySpeedUp: { sourceType = "研究所加速"; break; }
			}

			return sourceType;
		}

		public static void GainGameValue(GameValue valueData)
		{
			GameValueType type = valueData.Type;
			int value = valueData.Value;
			// The amount is added as is, so a negative Value lowers the matching balance.
			switch (type)
			{
				case GameValueType.Money:
					LocalCache.Gamer.Money += value;
					// The deposit sound plays only outside battle scenes; the balance is updated
					// in both cases.
					if (!LoadManager.IsBattleScene)
					{
						SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.MoneyDeposit);
					}
					break;
				case GameValueType.RMB:
					LocalCache.Gamer.RMB += value;
					if (!LoadManager.IsBattleScene)
					{
						SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.RMBDeposit);
					}
					break;
				case GameValueType.Exp:
					LocalCache.Gamer.Exp += value;
					break;
				case GameValueType.Energy:
					LocalCache.Gamer.Energy += value;
					break;
				case GameValueType.ForgeCoin:
					LocalCache.Gamer.ForgeCoin += value;
					break;
				case GameValueType.ForgeCoinBlue:
					LocalCache.Gamer.ForgeCoinBlue += value;
					break;
				case GameValueType.ForgeCoinPurple:
					LocalCache.Gamer.ForgeCoinPurple += value;
					break;
				case GameValueType.TechCoin:
					LocalCache.Gamer.TechCoin += value;
					break;
				case GameValueType.PvPToken:
					LocalCache.Gamer.PvPToken += value;
					break;
				case GameValueType.GuildCoin:
					LocalCache.Gamer.GuildCoin += value;
					break;
				case GameValueType.StoneCoin:
					LocalCache.Gamer.StoneCoin += value;
					break;
				case GameValueType.LotteryTicket:
					LocalCache.Gamer.LotteryTicket += value;
					break;
				case GameValueType.VoidTestCoin:
					LocalCache.Gamer.VoidTestCoin += value;
					break;
				case GameValueType.ReputationCoin:
					LocalCache.Gamer.ReputationCoin += value;
					break;
				case GameValueType.AchievementPoint:
					LocalCache.Gamer.AchievementPoint += value;
					break;
				case GameValueType.RankingPoint:
					LocalCache.Gamer.RankingPoint += value;
					break;
				case GameValueType.OmnesFragment:
					LocalCache.Gamer.OmnesFragment += value;
					break;
				case GameValueType.PowerSource:
					LocalCache.Gamer.PowerSource += value;
					break;
				case GameValueType.FashionCoin:
					LocalCache.Gamer.FashionCoin += value;
					break;
				case GameValueType.TechModule:
					LocalCache.Gamer.TechModule += value;
					break;
				case GameValueType.TechBreakCoin:
					LocalCache.Gamer.TechBreakCoin += value;
					break;
				case GameValueType.CanteenCoin:
					LocalCache.Gamer.CanteenCoin += value;
					break;
				case GameValueType.SmithyCoin:
					LocalCache.Gamer.SmithyCoin += value;
					break;
				// Types without a case, such as Unknown, change no balance, but the notifications
				// below still fire.
				default:
					break;
			}

			// Only RMBBuyRMB deposits report what was gained. First comes a GamerGainReward event
			// carrying an empty item list, a one-element value list and the deposit type. Then
			// comes a DepositGain event carrying type, amount, an empty item list and the deposit
			// type, added in that order.
			if (valueData.DepositType == DepositType.RMBBuyRMB)
			{
				GameEvent gameEvent = new GameEvent();
				List<Item> itemNull = new List<Item>();
				List<GameValue> gameValueNull = new List<GameValue>();
				gameValueNull.Add(valueData);
				gameEvent.addArgs(itemNull);
				gameEvent.addArgs(gameValueNull);
				gameEvent.addArgs(DepositType.RMBBuyRMB);
				ClientNotifier.GetInstance().NotifyAll(GameLogType.GamerGainReward, gameEvent);

				GameEvent eventParam = new GameEvent();
				eventParam.addArgs(type);
				eventParam.addArgs(value);
				eventParam.addArgs(new List<Item>());
				eventParam.addArgs(DepositType.RMBBuyRMB);
				ClientNotifier.GetInstance().NotifyAll(GameLogType.DepositGain, eventParam);
			}
			else
			{
				// Every other deposit still raises DepositGain, but with Unknown type, amount 0,
				// an empty item list and Unknown deposit type, so listeners get the signal without
				// its details.
				GameEvent eventParam = new GameEvent();
				eventParam.addArgs(GameValueType.Unknown);
				eventParam.addArgs(0);
				eventParam.addArgs(new List<Item>());
				eventParam.addArgs(DepositType.Unknown);
				ClientNotifier.GetInstance().NotifyAll(GameLogType.DepositGain, eventParam);
			}
		}

		public static string ShowGameValueTips(GameValue valueData)
		{
			// Exp, StoneCoin, LotteryTicket and AchievementPoint have no branch below, so they,
			// like any other unlisted type, return the empty string.
			string tips = string.Empty;

			if (valueData.Type == GameValueType.ForgeCoin)
			{
				tips = TranslationHelper.Translate("ForgeCoin_TIPS");
			}
			else if (valueData.Type == GameValueType.ForgeCoinBlue
				|| valueData.Type == GameValueType.ForgeCoinPurple)
			{
				// Blue and purple forge coins share one tip key.
				tips = TranslationHelper.Translate("ForgeCoinBlue_TIPS");
			}
			else if (valueData.Type == GameValueType.ReputationCoin)
			{
				tips = TranslationHelper.Translate("ReputationCoin_TIPS");
			}
			else if (valueData.Type == GameValueType.TechCoin)
			{
				tips = TranslationHelper.Translate("TechCoin_TIPS");
			}
			else if (valueData.Type == GameValueType.PvPToken)
			{
				tips = TranslationHelper.Translate("PvPToken_TIPS");
			}
			else if (valueData.Type == GameValueType.VoidTestCoin)
			{
				tips = TranslationHelper.Translate("VoidTestCoin_TIPS");
			}
			else if (valueData.Type == GameValueType.GuildCoin)
			{
				tips = TranslationHelper.Translate("GuildCoin_TIPS");
			}
			else if (valueData.Type == GameValueType.RankingPoint)
			{
				tips = TranslationHelper.Translate("RankingPoint_TIPS");
			}
			else if (valueData.Type == GameValueType.OmnesFragment)
			{
				tips = TranslationHelper.Translate("OmnesFragment_TIPS");
			}
			else if (valueData.Type == GameValueType.PowerSource)
			{
				tips = TranslationHelper.Translate("PowerSource_TIPS");
			}
			else if (valueData.Type == GameValueType.FashionCoin)
			{
				tips = TranslationHelper.Translate("FashionCoin_TIPS");
			}
			else if (valueData.Type == GameValueType.TechModule)
			{
				tips = TranslationHelper.Translate("TechModule_TIPS");
			}
			else if (valueData.Type == GameValueType.TechBreakCoin)
			{
				tips = TranslationHelper.Translate("TechBreakCoin_TIPS");
			}
			else if (valueData.Type == GameValueType.CanteenCoin)
			{
				tips = TranslationHelper.Translate("CanteenCoin_TIPS");
			}
			else if (valueData.Type == GameValueType.SmithyCoin)
			{
				tips = TranslationHelper.Translate("SmithyCoin_TIPS");
			}
			else if (valueData.Type == GameValueType.Money)
			{
				tips = TranslationHelper.Translate("Money_TIPS");
			}
			else if (valueData.Type == GameValueType.RMB)
			{
				tips = TranslationHelper.Translate("RMB_TIPS");
			}
			else if (valueData.Type == GameValueType.Energy)
			{
				tips = TranslationHelper.Translate("Energy_TIPS");
			}

			return tips;
		}

		public static string ShowGameValueTips2(GameValue valueData)
		{
			// Only OmnesFragment, PowerSource, FashionCoin, TechModule, TechBreakCoin, CanteenCoin
			// and SmithyCoin get a translated _RPTIPS text. The earlier branches and every
			// unlisted type, Money, RMB and Energy included, return the empty string.
			string tips = string.Empty;
			if (valueData.Type == GameValueType.ForgeCoin)
			{
				tips = string.Empty;
			}
			else if (valueData.Type == GameValueType.ForgeCoinBlue
				|| valueData.Type == GameValueType.ForgeCoinPurple)
			{
				tips = string.Empty;
			}
			else if (valueData.Type == GameValueType.ReputationCoin)
			{
				tips = string.Empty;
			}
			else if (valueData.Type == GameValueType.TechCoin)
			{
				tips = string.Empty;
			}
			else if (valueData.Type == GameValueType.PvPToken)
			{
				tips = string.Empty;
			}
			else if (valueData.Type == GameValueType.VoidTestCoin)
			{
				tips = string.Empty;
			}
			else if (valueData.Type == GameValueType.GuildCoin)
			{

				tips = string.Empty;
			}
			else if (valueData.Type == GameValueType.RankingPoint)
			{

				tips = string.Empty;
			}
			else if (valueData.Type == GameValueType.OmnesFragment)
			{
				tips = TranslationHelper.Translate("OmnesFragment_RPTIPS");
			}
			else if (valueData.Type == GameValueType.PowerSource)
			{
				tips = TranslationHelper.Translate("PowerSource_RPTIPS");
			}
			else if (valueData.Type == GameValueType.FashionCoin)
			{
				tips = TranslationHelper.Translate("FashionCoin_RPTIPS");
			}
			else if (valueData.Type == GameValueType.TechModule)
			{
				tips = TranslationHelper.Translate("TechModule_RPTIPS");
			}
			else if (valueData.Type == GameValueType.TechBreakCoin)
			{
				tips = TranslationHelper.Translate("TechBreakCoin_RPTIPS");
			}
			else if (valueData.Type == GameValueType.CanteenCoin)
			{
				tips = TranslationHelper.Translate("CanteenCoin_RPTIPS");
			}
			else if (valueData.Type == GameValueType.SmithyCoin)
			{
				tips = TranslationHelper.Translate("SmithyCoin_RPTIPS");
			}

			return tips;
		}
	}
}
