/*
 * Shows one hero's mojing items in a scrolling grid, filtered by a position tab, and forwards item
 * clicks to onClickAction and presses to a mojing tooltip. RenewData stores the hero and config
 * type, then rebuilds the grid for the remembered tab. RefreshTab and OnPositionTabChange rebuild
 * it for another tab. Every rebuild goes through renewBagList, which reads mHero, so RenewData
 * must run before any tab change or refresh.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Destiny;
using Destiny.Framework;
using Destiny.Game;

public class MoJingPositionBoard : MonoBehaviour
{
    public List<TabButtonBase> listPositionTabs;//持有MB界面，所有MB列表的tabs

    public LoopGrid gridOuter;
    public UIScrollView mScoller;

    public Action<GameObject> onClickAction;

    public Action<int> OnTabChangeAction;

    private Hero mHero;
    private int mPosTab = 0;
    private MoJingConfigType _configType = MoJingConfigType.Normal;

    void Start()
    {
        CollectionHelper.Get(listPositionTabs, 0).SetText(TranslationHelper.Translate("Msg_QB"));
    }

    void OnDisable()
    {
        // Resetting here makes the next RenewData after the board is shown again load tab 0 rather
        // than the last tab picked.
        mPosTab = 0;
    }

    public void RenewData(Hero hero, MoJingConfigType type)
    {
        mHero = hero;
        _configType = type;
        renewBagList(mPosTab,0,type);
    }

    public void RefreshTab(MoJingType type)
    {
        // All tabs are unchecked first so that only one ends up checked: the tab whose Value
        // equals the type, or the first tab when none matches.
        listPositionTabs.ForEach(t =>
        {
            t.Checked = false;
        });
        var item = listPositionTabs.Find(t => t.Value == type.ToInt());
        if (item != null)
        {
            item.Checked = true;
            renewBagList(item.Value, 0, _configType);
        }
        else
        {
            CollectionHelper.Get(listPositionTabs, 0).Checked = true;
            renewBagList(0, 0, _configType);
        }
    }

    private void renewBagList(int tab, int suitTab = 0, MoJingConfigType type = MoJingConfigType.Normal)
    {
        List<MoJing_UI> list = HeroUIHelper.GetMoJingList(tab, suitTab, mHero.HeroID, null,20,5, type);

        gridOuter.UpdateListItem(list);

        List<MoJingListItem> items = gridOuter.GetItemList<MoJingListItem>();
        // Handlers are set with = after each update, which replaces any earlier delegate on a
        // reused cell instead of adding a second call.
        for (int i = 0, max = items.Count; i < max; i++)
        {
            MoJingListItem item = CollectionHelper.Get(items, i);
            UIEventListener.Get(item.gameObject).onClick = OnItemClick;
            UIEventListener.Get(item.gameObject).onTooltip = OnItemToolTip;
        }

        mScoller.ResetPosition();
    }

    public void OnPositionTabChange(TabButtonBase tab)
    {
        // Returns for the tab being unchecked, so a switch between tabs reloads the grid once, for
        // the newly checked tab.
        if (!tab.Checked) return;
        mPosTab = tab.Value;
        renewBagList(mPosTab, 0, _configType);
        mScoller.ResetPosition();

        if (OnTabChangeAction != null)
            OnTabChangeAction(tab.Value);
    }

    void OnItemClick(GameObject go)
    {
        if (onClickAction != null)
            onClickAction(go);
    }

    void OnItemToolTip(GameObject go, bool isPress)
    {
        // A press shows the tooltip for the item's mojing and skips cells without one; a release
        // hides it.
        if (isPress)
        {
            MoJingListItem item = go.GetComponent<MoJingListItem>();
            if (item == null || item.myMojing == null) return;
            Tip.ShowMoJingTip(item.myMojing, mHero, item.gameObject, TipPosition.Crosswise, true, _configType);
        }
        else
            Tip.Hide();
    }
}
