/*
 * Drives the daily sign-in window from LocalCache.Gamer: today's sign slots, the one-click
 * fill-sign button, a countdown to the next slot and the monthly total-sign reward. Prepare asks
 * the server for sign data only when nothing is cached, then draws from the cache. The Observer
 * methods redraw when sign or reward events arrive. _RefreshDisplay and _refreshTotalSignData are
 * the two redraw paths, and each sign event calls both. Button clicks only send requests, so the
 * screen changes when the matching event comes back, and the countdown runs on a 1-second
 * TimerManager task.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class SignWindowController : WindowBase
{
    #region 控件
    public ItemIcon TotalSignReward;
    public ProgressBar TotalSignBar;
    public GameObject BtnGetReward;
    public UILabel TxtTotalSignTips;
    public UILabel TxtNextRewardTips;

    public Transform transNextSignTime;
    public UILabel TxtNextSignTime;
    public List<RewardItem> ListRewardIcon;
    public GameObject BtnSign;
    public GameObject BtnMore;

    public GameObject SignObj;
    public GameObject ClearObj;
    public UILabel TxtTotalSignTimes;

    public CostValueButton btnResign;
    public UIGrid gridBtnOuter;

    public UILabel txtTitle;
    public UILabel txtSignTitle;
    #endregion

    /// <summary>
    /// Holds this month's total-sign reward as found by the last _refreshTotalSignData. It is null
    /// when the month has none, and then the claim click does nothing.
    /// </summary>
    private RewardSource curTotalSignReward;

    #region 方法

    private void OnDestroy()
    {
        // Undoes the Bind in Start and stops any running countdown, so no callbacks reach a
        // destroyed window.
        ClientNotifier.GetInstance().Unbind(this);
        TimerManager.RemoveTask(_refreshTime);
    }

    void Start()
    {
        ClientNotifier.GetInstance().Bind(this);
        // Builds the date title from an MM and dd format with translated month and day suffixes.
        txtSignTitle.text = TimeHelper.ToTimeDisplay(TimeHelper.Now, "MM" + TranslationHelper.Translate("Msg_YUE") + "dd" + TranslationHelper.Translate("Msg_RI"));
        #region ClickEvents

        UIEventListener.Get(BtnSign).onClick = OnSignClick;
        UIEventListener.Get(BtnMore).onClick = OnMoreClick;
        UIEventListener.Get(BtnGetReward).onClick = OnGetRewardClick;
        UIEventListener.Get(btnResign.gameObject).onClick = onReSignClick;

        #endregion

        // Start covers the first enable. OnEnable hides the background again only when the window
        // is already opened, and OnDisable restores it.
        if (WindowManager.WinRoot != null)
        {
            WindowManager.WinRoot.HideBG(true);
        }
    }

    void OnEnable()
    {
        if (IsOpened && WindowManager.WinRoot != null)
        {
            WindowManager.WinRoot.HideBG(true);
        }
    }

    void OnDisable()
    {
        if (WindowManager.WinRoot != null)
        {
            WindowManager.WinRoot.HideBG(false);
        }
    }

    public override IEnumerator Prepare(params object[] vars)
    {

        // QuerySign sends a request only if no sign rewards are cached. The redraws here use
        // cached data, and the GamerSignQuery observer redraws after the reply.
        QuerySign();
        _RefreshDisplay(-1);
        _refreshTotalSignData();
        setTitle();
        return base.Prepare(vars);
    }

    public override void Initialize(params object[] vars)
    {
        base.Initialize(vars);
        // An optional first argument chooses a sub-panel: 1 opens the reward content panel and
        // creates it on first use. Other numbers do nothing, and non-numeric text makes int.Parse
        // throw.
        if (vars.Length > 0 && vars.Get(0).ToString() != string.Empty)
        {
            var index = int.Parse(vars.Get(0).ToString());
            switch (index)
            {
                case 1:
                    UnityHelper.SetGOActive(RewardContent, true);
                    break;
                default:
                    break;
            }
        }
    }

    private void setTitle()
    {
        // Takes the month from the first cached reward entry, falling back to the current local
        // month when the list is empty.
        var rewardList = LocalCache.Gamer.SignRewardList;
        if (rewardList.Count > 0)
        {
            txtTitle.text = rewardList.Get(0).Month + TranslationHelper.Translate("Msg_YUE") + TranslationHelper.Translate("Msg_QDn");
        }
        else
        {
            txtTitle.text = TimeHelper.Now.Month + TranslationHelper.Translate("Msg_YUE") + TranslationHelper.Translate("Msg_QDn");
        }
    }

    private void _refreshTotalSignData()
    {
        // Null means the month has no total-sign reward. The cleared view then shows only the
        // month's sign count, and the claim button is disabled.
        curTotalSignReward = ActivityUIHelper.GetTotalSignReward(TimeHelper.Now.Month);
        if (curTotalSignReward == null)
        {
            NGUITools.SetActive(SignObj, false);
            NGUITools.SetActive(ClearObj, true);
            TxtTotalSignTimes.SetTransFormat("Msg_NYLJQD", LocalCache.Gamer.SignData.MonthlySignTimes);

            UIHelper.SetButtonEnable(BtnGetReward, false);
        }
        else
        {
            NGUITools.SetActive(SignObj, true);
            NGUITools.SetActive(ClearObj, false);

            TotalSignReward.NeedNum = true;
            // The icon shows the first reward item or, if there is none, the first reward value;
            // with neither it keeps its previous data.
            if (curTotalSignReward.RewardItemList.Count > 0)
            {
                TotalSignReward.SetData(curTotalSignReward.RewardItemList.Get(0));
            }

            else if (curTotalSignReward.RewardValueList.Count > 0)
            {
                TotalSignReward.SetGameValue(curTotalSignReward.RewardValueList.Get(0));
            }

            //总签到显示
            int curSignNum = Mathf.Min(LocalCache.Gamer.SignData.MonthlySignTimes, curTotalSignReward.CompareValue);
            // The bar is clamped to the target: with 12 monthly signs and a CompareValue of 10 it
            // shows 10 of 10.
            TotalSignBar.SetValue(curSignNum, curTotalSignReward.CompareValue);
            TxtTotalSignTips.SetTransFormat("Msg_NYLJQD", LocalCache.Gamer.SignData.MonthlySignTimes);
            // Once the sign count reaches CompareValue a fixed tip is shown; otherwise the tip is
            // formatted with the target count.
            if (curTotalSignReward.CompareValue <= LocalCache.Gamer.SignData.MonthlySignTimes)
            {
                TxtNextRewardTips.SetTransText("Msg_KLQDQQDJL");
            }
            else
            {
                TxtNextRewardTips.SetTransFormat("Msg_QDCSMKLQJL", curTotalSignReward.CompareValue);
            }

            // The button state comes from RewardHelper.IsRewardCanGet, not from the sign count
            // compared above.
            UIHelper.SetButtonEnable(BtnGetReward, RewardHelper.IsRewardCanGet(curTotalSignReward.RewardID));
        }
    }
    //刷新显示
    private void _RefreshDisplay(int signIndex = -1)
    {
        //主要先得到今天的数据，签到数据，下一个签到时间
        var rewardList = LocalCache.Gamer.SignRewardList;
        // signIndex is the slot just signed and is passed as a flag to that slot's SetData; -1
        // flags none. Today's reward entry is matched to the server date by year, month and day.
        var nowDate = TimeHelper.GetServerTime();
        var todayReward = rewardList.Find((r) => { return r.Year == nowDate.Year && r.Month == nowDate.Month && r.Day == nowDate.Day; });
        var todaySignTimeList = ActivityUIHelper.GetSignTime();
        var todaySignTimes = LocalCache.Gamer.SignData.DailySignRewardTimes;
        // nowSignIndex is the slot whose minute range contains now, or -1 between slots. Slots
        // before it count as past, so with -1 no slot is past.
        var nowSignIndex = todaySignTimeList.FindIndex((t) => { return nowDate.IsBetween(t.StartMinute, t.EndMinute); });
        var signHistory = LocalCache.Gamer.SignData.SignIndexList;

        //设置签到框数据
        if (todayReward != null)
        {
            var rewardCount = todayReward.RewardList.Count;
            // Each reward of today's entry is paired with the slot icon and sign time at the same
            // index.
            for (int i = 0; i < rewardCount; i++)
            {
                var rewardItem = ListRewardIcon.Get(i);
                rewardItem.SetSignTime(todaySignTimeList.Get(i));
                var isStateTime = (i < nowSignIndex);
                var isSigned = (signHistory.IndexOf(i) >= 0);
                rewardItem.SetData(todayReward.RewardList[i], isSigned, isStateTime, signIndex == i);
            }
        }

        //一键补签
        var fillSignIndexList = getFillSignIndexList(LocalCache.Gamer.SignData.SignIndexList, TimeHelper.Now);
        // Fill-sign cost is one FillSignRMB per missed slot, so two missed slots cost twice that.
        // The button hides when nothing is missed, and the grid re-lays out the remaining buttons.
        var costValue = fillSignIndexList.Count * GlobalVar.FillSignRMB;
        btnResign.RenewBtn(GameValueType.RMB, costValue, 0);
        UnityHelper.SetGOActive(btnResign, fillSignIndexList.Count > 0);
        gridBtnOuter.Reposition();

        //设置签到是否可用显示。
        var nowSignTime = todaySignTimeList.Find((t) => { return nowDate.IsBetween(t.StartMinute, t.EndMinute); });
        //当前无可用签到时间
        if (nowSignTime == null)
        {
            // Outside every slot the message is shown, the sign button stays enabled and the
            // countdown is hidden by scaling it to zero.
            UIManager.ShowTransMessage(this, "Msg_TimeNotRight");
            UIHelper.SetButtonEnable(BtnSign, true);
            transNextSignTime.localScale = Vector3.zero;
            return;
        }

        //当前是否签到了
        if (signHistory.IndexOf(nowSignIndex) >= 0)
        {
            // When the current slot is already signed, the button is disabled and the countdown
            // targets the next slot's start.
            UIHelper.SetButtonEnable(BtnSign, false);

            //找到下一个时间
            var startTime = nowDate.Date;
            // The next slot must start exactly where this one ends. Example: a signed 720–780
            // minute slot followed by one starting at 780 targets today at 13:00; with no such
            // slot the target is tomorrow at the first slot's start.
            var nextTime = todaySignTimeList.Find((t) => { return t.StartMinute == nowSignTime.EndMinute; });
            var endTime = startTime;
            if (nextTime != null)
            {
                endTime = startTime.AddMinutes(nextTime.StartMinute);
            }
            else
            {
                endTime = endTime.AddDays(1).AddMinutes(todaySignTimeList.Get(0).StartMinute);
            }

            //下一个时间有效
            renewRefreshTime(endTime);

            transNextSignTime.localScale = Vector3.one;
        }
        else
        {
            UIHelper.SetButtonEnable(BtnSign, true);
            // When the current slot is open and unsigned, signing is enabled and no countdown is
            // shown.
            transNextSignTime.localScale = Vector3.zero;
        }
    }

    //设置倒计时
    private void renewRefreshTime(DateTime time)
    {
        // The countdown starts only for a target still in the future; otherwise the label and
        // timer are left untouched.
        _sec = (int)TimeHelper.GetRemainTime(time);
        if (_sec > 0)
        {
            TxtNextSignTime.text = TimeHelper.GetRemainTimeStr3(_sec);
            TimerManager.AddTask(1, _refreshTime);
        }
    }

    /// <summary>
    /// Seconds left on the next-slot countdown, set by renewRefreshTime and lowered by
    /// _refreshTime.
    /// </summary>
    private int _sec;
    //刷新倒计时
    private void _refreshTime()
    {
        // Each 1-second tick lowers the count. At zero the task is removed and the display is
        // redrawn, which may start a new countdown.
        _sec--;
        TxtNextSignTime.text = TimeHelper.GetRemainTimeStr3(_sec);
        if (_sec <= 0)
        {
            TimerManager.RemoveTask(_refreshTime);
            _RefreshDisplay(-1);
        }
    }

    private void OnSignClick(GameObject go)
    {
        //签到消息
        this.SendRequest(GameRequestType.Sign);
    }

    private void OnMoreClick(GameObject go)
    {
        NGUITools.SetActive(RewardContent.gameObject, true);
    }

    private void OnGetRewardClick(GameObject go)
    {
        // Eligibility is checked again at click time, because the button state is only refreshed
        // on events.
        if (curTotalSignReward != null)
        {
            if (!RewardHelper.IsRewardCanGet(curTotalSignReward.RewardID))
            {
                UIManager.ShowTransMessage(this, "Msg_RewardCannotGet");
                return;
            }
            GetReward(curTotalSignReward.RewardID);
        }
    }

    private void onReSignClick(GameObject go)
    {
        // The missed-slot list and cost are recomputed here instead of reused from the last
        // redraw, so they match the current time.
        var fillSignIndexList = getFillSignIndexList(LocalCache.Gamer.SignData.SignIndexList, TimeHelper.Now);
        var costValue = fillSignIndexList.Count * GlobalVar.FillSignRMB;
        if (fillSignIndexList.Count > 0)
        {
            // A short balance stops with a message before the confirm dialog, and FillSign is sent
            // only if the player confirms.
            if (!LocalCache.Gamer.ValidateCost(GameValueType.RMB, costValue))
            {
                UIManager.ShowTransMessage(this, "GameExceptionType_GamerRMBNotEnough");
                return;
            }

            Confirm.Show(TranslationHelper.Translate("Msg_BQQR"), TranslationHelper.Translate("Msg_BQQRTS"), GameValueType.RMB, costValue, () =>
            {
                this.SendRequest(GameRequestType.FillSign);
            });
        }
        else
        {
            // With no missed slots the request goes out directly, with no cost check or dialog.
            this.SendRequest(GameRequestType.FillSign);
        }
    }

    //查询签到情况
    public void QuerySign()
    {
        // Asks the server only when nothing is cached, so reopening the window redraws from the
        // cache.
        if (LocalCache.Gamer.SignRewardList.Count == 0) this.SendRequest(GameRequestType.QuerySign);
    }

    //领取奖励
    public void GetReward(int rewardID)
    {
        this.SendRequest(GameRequestType.GetReward, rewardID);
    }

    #endregion

    #region 通知

    [Observer(GameLogType.GamerSignQuery)]
    public void OnSignQuery(GameEvent evt)
    {
        // Query results redraw both the slot view and the monthly total with no slot flagged.
        _RefreshDisplay(-1);
        _refreshTotalSignData();
    }

    [Observer(GameLogType.GamerSign)]
    public void OnSignReturn(GameEvent evt)
    {
        // The first event argument is the signed slot's index, used to flag that slot in the
        // redraw.
        var signIndex = evt.GetInt(0);
        _RefreshDisplay(signIndex);
        _refreshTotalSignData();
    }

    [Observer(GameLogType.RewardRemove_UniqueID)]
    [Observer(GameLogType.RewardAdd)]
    [Observer(GameLogType.RewardHistoryAdd)]
    [Observer(GameLogType.RewardRemove)]
    public void OnRewardGetted(GameEvent evt)
    {
        // Any reward change refreshes the monthly total. The detail tab refreshes only if its
        // panel already exists and is active, since this reads the backing field and not the
        // creating property.
        _refreshTotalSignData();
        if (_rewardContent != null && _rewardContent.isActiveAndEnabled)
        {
            _rewardContent.totalSignReward.RefreshDisplay();
        }
    }
    #endregion

    #region property
    private SignRewardContent _rewardContent;
    public SignRewardContent RewardContent
    {
        get
        {
            // Created on first access from the prefab path under this window's transform, then
            // reused.
            if (_rewardContent == null)
            {
                _rewardContent = UnityHelper.CreateContent<SignRewardContent>(this, "UI/Components/Sign/SignRewardContent", transform);
            }
            return _rewardContent;
        }
    }

    #endregion

    #region method
    //得到补签的ID列表
    List<int> getFillSignIndexList(List<int> signHistory, DateTime nowDate)
    {
        // Lists the slots before the current one that are missing from signHistory; for example,
        // current slot 3 and history [0] give [1, 2]. Outside every slot the index is -1, so the
        // loop breaks at once and the list is empty.
        var todaySignTimeList = ActivityUIHelper.GetSignTime();
        var resultList = new List<int>();
        var nowSignIndex = todaySignTimeList.FindIndex((t) => { return nowDate.IsBetween(t.StartMinute, t.EndMinute); });
        for (int i = 0; i < GlobalVar.MaxDailySignRewardTimes; i++)
        {
            if (i >= nowSignIndex)
            {
                break;
            }
            if (signHistory.Has((h) => { return h == i; }))
            {
                continue;
            }
            resultList.Add(i);
        }
        return resultList;
    }
    #endregion
}
