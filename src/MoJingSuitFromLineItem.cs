/*
 * Shows one row of MoJing suit sources: an order/PvP caption followed by a grid of
 * MoJingSuitFromIcon entries, one per entry of the row's SuitDataList. SetData stores the hero,
 * slot position and config type, builds the icons and gives each one those values. RenewData later
 * re-targets existing icons to another position. Icon clicks go through onSuitItemClick and out
 * via OnItemClickAction.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Destiny.Game;
using Destiny.Framework;

public class MoJingSuitFromLineItem : MonoBehaviour 
{
    public UILabel txtOrder;
    public UIGrid gridItemOuter;

    public Action<MoJingSuitSource> OnItemClickAction;

    List<MoJingSuitFromIcon> listCacheIconItems = new List<MoJingSuitFromIcon>();

    MoJingSuitData_UI mSuitDataUI;
    Hero mHero;
    int mPosition;
    MoJingConfigType mConfigType;

    // 是否显示icon
    bool bShowIcon = false;

    public void SetData(MoJingSuitData_UI argSuitDataUI, Hero argHero, int argPosition, MoJingConfigType argConfigType)
    {
        mSuitDataUI = argSuitDataUI;
        mHero = argHero;
        mPosition = argPosition;
        mConfigType = argConfigType;

        // A null data set hides the whole row and stops here. The fields above are still
        // overwritten with the null data.
        UnityHelper.SetGOActive(this, mSuitDataUI != null);

        if (mSuitDataUI == null)
        {
            return;
        }

        txtOrder.text = mSuitDataUI.Order +TranslationHelper.Translate("Msg_Jnn")+ mSuitDataUI.PVPType;

        // Icons come from listCacheIconItems, and _getIconItem is the factory for each index.
        UnityHelper.ReShow(listCacheIconItems, argSuitDataUI.SuitDataList, _getIconItem);

        listCacheIconItems.ForEach(t =>
        {
            t.RenewData(argHero.HeroID, argPosition, argConfigType);
        });

        // The grid is repositioned after the children change so that their layout follows the new
        // icon set.
        gridItemOuter.Reposition();
    }

    /// <summary>
    /// Every icon is reset first. A suitID of 0 then renews all icons. Any other value renews only
    /// the icons with that SuitID, so the rest stay in their reset state. For example, suitID 7
    /// renews just the SuitID-7 icons at the new position. This relies on mHero and mConfigType
    /// having been set by an earlier SetData.
    /// </summary>
    public void RenewData(int suitID, int position)
    {
        listCacheIconItems.ForEach(t =>
        {
            t.Reset();
        });

        List<MoJingSuitFromIcon> listSourceItems = suitID != 0 ? listCacheIconItems.FindAll(t => { return t.SuitID == suitID; }) : listCacheIconItems;

        listSourceItems.ForEach(t =>
        {
            t.RenewData(mHero.HeroID, position, mConfigType);
        });
    }

    /// <summary>
    /// Forwards an icon click to the row's listener. The null check lets the row run with no
    /// listener attached.
    /// </summary>
    void onSuitItemClick(MoJingSuitSource data)
    {
        if (OnItemClickAction != null)
        {
            OnItemClickAction(data);
        }
    }

    MoJingSuitFromIcon _getIconItem(int index)
    {
        MoJingSuitFromIcon item = UnityHelper.CreateComponent<MoJingSuitFromIcon>(listCacheIconItems, index,
            "UI/Components/Hero/MoJing/MoJingSuitFromIcon", gridItemOuter.transform);
        // Each icon this factory returns gets the row's click relay.
        item.OnClickAction = onSuitItemClick;

        return item;
    }
}
