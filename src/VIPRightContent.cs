/*
 * Fills the daily VIP reward panel and runs a countdown to the player's next daily purchase time.
 * RenewDailyData hides every icon and swaps in VIP0Obj for DetailObj when both the given level and
 * the player's cached level are 0. If data is present, it then fills the labels and icons and
 * calls _refreshDailyHistory. That method resets the button and the bought marker, then chooses
 * the button state from the player's current level, the matching history entry and the RMB
 * balance. _refreshNextTime stores the remaining time in _remaintime and registers _refreshTime
 * with TimerManager. Each time _refreshTime runs, it lowers that count by one and redraws the
 * label.
 */
using Destiny.Framework;
using Destiny.Game;
using System;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("Logic/UI/VIP/VIPRightContent"), ExecuteInEditMode]
public class VIPRightContent : MonoBehaviour
{
    public UILabel TxtDailyVIPLevel;

    public List<ItemIcon> ListDailyVIPItem;

    public GameObject DetailObj;

    public UILabel txtShowPrice;

    public UILabel TxtDailyPrice;

    public GameObject BtnDailyBuy;

    public UILabel TxtRefreshTime;

    public Transform transDailyBought;

    public GameObject VIP0Obj;

    public UILabel txtLocked;

    /// <summary>
    /// Counter used by _refreshTime, first set from NextVIPBuyTime in _refreshNextTime.
    /// </summary>
    private int _remaintime;

    private void OnDestroy()
    {
        TimerManager.RemoveTask(new Action(this._refreshTime));
    }

    public void RenewDailyData(VIPRewardSource data, int _currentVIP)
    {
        for (int i = 0; i < this.ListDailyVIPItem.Count; i++)
        {
            CollectionHelper.Get<ItemIcon>(this.ListDailyVIPItem, i).transform.localScale = Vector3.zero;
        }
        // This method never re-hides VIP0Obj or re-shows DetailObj, so those keep whatever
        // visibility they had for any other level.
        if (_currentVIP == 0 && LocalCache.Gamer.VIPData.Level <= _currentVIP)
        {
            UnityHelper.SetGOActive(this.VIP0Obj, true);
            UnityHelper.SetGOActive(this.DetailObj, false);
        }
        if (data == null)
        {
            return;
        }
        this.TxtDailyVIPLevel.text = string.Format("{0}", data.VIPLevel);
        this.TxtDailyPrice.text = MathHelper.ToDigital(data.Price);
        this.txtShowPrice.text = data.ShowPrice.ToString("#0.00");
        for (int i = 0; i < this.ListDailyVIPItem.Count; i++)
        {
            ItemIcon itemIcon = CollectionHelper.Get<ItemIcon>(this.ListDailyVIPItem, i);
            itemIcon.ShowTip = true;
            itemIcon.NeedNum = true;
            if (data.ItemList.Count > i)
            {
                ItemReward itemReward = CollectionHelper.Get<ItemReward>(data.ItemList, i);
                if (itemReward.ValueType != GameValueTypeEnum.Default)
                {
                    itemIcon.SetGameValue(new GameValue
                    {
                        Type = itemReward.ValueType,
                        Value = itemReward.Number
                    });
                }
                else
                {
                    itemIcon.SetData(itemReward.ToItem());
                }
                itemIcon.transform.localScale = Vector3.one;
            }
            else
            {
                itemIcon.transform.localScale = Vector3.zero;
            }
        }
        this._refreshDailyHistory(data);
    }

    private void _refreshDailyHistory(VIPRewardSource data)
    {
        if (data == null)
        {
            return;
        }
        this.transDailyBought.localScale = Vector3.zero;
        UnityHelper.SetGOActive(this.BtnDailyBuy, true);
        UIHelper.SetButtonEnable(this.BtnDailyBuy, true, false);
        this.txtLocked.text = string.Empty;
        // An entry is matched by level and type, and unlike a bare match, only HasBought marks it
        // as purchased.
        VIPBuyHistory vipbuyHistory = LocalCache.Gamer.VIPData.BuyHistoryList.Find((VIPBuyHistory t) => t.VIPLevel == data.VIPLevel && t.Type == data.Type);
        // At the player's current level, a purchased entry shows the bought marker, and otherwise
        // the button depends on the balance.
        if (data.VIPLevel == LocalCache.Gamer.VIPData.Level)
        {
            if (vipbuyHistory != null && vipbuyHistory.HasBought)
            {
                UnityHelper.SetGOActive(this.BtnDailyBuy, false);
                this.transDailyBought.localScale = Vector3.one;
            }
            else
            {
                UIHelper.SetButtonEnable(this.BtnDailyBuy, data.Price <= LocalCache.Gamer.RMB, false);
            }
        }
        else if (vipbuyHistory == null)
        {
            // At a level other than the player's, a missing entry leaves the button disabled and
            // shows the level-requirement text.
            UIHelper.SetButtonEnable(this.BtnDailyBuy, false, false);
            this.txtLocked.text = string.Format(string.Empty + TranslationHelper.Translate("Msg_GZ") + "{0}" + TranslationHelper.Translate("Msg_KGM") + string.Empty, data.VIPLevel);
        }
        else if (vipbuyHistory.HasBought)
        {
            // At another level, an entry already purchased hides the button and shows the bought
            // marker.
            UnityHelper.SetGOActive(this.BtnDailyBuy, false);
            this.transDailyBought.localScale = Vector3.one;
        }
        else
        {
            // An entry that exists but is not purchased leaves the button enabled only if Price is
            // at most RMB.
            UIHelper.SetButtonEnable(this.BtnDailyBuy, data.Price <= LocalCache.Gamer.RMB, false);
        }
    }

    public void _refreshNextTime()
    {
        // If the remaining time is zero or less, nothing changes, so the label and any running
        // task keep their state.
        int num = LinqHelper.ToInt(TimeHelper.GetRemainTime(LocalCache.Gamer.NextVIPBuyTime));
        if (num > 0)
        {
            this._remaintime = num;
            this.TxtRefreshTime.text = TimeHelper.GetRemainTimeStr3(num);
            // Each call replaces any running task, and OnDestroy removes the callback when the
            // panel is destroyed.
            TimerManager.RemoveTask(new Action(this._refreshTime));
            TimerManager.AddTask(1, new Action(this._refreshTime));
        }
    }

    private void _refreshTime()
    {
        // Starting from 1, one call shows the text for 0. The next call drops the count to -1 and
        // removes the task, and the label keeps the text for 0.
        this._remaintime--;
        if (this._remaintime < 0)
        {
            TimerManager.RemoveTask(new Action(this._refreshTime));
        }
        else
        {
            this.TxtRefreshTime.text = TimeHelper.GetRemainTimeStr3(this._remaintime);
        }
    }
}
