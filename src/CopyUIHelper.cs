/*
 * Static helpers that combine chapter, copy and zone definitions from SourceCache with the
 * player's records in LocalCache and CopyHelper to answer UI questions. They group chapters by
 * zone, pick which chapter to show, price a reset and decide whether a copy is open. Several
 * lookups scan every ChapterSource and match a copy through each chapter's CopyList, so their cost
 * grows with chapters times copies. IsCopyUnlocked builds on GetChapteByCopy and
 * _getChapterHasPass, so a copy above CopyLevel 1 depends on its chapter's other copies holding
 * three stars.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Game;
using Destiny.Framework;

public static class CopyUIHelper
{

    /// <summary>
    /// Groups the chapters of one type into one ZoneChapter_UI per ZoneID, in the order each zone
    /// first appears, and skips chapters whose ZoneID is 0. For example, chapters with zones 5, 7,
    /// 5 give two entries, and zone 5 holds the first and third chapter.
    /// </summary>
    public static List<ZoneChapter_UI> GetZoneChapterList(CopyType type)
    {
        var mList = new List<ZoneChapter_UI>();
        var listData = SourceCache<ChapterSource>.GetSourceList().Where(t => t.Type == type).ToList();
        for (int i = 0; i < listData.Count; i++) {
            if (listData[i].ZoneID == 0)
                continue;
            // Find is a linear search, so grouping costs grow with the number of zones already
            // collected.
            var mZoneChapter = mList.Find(t=>t.zoneID == listData[i].ZoneID);
            if (mZoneChapter == null)
            {
                mZoneChapter = new ZoneChapter_UI();
                mList.Add(mZoneChapter);
            }
            // This runs on every pass; for an entry that Find returned, it rewrites the same
            // zoneID that matched.
            mZoneChapter.zoneID = listData[i].ZoneID;
            mZoneChapter.ListChapter.Add(listData[i]);
        }
        return mList;
    }

    /// <summary>
    /// A nonzero chapter ID is looked up directly and the type is ignored. Otherwise the chapter
    /// comes from the player's copy history, falling back to the chapter of this type with Order 1.
    /// The result is null when nothing matches.
    /// </summary>
    public static ChapterSource GetChapterByType(CopyType type, int chapter = 0)
    {
        
        ChapterSource defaulChapter = null;
        
        if (chapter != 0)
        {
            defaulChapter = SourceCache<ChapterSource>.GetSource(chapter);
        }
        else
        {
            // Takes the first history record of this type whose RelationCopy exists and whose
            // RelationCopy root has no history of its own; the chapter containing that record's
            // CopyID is returned.
            var history = LocalCache.Gamer.CopyHistoryList.Find(t => t.Data.Type == type && t.RelationCopy != null && CopyHelper.GetCopyHistory( t.RelationCopy.RootID)==null);
            if (history == null)
                defaulChapter = SourceCache<ChapterSource>.GetSourceList().ToList().Find(t => t.Type == type && t.Order == 1);
            else
                defaulChapter = SourceCache<ChapterSource>.GetSourceList().ToList().Find(t => t.CopyList.Has(c => c.CopyID == history.CopyID));
        }
        return defaulChapter;
    }


    #region Copy
    /// <summary>
    /// alreadyTimes indexes ResetCostList and is clamped to the last entry once it reaches the list
    /// length. With costs [10, 20, 50] it gives 10 for 0, 20 for 1, 50 for 2 and 50 for 5. A null
    /// source or an empty list costs 0.
    /// </summary>
    public static int GetCopyResetCost(CopySource source, int alreadyTimes)
    {
        if (source == null)
            return 0;
        if (source.ResetCostList.Count == 0)
            return 0;

        var cost = source.ResetCostList.Count <= alreadyTimes ? source.ResetCostList.LastOrDefault() : source.ResetCostList[alreadyTimes];
        return cost;
    }

    /// <summary>
    /// Returns the first chapter, in SourceCache order, whose CopyList holds copyID, or null if
    /// none does.
    /// </summary>
    public static ChapterSource GetChapteByCopy(int copyID)
    {
        List<ChapterSource> list = SourceCache<ChapterSource>.GetSourceList().ToList();
        for (int i = 0; i < list.Count; i++)
        {
            ChapterSource chapter = list.Get(i);
            bool b = chapter.CopyList.Has(t => t.CopyID == copyID);
            if (b)
                return chapter;
        }
        return null;
    }

    /// <summary>
    /// Uses the same scan as GetChapteByCopy but returns the chapter's Name, or an empty string
    /// when no chapter holds the copy.
    /// </summary>
    public static string GetChapterNameByCopy(this CopySource source)
    {
        List<ChapterSource> list = SourceCache<ChapterSource>.GetSourceList().ToList();
        for (int i = 0; i < list.Count; i++)
        {
            ChapterSource chapter = list.Get(i);
            bool b = chapter.CopyList.Has(t => t.CopyID == source.CopyID);
            if (b)
                return chapter.Name; 
        }
        return string.Empty;
    }
    /// <summary>
    /// Stops at the first chapter holding the copy and returns its zone's name. The result is empty
    /// when no chapter matches or that ZoneID has no ZoneSource.
    /// </summary>
    public static string GetZoneNameByCopy(this CopySource source)
    {
        List<ChapterSource> list = SourceCache<ChapterSource>.GetSourceList().ToList();
        for (int i = 0; i < list.Count; i++)
        {
            ChapterSource chapter = list.Get(i);
            bool b = chapter.CopyList.Has(t => t.CopyID == source.CopyID);
            if (b)
            {
                var zone =SourceCache<ZoneSource>.GetSource(chapter.ZoneID);
                return zone==null?string.Empty:zone.Name; 
            }
              
        }
        return string.Empty;
    }

    /// <summary>
    /// Checks run in order and the first failure locks the copy. A negative SourceVersion locks it.
    /// A level-1 copy with a RequireCopyID needs a history for that copy. A player Level below
    /// RequireLevel locks it. A copy above level 1 needs its chapter, a passed chapter and an
    /// accepted treasure status.
    /// </summary>
    public static bool IsCopyUnlocked(int copyID)
    {
        var copy = SourceCache<CopySource>.GetSource(copyID);

        if (copy.SourceVersion < 0)
            return false;
        if (copy.CopyLevel == 1)
        {
            if (copy.RequireCopyID != 0)
            {
                bool isPass = CopyHelper.GetCopyHistory(copy.RequireCopyID) != null;
                if (isPass == false)
                    return false;
            }
        }

        if (copy.RequireLevel > LocalCache.Gamer.Level)
            return false;

        if (copy.CopyLevel > 1)
        {
            var chapter = GetChapteByCopy(copyID);
            if (chapter == null)
                return false;
            bool b = _getChapterHasPass(chapter.ChapterID);
            if (!b)
                return false;

            var treasureCopyStatus = CopyHelper.GetCopyTreasureStatus(copy);
            // Only Prepare, Complete and Reward count as unlocked; any other status returns false.
            switch (treasureCopyStatus)
            {
                case CopyTreasureStatus.Prepare:
                case CopyTreasureStatus.Complete:
                case CopyTreasureStatus.Reward:
                    break;
                default:
                     return false;
            }
        }

        return true;
    }
    #endregion

    /// <summary>
    /// 获取当前要挑战的副本章节
    /// </summary>
    /// <returns></returns>
    public static ChapterSource GetCurrentChallengeCopy()
    {
        // Takes chapters with a nonzero zone sorted by Order, and starts from the first chapter as
        // the default answer.
        var list = SourceCache<ChapterSource>.GetSourceList().Where(t => t.ZoneID != 0).OrderBy(t => t.Order).ToList();
        var defaultChapter = list.Get(0);
        // Walks copies with CopyLevel at most 1, lowest first. A root copy with three stars moves
        // the default to its chapter. The first unstarred copy whose RequireLevel exceeds the
        // player's level ends the walk with the default so far. Example: A fully starred, B
        // without a starred copy and within level, C's copy needing 30 for a level-20 player gives
        // A.
        for (int i = 0, iMax = list.Count; i < iMax; i++)
        {
            var chapter = list.Get(i);
            var copyList = chapter.CopyList.OrderBy(t => t.Data.CopyLevel).ToList();
            for (int j = 0, jMax = copyList.Count; j < jMax; j++)
            {
                var copy = copyList.Get(j);
                if (copy.Data.CopyLevel > 1)
                    continue;
                var history = CopyHelper.GetCopyHistory(copy.Data.RootID);
                if (history != null && history.StarLevel >= 3)
                {
                    defaultChapter = chapter;
                }
                else
                {
                    if (copy.Data.RequireLevel > LocalCache.Gamer.Level)
                        return defaultChapter;
                }
            }
        }
        return defaultChapter;
    }

    /// <summary>
    /// Returns the QuestID of the first non-null progress entry whose CopyID matches, or 0 when
    /// none does.
    /// </summary>
    public static int GetWorldQuestIDByCopyID(int copyID)
    {
        List<WorldQuest> l = LocalCache.Gamer.WorldQuestData.ProgressList;
        foreach (WorldQuest w in l)
        {
            if (w != null)
            {
                if (w.CopyID == copyID)
                {
                    return w.QuestID;
                }
            }
        }
        return 0;
    }
    /// <summary>
    /// c#从章节判断该章节是否达到3星通关了，没有达到宝图类型的或普通类型的
    /// </summary>
    /// <param name="chapterID"></param>
    /// <returns></returns>
    public static bool _getChapterHasPass(int chapterID) {
        ChapterSource mChapter = SourceCache<ChapterSource>.GetSource(chapterID);
        if (mChapter != null) {
            // Copies with RootID 0 or CopyLevel 1 must each have a history under their own CopyID
            // with StarLevel of at least 3. A chapter with no such copies counts as passed, and an
            // unknown chapter ID returns false.
            List<CopyData> mNormalCopyDataList = mChapter.CopyList.Where(t => (t.Data.RootID == 0 || t.Data.CopyLevel == 1)).ToList();// 暗雷普通关卡
            bool hasPass = true;
            for (int i = 0; i < mNormalCopyDataList.Count; i++) {
                CopyHistory copyHistory = CopyHelper.GetCopyHistory(mNormalCopyDataList.Get(i).CopyID);
                if (copyHistory == null || copyHistory.StarLevel < 3) {
                    hasPass = false;
                    break;
                }
            }
            return hasPass;
        }
        return false;
    }

}
