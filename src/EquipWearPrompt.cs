/*
 * Shows one item as an icon under ItemListRoot and reuses icons cached in list_Item across calls.
 */
using UnityEngine;
using System.Collections.Generic;
using Destiny.Game;
using Destiny.Framework;

public class EquipWearPrompt : MonoBehaviour {

    public Transform ItemListRoot;

    List<ItemIcon> list_Item = new List<ItemIcon>();

    public void SetData(Item item) {

        // The item is wrapped in a one-element list to fit the list-based ReShow. _getItemIcon
        // supplies the icon.
        UnityHelper.ReShow<ItemIcon, Item>(list_Item, new List<Item>() { item }, _getItemIcon);
        UnityHelper.RepositionUITable(ItemListRoot.gameObject);
    }


    private ItemIcon _getItemIcon(int index) {
        // The delegate builds a new icon from the "UI/Components/ItemIcon" prefab when the list
        // has none at this index.
        ItemIcon itemIcon = UnityHelper.GetOrCreateNewComponent(list_Item, index, delegate() {
            GameObject itemPrefab = AssetBundleLoader.getInstance().GetLoadGameObject("UI/Components/ItemIcon", null) as UnityEngine.GameObject;
            GameObject itemObj = GameObject.Instantiate(itemPrefab);
            itemObj.transform.parent = ItemListRoot;
            // Assigning transform.parent keeps the world transform, so local scale and position
            // are reset to sit cleanly in the list.
            itemObj.transform.localScale = Vector3.one;
            itemObj.transform.localPosition = Vector3.zero;
            return itemObj.GetComponent<ItemIcon>();
        });
        return itemIcon;
    }


}
