/*
 * Shows one reward tier: an icon and a title chosen by level, and the items of a drop group as
 * pooled ItemIcon children of a table. RenewData activates the row and fills both parts. Items are
 * sorted by type, then by rarity descending, then by item ID before they are placed.
 */
using UnityEngine;
using System.Linq;
using Destiny.Framework;
using Destiny.Game;
using System.Collections.Generic;

public class WantedRewardListItem : MonoBehaviour {
    public UISprite spIcon;
    public UILabel txtTitle;
    public UITable gridOuter;
    public UIWidget transContainer;

    private List<ItemIcon> listItemIcon = new List<ItemIcon>();

    public void RenewData(int dropID,int level)
    {
        UnityHelper.SetGOActive(this, true);

        renewTitle(level);
        renewDropList(dropID);
    }

    void renewTitle(int level)
    {
        UIHelper.SetIcon(spIcon, "tab_icon_" + level, "tab_icon_1");
        // The title uses level + 1 for the wanted type, while the icon uses level directly and
        // falls back to tab_icon_1.
        txtTitle.text = string.Format(TranslationHelper.Translate("Msg_TJLJLTITLE"), WantedHelper.GetWantedType(level + 1));
    }

    void renewDropList(int dropGroupID)
    {
        List<ItemDrop_UI> listDrop = ItemDropHelper.GetAllDropUIItemList(SourceCache<ItemDropGroupSource>.GetSource(dropGroupID));

        var listItemDrop = listDrop.OrderBy(t => t.Data.Type).ThenByDescending(t => t.Data.Rarity).ThenBy(t => t.ItemID).ToList();

        Dictionary<ItemType, int> dType = new Dictionary<ItemType, int>();
        int total = 0;
        // Loops over the larger of the pool and the drop list so that spare pooled icons get
        // hidden.
        int imax = Mathf.Max(listItemIcon.Count, listItemDrop.Count);
        for (int i = 0; i < imax; i++)
        {
            ItemIcon icon = _getItemIcon(i);
            if (listItemDrop.Count > i)
            {
                ItemDrop_UI itemDrop = listItemDrop.Get(i);
                dType.Increase(itemDrop.Data.Type, 1);
                // At most six items of each type are shown; extra items are skipped, and their
                // icon stays hidden because _getItemIcon deactivates it.
                if (dType.Get(itemDrop.Data.Type, 0) > 6)
                    continue;

                UnityHelper.SetGOActive(icon, true);
                icon.SetData(itemDrop);
                icon.SetItemNumber(UIHelper.getTxtNumber(itemDrop));
                total++;
                // Stops once twelve items are shown.
                if (total >= 12)
                    break;
            }
            else
            {
                UnityHelper.SetGOActive(icon, false);
            }
        }

        // The container is 132 square when the count is not a multiple of six, for example 7
        // items, and 2 square for 0, 6 or 12.
        transContainer.width = total % 6 != 0 ? 132 : 2;
        transContainer.height = total % 6 != 0 ? 132 : 2;
        gridOuter.Reposition();
    }

    ItemIcon _getItemIcon(int index)
    {
        var itm = UnityHelper.CreateComponent<ItemIcon>(listItemIcon, index, "UI/Components/ItemIcon", gridOuter.transform);
        itm.transform.localRotation = Quaternion.Euler(Vector3.zero);
        itm.transform.localScale = Vector3.one;
        // Each fetched icon is moved to second-to-last among the table's children; it also starts
        // hidden, with tips and counts enabled.
        itm.transform.SetSiblingIndex(Mathf.Max(0, gridOuter.transform.childCount - 2));
        itm.ShowTip = true;
        itm.NeedNum = true;
        UnityHelper.SetGOActive(itm, false);

        return itm;
    }
}
