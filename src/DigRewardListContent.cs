/*
 * Previews the possible rewards of an item. Only when the item's effect ID equals 94 is the first
 * effect value used as a drop-group ID; that group's full drop list is sorted by descending
 * rarity, reduced to one entry per ItemID and shown as icons. For any other effect ID the current
 * icons are left as they are.
 */
using Destiny.Framework;
using Destiny.Game;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class DigRewardListContent : EffectAnimator
{
    public Transform transOuter;

    private List<ItemIcon> listItems = new List<ItemIcon>();

    public void RenewData(ItemSource item)
    {
        if (item.Effect.EffectID == 94)
        {
            int dropID = item.Effect.EffectValues.GetInt(0, 0);
            var dropGroup = SourceCache<ItemDropGroupSource>.GetSource(dropID);
            List<Item> listRewards = ItemDropHelper.GetAllDropItemList(dropGroup).OrderByDescending(t => t.Data.Rarity).ToList();

            List<Item> listDesplay = new List<Item>();
            for (int i = 0, m = listRewards.Count; i < m; i++)
            {
                Item reward = listRewards.Get(i);
                // Because the list is already sorted, the first entry seen for each ItemID is the
                // one kept, so duplicates further down are dropped.
                if (listDesplay.Has(t => t.ItemID == reward.ItemID))
                {
                    continue;
                }
                listDesplay.Add(reward);
            }

            UnityHelper.ReShow(listItems, listDesplay, _getItem);
            UnityHelper.RepositionUITable(transOuter.gameObject);
        }
    }

    private ItemIcon _getItem(int index)
    {
        var itemIcon = UnityHelper.CreateComponent<ItemIcon>(listItems, index, "UI/Components/ItemIcon", transOuter);
        itemIcon.NeedNum = true;
        itemIcon.ShowTip = true;

        // Rotation is reset to identity so each icon sits upright under transOuter.
        itemIcon.transform.localRotation = Quaternion.Euler(Vector3.zero);
        return itemIcon;
    }

}
