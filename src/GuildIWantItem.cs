/*
 * Renders one treasure entry from an ItemSource: its name and one icon per material, each carrying
 * how many of that material the local gamer holds. Icons are fetched by index from a list under
 * transItemOuter, and a click on any icon is forwarded through OnItemFragClick. SetData ignores a
 * null source and keeps the previous DigItem.
 */
using Destiny.Framework;
using Destiny.Game;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GuildIWantItem : MonoBehaviour, IDataFill
{
    public UILabel txtTreasureName;

    public Transform transItemOuter;

    public Action<GuildIWantItemIcon> OnItemFragClick;

    private List<GuildIWantItemIcon> listItemIcon = new List<GuildIWantItemIcon>();

    private ItemSource DigItem;

    public void SetData(object obj)
    {
        ItemSource data = (ItemSource)obj;
        if (data == null)
        {
            return;
        }
        DigItem = data;
        renewData(data);
    }

    private void renewData(ItemSource data)
    {
        txtTreasureName.text = data.Name; //宝物名称

        // Each material becomes an Item whose number is the gamer's held count, not the amount the
        // recipe requires.
        List<Item> ItemList = data.MaterialList.Select(t => new Item(t.ItemID, LocalCache.Gamer.ItemList.GetItemNumber(t.ItemID))).ToList();
        for (int i = 0; i < ItemList.Count; i++)
        {
            Item item = ItemList.Get(i);
            GuildIWantItemIcon fragitem = _getItem(i);
            fragitem.SetData(item);
        }

        transItemOuter.gameObject.RepositionUITable();
    }

    private void onItemClick(GameObject go)
    {
        var fragitem = go.GetComponent<GuildIWantItemIcon>();
        if (fragitem == null)
        {
            return;
        }
        if (OnItemFragClick != null)
        {
            OnItemFragClick(fragitem);
        }
    }

    private GuildIWantItemIcon _getItem(int index)
    {
        GuildIWantItemIcon item = listItemIcon.CreateComponent(index, "UI/Components/Guild/GuildIWantItemIcon", transItemOuter);
        // Rotation is reset and the click handler reassigned each time a slot is fetched;
        // assigning onClick with = replaces any earlier handler instead of stacking a second one.
        item.transform.localRotation = Quaternion.Euler(Vector3.zero);
        UIEventListener.Get(item.gameObject).onClick = onItemClick;
        return item;
    }
}
