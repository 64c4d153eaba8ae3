/*
 * Picks the shop for a ShopType, draws its sales from ShopHelper at once, and asks the server for
 * fresh data. While enabled, the component is bound to ClientNotifier, so query and buy replies
 * reach OnShopRenew and redraw the grid. A click opens the detail panel, and its confirm sends a
 * buy request carrying the sale's index.
 */
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

/// <summary>
/// A shop paid in a special currency (smithy coins, canteen coins, ...): its goods, bought after
/// their detail is confirmed.
/// </summary>
public class SPShopContent : MonoBehaviour
{
    public UIGrid GridOuter;
    public GoodsDetailContent DetailContent;

    private int _shopID;
    private List<AcademyShopItem> _itemList = new List<AcademyShopItem>();

    void OnEnable()
    {
        // Unbinding in OnDisable pairs with this call, so a disabled shop gets no reply events and
        // does not redraw.
        ClientNotifier.GetInstance().Bind(this);
    }

    void OnDisable()
    {
        ClientNotifier.GetInstance().Unbind(this);
    }

    /// <summary>
    /// Shows the shop of the type and asks the server for its goods.
    /// </summary>
    public void InitData(ShopType type)
    {
        ShopSource source = SourceCache<ShopSource>.GetSourceList().Find(s => s.Type == type);
        // When no shop has that type, the ID becomes 0, and the query below still goes out with 0.
        _shopID = source == null ? 0 : source.ShopID;
        // Drawing before the request shows whatever is already held for this shop while the reply
        // is pending.
        RenewData();
        ClientHelper.SendRequest(this, GameRequestType.ShopQuery, _shopID);
    }

    [Observer(GameLogType.ShopQuery)]
    [Observer(GameLogType.ShopBuyItem)]
    public void OnShopRenew(GameEvent evt)
    {
        RenewData();
    }

    void RenewData()
    {
        Shop shop = ShopHelper.GetShop(_shopID);
        // A shop that is not yet held becomes an empty sale list.
        UnityHelper.ReShow(_itemList, shop == null ? new List<ShopSale>() : shop.SaleList, _getItem);
        GridOuter.Reposition();
    }

    AcademyShopItem _getItem(int index)
    {
        AcademyShopItem item = UnityHelper.CreateComponent(_itemList, index, "UI/Components/Academy/AcademyShopItem", GridOuter.transform);
        // The click handler is attached when an item is created here, so each item gets one
        // handler however often the grid is redrawn.
        UIEventListener.Get(item.gameObject).onClick = OnItemClick;
        return item;
    }

    void OnItemClick(GameObject go)
    {
        ShopSale sale = go.GetComponent<AcademyShopItem>().saleData;
        NGUITools.SetActive(DetailContent.gameObject, true);
        // OnBuy later gets sale.Index and sends it to the server, not the item's position in the
        // grid.
        DetailContent.RenewItem(TranslationHelper.Translate("Msg_DHWP"), SourceCache<ItemSource>.GetSource(sale.ItemID), sale.CostType, sale.CostValue, OnBuy, sale.Index, TranslationHelper.Translate("Msg_DH"));
    }

    void OnBuy(int index)
    {
        ClientHelper.SendRequest(this, GameRequestType.ShopBuy, _shopID, index);
    }
}
