/*
 * Fills the lottery draw panel for one LotteryDisplay. RenewData sets the background, then works
 * out free and limited draw counts, the two draw buttons, the reward lists and the progress area,
 * in that order, because renewDisplay reads the counts that renewTimes stores. A free-draw
 * countdown runs through TimerManager calling _refreshCD, and _complete stops it. Draw clicks from
 * both LotteryButtons come to OnDrawClick, which checks the cost and either sends a DrawLottery
 * request or sends the player to a top-up or exchange screen. Server events for draws, exchanges
 * and deposits call RenewData again while the panel is enabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Destiny;
using Destiny.Core;
using Destiny.Framework;

using Destiny.Game;

/// <summary>
/// 扭蛋界面，选择触发界面
/// </summary>
public class LotteryChoiceContent : EffectAnimator
{
    public UITexture bgTexture;                 // 扭蛋机图片
    public UIGrid gridContent;                 // 主Grid（为了让绘图界面的滚动条计算正常需要定义）

    public GameObject progressObj;              // 进度条
    public ButtonBase btnRecored;              // 领取记录按钮

    public UILabel txtExplain;                  // 兑换说明
    public UILabel txtMiddleTips;               // 显示在进度条的文字


    public ProgressBar barProgress;             // 进度条
    public UILabel txtTimes;                    // 玩家今日剩余免费次数

    public List<LotteryRewardListItem> listRewardItem;      // 展示列表
    public UITable tableRewardOuter;                        // 展示列表UI

    public UIScrollView rewardScroller;                     // 奖励物品选择滚动条


    public LotteryButton btnOnce;            // 一次抽
    public UILabel txtOnceTips;                 // 一次抽的其他提示

    public LotteryButton btnTenth;          // 十次抽（显示叠加数与十连抽）
    public UILabel txtTenthTips;                // 十次抽的其他提示

    public UILabel txtNoneTips;                 // 没有显示的提示


    


    /// <summary>
    /// Each of these is rebuilt by RenewData and zeroed in OnDisable.
    /// </summary>
    private LotteryDisplay mDisplay;            // 扭蛋机显示信息
    private int mFreeTimes;                     // 免费抽取总剩余
    /// <summary>
    /// Seconds until the next free single draw; _refreshCD decrements it.
    /// </summary>
    private int mCDRemain;                      // 视屏抽取总cd时间
    /// <summary>
    /// Zero or more once renewTimes has run, because of the Math.Max clamp.
    /// </summary>
    private int mDailyTimes;                    // 道具抽取次数剩余

    private void Start()
    {
        // Both buttons share one handler; the button passed in tells the draw count.
        btnOnce.OnBtnClick = OnDrawClick;
        btnTenth.OnBtnClick = OnDrawClick;
        UIEventListener.Get(btnRecored.gameObject).onClick = onRewardClick;
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Binding only while enabled means a hidden panel ignores draw and deposit events.
        ClientNotifier.GetInstance().Bind<LotteryChoiceContent>(this);
    }
    protected override void OnDisable()
    {
        base.OnDisable();
        ClientNotifier.GetInstance().Unbind<LotteryChoiceContent>(this);
        mCDRemain = 0;
        mDailyTimes = 0;
        mFreeTimes = 0;
    }
    private void OnDestroy()
    {
        // Stops the countdown callback from firing on a destroyed object.
        TimerManager.RemoveTask(_refreshCD);
    }
    /// <summary>
    /// 重置数据
    /// </summary>
    public void RenewData(LotteryDisplay display)
    {
        mDisplay = display;
        //背景
        Texture2D spImgbg = TextureLoadManager.GetTexture("UI/Texture/LotteryImg/" + mDisplay.Data.Icon);
        // Falls back to a default background image when the machine's own one can't be loaded.
        if (spImgbg == null)
        {
            spImgbg = TextureLoadManager.GetTexture("UI/Texture/LotteryImg/Lottery1");
        }
        bgTexture.mainTexture = spImgbg;

        // renewTimes must run before renewDisplay, which reads mFreeTimes to choose between a
        // countdown and a free-count tip.
        renewTimes(display); 
        renewDisplay(display);
        renewReward(display);
        renewRecored(display);
        // Relayout after every part has changed size or visibility.
        gridContent.Reposition();
        rewardScroller.ResetPosition();
    }

    /// <summary>
    /// 打开动画结束调用
    /// </summary>
    public override void OnOpenFinished()
    {
        base.OnOpenFinished();
        // The reward lists are filled again after the opening animation and laid out once more.
        renewReward(mDisplay);
        tableRewardOuter.Reposition();
        gridContent.Reposition();
        rewardScroller.ResetPosition();
    }

    /// <summary>
    /// 制作奖励分类列表
    /// </summary>
    private void renewReward(LotteryDisplay display)
    {
        // Returns without change when no LotterySource matches the LotteryID, leaving the lists as
        // they were.
        var lotterSource = SourceCache<LotterySource>.GetSourceList().FirstOrDefault(t => t.LotteryID == display.LotteryID);
        if (lotterSource == null)
        {
            return;
        }

        // Slot 0 gets the big rewards, 1 the rare drops and 2 the common drops.
        listRewardItem.Get(0).RenewData(lotterSource.BigRewardList);
        listRewardItem.Get(1).RenewData(lotterSource.RareDropList);
        listRewardItem.Get(2).RenewData(lotterSource.CommonDropList);
        tableRewardOuter.Reposition();
        gridContent.Reposition();
        rewardScroller.ResetPosition();
    }

    /// <summary>
    /// 处理显示
    /// </summary>
    private void renewDisplay(LotteryDisplay display)
    {
        // A missing display or one past its EndTime hides the whole panel.
        if (display == null)
        {
            UnityHelper.SetGOActive(this, false);
            return;
        }

        if (display.EndTime < TimeHelper.Now)
        {
            UnityHelper.SetGOActive(this, false);
            return;
        }

        UnityHelper.SetGOActive(this, true);

        //从数据表里找出第一次的倍率和花费

        btnOnce.SetData(display, 1);
        // The multi-draw button uses the first config that is not a single draw, or 10 draws if
        // there is none.
        DrawConfig drawconfig = display.Data.DrawConfigList.Find(d => d.Times != 1);
        btnTenth.SetData(display, drawconfig == null ? 10 : drawconfig.Times);
        //展示次数
        if (mFreeTimes > 0)
        {
            // A default DateTime from the helper is taken to mean the next free draw is already
            // available.
            DateTime nextFree = LotteryHelper.GetNextFreeDrawTime(display.LotteryID);
            if (nextFree == default(DateTime))
            {
                _complete();     // 免费抽取的时间已过
            }
            else
            {
                // Starts the countdown from the seconds left until that time.
                mCDRemain = (int)TimeHelper.GetRemainTime(nextFree);
                renewCD();      // 在免费抽取中
            }
        }
        else
        {
            DateTime next = LotteryHelper.GetNextFreeDrawTime(display.LotteryID);
            // mFreeTimes was clamped to zero or more, so here it is zero and the tip shows
            // whenever the machine has daily free draws.
            if ((next == DateTime.MaxValue || mFreeTimes == 0) && display.Data.DailyFreeTimes > 0)       // 没有免费抽取或免费抽取已经用完，且确认有免费抽取
            {
                txtOnceTips.text = TranslationHelper.Translate("Msg_XCMFSJxCRLD");
            }
            else
            {
                _complete();
            }
        }
        // Both buttons are refreshed here whichever branch ran above.
        renewButtons();
    }

    /// <summary>
    /// 设置CD时间
    /// </summary>
    void renewCD()
    {
        // Nothing left to wait for, so the free count is shown at once.
        if (mCDRemain <= 0)
        {
            _complete();
        }
        else
        {
            _refreshCD();
            // _refreshCD is also called directly above so the text appears without waiting for the
            // first timer call.
            TimerManager.AddTask(1, _refreshCD);
        }
    }

    /// <summary>
    /// 完成CD处理
    /// </summary>
    void _complete()
    {
        //发送免费次数有就显示，没有显示为空
        if (mDisplay.Data.DailyFreeTimes > 0)
        {
            // Shows the translated label with remaining and daily free draws, e.g. 2/3.
            txtOnceTips.text = string.Format("{2}："+"{0}/{1}", mFreeTimes, mDisplay.Data.DailyFreeTimes, TranslationHelper.Translate("Msg_MFCS"));//"免费次数"
        }
        else
        {
            txtOnceTips.text = string.Empty;
        }
        // Removing the task here ends the countdown started in renewCD.
        TimerManager.RemoveTask(_refreshCD);
        renewButtons();
    }

    /// <summary>
    /// 、刷新CD时间
    /// </summary>
    void _refreshCD()
    {
        // Completes only below zero: from 2 the text shows 2, 1 and 0 on successive calls, and the
        // following call finishes.
        if (mCDRemain < 0)
        {
            _complete();
            return;
        }
        txtOnceTips.text = string.Format("{1}："+"{0}", TimeHelper.GetRemainTimeStr2(mCDRemain), TranslationHelper.Translate("Msg_XCMFSJ"));//下次免费时间
        // Decrements after displaying, so the value shown is the one before the tick.
        mCDRemain--;
    }

    /// <summary>
    /// 设置按钮状态
    /// </summary>
    private void renewButtons()
    {
        // Both buttons get the same free count and countdown; LotteryButton honours them only for
        // the single-draw button.
        btnOnce.renewButtons(mFreeTimes, mCDRemain);
        btnTenth.renewButtons(mFreeTimes, mCDRemain);
    }

    /// <summary>
    /// 处理次数
    /// </summary>
    private void renewTimes(LotteryDisplay display)
    {
        // Daily free draws minus those used today, e.g. 3 minus 1 gives 2; no free draws
        // configured gives 0.
        mFreeTimes = display.Data.DailyFreeTimes <= 0 ? 0 : display.Data.DailyFreeTimes - LotteryHelper.GetDailyFreeTimes(display.LotteryID);
        mFreeTimes = Math.Max(0, mFreeTimes);

        // A limit of zero or less gives -1, which the clamp on the next line turns into 0.
        mDailyTimes = display.Data.LimitDailyTimes <= 0 ? -1
            : display.Data.LimitDailyTimes - LotteryHelper.GetDailyLotteryItemNumber(LocalCache.Gamer, display.LotteryID);
        mDailyTimes = Math.Max(0, mDailyTimes);

        // Zero once the machine has ended.
        var endTime = display.EndTime > TimeHelper.Now ? (int)TimeHelper.GetRemainTime(display.EndTime) : 0;

        // Only one line is shown, in this order: free draws, then the purchase limit, then the end
        // time when it is above 0 and below 30.
        if (display.Data.DailyFreeTimes > 0)
        {
            UnityHelper.SetGOActive(txtTimes, true);
            UIHelper.SetTransFormat(txtTimes, "Msg_JRSYMFCS", mFreeTimes, display.Data.DailyFreeTimes);
        }
        else if (display.Data.LimitDailyTimes > 0)
        {
            UnityHelper.SetGOActive(txtTimes, true);
            UIHelper.SetTransFormat(txtTimes, "Msg_JRSYGMCS", mDailyTimes, display.Data.LimitDailyTimes);
        }
        else if (endTime > 0 && endTime < 30)
        {
            // GetTimeText formats the remaining value returned by GetRemainTime.
            UnityHelper.SetGOActive(txtTimes, true);
            UIHelper.SetTransFormat(txtTimes, "Msg_SYZMSJ", TimeHelper.GetTimeText(endTime));
        }
        else
        {
            UnityHelper.SetGOActive(txtTimes, false);
        }
    }

    /// <summary>
    /// 处理领取记录
    /// </summary>
    private void renewRecored(LotteryDisplay display)
    {
        // 处理进度条和按钮
        UnityHelper.SetGOActive(progressObj, false);
        // Everything is cleared first, so a machine with neither a score nor milestones shows no
        // progress.
        txtExplain.text = string.Empty;
        barProgress.SetValue(0);
        barProgress.Label.text = string.Empty;
        // Score mode: points collected across draws are exchanged for a big reward of the player's
        // choice.
        if (display.BigRewardScore > 0)
        {
            UnityHelper.SetGOActive(progressObj, true);
            UnityHelper.SetGOActive(btnRecored, true);

            barProgress.slider.foregroundWidget.width = 510;
            barProgress.slider.backgroundWidget.width = 510;

            // The score is read under the machine's RootID, not its LotteryID.
            int score = LotteryHelper.GetLotteryScore(LocalCache.Gamer.LotteryData, mDisplay.Data.RootID);
            barProgress.SetValue(score, mDisplay.BigRewardScore);

            bool valid = score >= mDisplay.BigRewardScore;
            btnRecored.SetSprite(valid ? "btn_reward_icon" : "button_seal");
            btnRecored.Text = TranslationHelper.Translate(valid ? "Msg_DJDH" : "Msg_JFSM");

            if (valid)  // 可以兑换
            {
                // Number of exchanges possible, e.g. a score of 250 with 100 per reward gives 2.
                var num = (int)Math.Floor(score * 1.0f / mDisplay.BigRewardScore);
                UIHelper.SetTransFormat(txtExplain, "Msg_JFJQTS", num);
            }
            else        // 不可兑换
            {
                UIHelper.SetTransText(txtExplain, "Msg_JFJQKDJ");
            }
        }
        else if (display.Data.BigRewardTimes.Count > 0 && display.Data.BigRewardTimes.Get(0) != 0)
        {
            // Milestone mode: every BigRewardTimes draws give a guaranteed drop, with no exchange
            // button.
            UnityHelper.SetGOActive(progressObj, true);
            UnityHelper.SetGOActive(btnRecored, false);
            barProgress.slider.foregroundWidget.width = 556;
            barProgress.slider.backgroundWidget.width = 556;

            // 定制的礼包奖励
            var total = LotteryHelper.GetTotalLotteryItemNumber(LocalCache.Gamer, mDisplay.LotteryID);
            // The total counts lottery items under the LotteryID, while the thresholds are gaps
            // between milestones.
            var times = mDisplay.Data.BigRewardTimes;
            if (times.Count == 0 || times.Get(0) == 0)      //策划可能会将值都配置为0！！！
            {
                return;
            }

            // 计算
            int sum = 0, i = 0, length = times.Count, start = 0;
            // Finds the milestone span that holds total: start is the previous milestone and sum
            // the next, reusing the last gap after the list runs out.
            while (sum <= total)
            {
                // E.g. gaps [10, 20] with total 35 give sums 10, 30 and 50, ending with start 30
                // and sum 50, so the bar shows 5 of 20.
                var num = i < length ? times[i] : times[length - 1];
                // A last gap of zero stops the loop, e.g. gaps [10, 0] with total 15 stop at start
                // 0 and sum 10.
                if (num == 0 && i >= length - 1)
                {
                    break;
                }
                start = sum;
                sum += num;
                i++;
            }
            barProgress.SetValue(total - start, sum - start);

            // The loop ends when sum is greater than total or the last threshold, zero, is reached,
            // so success is true and the tip text shows only in the latter case.
            var success = total >= sum;
            // success holds only after the zero-gap stop, as in the [10, 0] case where 15 >= 10;
            // the bar and explanation are then hidden.
            UnityHelper.SetGOActive(barProgress, !success);
            UnityHelper.SetGOActive(txtExplain, !success);
            UnityHelper.SetGOActive(txtMiddleTips, success);

            // One message for the first of the three MustDrop flags that is set; with none set,
            // the text keeps its previous value.
            if (success)
            {
                if (display.Data.MustDropHero)
                {
                    UIHelper.SetTransText(txtMiddleTips, "Msg_XCGMBCYXZK");
                }
                else if (display.Data.MustDropHeroFragment)
                {
                    UIHelper.SetTransText(txtMiddleTips, "Msg_XCGMBCYXSP");
                }
                else if (display.Data.MustDropMoJing)
                {
                    UIHelper.SetTransText(txtMiddleTips, "Msg_XCGMBCWP");
                }
            }
            else
            {
                // sum - start is the size of the current span, e.g. 20 for gaps [10, 20] with
                // total 35.
                if (display.Data.MustDropHero)
                {
                    UIHelper.SetTransFormat(txtExplain, "Msg_LJGMKHDYXZK", sum - start);
                }
                else if (display.Data.MustDropHeroFragment)
                {
                    UIHelper.SetTransFormat(txtExplain, "Msg_LJGMKHDYXSP", sum - start);
                }
                else if (display.Data.MustDropMoJing)
                {
                    UIHelper.SetTransFormat(txtExplain, "Msg_LJGMKHDMJ", sum - start);
                }
            }
        }
        gridContent.Reposition();
    }

    private void OnDrawClick(LotteryButton lb)
    {
        if (lb == null)
        {
            return;
        }
        LotteryDisplay display = lb.mDisplay;

        if (display == null)
        {
            return;
        }
        var times = lb.mTimes;
        // Same free-draw test as LotteryButton.renewButtons, using this panel's own countdown and
        // free count.
        var cd = times == 1 && (mCDRemain <= 0 && mFreeTimes > 0);
        //可以扣钱
        //消耗类型
        Item costItem = null;
        GameValue costValue = null;
        // The cost is looked up again on each click rather than taken from the button, so it
        // reflects the player's current stock.
        var drawConfig = display.Data != null ? display.Data.DrawConfigList.Find(c => c.Times == times) : null;
        LotteryHelper.GetDrawLotteryCost(LocalCache.Gamer, display, drawConfig, ref costItem, ref costValue);
        bool valid = false;
        //判断能不能消耗
        if (costItem != null)
        {
            valid = ItemHelper.ValidateItemList(LocalCache.Gamer.ItemList, new List<Item>() { costItem });
        }
        else if (costValue != null)
        {
            valid = GamerValidateHelper.ValidateCost(LocalCache.Gamer, costValue);
        }

        //条件不符合判断

        if (!cd && costValue != null && !valid)
        {
            //元宝，金币不足，直接跳转到充值界面

            if (costValue.Type == GameValueType.RMB)
            {
                // Premium currency shortage opens the top-up shop.
                UIManager.OpenRMBShop();
            }
            else if (costValue.Type == GameValueType.Money)
            {
                // Gold shortage asks first and opens the gold purchase screen only when the
                // alert's action is chosen.
                Alert.Show(TranslationHelper.Translate("Msg_GoldNotEnough"), TranslationHelper.Translate("Msg_GoldNotEnoughExchangeSome"), () =>
                {
                    UIManager.OpenBuyGold();
                }, TranslationHelper.Translate("Msg_GoldExchange"));
            }
            else
            {
                // The message names the display's CostType.
                UIManager.ShowMessage(this, TranslationHelper.Translate(UnityHelper.EnumToString<GameValueType>(display.CostType)) + TranslationHelper.Translate("Msg_NotEnough"));
            }
            return;
        }

        //条件符合抽奖判断
        if (valid || cd)
        {
            // The cd flag tells the server whether this is a free draw; the button then blocks
            // clicks until a reply event clears it.
            ClientHelper.SendRequest(this, GameRequestType.DrawLottery, mDisplay.LotteryID, times, cd);
            lb.SetButtonStatus(true);
        }
        else if (costItem != null)      // 道具
        {
            // An item cost that can't be paid only shows a message; with no cost found at all, the
            // click does nothing.
            UIManager.ShowTransMessage(this, "GameExceptionType_ItemNotEnough");
        }
    }

    private LotteryChooseContent ChooseContent
    {
        get
        {
            // An existing child is reused; otherwise the prefab is created under this panel.
            if (gameObject.GetComponentInChildren<LotteryChooseContent>() != null)
                return gameObject.GetComponentInChildren<LotteryChooseContent>();

            var content = UnityHelper.CreateContent<LotteryChooseContent>(this, "UI/Components/Lottery/LotteryChooseContent", transform);

            return content;
        }
    }

    /// <summary>
    /// 打开领取记录界面
    /// </summary>
    private void onRewardClick(GameObject go)
    {
        // The second read of ChooseContent finds the child created or activated by the first.
        UnityHelper.SetGOActive(ChooseContent, true);
        ChooseContent.RenewData(mDisplay);
    }



    #region 网络回调处理

    /// <summary>
    /// Draw and exchange results change scores, free counts and stock, so the whole panel is
    /// rebuilt with the current display.
    /// </summary>
    [Observer(GameLogType.LotteryExchange)]
    [Observer(GameLogType.LotteryDraw)]
    
    public void OnLotteryDraw(GameEvent evt)
    {
        RenewData(mDisplay);
    }
    /// <summary>
    /// A change of currency can make the buttons payable or not.
    /// </summary>
    [Observer(GameLogType.DepositPay)]
    [Observer(GameLogType.DepositGain)]
    public void OnDepositChange(GameEvent evt)
    {
        RenewData(mDisplay);
    }

    #endregion
}
