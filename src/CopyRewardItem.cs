/*
 * Shows one ItemReward through a lazily created ItemIcon child. The first read of itemIcon loads
 * the ItemIcon prefab under this transform at zero position and unit scale, and later reads reuse
 * it. A null reward neither sets nor creates the icon.
 */
using Destiny;
using Destiny.Core;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class CopyRewardItem : MonoBehaviour, IDataFill
{
    private ItemIcon _itemIcon;

    public void SetData(object obj)
    {
        ItemReward reward = (ItemReward)obj;
        if (reward != null)
        {
            itemIcon.SetReward(reward);
        }
    }

    public ItemIcon itemIcon
    {
        get
        {
            if (_itemIcon == null)
            {
                var go = AssetBundleLoader.getInstance().CreateGameObject( "UI/Components/ItemIcon", 0f, 0f, 0f );

                // Parented before the local position and scale are set, so they are relative to
                // this item.
                go.transform.parent = transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;

                _itemIcon = go.GetComponent<ItemIcon>();
            }
            return _itemIcon;
        }
    }
}
