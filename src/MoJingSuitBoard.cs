/*
 * Lists the suits of a hero's mojing for one position, either as an icon grid or as a line list,
 * and opens a detail list of one suit's mojing when a suit is clicked. RenewData stores the hero,
 * position and config type, which both views read. showGrid builds the overview and
 * renewMoJingList builds the detail view; each first switches buttons and scrollers to its own
 * state. curChooseSuitID keeps the open suit so RefreshData rebuilds the detail view for it, and
 * the return button clears it.
 */
using System;
using System.Collections.Generic;
using Destiny.Framework;
using UnityEngine;
using Destiny;
using Destiny.Game;

public class MoJingSuitBoard : MonoBehaviour
{
    public UILabel txtTitle;
    public ButtonBase btnTopList;
    public TabButtonBase btnShowAll;
    public UIDragScrollView dragCollider;
    public UIScrollView suitIconScroller;
    public UITable gridIconOuter;
    public UIScrollView suitListScroller;
    public UITable gridListOuter;
    public UIScrollView mojingListScroller;
    public LoopGrid gridMoJingOuter;
    public UILabel txtNone;
    public ButtonBase btnReturnSuit;

    public Action<GameObject> onMoJingClickAction;

    private List<MoJingSuitLineItem> listSuitIconItem = new List<MoJingSuitLineItem>();
    private List<MoJingSuitLineItem> listSuitListItem = new List<MoJingSuitLineItem>();
    /// <summary>
    /// true selects the icon grid and false the line list; btnTopList flips it.
    /// </summary>
    private bool showState = true;
    private bool isFirst = true;
    private bool showAll = false;
    private bool isSortList = false;
    private Hero curHero;
    private int curPosition = 0;
    /// <summary>
    /// 0 means no suit detail is open.
    /// </summary>
    private int curChooseSuitID = 0;
    private MoJingConfigType _configType = MoJingConfigType.Normal;

    void Start()
    {
        UIHelper.SetTransText(txtTitle, "Msg_CKTZXQ");
        UIEventListener.Get(btnTopList.gameObject).onClick = onBtnSwitch;
        UIEventListener.Get(btnReturnSuit.gameObject).onClick = onReturnClick;

        btnShowAll.TabChangeAction = OnShowAllTab;
    }

    void OnEnable()
    {
        gridListOuter.Reposition();
        gridIconOuter.Reposition();
    }

    public void RenewData(Hero hero,int position=0,MoJingConfigType type = MoJingConfigType.Normal)
    {
        curHero = hero;
        curPosition = position;
        _configType = type;
        showGrid(showState);
    }

    public void RefreshData(int suitID,int position)
    {
        // An open suit wins over the argument. With curChooseSuitID 7, RefreshData(3, 2) renews
        // every item with suit 7 at position 2.
        if (curChooseSuitID != 0)
        {
            suitID = curChooseSuitID;
        }
        curPosition = position;
        listSuitListItem.ForEach(t =>
        {
            t.RenewData(suitID, position);
        });
        listSuitIconItem.ForEach(t =>
        {
            t.RenewData(suitID, position);
        });

        // An active detail scroller shows the detail view is open, so that view is rebuilt;
        // otherwise the overview is.
        if (mojingListScroller.isActiveAndEnabled)
        {
            renewMoJingList(suitID);
        }
        else  // 如果不是详情列表，则重排其他列表
        {
            showGrid(showState);
        }
    }

    private void OnShowAllTab(TabButtonBase tab)
    {
        showAll = tab.Checked;
        showGrid(showState);
    }

    void onBtnSwitch(GameObject go)
    {
        showState = !showState;
        showGrid(showState);
    }

    void showGrid(bool state)
    {
        // Resets to the overview state: the return button and detail list are hidden, the switch
        // and show-all buttons are shown, and the title goes back to the default text.
        isSortList = false;
        UnityHelper.SetGOActive(btnReturnSuit,false);
        UnityHelper.SetGOActive(btnTopList, true);
        UnityHelper.SetGOActive(btnShowAll,true);
        UnityHelper.SetGOActive(mojingListScroller, false);
        UIHelper.SetTransText(txtTitle, "Msg_CKTZXQ");
        var list = HeroUIHelper.GetMoJingList(curPosition,0, curHero == null ? 0 : curHero.HeroID,null,0,0,_configType);
        // Unless showAll is checked, the suit list is built from this list; when it is checked,
        // null is passed in its place.
        var suitList = HeroUIHelper.GetMoJingSuitDataList(!showAll ? list : null);
        // The none label shows when there is no suit to list.
        UnityHelper.SetGOActive(txtNone, suitList.Count == 0);
        if (state == false)
        {
            UnityHelper.SetGOActive(suitIconScroller, false);
            UnityHelper.SetGOActive(suitListScroller, true);
            btnTopList.SetSprite("button_icon");
            // Every pooled line item is hidden first so that items from a longer earlier build do
            // not stay on screen. The loop then fills indices 0 to suitList.Count - 1.
            listSuitListItem.ForEach(t =>
            {
                UnityHelper.SetGOActive(t, false);
            });
            for (int i = 0, max = suitList.Count; i < max; i++)
            {
                MoJingSuitLineItem item = _getListItem(i);
                item.SetData(CollectionHelper.Get(suitList, i), curHero, curPosition, _configType,state, showAll);
            }
            gridListOuter.Reposition();
            // One drag collider serves both layouts, so it is pointed at the scroller that is now
            // visible.
            dragCollider.scrollView = suitListScroller;
            suitListScroller.ResetPosition();
        }
        else
        {
            UnityHelper.SetGOActive(suitIconScroller, true);
            UnityHelper.SetGOActive(suitListScroller, false);
            btnTopList.SetSprite("button_list");
            listSuitIconItem.ForEach(t =>
            {
                UnityHelper.SetGOActive(t, false);
            });
            for (int i = 0, max = suitList.Count; i < max; i++)
            {
                MoJingSuitLineItem item = _getIconItem(i);
                item.SetData(CollectionHelper.Get(suitList, i), curHero, curPosition, _configType, state,showAll);
            }
            gridIconOuter.Reposition();
            dragCollider.scrollView = suitIconScroller;
            suitIconScroller.ResetPosition();
        }
    }

