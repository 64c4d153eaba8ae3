/*
 * Shows a reserve ore's icon and name from its item data, and the count the gamer holds as found
 * in the gamer's item list. The selection mark is a child object whose active state is Selected,
 * and a click reports this item to OnSelect.
 */
using System;
using Destiny.Game;
using UnityEngine;

/// <summary>
/// An ore the smithy can reserve; a click selects it through OnSelect.
/// </summary>
public class SmithyOreItem : MonoBehaviour, IDataFill
{
    public UISprite SpIcon;
    public UILabel TxtName;
    public UILabel TxtNumber;
    public GameObject SelectObj;

    public Action<SmithyOreItem, int> OnSelect;

    public ReserveItem OreData { get; private set; }

    /// <summary>
    /// With no data set yet this reads 0 rather than failing.
    /// </summary>
    public int ItemID { get { return OreData == null ? 0 : OreData.ItemID; } }

    public bool Selected
    {
        get { return SelectObj.activeSelf; }
        set { NGUITools.SetActive(SelectObj, value); }
    }

    public void SetData(object obj)
    {
        OreData = (ReserveItem)obj;
        ItemSource data = OreData.Data;
        SpIcon.spriteName = data == null ? string.Empty : data.Icon;
        TxtName.text = data == null ? string.Empty : data.Name;
        TxtNumber.text = ItemHelper.GetItemNumber(LocalCache.Gamer.ItemList, OreData.ItemID).ToString();
    }

    void OnClick()
    {
        // The int passed along is always 2 from this item.
        if (OnSelect != null) OnSelect(this, 2);
    }
}
