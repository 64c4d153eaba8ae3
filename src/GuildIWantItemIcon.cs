/*
 * Wraps an ItemIcon for one material with its count shown, dimming it to half alpha when the held
 * number is zero or the item is null, plus a selection marker.
 */
using Destiny.Game;
using UnityEngine;

public class GuildIWantItemIcon : MonoBehaviour, IDataFill
{
    public Transform transSelect;

    public ItemIcon Item;

    public void SetData(object obj)
    {
        Item.SetData(obj);
        Item.NeedNum = true;
        int gamerItemCount = Item.Item == null ? 0 : Item.Item.Number;
        Item.SetAlpha(gamerItemCount <= 0 ? 0.5f : 1f);
    }

    public bool IsSelected
    {
        set
        {
            transSelect.localScale = value ? Vector3.one : Vector3.zero;
        }
    }
}
