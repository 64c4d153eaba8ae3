/*
 * Shows one row of MoJing suits in one of two styles. One style is a grid of MoJingSuitIconItem
 * icons and the other is a list of MoJingSuitListItem rows. showIcon in SetData chooses the style.
 * Both kinds are kept in their own caches, which are filled through UnityHelper.ReShow with the
 * matching factory. SetData resets both caches, fills only the chosen one, then calls
 * SetAllShowState. That call scales the row to zero when every shown entry is hidden and showAll
 * is off. RenewData re-targets the entries to another position, and clicks leave through
 * OnItemClickAction.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Destiny.Game;
using Destiny.Framework;

public class MoJingSuitLineItem : MonoBehaviour 
{
    public UILabel txtOrder;
    public UIGrid gridItemOuter;

    public Action<MoJingSuitSource> OnItemClickAction;

    List<MoJingSuitIconItem> listCacheIconItems = new List<MoJingSuitIconItem>();
    List<MoJingSuitListItem> listCacheListItems = new List<MoJingSuitListItem>();

    MoJingSuitData_UI mSuitDataUI;
    Hero mHero;
    int mPosition;
    MoJingConfigType mConfigType;

    // 是否显示icon
    bool bShowIcon = false;

    bool isFirst = true;

    public void SetData(MoJingSuitData_UI argSuitDataUI, Hero argHero, int argPosition, MoJingConfigType argConfigType, bool showIcon, bool showAll = false)
    {
        // SetAllShowState reads bShowIcon to pick the cache it checks, so the flag is stored
        // before anything else.
        this.bShowIcon = showIcon;

        mSuitDataUI = argSuitDataUI;
        mHero = argHero;
        mPosition = argPosition;
        mConfigType = argConfigType;

        // A null data set hides the row and returns before any caption or entries are built.
        UnityHelper.SetGOActive(this, mSuitDataUI != null);

        if (mSuitDataUI == null)
        {
            return;
        }

        txtOrder.text = mSuitDataUI.Order + TranslationHelper.Translate("Msg_Jnn") + mSuitDataUI.PVPType;

        // Both caches are reset so that entries of the style not chosen this time do not keep old
        // data.
        listCacheIconItems.ForEach(t =>
        {
            t.Reset();
        });

        listCacheListItems.ForEach(t =>
        {
            t.Reset();
        });

        if (showIcon)
        {
            UnityHelper.ReShow(listCacheIconItems, argSuitDataUI.SuitDataList, _getIconItem);

            listCacheIconItems.ForEach(t =>
            {
                t.RenewData(argHero.HeroID, argPosition, argConfigType, showAll);
            });
        }
        else
        {
            UnityHelper.ReShow(listCacheListItems, argSuitDataUI.SuitDataList, _getListItem);
            listCacheListItems.ForEach(t =>
            {
                t.RenewData(argHero.HeroID, argPosition, argConfigType, showAll);
            });
        }

        // This must run after the entries are renewed, because it reads their IsHide state.
        SetAllShowState(showAll);

        gridItemOuter.Reposition();
    }

    /// <summary>
    /// Position 0 only resets both caches and returns, leaving every entry cleared. For any other
    /// position, suitID 0 renews every entry in both caches. A nonzero suitID renews only the
    /// entries whose SuitID matches. Renewed entries always get showAll set to true. mHero and
    /// mConfigType come from the last SetData.
    /// </summary>
    public void RenewData(int suitID, int position)
    {
        if (position == 0)
        {
            listCacheIconItems.ForEach(t =>
            {
                t.Reset();
            });

            listCacheListItems.ForEach(t =>
            {
                t.Reset();
            });

            return;
        }

        listCacheIconItems.ForEach(t =>
        {
            t.Reset();
        });

        listCacheListItems.ForEach(t =>
        {
            t.Reset();
        });

        List<MoJingSuitIconItem> list = suitID != 0 ? listCacheIconItems.FindAll(t => { return t.SuitID == suitID; }) : listCacheIconItems;

        list.ForEach(t =>
        {
            t.RenewData(mHero.HeroID, position, mConfigType, true);
        });

        List<MoJingSuitListItem> listSuit = suitID != 0 ? listCacheListItems.FindAll(t => { return t.SuitID == suitID; }) : listCacheListItems;

        listSuit.ForEach(t =>
        {
            t.RenewData(mHero.HeroID, position, mConfigType, true);
        });
    }

    /// <summary>
    /// With allShow the row is always shown at full scale. Otherwise the row checks only the cache
    /// chosen by bShowIcon and stops at the first entry that is not hidden. If no such entry is
    /// found, the scale becomes zero. An empty cache therefore also gives scale zero. Scaling hides
    /// the row visually but leaves its GameObject active.
    /// </summary>
    void SetAllShowState(bool allShow)
    {
        if (allShow)
        {
            transform.localScale = Vector3.one;
        }
        else
        {
            bool isAllNotActive = true;

            if (bShowIcon)
            {
                for (int i = 0; i < listCacheIconItems.Count; i++)
                {
                    MoJingSuitIconItem item = listCacheIconItems.Get(i);

                    if (!item.IsHide)
                    {
                        isAllNotActive = false;
                        break;
                    }
                }
            }
            else
            {
                for (int i = 0; i < listCacheListItems.Count; i++)
                {
                    MoJingSuitListItem item = listCacheListItems.Get(i);

                    if (!item.IsHide)
                    {
                        isAllNotActive = false;
                        break;
                    }
                }
            }

            transform.localScale = isAllNotActive ? Vector3.zero : Vector3.one;
        }
    }

    /// <summary>
    /// Relays a click from an icon or list entry to the row's listener, if one is set.
    /// </summary>
    void onSuitItemClick(MoJingSuitSource data)
    {
        if (OnItemClickAction != null)
        {
            OnItemClickAction(data);
        }
    }

    MoJingSuitIconItem _getIconItem(int index)
    {
        MoJingSuitIconItem item = UnityHelper.CreateComponent<MoJingSuitIconItem>(listCacheIconItems, index,
            "UI/Components/Hero/MoJing/MoJingSuitIconItem", gridItemOuter.transform);
        item.OnClickAction = onSuitItemClick;

        return item;
    }

    /// <summary>
    /// This factory mirrors _getIconItem for list rows: it creates or fetches an entry by index
    /// under the same grid and wires it to the same click relay.
    /// </summary>
    MoJingSuitListItem _getListItem(int index)
    {
        MoJingSuitListItem item = UnityHelper.CreateComponent<MoJingSuitListItem>(listCacheListItems, index,
            "UI/Components/Hero/MoJing/MoJingSuitListItem", gridItemOuter.transform);
        item.OnClickAction = onSuitItemClick;

        return item;
    }
}
