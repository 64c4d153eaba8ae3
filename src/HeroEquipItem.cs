/*
 * Shows an equipment's icon, frame and required level, taken either from an Equip_UI slot or
 * straight from an Item. NGUI's OnClick and OnPress messages are forwarded to the owner's
 * callbacks together with this object.
 */
using System;
using Destiny.Game;
using UnityEngine;

/// <summary>
/// The icon of an equipment; click and press go to the owner's handlers.
/// </summary>
public class HeroEquipItem : MonoBehaviour
{
    public UISprite SpIcon;
    public UISprite SpFrame;
    public UILabel TxtLevel;

    public Action<GameObject> OnItemClick;
    public Action<GameObject, bool> OnItemPress;

    public EquipPosition Position { get; private set; }

    public void SetData(Equip_UI equip)
    {
        // Position is taken from the slot first, so an empty slot still reports its slot after
        // Reset.
        Position = equip.Position;
        if (equip.Equip == null)
        {
            Reset();
            return;
        }
        SetItemData(new Item(equip.Equip.ItemID));
    }

    public void SetItemData(Item item)
    {
        ItemSource data = item.Data;
        if (data == null) return;
        // For an item, Position comes from its data and overrides the slot value SetData set. An
        // item with no data returns above and leaves the icon, frame and level unchanged.
        Position = data.EquipPosition;
        SpIcon.spriteName = data.Icon;
        SpFrame.spriteName = ItemUIHelper.GetItemRarityBottom(data.Rarity);
        TxtLevel.text = data.RequireLevel.ToString();
    }

    public void Reset()
    {
        SpIcon.spriteName = string.Empty;
        SpFrame.spriteName = string.Empty;
        TxtLevel.text = string.Empty;
    }

    void OnClick()
    {
        if (OnItemClick != null) OnItemClick(gameObject);
    }

    void OnPress(bool isPress)
    {
        if (OnItemPress != null) OnItemPress(gameObject, isPress);
    }
}
