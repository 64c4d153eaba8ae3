/*
 * Display-only activity panel. SetData treats obj as a string key and looks up the title, two
 * descriptions and item IDs through ActivityUIHelper. It shows each item as a count-1 icon under
 * ItemRoot, with icons supplied by _getItemIcon. The item block is deactivated when there are no
 * IDs. The table is repositioned last so the layout reflects the updated heights.
 */
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;
using System.Linq;

public class OnlyShowItem : MonoBehaviour, IDataFill
{
    public List<ItemIcon> list_item = new List<ItemIcon>();

    public UISprite BG;
    public UILabel TitleLabel;
    public UILabel Description;
    public Transform ItemObject;
    public UILabel ItemLabel;
    public Transform ItemRoot;

    public Destiny.Game.OnlyShowItem_UI Data;

    public UILabel Description1;

    public UITable Table;

    void Start()
    {
        ItemLabel.text = TranslationHelper.Translate("Msg_LBBHYXJL");
    }

    public void SetData(object obj)
    {
        // For non-string input, obj as string gives null, and that null is what gets passed to the
        // lookup.
        var data = ActivityUIHelper.GetOnlyShowItemData(obj as string);
        Data = data;
        TitleLabel.text = data.Title;
        Description.text = data.Description1;
        Description1.text = data.Description2;
        if (data.ItemIDList.Count > 0)
        {
            var itemList = data.ItemIDList.Select(i => new Item(i, 1)).ToList();
            // ReShow is given _getItemIcon as the icon source for each index.
            UnityHelper.ReShow(list_item, itemList, _getItemIcon);
            UnityHelper.RepositionUITable(ItemRoot.gameObject);
            NGUITools.SetActive(ItemObject.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(ItemObject.gameObject, false);
        }

        if (string.IsNullOrEmpty(data.Description2))
        {
            // Zero height keeps an empty second description from taking space when Table
            // repositions.
            Description1.height = 0;
        }
        
        Table.Reposition();
    }

    private void RenewHeight()
    {
    }

    private ItemIcon _getItemIcon(int index)
    {
        ItemIcon icon = UnityHelper.GetOrCreateNewComponent(list_item, index,
          () =>
          {
              // New icons are loaded from the ItemIcon prefab, parented to ItemRoot at its origin,
              // scaled to 0.6 and set to show tips.
              GameObject itemIcon = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/ItemIcon");
              itemIcon.transform.parent = ItemRoot;
              itemIcon.transform.localPosition = Vector3.zero;
              itemIcon.transform.localScale = Vector3.one*0.6f;
              var ic = itemIcon.GetComponent<ItemIcon>();
              ic.ShowTip = true;
              return ic;
          });
        return icon;
    }
}
