/*
 * Builds the battle list from every SciamachySource with a non-negative SourceVersion. Normal-mode
 * entries go into one grid and StrongHero entries into another, and both grids draw their item
 * components from one cached list. An item's start click opens the Formation window with that
 * entry's ID, and the two info buttons show translated tips.
 */
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using Destiny.Framework;
using Destiny.Core;
using Destiny.Game;

public class VitrualBattleContent : MonoBehaviour
{
    public UIScrollView mScroller;    
    public UITable tableGridOuter;
    public UIGrid gridNormalOuter;
    public UIGrid gridSpecialOuter;
    public ButtonBase btnNormalQuest;
    public ButtonBase btnSpecialQuest;

    /// <summary>
    /// One cache serves both grids and is indexed by a single running counter.
    /// </summary>
    List<VitrualBattleItem> listCacheItem = new List<VitrualBattleItem>();

    public void RenewData()
    {
        var allList = SourceCache<SciamachySource>.GetSourceList().Where(t => t.SourceVersion >= 0).ToList();
        var tList = allList.Where(t => t.Mode == SciamachyMode.Normal).ToList();
        int count = tList.Count;
        // The index carries on from the normal grid into the special grid. With 3 normal and 2
        // special entries, items 0–2 go to the normal grid and items 3–4 to the special grid.
        int index = 0;
        for (int i = 0; i < count; i++)
        {
            VitrualBattleItem item = _getItem(index, this.gridNormalOuter.transform);
            item.SetData(tList.Get(i));
            index++;
        }
        gridNormalOuter.Reposition();

        var sList = allList.Where(t => t.Mode == SciamachyMode.StrongHero).ToList();
        count = sList.Count;
        for (int i = 0; i < count; i++)
        {
            VitrualBattleItem item = _getItem(index, this.gridSpecialOuter.transform);
            item.SetData(sList.Get(i));
            index++;
        }
        gridSpecialOuter.Reposition();

        // The inner grids are repositioned before the outer table, so the table lays out their
        // updated sizes. The scroll view is then cycled off and on.
        tableGridOuter.Reposition();
        UnityHelper.SetGOActive(this.mScroller, false);
        UnityHelper.SetGOActive(this.mScroller, true);
    }

    void Start()
    {
        UIEventListener.Get(btnNormalQuest.gameObject).onClick = (go) =>
            {
                Tip.ShowNormalTip(TranslationHelper.Translate("Msg_CGZDMNSM"), TranslationHelper.Translate("Msg_CGZDMNSMTIPS"), go, TipPosition.Crosswise);
            };

        UIEventListener.Get(btnSpecialQuest.gameObject).onClick = (go) =>
            {
                Tip.ShowNormalTip(TranslationHelper.Translate("Msg_TSZDMNSM"), TranslationHelper.Translate("Msg_TSZDMNSMTIPS"), go, TipPosition.Crosswise);
            };
    }

    private void onItemStartHandler(int sciamachyID)
    {
        // An ID of 0 opens nothing.
        if (sciamachyID == 0)
        {
            return;
        }

        WindowManager.OpenWindow(WindowType.Formation, false, new object[] { FormationType.VitrualBattle, sciamachyID });
    }

    /// <summary>
    /// Parent, transform and start callback are set again on every call because the item at a given
    /// index can land in either grid, depending on how many normal entries there are.
    /// </summary>
    private VitrualBattleItem _getItem(int index, Transform outer)
    {
        VitrualBattleItem t = UnityHelper.CreateComponent<VitrualBattleItem>(listCacheItem, index, "UI/Components/Headquarter/VitrualBattleItem", outer);
        t.transform.parent = outer;
        t.transform.localPosition = Vector3.zero;
        t.transform.localRotation = Quaternion.Euler(Vector3.zero);
        t.transform.localScale = Vector3.one;
        t.OnStartAction = onItemStartHandler;

        UnityHelper.SetGOActive(t, true);
        return t;
    }
}
