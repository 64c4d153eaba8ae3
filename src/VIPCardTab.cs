/*
 * Drives the monthly VIP card tab: two cards read as silver (CardLevel 1) and gold (CardLevel 2),
 * their day-remaining bars, a saving pot of rewards and the claim button. RenewStatus builds the
 * view from LocalCache.Gamer.VIPData. When the player is a month VIP but the pot is empty, a
 * one-second timer counts down to the next local midnight. Clicking a card either opens the lazily
 * created month board and the explain panel with an animation, or closes them. A repeating invoke
 * lights one random decoration every three seconds while the explain panel is hidden.
 */
using System;
using Destiny.Game;
using UnityEngine;
using System.Collections.Generic;
using Destiny.Framework;

public class VIPCardTab : MonoBehaviour
{
    public ButtonBase BtnQA;

    public List<GameValueIcon> listSavingPot;
    public ButtonBase btnReward;
    public GameObject ball;
    public UILabel txtUnBought;
    public UILabel txtNoVIPTip;
    public Transform transHave;
    public UILabel txtRewardStatus;

    public ProgressBar pbGoldDate;
    public ProgressBar pbSliverDate;

    public VIPCardItem sliverCard;
    public VIPCardItem goldCard;
    public VIPCardExplain cardExplain;

    public Animator mAnimator;
    public Transform[] lights;

    private int nextRefreshTime;
    private VIPCardItem curChooseItem;

    void Start()
    {
        UIEventListener.Get(BtnQA.gameObject).onClick = OnQAClick;
        UIEventListener.Get(btnReward.gameObject).onClick = this.onGetRewardClick;
        this.sliverCard.OnCardBuyAction = this.OnBuyMonthCardClick;
        this.goldCard.OnCardBuyAction = this.OnBuyMonthCardClick;

        List<GameValue> gvs = new List<GameValue>();
        // The reward for VIP level 0 over 1 day fills the no-VIP tip with its RMB and TechCoin
        // amounts.
        FormulaHelper.AddVIPDailyReward(gvs, 0, 1);
        UIHelper.SetTransFormat(this.txtNoVIPTip, "Msg_GMHBXXFL", gvs.Find(t => t.Type == GameValueType.RMB).Value
            , gvs.Find(t => t.Type == GameValueType.TechCoin).Value);

        this.HideLights();
        // ShowLight runs at once and then every 3 seconds for as long as this component is
        // enabled.
        this.InvokeRepeating("ShowLight", 0, 3);
    }



    /// <summary>
    /// OnEnable runs before Start in Unity, so the first ResetAnim also creates the month board
    /// through the MonthBoard property.
    /// </summary>
    void OnEnable()
    {
        this.ResetAnim();
    }

    private void ResetAnim()
    {
        this.mAnimator.enabled = false;
        UnityHelper.SetGOActive(this.cardExplain, false);
        this.onBoardCloseHandler();
    }

    void OnDestroy()
    {
        // Stops the countdown tick so the timer never calls back into a destroyed tab.
        TimerManager.RemoveTask(refreshRewardTime);
    }

    public void RenewData()
    {
        this.RenewStatus();
    }

    public void RenewStatus()
    {
        this.RenewSavingPot();
        if (LocalCache.Gamer.VIPData.IsMonthVIP)
        {
            UnityHelper.SetGOActive(this.txtUnBought, false);
            this.transHave.localScale = Vector3.one;

            // An empty pot means today's reward is already taken, so the text counts down to the
            // next day.
            if (LocalCache.Gamer.VIPData.SavingPot.IsEmpty)
            {
                this.ball.SetActive(false);
                // Tomorrow's date at 00:00 local time. For example, at 22:30 that gives a
                // nextRefreshTime of 5400 seconds.
                DateTime end = TimeHelper.Now.AddDays(1).Date;
                this.nextRefreshTime = (int)TimeHelper.GetRemainTime(end);
                // Draws the text at once, without waiting a second for the first tick.
                this.refreshRewardTime();
                // Each call to RenewStatus with an empty pot and time left replaces the one-second
                // task.
                TimerManager.RemoveTask(refreshRewardTime);
                if (this.nextRefreshTime > 0)
                    TimerManager.AddTask(1, refreshRewardTime);
            }
            else
            {
                UIHelper.SetTransText(this.txtRewardStatus, "Msg_DJLQHJFL");
                this.ball.SetActive(true);
            }
        }
        else
        {
            this.ball.SetActive(false);
            // The owned-card group is hidden by scaling it to zero rather than deactivating it.
            this.transHave.localScale = Vector3.zero;
            UnityHelper.SetGOActive(this.txtUnBought, true);
        }

        this.refreshProgressBar();
        this.sliverCard.RenewData();
        this.goldCard.RenewData();
    }

    public void RenewSavingPot()
    {
        // Slots beyond the number of pot rewards keep their earlier data.
        int len = listSavingPot.Count;
        var items = ActivityUIHelper.GetSavingPotReward(LocalCache.Gamer.VIPData);
        for (int i = 0; i < len; i++)
        {
            var item = this.listSavingPot.Get(i);
            if (items.Count > i)
                item.SetData(items.Get(i));
        }
    }

    void refreshProgressBar()
    {
        var sliver = LocalCache.Gamer.VIPData.CardList.Find(t => t.CardLevel == 1);
        if (sliver != null)
        {
            // Remaining days run from today's date to the card end, against the card's full span.
            // For example, a card from day 1 to day 31 viewed on day 11 gives 20 of 30.
            double remain = (sliver.EndTime - TimeHelper.Now.Date).TotalDays;
            double total = (sliver.EndTime - sliver.StartTime).TotalDays;
            this.pbSliverDate.SetValue((float)remain, (float)total);
        }
        else
            pbSliverDate.SetValue(0, 1);

        var gold = LocalCache.Gamer.VIPData.CardList.Find(t => t.CardLevel == 2);
        if (gold != null)
        {
            double remain = (gold.EndTime - TimeHelper.Now.Date).TotalDays;
            double total = (gold.EndTime - gold.StartTime).TotalDays;
            pbGoldDate.SetValue((float)remain, (float)total);
        }
        else
            pbGoldDate.SetValue(0, 1);
    }



