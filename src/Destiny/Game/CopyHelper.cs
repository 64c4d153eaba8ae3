/*
 * Answers questions about the player's stage progress by matching static CopySource and
 * ChapterSource definitions from SourceCache against the CopyHistory records in
 * LocalCache.Gamer.CopyHistoryList. History is found by a linear scan on copy ID, and RenewHistory
 * removes an existing record with that ID before adding the new one, so later lookups see the new
 * record. Filters pick level-1 stages that are newly open or open but below three stars, chapter
 * stars are summed over chapter stages, and treasure status combines stars, the required stage and
 * claimed chests. Energy cost and daily reset limits add buff values from other helpers.
 */
namespace Destiny.Game
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Destiny.Framework;

	public static class CopyHelper
	{
		/// <summary>
		/// 获取副本记录
		/// </summary>
		public static CopyHistory GetCopyHistory(int rootID)
		{
			// Returns the first record whose CopyID matches; callers mostly pass RootID values,
			// and null means the stage has no record yet.
			for (int i = 0, lenI = LocalCache.Gamer.CopyHistoryList.Count; i < lenI; i++) {
				if (LocalCache.Gamer.CopyHistoryList[i].CopyID == rootID) {
					return LocalCache.Gamer.CopyHistoryList[i];
				}
			}

			return null;
		}

		/// <summary>
		/// 获取可进入的副本资源
		/// </summary>
		/// <returns>The can enter copy list.</returns>
		public static List<CopySource> GetCanEnterCopyList(IEnumerable<CopySource> sourceList = null)
		{
			// A null or empty argument falls back to every CopySource, so an empty input means all
			// stages, not an empty result.
			if (sourceList == null || sourceList.Count() == 0) {
				sourceList = SourceCache<CopySource>.GetSourceList();
			}

			List<CopySource> list = new List<CopySource>();
			for (int i = 0; i < sourceList.Count(); i++) {
				CopySource s = sourceList.ElementAt(i);
				// Stages above CopyLevel 1 are skipped, so only base-level entries can be
				// returned.
				if (s.CopyLevel > 1) {
					continue;
				}

				if (s.RequireLevel > LocalCache.Gamer.Level) {
					continue;
				}

				// A RequireCopyID of 0 or less means no prerequisite; otherwise a history record
				// for that stage must exist, whatever its stars.
				if (s.RequireCopyID > 0 && !CollectionHelper.Has(
					    LocalCache.Gamer.CopyHistoryList,
					    (CopyHistory a) => a.CopyID == s.RequireCopyID)) {
					continue;
				}

				// Stages that already have a record are dropped, so the result holds open stages
				// never played. Example: at player level 10, a stage requiring level 8 whose
				// prerequisite is recorded and which has no record of its own is listed.
				if (CollectionHelper.Has(
					    LocalCache.Gamer.CopyHistoryList,
					    (CopyHistory a) => a.CopyID == s.CopyID)) {
					continue;
				}

				list.Add(s);
			}

			return list;
		}

		/// <summary>
		/// 副本条件是否满足并且可进入
		/// </summary>
		/// <returns><c>true</c>, if can enter was copyed, <c>false</c> otherwise.</returns>
		/// <param name="copyID">Copy I.</param>
		public static bool CopyCanEnterAndPass(int copyID)
		{
			// Applies the same checks as GetCanEnterCopyList to one stage; an unknown ID returns
			// false.
			CopySource cs = SourceCache<CopySource>.GetSource(copyID);
			if (cs == null) {
				return false;
			}

			if (cs.CopyLevel > 1) {
				return false;
			}

			if (cs.RequireLevel > LocalCache.Gamer.Level) {
				return false;
			}

			if (cs.RequireCopyID > 0 && !CollectionHelper.Has(LocalCache.Gamer.CopyHistoryList,
				    (CopyHistory a) => a.CopyID == cs.RequireCopyID)) {
				return false;
			}

			if (CollectionHelper.Has(LocalCache.Gamer.CopyHistoryList,
				    (CopyHistory a) => a.CopyID == cs.CopyID)) {
				return false;
			}

			return true;
		}

		/// <summary>
		/// 可以进入的未达到3星的副本
		/// </summary>
		/// <returns>The can enter no3 star copy list.</returns>
		public static List<CopySource> GetCanEnterNo3StarCopyList(IEnumerable<CopySource> sourceList = null)
		{
			if (sourceList == null || sourceList.Count() == 0) {
				sourceList = SourceCache<CopySource>.GetSourceList();
			}

			List<CopySource> list = new List<CopySource>();
			for (int i = 0; i < sourceList.Count(); i++) {
				CopySource s = sourceList.ElementAt(i);
				if (s.CopyLevel > 1) {
					continue;
				}

				if (s.RequireLevel > LocalCache.Gamer.Level) {
					continue;
				}

				if (s.RequireCopyID > 0 && !CollectionHelper.Has(
					    LocalCache.Gamer.CopyHistoryList,
					    (CopyHistory a) => a.CopyID == s.RequireCopyID)) {
					continue;
				}

				// Together with the next check, this keeps stages that have a record but none with
				// three or more stars.
				if (CollectionHelper.Has(
					    LocalCache.Gamer.CopyHistoryList,
					    (CopyHistory a) => a.CopyID == s.CopyID && a.StarLevel >= 3)) {
					continue;
				}

				if (!CollectionHelper.Has(
					    LocalCache.Gamer.CopyHistoryList,
					    (CopyHistory a) => a.CopyID == s.CopyID)) {
					continue;
				}

				list.Add(s);
			}

			return list;
		}

		/// <summary>
		/// 获取章节当前得星数
		/// </summary>
		/// <returns>The chapter current star.</returns>
		/// <param name="chapterID">Chapter I.</param>
		public static int GetChapterCurrentStar(int chapterID)
		{
			int a = 0;
			ChapterSource chapter = SourceCache<ChapterSource>.GetSource(chapterID);
			for (int i = 0, lenI = chapter.CopyList.Count; i < lenI; i++) {
				// Stars are looked up by each stage's RootID, and stages without a record add
				// nothing. Example: stages with 3 stars, 2 stars and no record give 5.
				CopyHistory copyHis = GetCopyHistory(chapter.CopyList[i].Data.RootID);
				if (copyHis != null) {
					a += copyHis.StarLevel;
				}
			}

			return a;
		}

		/// <summary>
		/// 刷新副本记录
		/// </summary>
		/// <param name="history">History.</param>
		public static void RenewHistory(CopyHistory history)
		{
			// Removing the old record first keeps one record per CopyID, which GetCopyHistory
			// relies on since it returns only the first match.
			CopyHistory h = GetCopyHistory(history.CopyID);
			if (h != null) {
				LocalCache.Gamer.CopyHistoryList.Remove(h);
			}

			LocalCache.Gamer.CopyHistoryList.Add(history);
		}

		/// <summary>
		/// 获取下一个战斗获得宝物的副本
		/// </summary>
		/// <returns>The fight treasure.</returns>
		/// <param name="listTreaure">List treaure.</param>
		public static CopyData GetFightTreasure(this List<CopyData> listTreaure)
		{
			if (listTreaure.Count == 0) {
				return null;
			}

			for (int i = 0; i < listTreaure.Count; i++) {
				CopyData d = CollectionHelper.Get(listTreaure, i);
				CopyHistory history = CopyHelper.GetCopyHistory(d.Data.RootID);
				// A missing record or a negative StarLevel means the stage is not passed, so it is
				// the next target; otherwise the first stage whose chest for its CopyLevel is
				// unclaimed is returned.
				if (history == null || history.StarLevel < 0) {
					return d;
				}
				if (!history.HasRewardedChest(d.Data.CopyLevel)) {
					return d;
				}
			}

			// When every chest in the list is claimed, the last entry is returned.
			return listTreaure.LastOrDefault();
		}

		/// <summary>
		/// 获取副本宝藏状态
		/// </summary>
		/// <returns>The copy treasure status.</returns>
		/// <param name="data">Copy.</param>
		public static CopyTreasureStatus GetCopyTreasureStatus(CopySource data)
		{
			// History is keyed by RootID, so all levels of one stage share a record; without three
			// stars the treasure stays Locked.
			CopyHistory copyHistory = GetCopyHistory(data.RootID);
			// 是否达到3星开启宝藏
			if (copyHistory == null || copyHistory.StarLevel < 3) {
				return CopyTreasureStatus.Locked;
			}

			// The required stage, if any, must have three stars. At level 1 or below that is enough; above
			// level 1 its own chest must also have been claimed.
			CopySource requireData = SourceCache<CopySource>.GetSource(data.RequireCopyID);
			// 需要1级bosss打完后才是准备状态
			if (requireData == null || IsRequireBossCopyComplete(requireData)) {
				// Once the prerequisite holds, the status is Reward until the chest for this
				// CopyLevel is claimed, then Complete. Example: CopyLevel 2 with MaxFinishedLevel
				// 1 gives Prepare.
				if (copyHistory.MaxFinishedLevel >= data.CopyLevel) {
					if (copyHistory.HasRewardedChest(data.CopyLevel)) {
						return CopyTreasureStatus.Complete;
					} else {
						return CopyTreasureStatus.Reward;
					}
				} else {
					return CopyTreasureStatus.Prepare;
				}
			} else {
				return CopyTreasureStatus.Locked;
			}
		}

		private static bool IsRequireBossCopyComplete(CopySource data)
		{
			CopyHistory copyHistory = GetCopyHistory(data.RootID);
			// 是否达到3星开启宝藏
			if (copyHistory == null || copyHistory.StarLevel < 3) {
				return false;
			}
			if (data.CopyLevel <= 1) {
				return true;
			}
			if (copyHistory.HasRewardedChest(data.CopyLevel)) {
				return true;
			} else {
				return false;
			}
		}

		/// <summary>
		/// 获取发现新副本的章节
		/// </summary>
		public static int GetCopyChapter(int copyID)
		{
			// Matches CopyData.CopyID rather than RootID and returns the first chapter in
			// source-list order that contains it, or 0 when none does.
			List<ChapterSource> list = SourceCache<ChapterSource>.GetSourceList().ToList();
			for (int i = 0, lenI = list.Count; i < lenI; i++) {
				ChapterSource current = list [i];
				for (int j = 0, lenJ = current.CopyList.Count; j < lenJ; j++) {
					CopyData copy = current.CopyList [j];
					if (copy.CopyID == copyID) {
						return current.ChapterID;
					}
				}
			}

			return 0;
		}

		public static int GetMaxDailyResetCopyTimes()
		{
			int techValue = TechnologyHelper.GetTechBuffValue(LocalCache.Gamer, TechnologyBuffType.CopyResetTimesIncrease, false);
			// Base of 3 daily resets plus the technology buff; a buff value of 2 gives 5.
			return 3 + techValue;
		}

		/// <summary>
		/// 获取副本消耗的真实体力值
		/// </summary>
		/// <returns>The copy cost.</returns>
		/// <param name="copySource">Tar copy.</param>
		public static int GetCopyEnergyCost(CopySource copySource)
		{
			int cost = copySource.EnergyCost;
			int reduce = ThemeActivityHelper.GetBuffValue(LocalCache.Gamer, DailyActivityBuffType.CopyCostDown);
			if (reduce > 0 ) {
				// reduce is in units of 1/10000, so 2500 is 25% off: a cost of 10 becomes
				// Convert.ToInt32(7.5), which rounds to even and gives 8. Math.Max keeps the
				// result at 1 or more even when reduce reaches 10000.
				cost = Math.Max(1, Convert.ToInt32(cost * (1.0d - (reduce / 10000.0d))));
			}

			return cost;
		}
	}
}
