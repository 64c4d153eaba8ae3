/*
 * NPC shop panel inside a room. RenewShopItem stores the room and NPC tag, sets the texts and
 * rebinds the pooled item views. RefreshItemSale redraws only when the update is for the NPC
 * currently shown. Clicking an item either reports it sold out or opens a confirm-buy panel, whose
 * callback sends the buy request with the stored room and tag. Disabling the panel notifies the
 * operation controller.
 */
using UnityEngine;
using System.Collections.Generic;
using Destiny.Core;
using Destiny;
using Destiny.Game;
using Destiny.Framework;
using Destiny.Mijing;

public class MijingShopContent : EffectAnimator
{
    #region About Control Property

    public UILabel TitleLabel;        //标题
    public UILabel TalkLabel;         //描述

    public Transform ShopItemRoot;    //物品ROOT

    #endregion About Control Property

    #region Local Cache

    /// <summary>
    /// Null until RenewShopItem runs; it is compared in RefreshItemSale and sent with each buy
    /// request.
    /// </summary>
    public string NPCTag = null;                //上次使用的NpcTag
    public int RoomID = 0;

    List<MijingShopItem> list_shopItem = new List<MijingShopItem>();  //物品

    #endregion Local Cache

    #region Mono

    protected override void OnDisable()
    {
        base.OnDisable();
        ClientNotifier.GetInstance().Notify<MijingOperationController>(GameLogType.MijingGetTouch, null);
    }

    #endregion Mono

    #region Method

    public void RenewShopItem(int roomID, string npcTag, string title, string content, List<MiJingShopItem> shopItemList)
    {
        RoomID = roomID;
        NPCTag = npcTag;
        TitleLabel.text = title;
        TalkLabel.text = content;

        // Binds the data list to pooled views in list_shopItem; _getShopSaleItem supplies the view
        // for each index.
        UnityHelper.ReShow<MijingShopItem, MiJingShopItem>(list_shopItem, shopItemList, _getShopSaleItem);
        UnityHelper.RepositionUITable(ShopItemRoot.gameObject);
    }

    public void RefreshItemSale(string npcTag, List<MiJingShopItem> list)
    {
        // Sale updates for another NPC are ignored, so a stale update cannot overwrite the open
        // shop.
        if (NPCTag != npcTag) return;

        UnityHelper.ReShow<MijingShopItem, MiJingShopItem>(list_shopItem, list, _getShopSaleItem);
        UnityHelper.RepositionUITable(ShopItemRoot.gameObject);
    }

    private MijingShopItem _getShopSaleItem(int index)
    {
        MijingShopItem shopItem = UnityHelper.GetOrCreateNewComponent<MijingShopItem>(list_shopItem, index, () =>
        {
            GameObject go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/MiJing/MijingShopItem");
            go.transform.parent = ShopItemRoot;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.transform.localRotation = Quaternion.Euler(Vector3.zero);

            MijingShopItem cpn = go.GetComponent<MijingShopItem>();
            // Every view built here routes its clicks to OnShopItemClick.
            cpn.OnShopItemClick = OnShopItemClick;

            return cpn;
        });

        return shopItem;
    }

    private void OnShopItemClick(MiJingShopItem shopItem)
    {
        // Sold out once the purchase count reaches the stack limit, for example a limit of 3 with
        // 3 recorded purchases.
        if (shopItem.MaxStackNumber <= shopItem.BuyHistory.Count)
        {
            UIManager.ShowMessage(this, TranslationHelper.Translate("Msg_SoldOut"));
            return;
        }

        MiJing mj = MijingCache.Instance.MijingInfo;

        BuyPanel.RenewItem(
            TranslationHelper.Translate("Msg_MJGM") + "" + "",
             SourceCache<ItemSource>.GetSource(shopItem.ItemID),
             shopItem.CostType
             , shopItem.CostValue
            , (int itemID) =>
            {
                // RoomID and NPCTag are read when the callback runs, not when the item was
                // clicked, so a RenewShopItem in between changes what is sent.
                ClientHelper.SendRequest(this, GameRequestType.MiJingBuyShopItem, mj.UniqueID, RoomID, NPCTag, itemID);
            }
            , shopItem.ItemID
            );
    }

    #endregion Method

    #region UI Method
    /// <summary>
    /// Each access goes through UnityHelper.CreateContent with the prefab path and this transform
    /// as parent.
    /// </summary>
    ConfirmBuyPanel BuyPanel
    {
        get { return UnityHelper.CreateContent<ConfirmBuyPanel>(this, "UI/Components/NPCShop/ConfirmBuyPanel", transform); }
    }

    #endregion UI Method
}
