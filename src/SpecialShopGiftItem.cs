/*
 * Drives one gift card in a special-shop row. SetData binds a SpecialShop and fills the icon,
 * title and price. RenewLimit then sets the purchase-limit text, the click collider and the card
 * animation, while SetLock turns the slot into a locked placeholder. OnEnable plays the animation
 * state that matches the bound shop, so a re-enabled card shows the right face. Clicks on the card
 * pass the bound shop to OnItemClickAction.
 */
using UnityEngine;
using System;
using Destiny.Framework;
using Destiny.Game;

public class SpecialShopGiftItem : MonoBehaviour, IDataFill
    {
        /// <summary>
        /// 礼包图标
        /// </summary>
        public UISprite spIcon;

        /// <summary>
        /// 标题
        /// </summary>
        public UILabel txtTitle;

        /// <summary>
        /// 剩余时间
        /// </summary>
        public UILabel txtLimit;

        /// <summary>
        /// 剩余购买次数
        /// </summary>
        public UILabel txtLimitTimes;

        /// <summary>
        /// 价格
        /// </summary>
        public UILabel txtPrice;

        /// <summary>
        /// 卡片按鈕背景
        /// </summary>
        public UISprite spCardBG;

        /// <summary>
        /// 顶部状态按钮
        /// </summary>
        public ButtonBase btnTop;

        /// <summary>
        /// 卡片的状态按钮
        /// </summary>
        public UISprite spCard;

        /// <summary>
        /// 未解锁状态图片
        /// </summary>
        public UISprite spLocked;

        /// <summary>
        /// 奖励图标
        /// </summary>
        public UISprite spReward;

        private Animator mAnimator;
        private SpecialShop mShop;
        public Action<SpecialShop> OnItemClickAction;
        public Action<SpecialShop> OnBuyAction;

        /// <summary>
        /// Returns 0 when no shop is bound.
        /// </summary>
        public int SpecialShopID { get { return mShop == null ? 0 : mShop.SpecialShopID; } }

        void Start() 
        {
            UIEventListener.Get(gameObject).onClick = onItemDetailClick;
        }

        void OnEnable()
        {
            // With no shop bound the slot shows as locked; a sold-out shop plays Card_Back and any
            // other plays Card_Idle.
            if (mShop == null) //不存在SpecailShop
            {
                SetLock();
            }
            else if (mShop.IsSoldOut)
            {
                playStatus("Card_Back");
            }
            else
            {
                playStatus("Card_Idle");
            }
        }

        public void SetData(object obj)
        {
            mShop = (SpecialShop)obj;
            // A null shop, or one without Data, hides the card entirely.
            if (mShop == null || mShop.Data == null)
            {
                this.SetGOActive(false);
                return;
            }
            this.SetGOActive(true);

            // Reverses the sprite changes SetLock makes when this card was earlier used as a
            // locked slot; the collider SetLock disabled is re-enabled inside RenewLimit.
            spCard.SetGOActive(true);
            spLocked.SetGOActive(false);
            spReward.SetGOActive(true);
            UIHelper.SetIcon(spIcon, mShop.Icon, "shop_icon_11", 0, 0);
            txtTitle.text = mShop.Name;
            txtPrice.text = mShop.Cash.ToString();
            //剩余数量
            RenewLimit();
            //是否置顶
            renewTopStatus(mShop.IsAdvance || mShop.IsHot);
        }

        public void SetLock() 
        {
            spCard.SetGOActive(false);
            spLocked.SetGOActive(true);
            spReward.SetGOActive(false);
            // Disabling the collider blocks clicks on a locked slot until RenewLimit enables it
            // again.
            GetComponent<BoxCollider>().enabled = false;
        }

        public void RenewLimit(bool playEffect = false)
        {
            // The flag is true when now is before StartDate or after EndDate. In that case the
            // limit label is scaled to zero and the animation is left unchanged.
            bool isInActivityTime = (mShop.StartDate > TimeHelper.Now || mShop.EndDate < TimeHelper.Now);
            GetComponent<BoxCollider>().enabled = true;
            if (isInActivityTime)//不在活动时间内
            {
                txtLimit.transform.localScale = Vector3.zero;
                return;
            }
            txtLimit.transform.localScale = Vector3.one;
            if (mShop.MaxTimes > 0)
            {
                txtLimit.text = string.Format(TranslationHelper.Translate("Msg_XGCS"), mShop.MaxTimes);
                SpecialShopHistory history = ActivityUIHelper.GetSpecialShopHistory(mShop);
                // No history counts as no purchases; for example, MaxTimes 3 with BuyTimes 1 gives
                // 2 remaining and the text 2/3.
                int remainTimes = (history == null ? mShop.MaxTimes : mShop.MaxTimes - history.BuyTimes);
                if (remainTimes > 0)//还没达到购买最大次数
                {
                    if (mShop.MaxTimes >= 1)
                        txtLimitTimes.text = remainTimes + "/" + mShop.MaxTimes;
                    else
                        txtLimitTimes.text = string.Empty;
                    playStatus("Card_Idle");
                }
                else//已经达到卖出最大数量
                {
                    txtLimitTimes.text = string.Empty;
                    txtLimit.text =string.Empty;
                    // playEffect selects the Card_In state instead of going straight to Card_Back.
                    // The collider is disabled so a sold-out card takes no clicks.
                    playStatus(playEffect ? "Card_In" : "Card_Back");
                    GetComponent<BoxCollider>().enabled = false;
                }
            }
            else
            {
                // A MaxTimes of 0 or less clears both limit labels and leaves the animation as it
                // is.
                txtLimitTimes.text = string.Empty;
                txtLimit.text = string.Empty;
            }
            
        }

        private void playStatus(string state) 
        {
            // The Animator is fetched lazily and enabled before each Play, since OnEnable can
            // reach here before anything else has fetched it.
            if (mAnimator == null)
                mAnimator = GetComponent<Animator>();
            mAnimator.enabled = true;
            mAnimator.Play(state);
        }

        /// <summary>
        /// 是否置顶
        /// </summary>
        private void renewTopStatus(bool isTop)
        {
            // btnTop is shown for shops marked advance or hot.
            btnTop.SetGOActive(isTop);
        }

        void OnBuyClick(GameObject go)
        {
            if (OnBuyAction != null && mShop != null)
                OnBuyAction(mShop);
        }

        void onItemDetailClick(GameObject go)
        {
            if (OnItemClickAction != null && mShop != null)
                OnItemClickAction(mShop);
        }
    }
