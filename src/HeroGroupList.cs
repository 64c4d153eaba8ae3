/*
 * Shows every group source with a non-negative SourceVersion as a table of group items, and opens
 * one shared editing panel when a slot of a group is clicked. The filtered source list is loaded
 * on the first RenewData and reused afterwards. While enabled, the component stays bound to the
 * client notifier, so group-renew events refresh the matching item.
 */
using UnityEngine;
using Destiny.Game;
using Destiny.Framework;
using System.Collections.Generic;
using System.Linq;

public class HeroGroupList : MonoBehaviour
{
    #region properties
    private List<HeroGroupItem> listGroupItem = new List<HeroGroupItem>();

    public UITable tableOuter;
    #endregion

    #region Fileds
    private List<GroupSource> mGroupList; 
    #endregion

    private void Start()
    {
        RenewData();
    }

    private void OnEnable()
    {
        // Binding here and unbinding in OnDisable means OnGamerGroupRenew receives events only
        // while the list is active.
        ClientNotifier.GetInstance().Bind<HeroGroupList>(this);
    }

    private void OnDisable()
    {
        ClientNotifier.GetInstance().Unbind<HeroGroupList>(this);
    }

    public void RenewData()
    {
        if(mGroupList == null)
        {
            mGroupList = SourceCache<GroupSource>.GetSourceList().Where(t => t.SourceVersion >= 0).ToList();
        }
        

        UnityHelper.ReShow<HeroGroupItem, GroupSource>(listGroupItem, mGroupList, _getItem);
        // Repositioning after the items are reshown lays the rows out for the current content.
        tableOuter.Reposition();
    }

    private void onAddActionHandler(GroupSource group ,int position)
    {
        UnityHelper.SetGOActive(SetGroupContent, true);
        SetGroupContent.RenewData(group, position);
    }

    #region SetGroupContent
    HeroGroupSetContent _setContent;
    public HeroGroupSetContent SetGroupContent
    {
        get
        {
            if(_setContent == null)
            {
                // Created on first use as a child of this list, then reused for every group.
                _setContent = UnityHelper.CreateContent<HeroGroupSetContent>(this, "UI/Components/Hero/Group/NewHeroGroupSetContent", transform);
            }

            return _setContent;
        }
    }
    #endregion

    [Observer(GameLogType.GamerGroupRenew)]
    public void OnGamerGroupRenew(GameEvent evt)
    {
        FormationGroup group = evt.GetObj<FormationGroup>(0);
        if(group == null)
        {
            return;
        }

        // An event for a group with no listed item is ignored.
        HeroGroupItem item = listGroupItem.Find(t => t.GroupID == group.GroupID);
        if(item != null)
        {
            item.RenewData(group);
        }
    }

    #region Help
    HeroGroupItem _getItem(int index)
    {
        HeroGroupItem item = UnityHelper.CreateComponent<HeroGroupItem>(listGroupItem, index, "UI/Components/Hero/Group/HeroGroupItem", tableOuter.transform);
        item.OnAddAction = onAddActionHandler;
        return item;
    }
    #endregion
}
