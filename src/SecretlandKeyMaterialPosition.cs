/*
 * Shows one material slot. SetData displays an item's icon and name, SetUnknow shows a "?"
 * placeholder, and a null item hides the slot. Start wires click and tooltip handlers on the icon.
 * Both handlers read mItem and do nothing while it is null, so placeholder slots ignore input.
 */
using UnityEngine;
using Destiny.Game;
using Destiny.Framework;

public class SecretlandKeyMaterialPosition : MonoBehaviour
{
    public UISprite spIcon;
    public UILabel txtUnknowKey;
    public UILabel txtKeyName;

    private Item mItem;

    void Start()
    {
        UIEventListener.Get(spIcon.gameObject).onClick = onIconClick;
        UIEventListener.Get(spIcon.gameObject).onTooltip = onIconPress;
    }

    public void SetData(Item item)
    {
        mItem = item;
        if (item == null)
        {
            this.SetGOActive(false);
            return;
        }
        this.SetGOActive(true);
        spIcon.SetGOActive(true);
        spIcon.SetIcon(item.Data.Icon, "mijing_bk");
        txtKeyName.text = item.Data.Name;
        txtUnknowKey.text = string.Empty;
    }

    public void SetUnknow()
    {
        mItem = null;
        this.SetGOActive(true);
        txtUnknowKey.text = "?";
        txtKeyName.text = string.Empty;
        spIcon.SetGOActive(false);
    }

    void onIconClick(GameObject go)
    {
        if (mItem != null)
        {
            UIManager.OpenMaterialFromList(mItem);
        }
    }

    void onIconPress(GameObject go, bool isToolTip)
    {
        if (mItem == null)  return;
        if (isToolTip)
        {
            // The tooltip is shown while isToolTip is true and hidden when it turns false.
            Tip.ShowItemTip(mItem, go, TipPosition.Crosswise, true);
        }
        else
        {
            Tip.Hide();
        }
    }
}
