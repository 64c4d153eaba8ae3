/*
 * Lists every stone in a LoopGrid, filters the list by tab, and opens a detail panel when an icon
 * is clicked. initData builds the full list from the helper's three groups and sorts it by
 * StoneSource.Order. OnTabChange filters that list, and refreshDataList pushes the result into the
 * grid and hooks each icon's callback. Grid clicks and icon callbacks both route to the same
 * detail panel, which is created the first time it is used.
 */
using UnityEngine;
using Destiny.Framework;
using System.Collections.Generic;
using System.Linq;
using Destiny.Game;

/// <summary>
/// 神格wiki
/// </summary>
public class StoneWikiContent : MonoBehaviour
{
    public UIScrollView mScroll;

    public LoopGrid GridOuter;

    List<Stone_UI> listStoneData = new List<Stone_UI>();
     WikiGodSkillDetailContent _stoneDetail;
    public WikiGodSkillDetailContent StoneDetailCtx
    {
        get
        {
            if (_stoneDetail == null)
            {
                _stoneDetail = UnityHelper.CreateContent<WikiGodSkillDetailContent>(this, "UI/Components/Wiki/WikiGodSkillDetailContent", this.transform);
            }
            return _stoneDetail;
        }
    }

    void Start()
    {
        GridOuter.ItemClickEvent = OnIconClick;
    }
    public void initData()
    {
        List<Stone_UI> getList = new List<Stone_UI>();
        List<Stone_UI> collectList = new List<Stone_UI>();
        List<Stone_UI> ungetList = new List<Stone_UI>();
        WikiUIHelper.GetStoneWikiList(getList, collectList, ungetList);
        listStoneData.AddRange(getList);
        listStoneData.AddRange(collectList);
        listStoneData.AddRange(ungetList);
        // OrderBy is stable, so stones with equal Order keep their group order: obtained first,
        // then collected, then not obtained.
        listStoneData = listStoneData.OrderBy(t => t.StoneSource.Order).ToList();
    }

    void OnIconClick(GameObject go)
    {
        WikiGodStoneIcon icon = go.GetComponent<WikiGodStoneIcon>();
        if (icon == null)
            return;

        StoneDetailCtx.RefreshDisplay(icon.stoneUI);
    }

    void OnStoneClickHandler(Stone_UI stoneui)
    {
        StoneDetailCtx.RefreshDisplay(stoneui);
    }

    public void OnTabChange(TabButtonBase tab)
    {
        if (!tab.Checked)
            return;
        List<Stone_UI> res =listStoneData;

        // Tab value 0 shows the whole list; any other value keeps stones whose GearType cast to
        // int equals it, for example 2 keeps GearType value 2.
        if (tab.Value != 0)
        {
            res = listStoneData.FindAll(t => (int)t.StoneSource.GearType == tab.Value);
        }

        refreshDataList(res);
    }

    void refreshDataList(List<Stone_UI> listData)
    {
        GridOuter.UpdateListItem(listData);

        // The callback is assigned after UpdateListItem, so the icons present after the update are
        // the ones that get it.
        List<WikiGodStoneIcon> items = GridOuter.GetItemList<WikiGodStoneIcon>();
        items.ForEach(t => t.OnStoneClick = OnStoneClickHandler);

        // Resets the scroll view so a newly filtered list is shown from its start.
        mScroll.ResetPosition();
    }
}
