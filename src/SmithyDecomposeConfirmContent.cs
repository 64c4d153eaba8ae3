/*
 * Shows the confirmation for decomposing a chosen set of items. RenewData opens the panel, sorts
 * the items by rarity from highest, and draws one pooled row per item along with icons for each
 * forge coin type and one extra item gained. Confirm passes the list to the
 * SmithyBuildingController found in the scene and closes the panel. OnDisable clears the list, so
 * the panel has nothing to show until RenewData runs again.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using Destiny.Game;
using Destiny.Framework;

public class SmithyDecomposeConfirmContent : EffectAnimator
{
    /// <summary>
    /// Pool of rows reused by index; renewDisplay hides them all before showing one row per current
    /// item.
    /// </summary>
    public List<SmithyDecomposeItem> list_cache_items = new List<SmithyDecomposeItem>();

    public GameValueIcon iconCoin;
    public GameValueIcon iconBlurCoin;
    public GameValueIcon iconPurpleCoin;
    public GameValueIcon iconItemCoin;

    public UIGrid gridCoinOuter;

    public UIGrid GridItemOuter;

    public GameObject BtnConfirm;

    public UIScrollView GridScroller;

    private List<Item> listSelectItems = new List<Item>();
    private SmithyBuildingController _controller;
    private void Start()
    {
        UIEventListener.Get(BtnConfirm).onClick = OnConfirmClick;
        // The controller must already be in the scene when Start runs, because the confirm click
        // calls it without a check.
        _controller = FindObjectOfType<SmithyBuildingController>();
    }
    public void RenewData(List<Item> selectItems)
    {
        NGUITools.SetActive(gameObject, true);
        // ToList makes a sorted copy, so the caller's list keeps its order and is not cleared
        // later by OnDisable.
        listSelectItems = selectItems.OrderByDescending(t => t.Data.Rarity).ToList();
        renewDisplay();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        listSelectItems.Clear();
    }

    void renewDisplay()
    {
        int count = list_cache_items.Count;
        for (int i = 0; i < count; i++)
        {
            NGUITools.SetActive(list_cache_items.Get(i).gameObject, false);
        }

        count = listSelectItems.Count;
        List<GameValue> datas = new List<GameValue>();

        List<Item> items = new List<Item>();
        for (int i = 0; i < count; i++)
        {
            Item el = listSelectItems.Get(i);

            SmithyDecomposeItem item = _getItem(i);
            item.SetData(el);

            // Only weapons of Legendary rarity or higher add the extra item, using the item's own
            // count. Only the first entry of that list is shown, in iconItemCoin.
            if (el.IsEquip && el.Data.EquipPosition == EquipPosition.Weapon && el.Data.Rarity >= Rarity.Legendary)
            {
                ItemHelper.AddItem(items, new Item(GlobalVar.PurpleEquipDecomposeGainItem, el.Number), null);
            }
         }

        datas = SmithyUIHelper.GetDecomposeForgeValue(listSelectItems);

        GameValue coin = datas.Find(t => t.Type == GameValueType.ForgeCoin);
        // Each coin icon is shown only when the computed values contain that coin type; SetData
        // still receives null when the type is absent.
        UnityHelper.SetGOActive(iconCoin, coin != null);
        iconCoin.SetData(coin);

        GameValue blueCoin = datas.Find(t => t.Type == GameValueType.ForgeCoinBlue);
        UnityHelper.SetGOActive(iconBlurCoin, blueCoin != null);
        iconBlurCoin.SetData(blueCoin);
        
        GameValue purpleCoin = datas.Find(t => t.Type == GameValueType.ForgeCoinPurple);
        UnityHelper.SetGOActive(iconPurpleCoin, purpleCoin != null);
        iconPurpleCoin.SetData(purpleCoin);

        Item extraItem = items.Get(0);
        UnityHelper.SetGOActive(iconItemCoin, extraItem != null);
        iconItemCoin.SetData(extraItem);

        gridCoinOuter.Reposition();
        GridItemOuter.Reposition();

        // Switching the scroll view off and on after the grids are laid out, then resetting its
        // position, makes it start again from its first row for the new content.
        GridScroller.gameObject.SetActive(false);
        GridScroller.gameObject.SetActive(true);
        GridScroller.ResetPosition();
    }

    public override void OnOpenFinished()
    {
        base.OnOpenFinished();
        //解决从下往上打开，滚动视图bug。
        GridScroller.gameObject.SetActive(false);
        GridScroller.gameObject.SetActive(true);
    }

    void OnConfirmClick(GameObject go)
    {
        // SellAllReagent serializes the list during this call, so clearing it later in OnDisable
        // after Close does not change what was sent.
        _controller.SellAllReagent(listSelectItems);
        Close();
    }

    private SmithyDecomposeItem _getItem(int index)
    {
        // Gets the pooled row for this index under the item grid, then resets its local position
        // and rotation and shows it.
        SmithyDecomposeItem item = UnityHelper.CreateComponent<SmithyDecomposeItem>(list_cache_items, index, "UI/Components/Smithy/SmithyDecomposeItem", GridItemOuter.transform);
        item.transform.localPosition = Vector3.zero;
        item.transform.localRotation = Quaternion.Euler(Vector3.zero);
        NGUITools.SetActive(item.gameObject, true);
        return item;
    }
}
