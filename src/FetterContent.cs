/*
 * Lists hero bond entries in a scrollable table. RenewData records the hero id and checks one tab:
 * the tab whose Value is 2 when no hero is given, otherwise the first tab. OnTabChange ignores
 * unchecked tabs. It then rebuilds the list through renewData, filtered to the current hero for
 * Value 1 or unfiltered for Value 2, and resets the scroll view. Rows are FetterItem components
 * that _getItem creates under transOuter.
 */
using Destiny;
using Destiny.Core;
using Destiny.Framework;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Destiny.Game;

/// <summary>
/// 羁绊组件
/// </summary>
public class FetterContent : EffectAnimator
{
    public Transform transOuter;
    public GameObject BtnQuest;

    //切页
    public List<TabButtonBase> listTabs;
    public UIScrollView mScrollView;

    private List<FetterItem> listItems = new List<FetterItem>();
    private int CurHero;
    void Start()
    {
        UIEventListener.Get(BtnQuest).onClick = OnQusetClick;
    }

    public void RenewData(int heroID = 0)
    {
        CurHero = heroID;
        // Both of the first two tabs are cleared before one is checked, so the previous choice
        // does not stay checked beside the new one.
        listTabs.Get(0).Checked = false;
        listTabs.Get(1).Checked = false;
        if (CurHero == 0)
        {
            listTabs.Find(t => t.Value == 2).Checked = true;
        }
        else
        {
            listTabs.Get(0).Checked = true;
        }
    }

    public void OnTabChange(TabButtonBase tab)
    {
        if (!tab.Checked)
            return;
        switch (tab.Value)
        {
            case 1:
                renewData(CurHero);
                break;
            case 2:
                renewData();
                break;
        }
        mScrollView.ResetPosition();
    }

    private void renewData(int heroID = 0)
    {
        List<HeroEntanglement> list = LocalCache.Gamer.HeroData.EntanglementList;
        if(heroID != 0)
        {
            // A non-zero hero id keeps only bonds whose hero list contains that hero; 0 keeps the
            // whole list.
            list = list.FindAll(t => t.Data.HeroList.Has(h => h == heroID));
        }
        // Sort order is active bonds first, then those IsMineFetter reports true for this hero,
        // then ascending HeroNumber, then ascending RequireStar; ToList makes the result a new
        // list.
        list = list.OrderByDescending(t => t.HasActive)
            .ThenByDescending(t => HeroUIHelper.IsMineFetter(t, heroID))
            .ThenBy(t => t.HeroNumber)
            .ThenBy(t => t.RequireStar).ToList();

        // ReShow receives the row list, the sorted data and _getItem, and the table is
        // repositioned afterwards so the rows lay out in the new order.
        UnityHelper.ReShow<FetterItem, HeroEntanglement>(listItems, list, _getItem);
        UnityHelper.RepositionUITable(transOuter.gameObject);
    }

    void OnQusetClick(GameObject go)
    {
        // The tip body joins five translated lines, each prefixed with a diamond and ended with a
        // full stop and a literal backslash-n sequence.
        Tip.ShowNormalTip("" + TranslationHelper.Translate("Msg_xBSM") + "", "◆"+TranslationHelper.Translate("Msg_DJQYGxBZHHxJHJHDYDxBXG")+"。\\n" + "◆"+TranslationHelper.Translate("Msg_xBXGDSYYXYX")+"。\\n" + "◆" + TranslationHelper.Translate("Msg_xBJSBBCZxYNHDxBXG") + "。\\n" + "◆" + TranslationHelper.Translate("Msg_xBZHXSYGxSXJCYQ") + "。\\n" + "◆"+TranslationHelper.Translate("Msg_DYJHDxBZHZxYXXJTSxxBXGZDTS")+"。", go, TipPosition.LeftAbreast);
    }

    private FetterItem _getItem(int index)
    {
        // Rows come from the FetterItem prefab path and are parented under transOuter.
        FetterItem item = UnityHelper.CreateComponent<FetterItem>(listItems, index, "UI/Components/Fetter/FetterItem", transOuter);
        return item;
    }
}
