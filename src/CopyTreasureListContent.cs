/*
 * Lists a chapter's treasure sub-copies as pooled items under ListOuter and marks the item whose
 * ID matches the current copy. The filter matches the treasure window's: nonzero RootID and
 * CopyLevel above 1. OnCloseEvent is raised whenever the panel is disabled, and the treasure
 * window uses it to show its boss and chest again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Game;
using Destiny.Framework;
using UnityEngine;

/// <summary>
/// 副本宝藏详细列表界面
/// </summary>
public class CopyTreasureListContent : EffectAnimator
{
    public Transform ListOuter;
    private List<CopyTreasureListItem> list_cache_item = new List<CopyTreasureListItem>();
    private CopyWinController _controller;

    public System.Action OnCloseEvent;
    void Start()
    {
        _controller = GameObject.FindObjectOfType<CopyWinController>();
    }
    /// <summary>
    /// 更新数据
    /// </summary>
    /// <param name="chapterID">章节id</param>
    /// <param name="copyID">当前id</param>
    public void RenewData(int chapterID, int copyID)
    {
        // An unknown chapter leaves the existing items unchanged.
        ChapterSource chapter = SourceCache<ChapterSource>.GetSource(chapterID);
        if (chapter == null)
        {
            return;
        }
        // LINQ's OrderBy is stable, so the second OrderBy sorts by Order and CopyLevel only breaks
        // ties. Example: two Order 1 copies of levels 3 and 2 come out with level 2 first.
        List<CopyData> copyTypeList = chapter.CopyList.Where(t => t.Data.RootID != 0 && t.Data.CopyLevel > 1).OrderBy(t => t.Data.CopyLevel).OrderBy(t => t.Data.Order).ToList();

        // Passes _getItem as the factory for any item the cache cannot supply.
        UnityHelper.ReShow<CopyTreasureListItem, CopyData>(list_cache_item, copyTypeList, _getItem, null);
        ListOuter.gameObject.RepositionUITable();
        // Runs after the refill, so each listed item is flagged current only when its CopyID
        // equals copyID.
        list_cache_item.ForEach(t => t.IsCurrent = t.CopyID == copyID);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        // Raised on every disable, including deactivation by other code, not only on an explicit
        // close.
        if (OnCloseEvent != null)
        {
            OnCloseEvent();
        }
    }
    private CopyTreasureListItem _getItem(int index)
    {
        CopyTreasureListItem comp = UnityHelper.CreateComponent<CopyTreasureListItem>(list_cache_item, index, "UI/Components/Copy/CopyTreasureListItem", ListOuter);
        return comp;
    }
}