    private void onSuitItemClick(MoJingSuitSource data)
    {
        // Remembered so that a later RefreshData keeps showing this suit.
        curChooseSuitID = data.MoJingSuitID;
        renewMoJingList(data.MoJingSuitID);
    }

    private void onReturnClick(GameObject go)
    {
        // Clearing the suit lets RefreshData rebuild the overview again.
        curChooseSuitID = 0;
        showGrid(showState);
    }

    private void renewMoJingList(int suitID)
    {
        isSortList = true;
        UnityHelper.SetGOActive(btnTopList, false);
        UnityHelper.SetGOActive(btnShowAll,false);
        UnityHelper.SetGOActive(btnReturnSuit,true);
        UnityHelper.SetGOActive(mojingListScroller,true);
        UnityHelper.SetGOActive(suitIconScroller, false);
        UnityHelper.SetGOActive(suitListScroller, false);
        // Suit ID 0 falls back to the overview, which resets the buttons and scrollers that were
        // just switched above.
        if (suitID == 0)
        {
            showGrid(showState);
            return;
        }
        // The suit's name from the source cache becomes the title.
        var suitData = SourceCache<MoJingSuitSource>.GetSource(suitID);
        txtTitle.text = suitData.Name;
        // A null hero is passed as hero ID 0, as in showGrid.
        var list = HeroUIHelper.GetMoJingList(curPosition, suitID, curHero == null ? 0 : curHero.HeroID, null, 20, 5, _configType);
        gridMoJingOuter.UpdateListItem(list);

        var items = gridMoJingOuter.GetItemList<MoJingListItem>();
        // As in the position board, handlers are assigned with = on every cell after each update,
        // so reused cells do not gain a second handler.
        for (int i = 0, max = items.Count; i < max; i++)
        {
            MoJingListItem item = CollectionHelper.Get(items, i);
            UIEventListener.Get(item.gameObject).onClick = OnMoJingItemClick;
            UIEventListener.Get(item.gameObject).onTooltip = OnMoJingItemToolTip;
        }

        mojingListScroller.ResetPosition();
    }

    void OnMoJingItemClick(GameObject go)
    {
        if (onMoJingClickAction != null)
            onMoJingClickAction(go);
    }

    void OnMoJingItemToolTip(GameObject go, bool isPress)
    {
        if (isPress)
        {
            MoJingListItem item = go.GetComponent<MoJingListItem>();
            if (item == null || item.myMojing == null) return;
            Tip.ShowMoJingTip(item.myMojing, curHero, item.gameObject, TipPosition.Crosswise, true, MoJingConfigType.Normal);
        }
        else
            Tip.Hide();
    }

    #region GetItem
    /// <summary>
    /// 获取图标集item
    /// </summary>
    private MoJingSuitLineItem _getIconItem(int index)
    {
        // Icon items load from the icon line prefab under the icon table. Both item kinds route
        // clicks to onSuitItemClick, so either layout opens the detail view.
        MoJingSuitLineItem item = UnityHelper.CreateComponent(listSuitIconItem,
                index, "UI/Components/Hero/MoJing/MoJingSuitIconLineItem", gridIconOuter.transform);
        item.OnItemClickAction = onSuitItemClick;

        return item;
    }

    /// <summary>
    /// 获取列表集item
    /// </summary>
    private MoJingSuitLineItem _getListItem(int index)
    {
        MoJingSuitLineItem item = UnityHelper.CreateComponent(listSuitListItem,
                index, "UI/Components/Hero/MoJing/MoJingSuitListLineItem", gridListOuter.transform);
        item.OnItemClickAction = onSuitItemClick;

        return item;
    }
    #endregion
}
