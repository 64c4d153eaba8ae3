/*
 * Shows one sell group and tracks which of its crystals are chosen. SetData keeps the group's
 * list, titles it with the order number, and rebuilds the cells through _getItem, which places
 * each cell under GridOuter and hooks its click. A click toggles one cell and reports the new
 * state and the crystal to OnItemClickAction. SetSelect and GetMoJingList change many cells at
 * once without calling it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Game;
using UnityEngine;

/// <summary>
/// One group of crystals to sell, under its title; a crystal clicked is chosen or left, and
/// OnItemClickAction hears which.
/// </summary>
public class MoJingSellOrderItem : MonoBehaviour
{
    public UILabel TxtTitle;
    public UIGrid GridOuter;

    public Action<bool, MoJing_UI> OnItemClickAction;

    private List<MoJing_UI> _moJingList = new List<MoJing_UI>();
    private List<MoJingForgeListItem> _itemList = new List<MoJingForgeListItem>();

    public void SetData(int order, List<MoJing_UI> moJingList)
    {
        _moJingList = moJingList;
        TxtTitle.text = order.ToString();
        UnityHelper.ReShow(_itemList, moJingList, _getItem);
        GridOuter.Reposition();
    }

    public void SetSelect(bool isSelect)
    {
        _itemList.ForEach(t => t.IsSelected = isSelect);
    }

    /// <summary>
    /// The group's crystals of the rarity, which are then chosen.
    /// </summary>
    public List<MoJing_UI> GetMoJingList(Rarity rarity)
    {
        List<MoJing_UI> list = _moJingList.Where(m => m.Data.Rarity == rarity).ToList();
        // The returned list comes from the stored crystals, not the cells, so crystals already
        // chosen are returned again.
        _itemList.ForEach(t => { if (t.myMojing != null && t.myMojing.Data.Rarity == rarity) t.IsSelected = true; });
        return list;
    }

    MoJingForgeListItem _getItem(int index)
    {
        MoJingForgeListItem item = UnityHelper.CreateComponent(_itemList, index, "UI/Components/Hero/MoJing/MoJingForgeListItem", GridOuter.transform);
        // Assigning rather than adding keeps a reused cell from gaining a second handler.
        UIEventListener.Get(item.gameObject).onClick = OnItemClick;
        return item;
    }

    void OnItemClick(GameObject go)
    {
        MoJingForgeListItem item = go.GetComponent<MoJingForgeListItem>();
        if (item.myMojing == null) return;
        // The cell is toggled first so the callback gets the new state.
        item.IsSelected = !item.IsSelected;
        if (OnItemClickAction != null) OnItemClickAction(item.IsSelected, item.myMojing);
    }
}