    public void RenewBuffData()
    {
        this.sliverCard.RenewBuffStatius();
        this.goldCard.RenewBuffStatius();
    }

    private void refreshRewardTime()
    {
        // With nextRefreshTime at 2, the ticks show 2, 1 and 0, and the fourth tick switches to
        // the claim text and stops the timer.
        if (nextRefreshTime < 0)
        {
            UIHelper.SetTransText(this.txtRewardStatus, "Msg_DJLQHJFL");
            TimerManager.RemoveTask(refreshRewardTime);
            return;
        }
        UIHelper.SetTransFormat(this.txtRewardStatus, "Msg_LQFLSJ"
            , TimeHelper.GetRemainTimeStr3(this.nextRefreshTime));
        this.nextRefreshTime--;
    }

    /// <summary>
    /// Moves the month board under the chosen card, shows it, and hides that card's info object. It
    /// does nothing until a card has been clicked.
    /// </summary>
    public void OnMonthItemDisplay()
    {
        if (curChooseItem == null)
            return;

        UnityHelper.SetGOActive(this.MonthBoard, true);
        refreshMonthBoard(curChooseItem.transform);
        this.MonthBoard.Display();
        UnityHelper.SetGOActive(this.curChooseItem.infoObj, false);
    }

    private void showMonthItemBoard(VIPCardItem item)
    {
        this.MonthBoard.Reset();
        this.MonthBoard.RenewData(item.CardLevel);

        this.cardExplain.RenewData(item.CardLevel);
        this.mAnimator.enabled = true;
        // Level 1 plays the first animation state, and any other level plays the second.
        this.mAnimator.Play(item.CardLevel == 1 ? "VIPTab_1" : "VIPTab_2");

        UnityHelper.SetGOActive(this.cardExplain, true);
    }

    private void OnBuyMonthCardClick(VIPCardItem item)
    {
        // Only one card stays selected, so a card that was chosen before is reset when another is
        // picked.
        if (this.curChooseItem != null && this.curChooseItem != item)
        {
            this.curChooseItem.ResetStatus();
        }
        curChooseItem = item;
        // BtnStatus 2 closes the board and the explain panel instead of opening them.
        if (item.BtnStatus == 2)
        {
            this.MonthBoard.Reset();
            UnityHelper.SetGOActive(this.cardExplain, false);
        }
        else
        {
            this.showMonthItemBoard(item);
        }
    }

    void OnQAClick(GameObject go)
    {
        UIManager.OpenDescContent(TranslationHelper.Translate("Msg_BlackGold")
                , TranslationHelper.Translate("Msg_BlackGold1")
                , TranslationHelper.Translate("Msg_BlackGold2"));

    }

    /// <summary>
    /// The claim request is sent only when the player is a month VIP and the pot holds at least one
    /// value.
    /// </summary>
    void onGetRewardClick(GameObject go)
    {
        bool buy = LocalCache.Gamer.VIPData.IsMonthVIP;
        if (!buy)
        {
            UIManager.ShowTransMessage(this, "Msg_SWYYHJTQ", false);
            return;
        }
        bool cnt = LocalCache.Gamer.VIPData.SavingPot.ValueList.Count > 0;
        if (!cnt)
        {
            UIManager.ShowTransMessage(this, "GameExceptionType_VIPMonthCardSavingPotEmpty", false);
            return;
        }

        ClientHelper.SendRequest(this, GameRequestType.GetVIPSavingPotReward);
    }

    /// <summary>
    /// Also hooked as the board's own close callback, so closing the board resets both cards as
    /// well.
    /// </summary>
    void onBoardCloseHandler()
    {
        this.MonthBoard.Reset();
        this.sliverCard.ResetStatus();
        this.goldCard.ResetStatus();
        UnityHelper.SetGOActive(this.cardExplain, false);
    }

    void refreshMonthBoard(Transform transOuter)
    {
        // Puts the board under the card's transform at its origin with unit scale, so it follows
        // that card.
        this.MonthBoard.transform.parent = transOuter;
        this.MonthBoard.transform.localPosition = Vector3.zero;
        this.MonthBoard.transform.localScale = Vector3.one;
    }

    VIPCardMonthBoard _vipMonthBoard;

    /// <summary>
    /// Loads the board prefab under this transform on first access and wires its close callback.
    /// Later reads return the same instance.
    /// </summary>
    VIPCardMonthBoard MonthBoard
    {
        get
        {
            if (_vipMonthBoard == null)
            {
                _vipMonthBoard = UnityHelper.CreateContent<VIPCardMonthBoard>(this,
                    "UI/Components/Activity/VIPCardMonthBoard", this.transform);
                _vipMonthBoard.OnBoardClose = this.onBoardCloseHandler;
            }
            return _vipMonthBoard;
        }
    }

    void HideLights()
    {
        foreach (Transform t in lights)
        {
            t.gameObject.SetActive(false);
        }
    }

    void ShowLight()
    {
        // While the explain panel is visible, the current light stays as it is.
        if (this.cardExplain.isActiveAndEnabled) return;
        int index = UnityEngine.Random.Range(0, lights.Length);
        this.HideLights();
        lights[index].gameObject.SetActive(true);
    }
}
