using Destiny.Game;
using UnityEngine;

// A stone (fragment) a secret realm may drop: its icon, name and number.
public class StoneIcon : MonoBehaviour
{
    public UISprite spIcon;
    public UILabel TxtName;
    public UILabel TxtNumber;

    public void SetData(Item item)
    {
        if (item == null || item.Data == null) return;
        if (spIcon != null) UIHelper.SetIcon(spIcon, item.Data.Icon, string.Empty);
        if (TxtName != null) TxtName.text = item.Data.Name;
        if (TxtNumber != null) TxtNumber.text = item.Number.ToString();
    }
}
