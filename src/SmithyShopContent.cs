/*
 * Shows the smithy shop's sale items and the countdown to the next automatic restock, and handles
 * manual refreshes. Refresh reads SmithyUIHelper.smihtyData and starts RefreshData. RefreshData
 * waits for the controller found in Awake to finish loading, rebuilds the rows in Index order and,
 * when time remains, registers _RefreshTimeLabel with TimerManager. That task counts remainTime
 * down, and at zero it asks the controller to refresh the shop and removes itself; OnDestroy also
 * removes it. OnRefreshClick either refreshes directly or asks to confirm a paid refresh whose
 * price grows with each refresh made today.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Destiny;
using Destiny.Core;
using Destiny.Framework;
using Destiny.Game;
using System.Linq;
using UnityEngine;

public class SmithyShopContent : MonoBehaviour
{
    public UILabel TxtNextRefreshTime;

    public Transform ListItemParent;

    public GameObject BtnRefresh;
    public GameObject RefreshTimeObj;

    private SmithyBuildingController _controller;

    /// <summary>
    /// Reused item rows, in the same order as the sorted sale list. RefreshItem searches them by
    /// ItemID.
    /// </summary>
    List<SmithyEquipShopItem> list_cache_items = new List<SmithyEquipShopItem>();
    /// <summary>
    /// Number of refreshes already made today; it sets the price of the next one.
    /// </summary>
    private int _dailyRefreshTimes;
    private DateTime _nextRefreshTime;

    private void Awake()
    {
        _controller = FindObjectOfType<SmithyBuildingController>();
        UIEventListener.Get(BtnRefresh).onClick = OnRefreshClick;
    }

    public void Refresh()
    {
        var data = SmithyUIHelper.smihtyData;
        if(data != null)
        {
            // Does nothing while no shop data is cached.
            StartCoroutine(RefreshData(data.SaleList, data.NextRefreshTime, data.DailyRefreshTimes));
        }
    }

    void OnDestroy()
    {
        TimerManager.RemoveTask(_RefreshTimeLabel);
    }

    public IEnumerator RefreshData(List<SmithySale> listdata, DateTime nextRefreshTime, int DailyRefreshTimes)
    {
        // Polls once per fixed-update step until the controller reports that loading is complete,
        // because the rows and later refresh calls depend on it.
        while (!_controller.LoadCompleted)
        {
            yield return new WaitForFixedUpdate();
        }
        _nextRefreshTime = nextRefreshTime;
        // Sorted copy by Index, so rows appear in Index order whatever order the list arrived in.
        listdata = listdata.OrderBy(t => t.Index).ToList();
        UnityHelper.ReShow(list_cache_items, listdata, _getEquipShopItem);
        UnityHelper.RepositionUITable(ListItemParent.gameObject);
        _dailyRefreshTimes = DailyRefreshTimes;
        // Whole seconds until _nextRefreshTime, cut by the int cast. At 0 or less, no countdown
        // label is shown and no task is added.
        remainTime = (int)TimeHelper.GetRemainTime(_nextRefreshTime);
        if (remainTime > 0)
        {
            TxtNextRefreshTime.text = TimeHelper.GetRemainTimeStr3(remainTime);
            RefreshTimeObj.SetActive(true);
            TimerManager.AddTask(1, _RefreshTimeLabel);
        }
    }

    /// <summary>
    /// Seconds left on the restock countdown. RefreshData sets it and _RefreshTimeLabel lowers it;
    /// the tick leaves it at 0 when the countdown ends.
    /// </summary>
    int remainTime;

    /// <summary>
    /// Timer callback that shows remainTime and then lowers it, so 2 shows as 2 and then 1 on the
    /// next tick. At 0 it refreshes the shop, shows the zero time, removes its own task and hides
    /// the label.
    /// </summary>
    void _RefreshTimeLabel()
    {
        if (remainTime > 0)
        {
            TxtNextRefreshTime.text = TimeHelper.GetRemainTimeStr3(remainTime);
            remainTime -- ;
        }
        else
        {
            _controller.RefreshShop();
            TxtNextRefreshTime.text = TimeHelper.GetRemainTimeStr3(remainTime);
            TimerManager.RemoveTask(_RefreshTimeLabel);
            RefreshTimeObj.SetActive(false);
        }
    }

    /// <summary>
    /// Updates every row whose current item has the same ItemID; rows without ItemData are skipped.
    /// </summary>
    public void RefreshItem(SmithySale itemdata)
    {
        int count = list_cache_items.Count;
        for(int i= 0; i < count; i++)
        {
            var item = list_cache_items[i];
            if (item.ItemData != null && item.ItemData.ItemID == itemdata.ItemID)
            {
                item.SetData(itemdata);
            }
        }
    }

    private void OnRefreshClick(GameObject go)
    {
        // The free path runs only when remainTime is negative, which RefreshData sets when the
        // restock time has already passed. A value of 0 still leads to the paid confirmation.
        if (remainTime < 0)
        {
            _controller.RefreshShop();
        }
        else
        {
            // The price scales with the number of the next refresh. With a base cost of 10 and 2
            // refreshes already today, the third costs (2+1)*10 = 30.
            int cost = (_dailyRefreshTimes + 1) * SmithyUIHelper.GetShopRefreshCost();
            // The confirmation text adds a clause with today's refresh count only after at least
            // one refresh. The controller refresh runs only if the player confirms.
            Confirm.Show("" + TranslationHelper.Translate("Msg_SXQR") + "",
                                    "" + TranslationHelper.Translate("Msg_SFQDHF") + "" + 
                                    cost + "" + TranslationHelper.Translate("Msg_YBSXTJPLB") + 
                                     "" +
                                    ((_dailyRefreshTimes <= 0) ? "" :
                                    "，" + TranslationHelper.Translate("Msg_JRYSX") + "" + _dailyRefreshTimes + 
                                    "" + TranslationHelper.Translate("Msg_Cnn") + ".") + "",
                                    delegate
                                    {
                                        _controller.RefreshShop();
                                    });
        }
    }

    private void OnBuyItemClick(GameObject go)
    {

    }

    private void OnBuyConfirmHandler(int itemID)
    {
        _controller.BuyItem(itemID);
    }

    /// <summary>
    /// Row factory. When there is no row at index, it creates the shop item prefab under
    /// ListItemParent and binds its click to OnBuyItemClick.
    /// </summary>
    public SmithyEquipShopItem _getEquipShopItem(int index)
    {
        var item = UnityHelper.GetOrCreateNewComponent(list_cache_items, index, () =>
        {
            var go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Smithy/SmithyEquipShopItem");
            //添加到panel里
            go.transform.parent = ListItemParent;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            UIEventListener.Get(go).onClick = OnBuyItemClick;
            return go.GetComponent<SmithyEquipShopItem>();
        });

        return item;
    }
}
