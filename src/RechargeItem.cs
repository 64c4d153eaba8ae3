/*
 * Shows one recharge offer row. SetData fills the icon, price, gem amount and description from a
 * VIPBuySource, then calls RenewData to pick the extra-reward text from the player's charge
 * history. SetVIP fills the same price and gem labels from formulas for a VIP type instead. A
 * click raises OnBuyEvent with buyID, which either path sets.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;

public class RechargeItem : MonoBehaviour, IDataFill
    {
        /// <summary>
        /// 礼包图标
        /// </summary>
        public UISprite spIcon;

        /// <summary>
        /// 钻石标签
        /// </summary>
        public UILabel txtDiamond;

        /// <summary>
        /// RMB标签
        /// </summary>
        public UILabel txtRMB;

        /// <summary>
        /// 双倍标志
        /// </summary>
        public Transform DoubleTag;

        public UILabel txtDesc;

        /// <summary>
        /// VIP的 等于/月 标签
        /// </summary>
        public UILabel txtVipDmPrefix;
        public UILabel ExtraTxt;

        /// <summary>
        /// 当前充值礼包ID/VIPID
        /// </summary>
        private int buyID;

        /// <summary>
        /// Kept from SetData so RenewData can later read IsFirstBuyDouble and ExtraRMB.
        /// </summary>
        private VIPBuySource buyData;
        public System.Action<int> OnBuyEvent;

        void Start()
        {
            // The whole row is the click target, and the prefix label is filled once with a slash
            // before the translated text.
            UIEventListener.Get(gameObject).onClick = OnBuyClick;
            if(txtVipDmPrefix != null)
                txtVipDmPrefix.text = "/" + TranslationHelper.Translate("Msg_RI");
        }

        public void SetData(object obj)
        {
            buyData = (VIPBuySource)obj;
            // A null input returns early and leaves the labels as they were.
            if (buyData == null) return;
            buyID = buyData.VIPBuyID;
            UIHelper.SetIcon(spIcon, buyData.Icon, "icon_diamondBox", 0, 0);
            spIcon.MakePixelPerfect();
            txtRMB.text = buyData.Cash.ToString();
            txtDiamond.text = buyData.GainRMB.ToDigital();
            txtDesc.text = buyData.Description;
            RenewData();
        }

        public void SetVIP(int vipType)
        {
            buyID = vipType;
            // vipType 99 maps to formula level 1 and any other value to level 2, priced for one
            // month; for example, vipType 5 shows the level 2 price.
            txtRMB.text = FormulaHelper.GetRMBCostByMonth(vipType != 99 ? 2 : 1, 1).ToString();
            List<GameValue> dailyList = new List<GameValue>();
            FormulaHelper.AddVIPDailyReward(dailyList, vipType != 99 ? 2 : 1, 1);
            GameValue rmb = dailyList.Find(t => t.Type == GameValueType.RMB);
            if (rmb != null)
                txtDiamond.text = rmb.Value.ToDigital();
            else
                txtDiamond.text = vipType != 99 ? "280" : "100";
        }

        public void RenewData()
        {
            // List<int>.Find returns 0 when buyID is not in the history, so 0 means not bought
            // yet. The first-purchase text is used only then, and only when the offer doubles the
            // first buy.
            int isBought = LocalCache.Gamer.VIPData.ChargeBuyHistory.Find(t => t == buyID);
            if (isBought == 0 && buyData.IsFirstBuyDouble)
            {
                DoubleTag.localScale = Vector3.one;
                UIHelper.SetTransText(ExtraTxt, "Msg_SCSB");
            }
            else
            {
                DoubleTag.localScale = Vector3.one;
                UIHelper.SetTransFormat(ExtraTxt, "Msg_CZEWZS", buyData.ExtraRMB);
            }
        }

        /// <summary>
        /// 点击充值按鈕
        /// </summary>
        void OnBuyClick(GameObject go)
        {
            if(OnBuyEvent!=null)
                OnBuyEvent(buyID);
        }
    }
