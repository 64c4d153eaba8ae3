/*
 * Loop-list cell that shows one Item through an ItemIcon created from a prefab on first use. A
 * null item hides the icon by scaling it to zero instead of destroying it. The ItemIcon getter
 * restores a scale of one on every access, so the next non-null SetData shows the icon again.
 */
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class PackageItem : LoopItem, IDataFill
{
    private ItemIcon _itemIcon;
    public Item ItemData;

    public override void SetData(object obj)
    {
        // ItemData is set even when null, so click handlers see no item for an empty cell.
        ItemData = (Item)obj;
        if (obj == null)
        {
            if (_itemIcon != null)
            {
                _itemIcon.transform.localScale = Vector3.zero;
            }
            return;
        }
        ItemIcon.SetData(obj);
    }

    public ItemIcon ItemIcon
    {
        get
        {
            if (_itemIcon == null)
            {
                GameObject _go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/ItemIcon", 0, 0, 0);
                _go.transform.parent = this.transform;
                _go.transform.localPosition = Vector3.zero;
                _go.transform.localScale = Vector3.one;
                _itemIcon = _go.GetComponent<ItemIcon>();
                // NeedNum is set only once, when the icon is created.
                _itemIcon.NeedNum = true;
            }
            _itemIcon.transform.localScale = Vector3.one;
            return _itemIcon;
        }
    }
}
