/*
 * Lists the formation groups in a scrolling table and reports the one the player picks. RenewData
 * loads the group list once and rebuilds one item per group through _getItem. It then re-lays the
 * table and toggles the scroll view off and on. A click on an unlocked item marks it selected,
 * passes its GroupID to OnItemChooseAction and closes the window, while clicks on locked items are
 * ignored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class HeroGroupChooseContent : EffectAnimator
{
    public UILabel txtTitle;
    public UITable tableOuter;
    public UIScrollView mScroller;

    private HeroGroupChooseItem mChooseItem;
    private List<HeroGroupChooseItem> listChooseItems = new List<HeroGroupChooseItem>();
    private List<GroupSource> mGroupList;

    public Action<int> OnItemChooseAction;

    void Start()
    {
        txtTitle.text = TranslationHelper.Translate("Msg_XZZH");
    }

    #region Methods

    public void RenewData(int groupID,List<int> formationHeroID)
    {
        if (mGroupList == null)
        {
            // The list is built once, keeping groups with SourceVersion of 0 or more, and later
            // calls reuse the cached list.
            mGroupList = SourceCache<GroupSource>.GetSourceList().Where(t => t.SourceVersion >= 0).ToList();
        }
        // ReShow matches listChooseItems to mGroupList, creating missing items through _getItem
        // and filling each one from its group.
        UnityHelper.ReShow(listChooseItems, mGroupList, _getItem, null);
        tableOuter.Reposition();
        UnityHelper.SetGOActive(mScroller, false); // Reset panel
        UnityHelper.SetGOActive(mScroller, true);

        if (groupID != 0)
        {
            var item = listChooseItems.Find(t => t.GroupID == groupID);
        }
    }

    #endregion

    #region EventHandler

    private void onItemClick(GameObject go)
    {
        HeroGroupChooseItem item = go.GetComponent<HeroGroupChooseItem>();
        //如果是没解锁，则不允许点击
        if (item.IsLocked)
        {
            return;
        }
        // The item is marked selected before the callback runs and the window closes.
        setCurChooseItem(item);

        if (OnItemChooseAction != null)
        {
            OnItemChooseAction(item.GroupID);
        }

        Close(null);
    }

    #endregion

    private void setCurChooseItem(HeroGroupChooseItem item, List<int> formationIDs = null)
    {
        if (mChooseItem != null)
        {
            // Only one item shows the selection mark at a time; formationIDs is null here, so
            // RenewFormationHeroList returns without redrawing.
            mChooseItem.IsSelected = false;
        }
        mChooseItem = item;
        mChooseItem.IsSelected = true;
        mChooseItem.RenewFormationHeroList(formationIDs);
    }

    private HeroGroupChooseItem _getItem(int index)
    {
        // Each item is created from the prefab under the table and reset to a local zero position
        // and rotation so the table's layout sets where it sits.
        HeroGroupChooseItem item = UnityHelper.CreateComponent<HeroGroupChooseItem>(listChooseItems, index, "UI/Components/Hero/Group/HeroGroupChooseItem", tableOuter.transform);
        item.transform.localPosition = Vector3.zero;
        item.transform.localRotation = Quaternion.Euler(Vector3.zero);
        UIEventListener.Get(item.gameObject).onClick = onItemClick;
        return item;
    }
}
