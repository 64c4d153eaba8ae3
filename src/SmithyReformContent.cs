/*
 * Lists rare equips that can be reformed and sends a remould request when one is chosen. The list
 * is read once from the item source table. RenewData redraws it on equip-remould and deposit
 * events. Start binds this object to ClientNotifier so those Observer methods are called, and
 * OnDestroy unbinds it.
 */
#region using

using System;
using System.Collections.Generic;
using System.Linq;
using Destiny;
using Destiny.Core;
using Destiny.Game;
using Destiny.Framework;

#endregion

public class SmithyReformContent : UnityEngine.MonoBehaviour {
    /// <summary>
    /// 装备改造材料parent
    /// </summary>
    public UIGrid gridItemOuter;

    /// <summary>
    /// list of rare equips that can be reformed
    /// </summary>
    private List<ItemSource> reformItemList;

    /// <summary>
    /// Equip List
    /// </summary>
    private List<SmithyReformItem> listCacheItem = new List<SmithyReformItem>();



    private void Start() {
        ClientNotifier.GetInstance().Bind<SmithyReformContent>(this);
    }

    private void OnDestroy() {
        ClientNotifier.GetInstance().Unbind<SmithyReformContent>(this);
    }

    public void RenewData() {
        if (reformItemList == null) {
            // Filtered once and then kept. Later calls only redraw the same sources.
            reformItemList = SourceCache<ItemSource>.GetSourceList().Where(t => t.SourceVersion >= 0 && t.IsRareEquip).ToList();
        }
        UnityHelper.ReShow(listCacheItem, reformItemList, _getItem);
        gridItemOuter.Reposition();
    }

    private void onItemReformHandler(ItemSource itemData) {
        if (itemData != null) {
            //装备改造
            var tools    = itemData.MaterialList.ToItemList().Where(t => t.Data.Type == ItemType.Equip).FirstOrDefault();
            var toolItem = tools != null ? ItemHelper.GetItem(LocalCache.Gamer.ItemList, tools.ItemID) : null;
            ClientHelper.SendRequest(this, GameRequestType.SmithyRemouldEquip, new object[] {itemData.ItemID, toolItem == null ? 0 : toolItem.ItemID});
        }
    }

    [Observer(GameLogType.HeroEquipRemould)]
    public void OnHeroEquipRemould(GameEvent evt) {
        RenewData();
    }

    ///<summary>
    ///充值发生变化
    ///</summary>
    [Observer(GameLogType.DepositPay)]
    [Observer(GameLogType.DepositGain)]
    public void OnDepositRenew(GameEvent evt) {
        RenewData();
    }

    private SmithyReformItem _getItem(int index) {
        var go = UnityHelper.CreateComponent<SmithyReformItem>(listCacheItem, index,
            "UI/Components/Smithy/SmithyReformItem", gridItemOuter.transform);
        // Each row's reform action is routed to onItemReformHandler.
        go.OnReformAction = onItemReformHandler;
        return go;
    }
}
