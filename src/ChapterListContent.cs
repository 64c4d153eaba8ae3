/*
 * Renders the chapter list for the chosen copy type as zone header rows, each followed by its
 * chapter rows. Items are reused by running index and any left over from an earlier, longer list
 * are hidden. The Elite and Normal click handlers switch showType and rebuild. Clicking a chapter
 * row moves the selection highlight and passes that chapter's source to the parent
 * CopyWinController found in Start.
 */
using System.Collections.Generic;
using Destiny;
using Destiny.Core;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class ChapterListContent : MonoBehaviour
{

    

    public Transform transListOuter;
    
    /// <summary>
    /// Found among the parents in Start; OnChapterItemClick forwards the selected chapter's source
    /// to it.
    /// </summary>
    private CopyWinController _controller;
    
    private CopyListItem curChapterItem;
    
    private List<CopyListRegionItem> listRegionItem = new List<CopyListRegionItem>();
    private List<CopyListItem> list_chapter = new List<CopyListItem>();

    /// <summary>
    /// Chosen by OnEliteClick and OnNormalClick and read by every RenewChapterList call.
    /// </summary>
    private CopyType showType = CopyType.Elite;
    void Start()
    {
        _controller = GetComponentInParent<CopyWinController>();

    }

    public void RenewChapterList(int chapterID = 0)
    {        
        List<ZoneChapter_UI> zoneList = CopyUIHelper.GetZoneChapterList(showType);
        // A running index into list_chapter across all zones. Example: zones with 3 and 2 chapters
        // use items 0–4, and items from index 5 up are hidden after the loops.
        int chapterInde = 0;
        for (int i = 0; i < zoneList.Count; i++)
        {          
            ZoneChapter_UI zone_ui = CollectionHelper.Get(zoneList, i);  
            CopyListRegionItem zoneItem = _getRegionItem(i);
            zoneItem.gameObject.SetActive(true);
            zoneItem.SetData(zone_ui);
           
            for (int j = 0; j < zone_ui.ListChapter.Count; j++)
            {
                // Items beyond the current total are hidden after the loop, so reused items are shown here.
                CopyListItem chapterItem = _getChapterItem(chapterInde);
                chapterItem.gameObject.SetActive(true);
                chapterItem.SetData(CollectionHelper.Get(zone_ui.ListChapter, j));
                chapterInde++;
                // A chapterID of 0 means no preselection, so every row is deselected.
                if (chapterID != 0 && chapterID == chapterItem.chapterID)
                {
                    chapterItem.IsSelect = true;
                }
                else
                {
                    chapterItem.IsSelect = false;
                }
            }
        }
        // Hides region items left over from a previous list that had more zones.
        for (int k = zoneList.Count; k < listRegionItem.Count; k++)
        {
            listRegionItem[k].gameObject.SetActive(false);
        }
        for (int k = chapterInde; k < list_chapter.Count; k++)
        {
            list_chapter[k].gameObject.SetActive(false);
        }
        // Repositions the table after all visibility changes so hidden rows take no space.
        UnityHelper.RepositionUITable(transListOuter.gameObject);
    }

    void OnEliteClick(GameObject go)
    {     
        showType = CopyType.Elite;
        RenewChapterList();
    }

    void OnNormalClick(GameObject go)
    {
        showType = CopyType.Normal;
        RenewChapterList();
    }
    void OnChapterItemClick(CopyListItem chapterItem)
    {
        if (curChapterItem != null)
        {
            curChapterItem.IsSelect = false;
        }
        // Tracks the highlighted row so the next click can clear it.
        curChapterItem = chapterItem;
        curChapterItem.IsSelect = true;
        ChapterSource source = SourceCache<ChapterSource>.GetSource(chapterItem.chapterID);
        _controller.RenewData(source);
    }

    #region 获取组件
    private CopyListRegionItem _getRegionItem(int index)
    {
        return UnityHelper.CreateComponent<CopyListRegionItem>(listRegionItem, index, "UI/Components/Copy/CopyListRegionItem", this.transListOuter);
    }
    
    private CopyListItem _getChapterItem(int index)
    {
        CopyListItem item = UnityHelper.CreateComponent<CopyListItem>(list_chapter, index, "UI/Components/Copy/CopyListItem", this.transListOuter);
        // Set on every fetch, so reused rows also route clicks back to this list.
        item.OnChapterHandle = OnChapterItemClick;
        return item;
    }
    #endregion
}
