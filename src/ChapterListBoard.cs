/*
 * Builds the chapter strip for one copy type (Elite by default) and works out, for each chapter,
 * whether it is open, too high for the player's level, gated by the chapter before it, or tied to
 * a challenge-copy world quest. RenewData fills the items only once, until a WorldQuestQuery event
 * clears the flag and rebuilds. SetCurrent and the center-on-child callback both lead to
 * centering, and centering goes through chooseChapter. chooseChapter either snaps back to the
 * previous item with a throttled tip, or selects the new item, updates the zone label and raises
 * onCenternNotify. Start wires the onCenter callback, so centering before Start runs does not
 * reach chooseChapter.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using Destiny;
using Destiny.Core;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

// 章节单层面板
public class ChapterListBoard : MonoBehaviour
{
    // 区域
    public UILabel txtZoneName;
    public UIGrid gridOuter;
    public UICenterOnChild centerOnChild;
    public List<CopyChapterItem> listCacheItem;
    /// <summary>
    /// Called with the chapter's source each time chooseChapter accepts a new selection.
    /// </summary>
    public Action<ChapterSource> onCenternNotify;

    private CopyType type = CopyType.Elite;
    /// <summary>
    /// Throttles lock tips: cleared when a tip is shown and set again by SetReShowTip one second
    /// later, so rapid swipes show at most one tip per second.
    /// </summary>
    private bool bTip = true;
    private CopyChapterItem curItem;
    private bool hasInitalize = false;

    /// <summary>
    /// Index of the last chapter found open in the last build; SetCurrent falls back to it when the
    /// requested chapter is locked. Stays 0 when no chapter is open.
    /// </summary>
    private int curOpenChapterIndex = 0;
	void Start () 
    {
        ClientNotifier.GetInstance().Bind( this );
        centerOnChild.onCenter = onCenterHandler;
	}

    void OnDestroy()
    {
        // Pairs with the Bind in Start.
        ClientNotifier.GetInstance().Unbind( this );
    }

    public void RenewData()
    {
        // Rebuilding is skipped once built; CopyHistoryQuery clears this flag to force a fresh
        // build with current progress.
        if (!hasInitalize)
        {
            hasInitalize = true;
            //按照order从小及到大排列
            var source = SourceCache<ChapterSource>.GetSourceList()
                .Where(t => t.SourceVersion >= 0 && t.Type == type)
                .OrderBy(t => t.Order)
                .ToList();
             
            // Passed by ref through every chapter in order, so each chapter's gating depends on
            // how the previous chapter's copies were evaluated; starting true means the first
            // chapter is never gated.
            bool lastChapterOpened = true;
            CopyChapterItem item = null;
            for (int i = 0, length = source.Count; i < length; i++)
            {
                ChapterSource value = CollectionHelper.Get( source, i );
                item = _getItem( i );
                ChapterSource_UI chapterui = GetChapterSourceUI(value, ref lastChapterOpened);
                // Later open chapters overwrite earlier ones, so this ends as the highest-index
                // open chapter.
                if (chapterui.bOpen)
                    curOpenChapterIndex = i;
                item.SetData( chapterui );
            }

            // Runs once after all items are filled so the grid lays them out together.
            gridOuter.Reposition();
        }
    }

    private bool HasQuest(int copyID)
    {
        var progress = LocalCache.Gamer.WorldQuestData.ProgressList;
        WorldQuest quest = progress.Find(t => t.Data.BaseMode == WorldQuestBaseMode.ChallengeCopy && t.CopyID == copyID);
        return quest != null;
    }

    private ChapterSource_UI GetChapterSourceUI(ChapterSource chapter, ref bool lastChapterOpened)
    {
        ChapterSource_UI chapterui = new ChapterSource_UI();
        chapterui.Source = chapter;
        chapterui.bLowLevel = false;
        var copyList = chapter.CopyList;
        // Lowest RequireLevel among copies with CopyLevel 1 or less; if no such copy exists it
        // stays int.MaxValue, which makes the chapter low-level. Example: such copies require 10
        // and 15 → openLevel 10, and a level 9 player gets bLowLevel true.
        int copyOpenLevel = int.MaxValue;
        bool hasQuest = false;

        // Stays true, meaning gated, unless the incoming flag was true and the chapter has at
        // least one copy; an empty copy list therefore always gives a closed chapter and passes
        // the flag on unchanged.
        bool bLastCopy = true;
        bool bLastOpened = lastChapterOpened;
        copyList.ForEach(t =>
        {
            CopySource copySource = SourceCache<CopySource>.GetSource(t.CopyID);

            if (t.Data.CopyLevel <= 1)
            {
                copyOpenLevel = Mathf.Min(copyOpenLevel, copySource.RequireLevel);
            }

            if (HasQuest(t.CopyID)) hasQuest = true;

            // Copies are checked in list order only while the flag stays true; the first copy for
            // which CopyCanEnterAndPass returns true sets it false and stops further checks.
            // Example: copies A (false) and B (true) → flag ends false, so the next chapter is
            // gated.
            if (bLastOpened)
            {
                bLastCopy = false;
                bLastOpened = !CopyHelper.CopyCanEnterAndPass(t.CopyID);
            }
        });

        lastChapterOpened = bLastOpened;

        chapterui.openLevel = copyOpenLevel;
        chapterui.bLowLevel = (copyOpenLevel > LocalCache.Gamer.Level);
        chapterui.bLastCopy = bLastCopy;
        chapterui.bHasQuest = hasQuest;
        // Open only when neither low-level nor gated by the previous chapter.
        chapterui.bOpen = !(chapterui.bLowLevel || chapterui.bLastCopy);

        return chapterui;
    }

    public void SetCurrent( int chapterID )
    {
        // 计算选中章节
        CopyChapterItem selectedItem = null;
        // Only active, enabled items are matched, so cached items from an earlier, longer build
        // are not picked.
        for (int i = listCacheItem.Count, k = 0; k < i; k++)
        {
            CopyChapterItem item = CollectionHelper.Get( listCacheItem, k );
            if (item.isActiveAndEnabled && item.ChapterID == chapterID)
            {
                selectedItem = item;
                break;
            }
        }

        // A locked target shows the matching reason, then centering is redirected to the last open
        // chapter.
        if (!selectedItem.GetData.bOpen)
        {
            if (selectedItem.GetData.bLastCopy)
            {
                UIManager.ShowTransMessage(this, "Msg_TGQZZJHJS");
            }
            else if (selectedItem.GetData.bLowLevel)
            {
                UIManager.ShowTransMessage(this,string.Format( TranslationHelper.Translate( "Msg_LTDJDDJJJS" ), selectedItem.GetData.openLevel, string.Empty ) );
            }

            selectedItem = CollectionHelper.Get(listCacheItem, curOpenChapterIndex);
        }

        // Centering is deferred to a coroutine rather than done here.
        StartCoroutine( yieldRefresh( selectedItem ) );
    }

    private IEnumerator yieldRefresh( CopyChapterItem item )
    {
        // Waits one frame before centering.
        yield return 0;

        if (item != null)
        {
            centerOnChild.CenterOn( item.transform );
        }
    }

    // 滑动后的回调
    private void onCenterHandler(GameObject go)
    {
        // The callback can fire with nothing centered; then the selection is left as it is.
        if (centerOnChild.centeredObject == null)
        {
            return;
        }
        chooseChapter( centerOnChild.centeredObject.GetComponent<CopyChapterItem>() );
        
    }

    // 选择
    private void chooseChapter(CopyChapterItem item)
    {
        // A locked item is refused only when something is already selected: the tip is shown and
        // the strip snaps back to curItem. On the first centering, when curItem is null, even a
        // locked item becomes the selection.
        if (!item.GetData.bOpen && curItem != item && (curItem != null))
        {
            if (item.GetData.bLastCopy)
            {
                if (bTip)
                {
                    bTip = false;
                    // Invoke by name calls SetReShowTip after one second, re-enabling tips.
                    Invoke("SetReShowTip", 1);
                    UIManager.ShowTransMessage(this, "Msg_TGQZZJHJS");
                }
                   
            }
            else if (item.GetData.bLowLevel)
            {
                if (bTip)
                {
                    bTip = false;
                    Invoke("SetReShowTip", 1);
                    UIManager.ShowTransMessage(this, string.Format(TranslationHelper.Translate("Msg_LTDJDDJJJS"), item.GetData.openLevel, string.Empty));
                }
  
            }
            centerOnChild.CenterOn( curItem.transform );

            return;
        }
        
        if (curItem != null)
        {
            curItem.IsSelect = false;
        }

        curItem = item;
        curItem.IsSelect = true;
        txtZoneName.text = curItem.Chapter.ZoneName;

        if (onCenternNotify != null)
        {
            onCenternNotify( curItem.Chapter );
        }
    }

    private void SetReShowTip()
    {
        bTip = true;
    }

    // 获取组件
    private CopyChapterItem _getItem(int index)
    {
        // Gets the item for this index from listCacheItem through UnityHelper.CreateComponent,
        // with the chapter item prefab path and the grid as parent, and makes sure it is active.
        CopyChapterItem item = UnityHelper.CreateComponent<CopyChapterItem>( listCacheItem, index, "UI/Components/Copy/CopyChapterItem", gridOuter.transform );
        UnityHelper.SetGOActive( item, true );

        return item;
    }

    // 历史信息查询
    [Observer( GameLogType.WorldQuestQuery )]
    public void CopyHistoryQuery( GameEvent evt )
    {
        // Clearing the flag makes RenewData recompute every chapter's open and quest state from
        // the new data.
        hasInitalize = false;
        RenewData();
    }
}
