/*
 * Shows a draw's results and the draw buttons for one lottery. ShowResult fills pooled
 * LotteryItemIcons, starts the box animation and locks the buttons. When the box opens,
 * OnItemAnimationEnd(-1) starts a chain in which the end of each icon's animation plays the next
 * icon; the chain pauses on hero items to raise hero or fragment events and resumes when the
 * matching return event arrives. The buttons unlock only after both the box effect and the chain
 * have ended, and renewBtnStatus works out the remaining free draws and a per-second cooldown for
 * them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Destiny.Game;
using Destiny.Framework;

/// <summary>
/// 抽奖的详情界面
/// </summary>
public class LotteryDetailContent : EffectAnimator
{
    public UIGrid gridOuter;
    public LotteryAnimatorControl lotteryAniControl;
    public GameObject btnBlackBG;

    public LotteryButton btnTenth;
    public LotteryButton btnOnce;
    public ButtonBase btnConfirm;
    public Animator btnAnimator;

    List<LotteryItemIcon> listCacheItems = new List<LotteryItemIcon>();
    /// <summary>
    /// Indices whose hero handling has already run, so that when the chain resumes at that index it
    /// does not raise the same event twice.
    /// </summary>
    List<int> hasCheckedIndexs = new List<int>();
    List<int> mHasHeroList;
    int mLotteryID;

    /// <summary>
    /// Set by the box effect end callback; the draw buttons stay disabled while this is false.
    /// </summary>
    bool isChickEffectEnd;

    bool shouldPlayOut;
    void Start()
    {
        UIEventListener.Get(btnBlackBG).onClick = onBlackClick;

        btnTenth.Text = TranslationHelper.Translate("Msg_ZLSX");
        btnOnce.Text = TranslationHelper.Translate("Msg_ZLYX");
        btnConfirm.Text = TranslationHelper.Translate("Msg_QD");
        btnOnce.OnBtnClick = OnDrawClick;
        btnTenth.OnBtnClick = OnDrawClick;

        lotteryAniControl.OnBoxStartOpen = onBoxStartOpenNotify;
        lotteryAniControl.OnBoxOpened = onBoxOpenedNotify;
        lotteryAniControl.OnBoxEffectEnd = onBoxEffectEndNotify;
    }
    protected override void OnEnable()
    {
        base.OnEnable();
        ClientNotifier.GetInstance().Bind(this);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        TimerManager.RemoveTask(this._refreshCD);
        mAnimator.enabled = false;
        this.shouldPlayOut = false;
        ClientNotifier.GetInstance().Unbind(this);
    }

    /// <summary>
    /// mHasHeroList is stored before reset, which replaces a null list with an empty one. Setting
    /// IsLotteryEffectDisplay and clearing isChickEffectEnd makes the final renewBtnEnable disable
    /// the buttons.
    /// </summary>
    public void ShowResult(List<Item> itemList, int lotteryID, int times, List<int> hasHeroList, bool needOut)
    {
        this.mLotteryID = lotteryID;
        this.mHasHeroList = hasHeroList;
        this.shouldPlayOut = needOut;
        UnityHelper.SetGOActive(this, true);
        reset();
        if (shouldPlayOut)
        {
            mAnimator.enabled = true;
            mAnimator.Play("Out2");
        }
        UnityHelper.ReShow(listCacheItems, itemList, _GetItemIcon);
        gridOuter.Reposition();
        var lotteryType = SourceCache<LotterySource>.GetSource(lotteryID).Type;
        lotteryAniControl.Play(lotteryType);

        LocalCache.IsLotteryEffectDisplay = true;
        this.isChickEffectEnd = false;

        this.renewBtnStatus();
        this.renewBtnEnable();
    }
    LotteryItemIcon mItemIcon;
    void reset()
    {
        mItemIcon = null;
        this.hasCheckedIndexs.Clear();
        if (mHasHeroList == null)
        {
            mHasHeroList = new List<int>();
        }
        // Each cached icon goes back to Index -1 with no item and a stopped animator, so icons
        // that _GetItemIcon does not stamp again keep Index -1.
        for (int i = 0, max = this.listCacheItems.Count; i < max; i++)
        {
            CollectionHelper.Get(this.listCacheItems, i).Reset();
        }
        lotteryAniControl.PlayIdle();
    }

    LotteryItemIcon _GetItemIcon(int index)
    {
        LotteryItemIcon item = UnityHelper.CreateComponent(listCacheItems, index, "UI/Components/Lottery/LotteryItemIcon", gridOuter.transform);
        item.Reset();
        item.OnEndHandler = OnItemAnimationEnd;
        item.Index = index;
        return item;
    }

    public override void OnOpenStart()
    {
        base.OnOpenStart();
        btnAnimator.Play("Idle");

    }
    void onBoxStartOpenNotify()
    {

    }
    /// <summary>
    /// Starting at -1 makes the chain's first play target index 0. A reset icon with Index -1 has
    /// no item, so it raises no hero event.
    /// </summary>
    void onBoxOpenedNotify()
    {
        this.OnItemAnimationEnd(-1);
    }

    void onBoxEffectEndNotify()
    {
        this.isChickEffectEnd = true;
        this.renewBtnEnable();
    }
    
    public void RenewBtn()
    {
        renewBtnStatus();
    }

    private LotteryDisplay mDisplay;
    private int mFreeTimes;
    private int mCDRemain;
    private int GlobalFreeTimes = 0;
    void renewBtnStatus()
    {
        List<LotteryDisplay> displayList = LocalCache.Gamer.LotteryData.DisplayList;
        LotteryDisplay display = displayList.Find(t => t.LotteryID == mLotteryID);
        mDisplay = display;
        if (display == null)
            return;
        GlobalFreeTimes = mDisplay.Data.DailyFreeTimes;
        UnityHelper.SetGOActive(this, true);
        //pay the money                
        btnOnce.SetData(display, 1);
        btnTenth.SetData(display, 10);
        // Free draws left: for example, DailyFreeTimes 3 minus 1 from GetDailyFreeTimes gives 2.
        // When some are left, a MinValue next time refreshes the buttons with no countdown;
        // otherwise mCDRemain takes the remaining seconds.
        mFreeTimes = this.GlobalFreeTimes - LotteryHelper.GetDailyFreeTimes(mLotteryID);
        if (mFreeTimes > 0)
        {
            DateTime nextTime = LotteryHelper.GetNextFreeDrawTime(mLotteryID, 1);
            if (nextTime == DateTime.MinValue)
            {
                _complete();
            }
            else
            {
                mCDRemain = (int)TimeHelper.GetRemainTime(nextTime);
                renewCD();
            }
        }
        else
        {
            DateTime nextTime = LotteryHelper.GetNextFreeDrawTime(mLotteryID, 1);
            // With no free draws left, _complete runs unless the lottery has daily free draws and
            // either the next time is MaxValue or the count is exactly zero. renewButtonCost below
            // runs in every case.
            if (!((nextTime == DateTime.MaxValue || mFreeTimes == 0) && this.GlobalFreeTimes > 0))
            {
                _complete();
            }
        }
        renewButtonCost();
    }

    /// <summary>
    /// For mCDRemain 2, the first tick runs at once and leaves 1, and later ticks leave 0 and then
    /// -1. The tick after that sees a negative value, removes the timer and refreshes the buttons.
    /// </summary>
    void renewCD()
    {
        if (mCDRemain <= 0)
        {
            _complete();
            return;
        }
        _refreshCD();
        TimerManager.AddTask(1, _refreshCD);
    }

    void _complete()
    {
        TimerManager.RemoveTask(_refreshCD);
        renewButtonCost();
    }
    void _refreshCD()
    {
        if (mCDRemain < 0)
        {
            _complete();
            return;
        }
        mCDRemain -= 1;
    }

    void renewButtonCost()
    {
        btnOnce.renewButtons(mFreeTimes, mCDRemain);
        btnTenth.renewButtons(mFreeTimes, mCDRemain);
        btnConfirm.SetButtonEnable(true, true);
    }

    void renewBtnEnable()
    {
        // The draw buttons stay disabled while the result chain is still running or the box effect
        // has not finished; the call that clears the last of these two states enables them.
        if (LocalCache.IsLotteryEffectDisplay || (!this.isChickEffectEnd))
        {

            UIHelper.SetButtonEnable(btnOnce.gameObject, false, false);
            UIHelper.SetButtonEnable(btnTenth.gameObject, false, false);

            btnConfirm.SetButtonEnable(false, true);

        }
        else
        {
            this.renewButtonCost();
        }
    }




    void onBlackClick(GameObject go)
    {
    }

    void OnDrawClick(LotteryButton lb)
    {
        if (lb == null) return;
        if ((!this.isChickEffectEnd) || LocalCache.IsLotteryEffectDisplay)
        {
            return;
        }
        var display = lb.mDisplay;
        if (display == null) return;
        int times = lb.mTimes;
        // Only a single draw can be free, and only when the cooldown is at or below zero and free
        // draws remain. A free draw skips the shortage handling below.
        bool free = times == 1 && (mCDRemain <= 0 && (mFreeTimes > 0));
        Item item = null;
        GameValue cost = null;

        DrawConfig drawConfig = display.Data == null ? null
            : display.Data.DrawConfigList.Find(c => c.Times == times);
        LotteryHelper.GetDrawLotteryCost(LocalCache.Gamer, display, drawConfig, ref item, ref cost);
        bool valid = false;
        if (item != null)
        {
            valid = ItemHelper.ValidateItemList(LocalCache.Gamer.ItemList, new List<Item> { item });
        }
        else if (cost != null)
        {
            valid = GamerValidateHelper.ValidateCost(LocalCache.Gamer, cost);
        }

        // A shortage opens a recharge path for RMB or Money and shows a message for any other cost
        // type, then returns without sending a request.
        if (!free && cost != null && !valid)
        {
            if (cost.Type == GameValueType.RMB)
            {
                UIManager.OpenRMBShop();
            }
            else if (cost.Type == GameValueType.Money)
            {
                Alert.Show(TranslationHelper.Translate("Msg_GoldNotEnough")
                        , TranslationHelper.Translate("Msg_GoldNotEnoughExchangeSome")
                        , () => UIManager.OpenBuyGold()
                        , TranslationHelper.Translate("Msg_GoldExchange"));
            }
            else
            {
                UIManager.ShowMessage(this, TranslationHelper.Translate(UnityHelper.EnumToString(display.CostType)) + TranslationHelper.Translate("Msg_NotEnough"));
            }
            return;
        }
        if (valid || free)
        {
            ClientHelper.SendRequest(this, GameRequestType.DrawLottery, new object[] { mDisplay.LotteryID, times, free });
            lb.SetButtonStatus(true);
        }
        else
        {
            if (item != null)
            {
                UIManager.ShowTransMessage(this, "GameExceptionType_ItemNotEnough");
            }
        }
    }


    /// <summary>
    /// Advances the reveal chain after the icon at index finishes. If that icon holds a hero whose
    /// fragment has a nonzero ItemID, LotteryHeroFixtoFragment is raised and the chain pauses.
    /// Otherwise the icon at index + 1 plays, unless its ItemID is in mHasHeroList and a matching
    /// hero exists; in that case HeroAdd is raised and the chain pauses. With no next icon, the
    /// effect flag is cleared and the buttons are re-evaluated.
    /// </summary>
    void OnItemAnimationEnd(int index, bool ignore = false)
    {
        if (hasCheckedIndexs.IndexOf(index) == -1)
        {
            mItemIcon = listCacheItems.Find(t => t.Index == index);
            if (!ignore && mItemIcon != null && mItemIcon.ItemData != null && mItemIcon.ItemData.Type == ItemType.Hero)
            {
                hasCheckedIndexs.Add(index);
                var item = ItemHelper.ToHeroFragment(mItemIcon.ItemData.HeroID);
                if (item.ItemID != 0)
                {
                    GameEvent evt = new GameEvent();
                    evt.addArgs(item);
                    ClientNotifier.GetInstance().NotifyAll(GameLogType.LotteryHeroFixtoFragment, evt);
                    return;
                }
            }
        }

        index += 1;
        LotteryItemIcon next = listCacheItems.Find(t => t.Index == index);
        if (next != null)
        {
            if (hasCheckedIndexs.IndexOf(index) == -1)
            {
                if (mHasHeroList != null && mHasHeroList.IndexOf(next.ItemID) != -1)
                {
                    hasCheckedIndexs.Add(index);
                    var hero = HeroHelper.GetHero(LocalCache.Gamer, next.ItemData.HeroID, false);
                    if (hero != null)
                    {
                        GameEvent evt = new GameEvent();
                        evt.addArgs(hero);
                        evt.addArgs(DepositType.Unknown);
                        evt.addArgs(next);
                        mItemIcon = next;
                        ClientNotifier.GetInstance().NotifyAll(GameLogType.HeroAdd, evt);

                        mHasHeroList.Remove(next.ItemID);
                        return;
                    }
                }
            }
            StartCoroutine(next.Play());
        }
        else
        {
            lotteryAniControl.StopFlyChick();
            LocalCache.IsLotteryEffectDisplay = false;
            btnAnimator.Play("In");
            this.renewBtnEnable();
        }
    }

    [Observer(GameLogType.LotteryNotifyFragPanelReturn)]
    public void OnNotifyFragPanelReturn(GameEvent evt)
    {
        if (mItemIcon != null)
        {
            int index = mItemIcon.Index;
            mItemIcon = null;
            OnItemAnimationEnd(index, true);
        }
    }

    [Observer(GameLogType.LotterNotifyGainHeroReturn)]
    public void OnNotifyGainHeroReturn(GameEvent evt)
    {
        if (mItemIcon != null)
        {
            // Passing Index - 1 makes the chain's next index this same icon. That index is already
            // in hasCheckedIndexs, so the icon now plays its reveal instead of raising HeroAdd
            // again.
            OnItemAnimationEnd(mItemIcon.Index - 1, true);
            mItemIcon = null;
        }
    }

}
