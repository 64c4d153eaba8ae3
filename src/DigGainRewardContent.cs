/*
 * Shows a list of gained items as icons under transOuter. RenewData passes the items to
 * UnityHelper.ReShow with _getItem as the icon factory and then lays the table out again.
 */
using Destiny.Framework;
using Destiny.Game;
using System.Collections.Generic;
using UnityEngine;

public class DigGainRewardContent : EffectAnimator
{
    public Transform transOuter;

    private List<ItemIcon> listItems = new List<ItemIcon>();

    public void RenewData(List<Item> listItem)
    {
        UnityHelper.ReShow(listItems, listItem, _getItem);
        UnityHelper.RepositionUITable(transOuter.gameObject);
    }

    private ItemIcon _getItem(int index)
    {
        var itemIcon = UnityHelper.CreateComponent<ItemIcon>(listItems, index, "UI/Components/ItemIcon", transOuter);
        itemIcon.NeedNum = true;
        itemIcon.ShowTip = true;

        // Rotation is reset to identity so each icon sits upright under its parent.
        itemIcon.transform.localRotation = Quaternion.Euler(Vector3.zero);
        return itemIcon;
    }

}
