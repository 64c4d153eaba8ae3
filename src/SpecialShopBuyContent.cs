/*
 * Runs the purchase panel for a special shop offer, fed either by a SpecialShop or by a
 * SpecialShop_UI. The SpecialShop path sets whether buying is allowed, the purchase-limit text, a
 * start or end countdown driven by per-second timer tasks, and the reward icons. The
 * SpecialShop_UI path sets name, price, icon and rewards, enables buying and hides the limit and
 * time labels. onBuyClick sends the request for whichever of mShop or mShopData is set, checking
 * mShop first, and closes the panel. OnDisable removes both countdown tasks.
 */
using System;
using System.Collections.Generic;
using Destiny.Game;
using UnityEngine;
using Destiny.Framework;

public class SpecialShopBuyContent : EffectAnimator
{
    public UILabel txtName;
    public UILabel txtLimit;
    public UILabel txtLimitTimes;
    public UILabel txtPriceCost;
    public UILabel txtTime;
    public UISprite spIcon;
    public ButtonBase btnBuy;
    public UIGrid gridOuter;
    public UIScrollView mScroller;
    List<ItemIcon> listCacheItems = new List<ItemIcon>();
    SpecialShop mShop;
    SpecialShop_UI mShopData;
    int remainStartTime;
    int remainEndTime;
    DateTime mEndTime;

    void Start()
    {
        UIEventListener.Get(btnBuy.gameObject).onClick = onBuyClick;
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        // Stops the per-second countdowns whenever the panel is disabled.
        TimerManager.RemoveTask(refreshStartTime);
        TimerManager.RemoveTask(refreshEndTime);
    }

    public void RenewData(SpecialShop shop)
    {
        mShop = shop;

        txtName.text = shop.Name;
        txtPriceCost.text = shop.Cash.ToString();
        UIHelper.SetIcon(spIcon, mShop.Icon, "shop_icon_2", 0, 0);
        spIcon.MakePixelPerfect();

        // True when now lies outside StartDate..EndDate, that is, not started yet or already
        // ended.
        bool isStart = mShop.StartDate > TimeHelper.Now || mShop.EndDate < TimeHelper.Now;
        SpecialShopHistory history = ActivityUIHelper.GetSpecialShopHistory(mShop);
        // Remaining purchases are MaxTimes minus the recorded BuyTimes, or MaxTimes when there is
        // no history; for example, 5 with 3 bought gives 2.
        int maxBuyTime = history != null ? (mShop.MaxTimes - history.BuyTimes) : mShop.MaxTimes;

        // Enabled only inside the time window and either with purchases left or with MaxTimes of
        // 0.
        btnBuy.SetButtonEnable((!isStart && (maxBuyTime > 0 || mShop.MaxTimes == 0)));

        renewLimit();
        renewStatus();
        renewReward(ItemHelper.ToGameValueList(mShop.SaleList, 1), ItemHelper.ToItemList(mShop.SaleList, 1));
    }

    public void RenewData(SpecialShop_UI shop)
    {
        mShopData = shop;

        txtName.text = shop.ItemData.Name;
        txtPriceCost.text = shop.ItemData.Cash.ToString();

        UIHelper.SetIcon(spIcon, shop.ItemData.Icon, "shop_icon_2", 0, 0);
        spIcon.MakePixelPerfect();

        btnBuy.SetButtonEnable(true);

        // A zero scale hides the labels without deactivating their objects.
        txtLimit.transform.localScale = Vector3.zero;
        txtTime.transform.localScale = Vector3.zero;

        renewReward(ItemHelper.ToGameValueList(shop.ItemData.RewardList, 1), ItemHelper.ToItemList(shop.ItemData.RewardList, 1));
    }

    void renewStatus()
    {
        // Outside the window, a future start shows a start countdown and a past end shows the
        // ended text. Inside it, an end countdown runs. The final else is reached only when
        // EndDate equals now exactly.
        bool isBefore = mShop.StartDate > TimeHelper.Now || mShop.EndDate < TimeHelper.Now;
        if (isBefore)
        {
            txtTime.transform.localScale = Vector3.one;

            if (mShop.StartDate > TimeHelper.Now)
            {
                //待开始
                remainStartTime = (int)TimeHelper.GetRemainTime(mShop.StartDate);
                refreshStartTime();
                TimerManager.AddTask(1, refreshStartTime);
            }
            else if (mShop.EndDate < TimeHelper.Now)
            {
                //已结束
                txtTime.text = TranslationHelper.Translate("Msg_HDYJS");
            }
        }
        else if (mShop.EndDate > TimeHelper.Now && mShop.StartDate <= TimeHelper.Now)
        {
            DateTime endTime = mShop.EndDate;
            // An EndDate of DateTime.MaxValue takes its end from ShopHelper.GetSpecialShopEndTime;
            // if that is also MaxValue, no countdown is shown.
            if (mShop.EndDate == DateTime.MaxValue)
            {
                endTime = ShopHelper.GetSpecialShopEndTime(mShop);
            }

            if (endTime == DateTime.MaxValue)
            {
                txtTime.transform.localScale = Vector3.zero;
                return;
            }
            //进行中
            mEndTime = endTime;
            remainEndTime = (int)TimeHelper.GetRemainTime(endTime);
            refreshEndTime();
            TimerManager.AddTask(1, refreshEndTime);
        }
        else
        {
            txtTime.transform.localScale = Vector3.zero;
        }
    }

