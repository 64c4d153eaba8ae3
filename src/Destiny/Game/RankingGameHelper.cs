/*
 * Works out ranked-match reward values from fixed bases and daily activity buffs, keeps the match
 * opening windows parsed from a global setting, and builds the text for a scuffle quest's
 * formation rule. Every public method first checks its matching hotfix delegate field and, when
 * one is set, returns that delegate's result in place of the built-in code. GetWinPoint and
 * GetLosePoint both cap their reward by what is left under GetWeeklyMaxPoint. GetOpenTime fills
 * the cached open-time list through RenewOpenTime on first use, and RenewOpenTime replaces that
 * cache when called again.
 */
using Destiny.Framework;
using Destiny.Game;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using XLua;
namespace Destiny.Game
{
	public static class RankingGameHelper
	{
		/// <summary>
		/// Built once in the static constructor: keys 1 to 9 map to thresholds rising from 0 to
		/// 2500. No method in this class reads it.
		/// </summary>
		public static Dictionary<int, int> GroupTable;
		/// <summary>
		/// Open-time cache. It stays null until GetOpenTime or RenewOpenTime first runs, and
		/// RenewOpenTime always assigns a list, never null.
		/// </summary>
		private static List<TimeDurationSpan> _openTime;
		/// <summary>
		/// Each delegate below replaces the body of the method with the same suffix whenever it is
		/// non-null.
		/// </summary>
		private static __Gen_Hotfix_Delegate30 __Hotfix0_GetWeeklyMaxPoint;
		private static __Gen_Hotfix_Delegate61 __Hotfix0_GetWinScore;
		private static __Gen_Hotfix_Delegate62 __Hotfix0_GetLoseScore;
		private static __Gen_Hotfix_Delegate63 __Hotfix0_GetWinPoint;
		private static __Gen_Hotfix_Delegate64 __Hotfix0_GetLosePoint;
		private static __Gen_Hotfix_Delegate65 __Hotfix0_GetOpenTime;
		private static __Gen_Hotfix_Delegate43 __Hotfix0_RenewOpenTime;
		private static __Gen_Hotfix_Delegate37 __Hotfix0_GetFormationCondition;
		static RankingGameHelper()
		{
			Dictionary<int, int> dictionary = new Dictionary<int, int>();
			dictionary.Add(1, 0);
			dictionary.Add(2, 600);
			dictionary.Add(3, 800);
			dictionary.Add(4, 1000);
			dictionary.Add(5, 1200);
			dictionary.Add(6, 1400);
			dictionary.Add(7, 1700);
			dictionary.Add(8, 2000);
			dictionary.Add(9, 2500);
			RankingGameHelper.GroupTable = dictionary;
		}
		public static int GetWeeklyMaxPoint(int group)
		{
			if (RankingGameHelper.__Hotfix0_GetWeeklyMaxPoint != null)
			{
				return RankingGameHelper.__Hotfix0_GetWeeklyMaxPoint(group);
			}
			// The base cap is 6000, whatever the group. A positive RankingMatchRewardLimitUp buff
			// adds to it, so a buff of 500 gives 7000.
			int num = 6000;
			int buffValue = ThemeActivityHelper.GetBuffValue(LocalCache.Gamer, DailyActivityBuffType.RankingMatchRewardLimitUp);
			if (buffValue > 0)
			{
				num += buffValue;
			}
			return num;
		}
		/// <summary>
		/// With no hotfix set, this and GetLoseScore always return 0 for any input.
		/// </summary>
		public static int GetWinScore(int group, int currentScore, int opponentScore)
		{
			if (RankingGameHelper.__Hotfix0_GetWinScore != null)
			{
				return RankingGameHelper.__Hotfix0_GetWinScore(group, currentScore, opponentScore);
			}
			return 0;
		}
		public static int GetLoseScore(int group, int currentScore, int opponentScore, bool isDraw)
		{
			if (RankingGameHelper.__Hotfix0_GetLoseScore != null)
			{
				return RankingGameHelper.__Hotfix0_GetLoseScore(group, currentScore, opponentScore, isDraw);
			}
			return 0;
		}
		public static int GetWinPoint(int group, int currentWeeklyPoint)
		{
			if (RankingGameHelper.__Hotfix0_GetWinPoint != null)
			{
				return RankingGameHelper.__Hotfix0_GetWinPoint(group, currentWeeklyPoint);
			}
			// A PvPRewardUp buff is read in units of one ten-thousandth: a buff of 2500 gives a
			// multiplier of 1.25. A buff of zero or less keeps 1.0.
			double num = 1.0;
			int buffValue = ThemeActivityHelper.GetBuffValue(LocalCache.Gamer, DailyActivityBuffType.PvPRewardUp);
			if (buffValue > 0)
			{
				num = 1.0 + buffValue / 10000.0;
			}
			// The win reward is 160 times the multiplier, capped by the room left under the weekly
			// cap. With a multiplier of 1.25, a cap of 6000 and 5900 already earned, min(200, 100)
			// gives 100. If the points earned already exceed the cap, the result is negative.
			return Mathf.RoundToInt(Mathf.Min((float)(160.0 * num), (float)(RankingGameHelper.GetWeeklyMaxPoint(group) - currentWeeklyPoint)));
		}
		public static int GetLosePoint(int group, int currentWeeklyPoint, bool isDraw)
		{
			if (RankingGameHelper.__Hotfix0_GetLosePoint != null)
			{
				return RankingGameHelper.__Hotfix0_GetLosePoint(group, currentWeeklyPoint, isDraw);
			}
			// A draw gives 0 and skips the buff and cap lookups.
			if (isDraw)
			{
				return 0;
			}
			double num = 1.0;
			int buffValue = ThemeActivityHelper.GetBuffValue(LocalCache.Gamer, DailyActivityBuffType.PvPRewardUp);
			if (buffValue > 0)
			{
				num = 1.0 + buffValue / 10000.0;
			}
			// This uses the same multiplier and cap as GetWinPoint, but the base is 40. A
			// multiplier of 1.25 gives 50, unless less room is left under the cap.
			return Mathf.RoundToInt(Mathf.Min((float)(40.0 * num), (float)(RankingGameHelper.GetWeeklyMaxPoint(group) - currentWeeklyPoint)));
		}
		public static List<TimeDurationSpan> GetOpenTime()
		{
			if (RankingGameHelper.__Hotfix0_GetOpenTime != null)
			{
				return RankingGameHelper.__Hotfix0_GetOpenTime();
			}
			// Builds the cache only on first use. Later calls return the same list instance until
			// RenewOpenTime replaces it.
			if (RankingGameHelper._openTime == null)
			{
				RankingGameHelper.RenewOpenTime();
			}
			return RankingGameHelper._openTime;
		}
		public static void RenewOpenTime()
		{
			if (RankingGameHelper.__Hotfix0_RenewOpenTime != null)
			{
				RankingGameHelper.__Hotfix0_RenewOpenTime();
				return;
			}
			// The new list is filled before it is assigned to the cache, so callers never see it
			// half built under normal flow.
			List<TimeDurationSpan> list = new List<TimeDurationSpan>();
			try
			{
				string rankingMatchTime = GlobalVar.RankingMatchTime;
				// The setting is read as spans separated by ";", each written as "start_end". For
				// example, "a_b;c_d" gives two spans. The meaning of the numbers is left to
				// TimeDurationSpan.
				string[] spans = StringHelper.SplitTrim(rankingMatchTime, ";");
				for (int i = 0; i < spans.Length; i++)
				{
					string value = spans[i];
					string[] startAndEnd = StringHelper.SplitTrim(value, "_");
					// Start is read from index 0 and end from index 1, each through
					// LinqHelper.GetInt with 0 as its third argument.
					list.Add(new TimeDurationSpan(LinqHelper.GetInt(startAndEnd, 0, 0), LinqHelper.GetInt(startAndEnd, 1, 0)));
				}
			}
			catch (Exception ex)
			{
				// An exception is logged and swallowed. The spans added before the failure are
				// still stored below.
				Logger.Log(new object[]
				{
					ex
				});
			}
			RankingGameHelper._openTime = list;
		}
		public static string GetFormationCondition(RankingMatchScuffleSource quest)
		{
			if (RankingGameHelper.__Hotfix0_GetFormationCondition != null)
			{
				return RankingGameHelper.__Hotfix0_GetFormationCondition(quest);
			}
			string condition = string.Empty;
			// Without a quest, the result is the empty string, and the line-wrapping step below is
			// skipped.
			if (quest == null)
			{
				return condition;
			}
			switch (quest.SubMode)
			{
			case RankingMatchScuffleMode.BasicRoleForbidden:
			{
				List<BasicRoleRequirement> forbiddenBasicRoleRequireList = quest.ForbiddenBasicRoleRequireList;
				StringBuilder stringBuilder = new StringBuilder();
				int index = 0;
				foreach (BasicRoleRequirement requirement in forbiddenBasicRoleRequireList)
				{
					BasicRoleSource source = SourceCache<BasicRoleSource>.GetSource(requirement.BasicRoleID);
					// A missing role source is shown as the "Msg_WZ" translation, so one bad ID
					// does not break the list. Entries are separated by ";", with no trailing
					// separator.
					stringBuilder.Append((source != null) ? source.Name : (string.Empty + TranslationHelper.Translate("Msg_WZ") + string.Empty));
					if (index < forbiddenBasicRoleRequireList.Count - 1)
					{
						stringBuilder.Append(";");
					}
					index++;
				}
				condition = string.Format(string.Empty + TranslationHelper.Translate("Msg_CZYXZYBNBK") + "“{0}”", stringBuilder.ToString());
				break;
			}
			case RankingMatchScuffleMode.BasicRoleRequire:
			{
				List<BasicRoleRequirement> includeBasicRoleRequireList = quest.IncludeBasicRoleRequireList;
				StringBuilder stringBuilder = new StringBuilder();
				int index = 0;
				foreach (BasicRoleRequirement requirement in includeBasicRoleRequireList)
				{
					BasicRoleSource source = SourceCache<BasicRoleSource>.GetSource(requirement.BasicRoleID);
					// Each entry also gets "x" and the required number, as in Name x2.
					stringBuilder.Append((source != null) ? source.Name : (string.Empty + TranslationHelper.Translate("Msg_WZ") + string.Empty)).Append("x").Append(requirement.Number);
					if (index < includeBasicRoleRequireList.Count - 1)
					{
						stringBuilder.Append(";");
					}
					index++;
				}
				condition = string.Format(string.Empty + TranslationHelper.Translate("Msg_CZYXZYXQBK") + "“{0}”", stringBuilder.ToString());
				break;
			}
			case RankingMatchScuffleMode.FemaleRequire:
				condition = string.Empty + TranslationHelper.Translate("Msg_CZYXZNSNX") + string.Empty;
				break;
			case RankingMatchScuffleMode.MaleRequire:
				condition = string.Empty + TranslationHelper.Translate("Msg_CZYXZNSNXn") + string.Empty;
				break;
			case RankingMatchScuffleMode.HeroRequire:
			{
				List<int> includeHeroRequireList = quest.IncludeHeroRequireList;
				StringBuilder stringBuilder = new StringBuilder();
				int index = 0;
				foreach (int heroID in includeHeroRequireList)
				{
					HeroSource source = SourceCache<HeroSource>.GetSource(heroID);
					stringBuilder.Append((source != null) ? source.Name : (string.Empty + TranslationHelper.Translate("Msg_WZ") + string.Empty));
					if (index < includeHeroRequireList.Count - 1)
					{
						stringBuilder.Append(";");
					}
					index++;
				}
				condition = string.Format(string.Empty + TranslationHelper.Translate("Msg_CZYXXQBK") + "“{0}”", stringBuilder.ToString());
				break;
			}
			case RankingMatchScuffleMode.AbilityCoolDownDouble:
			case RankingMatchScuffleMode.CanNotUseDestiny:
			case RankingMatchScuffleMode.AbilityForbidden:
			case RankingMatchScuffleMode.IntervalExplode:
			case RankingMatchScuffleMode.FormationExchange:
			case RankingMatchScuffleMode.DamageCritical:
			case RankingMatchScuffleMode.SummonBloodOne:
				// Each of these modes uses its own enum name as the translation key.
				condition = TranslationHelper.Translate(UnityHelper.EnumToString<RankingMatchScuffleMode>(quest.SubMode));
				break;
			case RankingMatchScuffleMode.None:
				condition = TranslationHelper.Translate("Msg_KSYRYYX");
				break;
			}
			// Wraps the text every 20 characters. Each inserted "\n" moves the later text along by
			// one, so for a 45-character text the breaks go in at 20 and 40. The second line then
			// holds only 19 of the original characters. A SubMode with no case leaves the
			// condition empty, and nothing is inserted.
			int length = condition.Length;
			int lineBreakCount = length / 20;
			for (int i = 0; i < lineBreakCount; i++)
			{
				condition = condition.Insert((i + 1) * 20, "\n");
			}
			return condition;
		}
	}
}
