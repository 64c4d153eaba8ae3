/*
 * Drives one draw button on the lottery panel: SetData fills in the draw count, the cost icon, the
 * amount and a discount figure, and renewButtons later enables or disables the button against the
 * player's stock. The draw count and cost come from the display's DrawConfigList entry whose Times
 * matches, passed through LotteryHelper. A click is forwarded to OnBtnClick only while hasSendMsg
 * is false. The owner sets that flag through SetButtonStatus after sending a request. It is
 * cleared by the LotteryDraw, DepositGain or Fail events, which arrive through ClientNotifier
 * between Start and OnDestroy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Destiny;
using Destiny.Core;
using Destiny.Framework;

using Destiny.Game;
/// <summary>
/// 扭蛋机次数按钮
/// </summary>
public class LotteryButton : MonoBehaviour
{
    public UISprite CostTypeSprite;             // 消耗类型Sprite
    public UILabel CostValueLabel;              // 消耗类型数值
    public UILabel txtBtnLabel;                 // 按钮标题
    public UILabel txtRate;                     // 展示的折扣数字
    /// <summary>
    /// Set by the owning panel; a click does nothing while it is null.
    /// </summary>
    public Action<LotteryButton> OnBtnClick;    // 按钮的Click事件
    [HideInInspector]
    public LotteryDisplay mDisplay;             // 显示的数据

    [HideInInspector]
    public int mTimes;                          // 扭蛋机的次数

    [HideInInspector]
    public int mCostValue;                      // 花费的数值

    private ButtonBase mBtn;
    /// <summary>
    ///每次点击回应后将button设置为不可点击状态，receive消息后，恢复为可点击状态
    /// </summary>
    private bool hasSendMsg = false;

    private void Awake()
    {
        UIEventListener.Get(gameObject).onClick = onThisClick;
    }

    private void Start()
    {
        // Registers the Observer-tagged methods below, so hasSendMsg can be cleared when the
        // server answers; OnDestroy undoes it.
        ClientNotifier.GetInstance().Bind<LotteryButton>(this);
    }

    void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind<LotteryButton>(this);
    }

    /// <summary>
    /// 设置数据
    /// </summary>
    public void SetData(LotteryDisplay display, int times)
    {
        mDisplay = display;
        mTimes = times;
        // mDisplay and mTimes are kept so renewButtons and the owner's click handler can recompute
        // the same cost later.
        UIHelper.SetTransFormat(txtBtnLabel, "Msg_LOTTERY_BTN", times);
        //叠加消耗类型置空
        Item costItem = null;
        GameValue costValue = null;
        // A null Data, or no config with this exact Times, passes a null config to the helper;
        // costItem and costValue then stay null unless the helper sets them.
        var drawConfig = display.Data != null ? display.Data.DrawConfigList.Find(c => c.Times == times) : null;
        LotteryHelper.GetDrawLotteryCost(LocalCache.Gamer, display, drawConfig, ref costItem, ref costValue);

        //单抽消耗设置
        List<Item> oneItemList = new List<Item>();
        GameValue oneGameValue = null;
        DrawConfig oneDrawConfig = null;
        // The single-draw cost is only needed to work out a discount for multi-draw buttons.
        if (times > 1)
        {
            oneDrawConfig = display.Data != null ? display.Data.DrawConfigList.Find(c => c.Times == 1) : null;
            LotteryHelper.GetAllDrawLotteryCost(LocalCache.Gamer, display, oneDrawConfig, ref oneItemList, ref oneGameValue);
        }

        //设置叠加数据
        float num = 1.0f;
        // An item cost takes priority over a currency cost; if both stay null, mCostValue keeps
        // its previous value and num stays 1.
        if (costItem != null)
        {
            UIHelper.SetIcon(CostTypeSprite, costItem.Data.Icon, "icon_ticket");
            mCostValue = costItem.Number;
            if (times > 1)
            {
                Item oneItem = oneItemList.Find(i => i.ItemID == costItem.ItemID);
                if (oneItem != null)
                {
                    // Ratio of the bundled price to buying the same draws one at a time, e.g. 900
                    // tickets for 10 draws against 100 each gives 900 / 1000 = 0.9.
                    num = (costItem.Number * 1.0f / (oneItem.Number * times));
                }
            }
        }
        else if (costValue != null)
        {
            mCostValue = costValue.Value;
            CostTypeSprite.spriteName = UIHelper.GetCostTypeSpriteName(costValue.Type);
            // The discount is computed only when the single draw uses the same currency type;
            // otherwise num stays 1.
            if (times > 1 && oneGameValue != null && oneGameValue.Type == costValue.Type)
            {
                num = (costValue.Value * 1.0f / (oneGameValue.Value * times));
            }
        }
        CostValueLabel.text = mCostValue.ToString();

        // Truncates to tenths, so 0.9 becomes 9 and 0.95 also becomes 9.
        int rateNum = (int)(num * 10);
        if (txtRate != null)
        {
            // Shown only when the figure is below the draw count: 9 < 10 shows for a ten-draw at
            // 0.9, while a single draw gives 10, which is not below 1, so it stays hidden.
            UnityHelper.SetGOActive(txtRate, rateNum < times);
            txtRate.text = rateNum + TranslationHelper.Translate("Msg_ZK");
        }
    }

    /// <summary>
    /// 设置按钮状态,提交数据后调用。CD只会出现在一次抽界面
    /// </summary>
    public void renewButtons(int _freeTimes, int _cdSec)
    {
        // True only for the single-draw button when the countdown has run out and free draws
        // remain; such a draw needs no payment.
        bool cd = mTimes == 1 && (_cdSec <= 0 && _freeTimes > 0);
        Item costItem = null;
        GameValue costValue = null;

        var drawConfig = mDisplay.Data != null ? mDisplay.Data.DrawConfigList.Find(c => c.Times == mTimes) : null;
        LotteryHelper.GetDrawLotteryCost(LocalCache.Gamer, mDisplay, drawConfig, ref costItem, ref costValue);
        bool valid = false;
        if (costItem != null)
        {
            valid = ItemHelper.ValidateItemList(LocalCache.Gamer.ItemList, new List<Item>() { costItem });
        }
        else if (costValue != null)
        {
            valid = GamerValidateHelper.ValidateCost(LocalCache.Gamer, costValue);
        }
        // A free draw enables the button even when the player cannot pay.
        UIHelper.SetButtonEnable(gameObject, cd ? true : valid, false);


        // The label is changed only in the free case; the cost text from SetData is otherwise left
        // as it is.
        if (cd)
        {
            //设置免费叠加数据
            CostValueLabel.text = ("" + TranslationHelper.Translate("Msg_MF") + "");
        }
    }

    private void onThisClick(GameObject go)
    {
        // Swallows repeated clicks while a request is pending, so one press sends one draw.
        if (hasSendMsg)
            return;
        
        if (OnBtnClick != null)
            OnBtnClick(this);
    }

    public ButtonBase BtnBase
    {
        get
        {
            // Looks up the ButtonBase component on first read and caches it.
            if (mBtn == null)
            {
                mBtn = GetComponent<ButtonBase>();
            }

            return mBtn;
        }
    }

    /// <summary>
    /// 设置按钮标题
    /// </summary>
    public string Text
    {
        set
        {
            // Writes only once mBtn has been cached by a read of BtnBase; before that the value is
            // dropped.
            if (mBtn != null)
            {
                mBtn.Text = value;
            }
        }
    }

    /// <summary>
    /// 点击按钮后的系统显示
    /// </summary>
    public void SetButtonStatus(bool hasSend)
    {
        // The owner passes true right after sending a draw request.
        hasSendMsg = hasSend;
    }

    [Observer(GameLogType.LotteryDraw)]
    public void OnLotteryReturn(GameEvent evt)
    {
        // Any draw result re-opens the button; the next two handlers do the same on a deposit gain
        // or a failure reply.
        hasSendMsg = false;
    }

    [Observer(GameLogType.DepositGain)]
    public void OnDepsitRenew(GameEvent evt)
    {
        hasSendMsg = false;
    }
    [Observer(GameLogType.Fail)]
    public void OnFail(GameEvent evt)
    {
        hasSendMsg = false;
    }
}
