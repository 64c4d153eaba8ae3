/*
 * Shows one special-shop group: a title, a countdown to the earlier of the group's end date and
 * its first item's end time, and gift cards filled in descending Order. The countdown is a
 * TimerManager task that decrements remainEndTime on each call. Once the value drops below zero,
 * the task removes itself and sends a QuerySpecialShop request, and OnDestroy also removes it.
 * Card backgrounds use whatever mIndex holds when SetData runs, so SetIndext should come first.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using Destiny.Game;

public class SpecialShopItem : MonoBehaviour,IDataFill
    {
        public UISprite spTitle;

        public UILabel txtTitle;

        public UILabel txtActTime;

        /// <summary>
        /// 礼包列表
        /// </summary>
        public List<SpecialShopGiftItem> listGiftItems;
        public UIGrid gridItemOuter;
        private int mIndex;
        /// <summary>
        /// The countdown value that refreshEndTime shows and then decrements once per call.
        /// </summary>
        private int remainEndTime;
        private DateTime mEndTime;
        void OnDestroy()
        {
            TimerManager.RemoveTask(refreshEndTime);
        }

        public void SetData(object obj)
        {
            SpecialShopGrid_UI pack = (SpecialShopGrid_UI)obj;
            if (pack == null)
            {
                this.SetGOActive(false);
                return;
            }
            this.SetGOActive(true);
            renewTitle(pack);
            renewStatus(pack);
            renewGiftList(pack.ShopItemList);
        }

        private void renewTitle(SpecialShopGrid_UI shop) 
        {
            txtTitle.text = shop.RankTitle;
        }

        public void SetIndext(int index) 
        {
            mIndex = index;
            string tag = "shop_flag" + index;
            // For example, index 2 requests shop_flag2, with shop_flag4 passed as the alternative
            // sprite.
            UIHelper.SetIcon(spTitle, tag, "shop_flag4");
        }

        private void renewStatus(SpecialShopGrid_UI mShop)
        {
            bool expire = (mShop.EndDate < TimeHelper.Now);
            if (expire)
            {
                UIHelper.SetTransText(txtActTime,"Msg_YGQ");
            }
            else 
            {
                // A DateTime.MinValue result from the first item is treated as having no end time
                // and is ignored below.
                DateTime overrange = ShopHelper.GetSpecialShopEndTime(mShop.ShopItemList.Get(0));
                //取活动结束时间与超额购买时间最小值
                DateTime endTime = mShop.EndDate;
                // For example, an EndDate three days away and an overrange one day away give the
                // one-day end.
                if (endTime > overrange && overrange != DateTime.MinValue)
                    endTime = overrange;
                mEndTime = endTime;
                // MaxValue counts as no end, so no countdown starts and the label keeps its
                // current scale.
                if (endTime != DateTime.MaxValue && endTime > TimeHelper.Now)
                {
                    remainEndTime = (int)TimeHelper.GetRemainTime(endTime);
                    if (remainEndTime > 0)
                    {
                        refreshEndTime();
                        // Removing before adding keeps a single registration when the same row is
                        // refreshed again.
                        TimerManager.RemoveTask(refreshEndTime);
                        TimerManager.AddTask(1, refreshEndTime);
                        txtActTime.transform.localScale = Vector3.one;
                    }
                }
            }
        }

        private void renewGiftList(List<SpecialShop> shopList)
        {
            // Sorting produces a new list, so the caller's order is untouched; the highest Order
            // lands in slot 0.
            shopList = shopList.OrderByDescending(t => t.Order).ToList();
            for (int i = 0; i < listGiftItems.Count; i++)
            {
                SpecialShopGiftItem item = listGiftItems.Get(i);
                SpecialShop shop = shopList.Get(i);
                // Slots past the shop count are locked and take their locked sprite from the same
                // background scheme.
                if (shop != null)
                {
                    item.SetData(shop);
                    item.spCardBG.spriteName = getCardBg(i);
                }
                else
                {
                    item.SetLock();
                    item.spLocked.spriteName = getCardBg(i);
                }
            }
        }

        private void refreshEndTime()
        {
            string activityTip = string.Format(TranslationHelper.Translate("Msg_CZSJ"), TimeHelper.GetRemainTimeStr7(remainEndTime));
            txtActTime.text = activityTip;
            // The text shows the value before this decrement, so 0 is displayed once before the
            // refresh request goes out.
            remainEndTime--;
            if (remainEndTime < 0)
            {
                TimerManager.RemoveTask(refreshEndTime);
                ClientHelper.SendRequest(this, GameRequestType.QuerySpecialShop);
            }
        }

        private string getCardBg(int gridIndex) 
        {
            // Even group indexes use tab_shop1 to tab_shop3 for slots 0 to 2, and odd ones use
            // tab_shop5 to tab_shop7; any other slot gets tab_shop8. For example, mIndex 3 and
            // slot 1 give tab_shop6.
            if (mIndex % 2 == 0)
            {
                switch (gridIndex) 
                {
                    case 0:
                        return "tab_shop1";
                    case 1:
                        return "tab_shop2";
                    case 2:
                        return "tab_shop3";
                }
            }
            switch (gridIndex)
            {
                case 0:
                    return "tab_shop5";
                case 1:
                    return "tab_shop6";
                case 2:
                    return "tab_shop7";
            }
            return "tab_shop8";
        }
    }
