/*
 * Applies shop replies from the server. Full shop snapshots for a query or manual refresh go to
 * ShopHelper.UpdateShopList, and a purchase reply patches the stack of the bought item in the
 * cached shop. Each handler then notifies listeners, passing the shop ID first.
 */
#region Using directives

using System;
using System.Collections.Generic;

using Destiny;
using Destiny.Framework;

using Destiny.Game;

#endregion

public static class ShopDispatcher
{
    #region 请求商店查询返回
    public static void ShopQuery(Message msg)
    {
        Shop shop = SerializationHelper.Deserialize<Shop>(CollectionHelper.Get<byte[]>(msg.Obj, 0));

        ShopHelper.UpdateShopList(shop);

        GameEvent param = new GameEvent();

        param.addArgs(shop.ShopID);

        MessageHelper.NotifyAll(msg, param);
    }
    #endregion

    #region 请求商店购买道具返回
    public static void ShopBuyItem(Message msg)
    {
        int shopID = CollectionHelper.Get<int>(msg.Int, 0);
        int index = CollectionHelper.Get<int>(msg.Int, 1);
        ShopSale sale = SerializationHelper.Deserialize<ShopSale>(CollectionHelper.Get<byte[]>(msg.Obj, 0));

        GameEvent param = new GameEvent();

        param.addArgs(shopID);
        param.addArgs(index);

        Shop shop = ShopHelper.GetShop(shopID);
        if (null != shop)
        {
            // Every sale with the matching Index gets the new Stack and is appended to the event,
            // so listeners see shopID, index and then the updated sale. If the shop isn't cached,
            // or no index matches, only the first two arguments are sent.
            for (int i = 0; i < shop.SaleList.Count; ++i)
            {
                if (shop.SaleList[i].Index == index)
                {
                    ShopSale shopSale = shop.SaleList[i];
                    shopSale.Stack = sale.Stack;
                    param.addArgs(shopSale);
                }
            }
        }

        MessageHelper.NotifyAll(msg, param);
    }
    #endregion

    #region 请求商店手动刷新返回
    public static void ShopRefresh(Message msg)
    {
        Shop shop = SerializationHelper.Deserialize<Shop>(CollectionHelper.Get<byte[]>(msg.Obj, 0));

        ShopHelper.UpdateShopList(shop);

        GameEvent param = new GameEvent();

        param.addArgs(shop.ShopID);

        MessageHelper.NotifyAll(msg, param);
    }
    #endregion
}
