/*
 * Shows the package items of one bag tag in a looped grid and switches tags through the tab
 * buttons under TabParent. A tab toggle that turns on reaches OnTabClick, which reloads the list
 * for that tab's Value. OnSliderEvent only switches the neighbouring tab's UIToggle on. Clicking
 * an item opens its detail through the package window controller, and hovering shows a tooltip.
 * Start fills listTabs, so slider events depend on it having run.
 */
using System.Collections;
using System.Collections.Generic;
using Destiny.Game;
using UnityEngine;
using System;

public class ItemListContent : MonoBehaviour
{
    private PackageWindowController _packageWindowController;
    public UIScrollView mScroll;
    public GameObject PackageList;
    public LoopGrid IconLoop;
    public Transform TabParent;

    /// <summary>
    /// The bag tag currently shown; RefreshItemList(-1) reloads this tag instead of switching.
    /// </summary>
    private int displayBagIndex = 0;
    List<TabButtonBase> listTabs;
    private TabButtonBase currentTab;

    List<PackageItem> listCacheItems = new List<PackageItem>();

    void Start()
    {
        _packageWindowController = FindObjectOfType<PackageWindowController>();
        listTabs = new List<TabButtonBase>();
        for (int i = 0, max = TabParent.childCount; i < max; i++)
        {
            var _tab = TabParent.GetChild(i).GetComponent<TabButtonBase>();
            listTabs.Add(_tab);
        }
    }

    /// <summary>
    /// Waits one frame before refreshing, for callers that start it as a coroutine.
    /// </summary>
    public IEnumerator RefreshItemListCoroutine(int index = -1)
    {
        yield return null;
        RefreshItemList(index);
    }

    public void RefreshItemList(int index)
    {
        // Example: RefreshItemList(2) stores 2, and a later RefreshItemList(-1) reloads tag 2.
        if (index == -1)
            index = displayBagIndex;
        displayBagIndex = index;
        List<Item> _list = ItemHelper.GetItemListByTag(index);
        // ReShow fills the cached PackageItems with the tag's items, creating cells through
        // _getItem when needed; the grid is then repositioned and the scroll view reset.
        listCacheItems.ReShow<PackageItem, Item>(_list, _getItem);
        this.IconLoop.gameObject.RepositionUITable();
        mScroll.ResetPosition();
    }

    public void OnTabClick(GameObject go)
    {
        // Clicks are ignored while the package window is not open.
        if (!_packageWindowController.IsOpened)
            return;
        var _toggle = go.GetComponent<UIToggle>(); ;
        // A toggle whose value is false is ignored, so only the tab being switched on reloads the
        // list.
        if (_toggle.value)
        {
            currentTab = go.GetComponent<TabButtonBase>();
            RefreshItemList(currentTab.Value);
        }

    }

    void OnItemClick(GameObject go)
    {
        PackageItem _item = go.GetComponent<PackageItem>();
        if (_item != null && _item.ItemData != null)
        {
            _packageWindowController.ShowItemDetail(_item.ItemData);
        }
    }

    void OnItemToolTip(GameObject go, bool isToolTip)
    {
        if (isToolTip)
        {
            PackageItem _item = go.GetComponent<PackageItem>();
            if (_item != null && _item.ItemData != null)
            {
                // Equips use ShowItemTip and all other types use ShowNewItemTip, both placed
                // crosswise to the icon.
                if (_item.ItemData.Data.Type == ItemType.Equip)
                {
                    Tip.ShowItemTip(_item.ItemData, go, TipPosition.Crosswise);
                }
                else
                {
                    Tip.ShowNewItemTip(_item.ItemData, go, TipPosition.Crosswise);
                }
            }
        }
        else
        {
            Tip.Hide();
        }
    }

    private void OnSliderEvent(Slider slider)
    {
        // Tab Values are clamped as if they were indices 0 to listTabs.Count-1, and then the tab
        // with that Value is looked up. Example: with 4 tabs and the current Value 3, Right gives
        // 4, which is clamped back to 3, so the same tab stays selected. With no current tab, the
        // start is 0, so Right selects Value 1.
        int tabIndex = currentTab == null ? 0 : currentTab.Value;
        if (slider == Slider.Right)
        {
            tabIndex++;
        }
        else if (slider == Slider.Left)
        {
            tabIndex--;
        }
        tabIndex = Mathf.Max(0, tabIndex);
        tabIndex = Mathf.Min(listTabs.Count - 1, tabIndex);
        // If no tab has that Value, currentTab becomes null and no toggle changes.
        currentTab = listTabs.Find((t) => { return t.Value == tabIndex; });
        if (currentTab != null)
        {
            var _curtog = currentTab.GetComponent<UIToggle>();
            _curtog.value = true;
        }
    }

    private PackageItem _getItem(int index)
    {
        PackageItem _cmp = listCacheItems.CreateComponent<PackageItem>(index, "UI/Components/Package/PackageItem", this.IconLoop.transform);
        // Assignment with = rather than += replaces any earlier handler, so reused cells never
        // stack duplicate listeners.
        UIEventListener.Get(_cmp.gameObject).onClick = OnItemClick;
        UIEventListener.Get(_cmp.gameObject).onTooltip = OnItemToolTip;
        return _cmp;
    }
}