    void renewLimit()
    {
        // A MaxTimes of 0 or less shows the other limit text.
        if (mShop.MaxTimes > 0)
        {
            txtLimit.text = string.Format(TranslationHelper.Translate("Msg_XGCS"), mShop.MaxTimes);

            SpecialShopHistory history = ActivityUIHelper.GetSpecialShopHistory(mShop);
            int maxBuyTime = history != null ? (mShop.MaxTimes - history.BuyTimes) : mShop.MaxTimes;
            if (maxBuyTime > 0)
            {
                //添加购买次数显示
                if (mShop.MaxTimes > 1)
                {
                    txtLimitTimes.text = maxBuyTime + "/" + mShop.MaxTimes;
                }
                else
                {
                    txtLimitTimes.text = string.Empty;
                }
            } 
            else 
            {
            	txtLimitTimes.text = string.Empty;
                txtLimit.text = TranslationHelper.Translate("Msg_YSW");
            }
        }
        else
        {
            txtLimitTimes.text = string.Empty;
            txtLimit.text = TranslationHelper.Translate("Msg_BXCS");
        }
    }

    void renewReward(List<GameValue> valueList, List<Item> itemList)
    {
        // Entries with ItemID 0 are dropped from the item list; the value list is not filtered.
        itemList.RemoveAll(t => t.ItemID == 0);
        int num = valueList.Count;
        int index = 0;
        // One index runs across both lists, so items follow values in the grid; 2 values and 3
        // items fill slots 0 to 4.
        for (int i = 0; i < num; i++)
        {
            ItemIcon item = _getItem(index);
            item.SetGameValue(CollectionHelper.Get(valueList, i));
            UnityHelper.SetGOActive(item, true);
            index++;
        }

        num = itemList.Count;
        for (int j = 0; j < num; j++)
        {
            ItemIcon item = _getItem(index);
            item.SetData(CollectionHelper.Get(itemList, j));
            UnityHelper.SetGOActive(item, true);
            index++;
        }

        // Cached icons left over from an earlier, longer reward list are hidden.
        num = listCacheItems.Count;
        for (int k = index; k < num; k++)
        {
            ItemIcon item = _getItem(k);
            UnityHelper.SetGOActive(item, false);
        }

        gridOuter.Reposition();

        // Cycling the scroller and then calling ResetPosition puts the view back at its start for
        // the new content.
        UnityHelper.SetGOActive(mScroller, false);
        UnityHelper.SetGOActive(mScroller, true);

        mScroller.ResetPosition();
    }

    void refreshStartTime()
    {
        txtTime.transform.localScale = Vector3.one;
        // The text is computed from StartDate directly; remainStartTime only decides when the
        // countdown stops.
        txtTime.text = string.Format(TranslationHelper.Translate("Msg_JTHFS"), TimeHelper.GetRemainTimeStr6(mShop.StartDate));
        remainStartTime--;

        // Once the start passes, the label is hidden, buying is enabled, and the task removes
        // itself.
        if (remainStartTime < 0)
        {
            txtTime.transform.localScale = Vector3.zero;

            btnBuy.SetButtonEnable(true);

            TimerManager.RemoveTask(refreshStartTime);
        }
    }

    void refreshEndTime()
    {
        txtTime.transform.localScale = Vector3.one;
        string format = "Msg_JTHSX";
        txtTime.text = string.Format(TranslationHelper.Translate(format), TimeHelper.GetRemainTimeStr6(mEndTime));
        remainEndTime--;

        // Once the end passes, buying is disabled and the task removes itself.
        if (remainEndTime < 0)
        {
            txtTime.transform.localScale = Vector3.zero;
            btnBuy.SetButtonEnable(false);
            TimerManager.RemoveTask(refreshEndTime);
        }
    }

    void onBuyClick(GameObject go)
    {
        if (mShop != null)
        {
            // Checks the time window again at click time, since the time may have crossed a
            // boundary after RenewData ran.
            bool isBefore = mShop.StartDate > TimeHelper.Now || mShop.EndDate < TimeHelper.Now;
            if (isBefore)
            {
                UIManager.ShowMessage(this, TranslationHelper.Translate("Msg_LBZWKQ"));
                return;
            }
            ClientHelper.SendRequest(this, GameRequestType.BuySpecialShopItem, mShop.SpecialShopID);
        }
        else if (mShopData != null)
        {
            ClientHelper.SendRequest(this, GameRequestType.ActivityCollectionBuyRMBShop, mShopData.ItemData.SpecialShopID);
        }

        // Reached after either request, or with neither set; only the outside-window case above
        // returns early and keeps the panel open.
        Close(null);
    }

    ItemIcon _getItem(int index)
    {
        ItemIcon uiIcon = UnityHelper.CreateComponent(listCacheItems, index, "UI/Components/ItemIcon", gridOuter.transform);
        // Scale, rotation, tip and count display are set every time an icon is fetched, whether it
        // is new or reused.
        uiIcon.transform.localScale = Vector3.one;
        uiIcon.transform.localRotation = Quaternion.Euler(Vector3.zero);
        uiIcon.ShowTip = true;
        uiIcon.NeedNum = true;
        return uiIcon;
    }
}
