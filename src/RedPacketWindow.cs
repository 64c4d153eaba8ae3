/*
 * Runs the window for a timed red packet. While closed, it counts down to the packet's start; once
 * opened, it shows the remaining value and count, other players' claim log, and either a prompt or
 * a countdown to the next packet. Prepare renders the current packet through renewData and sends a
 * query. Server answers arrive through the Observer methods, which replace curRedPacket and render
 * again; Start binds the window to ClientNotifier so those methods receive events. The timer tasks
 * timeRefresh, onNextTimeRefresh and timeToQuery are added during rendering and all removed in
 * OnDestroy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using Destiny.Game;
using UnityEngine;
using Destiny.Framework;

/// <summary>
/// 红包页面
/// </summary>
public class RedPacketWindow : WindowBase
{
    public ButtonBase btnQuest;
    public ButtonBase btnOpen;
    public ButtonBase btnMyRecord;
    public UILabel txtTitle;
    public GameObject openedObj;
    public UILabel txtCurRmb;
    public UIScrollView otherGamerScroller;
    public UIGrid gridOtherGamerLog;
    public ScrollerAutoMove autoMoveScroller;

    public UILabel txtPacketNumber;
    public GameObject effectObj;
    public GameObject closedObj;
    public Animator btnMaskAni;
    public UILabel txtNextRound;
    public UILabel txtCountDown;
    public UILabel txtOpenTime;
    public UILabel txtDay;
    public UILabel txtTime;

    RedPacketDisplay curRedPacket;
    /// <summary>
    /// Seconds until the packet opens; timeRefresh counts it down.
    /// </summary>
    int curRemainSec;
    int timeDoneTimes;
    /// <summary>
    /// Set once the more-than-a-day date texts have been written, so later ticks skip writing them
    /// again.
    /// </summary>
    bool hasSetDayValue;
    /// <summary>
    /// Seconds until the next packet starts; onNextTimeRefresh counts it down.
    /// </summary>
    int nextRefreshTime;

    /// <summary>
    /// Labels for other gamers' claims, filled by renewRecord through _getRecordLabel.
    /// </summary>
    public List<RedPacketOtherLogLabel> listCacheOtherLog = new List<RedPacketOtherLogLabel>();

    /// <summary>
    /// Backing field for RedcordContent, created on first access.
    /// </summary>
    RedPacketMyRecoredContent _recordContent;

    #region Init

    void Start()
    {
        UIEventListener.Get(btnQuest.gameObject).onClick = onQuestClick;
        UIEventListener.Get(btnMyRecord.gameObject).onClick = onMyRecordClick;
        UIEventListener.Get(btnOpen.gameObject).onClick = onOpenClick;

        // The return action closes this window.
        this.OnReturn = delegate(GameObject gameObject)
        {
            WindowManager.CloseWindow(this.windowType, true, true, true);
        };

        // Binding lets the Observer-tagged methods below receive game events; OnDestroy unbinds.
        ClientNotifier.GetInstance().Bind(this);
    }

    void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind(this);
        // All three tasks are removed so no timer callback runs once the window is gone.
        TimerManager.RemoveTask(timeRefresh);
        TimerManager.RemoveTask(timeToQuery);
        TimerManager.RemoveTask(onNextTimeRefresh);
    }

    public override IEnumerator Prepare(params object[] vars)
    {
        RedPacketDisplay packet = ActivityUIHelper.GetCurrentRedPacket();
        renewData(packet);

        // Asks the server for the packet's state at once; nothing is sent while curRedPacket is
        // still null.
        timeToQuery();

        return base.Prepare(vars);
    }

    #endregion

    #region 页面刷新

    void renewData(RedPacketDisplay packet)
    {
        // A null packet leaves the window in its previous state.
        if (packet == null)
        {
            return;
        }

        curRedPacket = packet;

        txtTitle.text = packet.Text;

        // The opened and closed views are never shown together.
        UnityHelper.SetGOActive(openedObj, curRedPacket.HasOpened);
        UnityHelper.SetGOActive(closedObj, !curRedPacket.HasOpened);

        btnOpen.SetButtonEnable(packet.HasOpened, true, false);

        txtCurRmb.text = MathHelper.ToDigital(packet.RemainValue);
        renewRecord(curRedPacket);

        // The opened branch schedules queries and the next-round text; the closed branch starts
        // the countdown to opening.
        if (packet.HasOpened)
        {
            renewOpened(packet);
        }
        else
        {
            renewClosed(packet);
        }

        //红包已过期
        if (packet.HasExpired)
        {
            // The expiry check comes after rendering, so the window is drawn before the message
            // and the close.
            UIManager.ShowTransMessage(this, "Msg_HBHDYJS");
            WindowManager.CloseWindow(this.windowType, true, true, true);
        }
    }
    /// <summary>
    /// 刷新红包剩余红包和红包数量
    /// </summary>
    /// <param name="packet"></param>
    void renewCurrValue(RedPacketDisplay packet)
    {
        txtCurRmb.text = MathHelper.ToDigital(packet.RemainValue);
        // With RemainNumber 3 and LimitNumber 10, the string "3/10" goes into the translated
        // format.
        txtPacketNumber.text = string.Format(TranslationHelper.Translate("Msg_BLHBSYSL"), packet.RemainNumber + "/" + packet.LimitNumber);
    }
    //已打开状态
    void renewOpened(RedPacketDisplay packet)
    {
        UnityHelper.SetGOActive(txtPacketNumber, true);
        UnityHelper.SetGOActive(txtCurRmb, true);

        txtPacketNumber.text = string.Format(TranslationHelper.Translate("Msg_BLHBSYSL"), packet.RemainNumber + "/" + packet.LimitNumber);
        // Each query answer reaches OnQueryRedPacket, which calls renewData and so reaches this
        // line again while the packet stays opened.
        TimerManager.AddTask(5, timeToQuery);

        // The effect shows only while this player has not claimed and money remains; for example,
        // it is hidden after claiming even with 20 left.
        UnityHelper.SetGOActive(effectObj, packet.HasRewarded == false && packet.RemainValue > 0);

        //如果当前红包已经领完/或你对于红包已经领取了
        if (packet.HasRewarded || packet.RemainValue <= 0)
        {
            // A null next packet means no further round. HasRewarded is checked first, so when
            // both conditions hold, the claimed message wins.
            RedPacketDisplay next = ActivityUIHelper.GetNextRedPacket();
            if (next == null)
            {
                if (packet.HasRewarded)
                {
                    txtNextRound.text = TranslationHelper.Translate("Msg_NYQWSYHB");
                }
                else if (packet.RemainValue <= 0)
                {
                    txtNextRound.text = TranslationHelper.Translate("Msg_SYHBDYQW");
                }
            }
            else
            {
                // Seconds to the next start; the text is shown once now and then updated by the
                // per-second task.
                nextRefreshTime = (int)TimeHelper.GetRemainTime(next.StartTime);
                onNextTimeRefresh();
                TimerManager.AddTask(1, onNextTimeRefresh);
            }
        }
        else
        {
            // The player has not claimed and value remains, so the prompt text is shown.
            txtNextRound.text = TranslationHelper.Translate("Msg_DJKQ");
        }
    }
    //关闭状态
    void renewClosed(RedPacketDisplay packet)
    {
        UnityHelper.SetGOActive(txtCurRmb, false);
        UnityHelper.SetGOActive(txtPacketNumber, false);
        // The count label is hidden but given the limit text; timeRefresh reveals it once a day or
        // less remains.
        txtPacketNumber.text = string.Format(TranslationHelper.Translate("Msg_BLHBSL"), packet.LimitNumber);

        // For a start 90 seconds away this is 90; calling timeRefresh right away fills the label
        // before the first timer tick.
        curRemainSec = (int)TimeHelper.GetRemainTime(packet.StartTime);
        timeRefresh();
        TimerManager.AddTask(1, timeRefresh);
    }
    //刷新记录
    void renewRecord(RedPacketDisplay packet)
    {
        List<RedPacketHistory> list = packet.HistoryList;
        int num = list.Count;

        UnityHelper.ReShow(listCacheOtherLog, list, _getRecordLabel);

        if (list.Count < 15) 
        {
            gridOtherGamerLog.Reposition();
        }

        // Auto-scrolling runs only above 5 entries: 6 entries scroll, 5 stay still.
        autoMoveScroller.enabled = list.Count > 5;
    }
    //设置为已翻开
    void setOpened()
    {
        UnityHelper.SetGOActive(openedObj, true);
        UnityHelper.SetGOActive(closedObj, false);
        UnityHelper.SetGOActive(txtPacketNumber, true);
        UnityHelper.SetGOActive(txtCurRmb, true);
        // Reads curRedPacket, so it must be set before setOpened is called.
        txtPacketNumber.text = string.Format(TranslationHelper.Translate("Msg_BLHBSYSL"), curRedPacket.RemainNumber + "/" + curRedPacket.LimitNumber);

        txtNextRound.text = TranslationHelper.Translate("Msg_DJKQ");

        // Cycling the effect object off and on restarts it even if it was already active.
        UnityHelper.SetGOActive(effectObj, false);
        UnityHelper.SetGOActive(effectObj, true);
    }
    //#####发送查询请求#########
    void timeToQuery()
    {
        // No request is sent until a packet is known.
        if (curRedPacket != null)
        {
            ClientHelper.SendRequest(this, GameRequestType.QueryRedPacket, curRedPacket.UniqueID);
        }
    }
    //刷新倒计时
    void timeRefresh()
    {
        // More than 86400 seconds away shows the start date and time range instead of a ticking
        // countdown.
        if (curRemainSec > 24 * 60 * 60)
        {
            if (hasSetDayValue)
            {
                return;
            }

            hasSetDayValue = true;

            UnityHelper.SetGOActive(txtDay, true);
            UnityHelper.SetGOActive(txtCountDown, false);
            txtDay.text = TimeHelper.ToYearDisplay(curRedPacket.StartTime);
            txtTime.text = TimeHelper.ToYearDisplay(curRedPacket.StartTime) + curRedPacket.StartTime.ToString("HH:mm") + "-" + curRedPacket.EndTime.ToString("HH:mm");
            // The pattern combines MM and dd with the translated unit words.
            string format = string.Format("MM{0}dd{1}", TranslationHelper.Translate("Msg_YUE"), TranslationHelper.Translate("Msg_RI"));
            txtOpenTime.text = string.Format(TranslationHelper.Translate("Msg_QHBKQSJ"), curRedPacket.StartTime.ToString(format), curRedPacket.StartTime.Hour + "" + TranslationHelper.Translate("Msg_D"));
        }
        else
        {
            UnityHelper.SetGOActive(txtDay, false);
            UnityHelper.SetGOActive(txtCountDown, true);
            // At a day or less, the countdown text updates every tick and the amount and count
            // labels are revealed.
            txtCountDown.text = TimeHelper.GetRemainTimeStr3(curRemainSec);
            UnityHelper.SetGOActive(txtCurRmb, true);
            UnityHelper.SetGOActive(txtPacketNumber, true);
        }

        curRemainSec--;

        // Opening fires when the count drops below zero. From 0, the tick shows 0, decrements to
        // -1, then removes the task and plays the open animation.
        if (curRemainSec < 0)
        {
            TimerManager.RemoveTask(timeRefresh);
            btnMaskAni.enabled = true;
            btnMaskAni.Play("Open");
            setOpened();
        }
    }

    void onNextTimeRefresh()
    {
        // The text is written before the decrement, so the first call shows the full remaining
        // time.
        txtNextRound.text = string.Format(TranslationHelper.Translate("Msg_XLHBDJS"), TimeHelper.GetRemainTimeStr3(nextRefreshTime));

        nextRefreshTime--;

        if (nextRefreshTime < 0)
        {
            TimerManager.RemoveTask(onNextTimeRefresh);
            btnMaskAni.enabled = true;
            btnMaskAni.Play("Open");
            // Fetches the new current packet before setOpened, which reads its counts.
            curRedPacket = ActivityUIHelper.GetCurrentRedPacket();
            setOpened();
        }
    }

    #endregion

    #region 按钮事件监听

    #region 规则说明按钮

    void onQuestClick(GameObject go)
    {
        if (curRedPacket == null)
        {
            return;
        }

        // Builds the rule line from a diamond mark, the translated label, the start date, the
        // start HH:mm and the end HH:mm.
        string content = "◆" + TranslationHelper.Translate("Msg_HDSJ") + ":" + TimeHelper.ToYearDisplay(curRedPacket.StartTime) + curRedPacket.StartTime.ToString("HH:mm") + "-" + curRedPacket.EndTime.ToString("HH:mm");
        UIManager.OpenDescContent(TranslationHelper.Translate("Msg_CXDHB"), TranslationHelper.Translate("Msg_CXDHBTIPS"), content);
    }

    #endregion

    #region 我的口令记录按钮

    void onMyRecordClick(GameObject go)
    {
        // The record panel is created on first use, activated, then filled.
        UnityHelper.SetGOActive(RedcordContent, true);
        RedcordContent.RenewData();
    }

    #endregion

    #region 打开红包

    void onOpenClick(GameObject go)
    {
        if (curRedPacket == null)
        {
            return;
        }
        // The claim result comes back through OnGetRedPacketNotify.
        ClientHelper.SendRequest(this, GameRequestType.GetRedPacketReward, curRedPacket.UniqueID);
    }

    #endregion
    #endregion

    #region 观察者模块

    //#####红包领取通知#########
    [Observer(GameLogType.RedPacketReward)]
    public void OnGetRedPacketNotify(GameEvent evt)
    {
        RedPacketDisplay packet = evt.GetObj<RedPacketDisplay>(0);
        if (packet == null)
        {
            return;
        }
        // Events for any other packet are ignored.
        if (packet.UniqueID != curRedPacket.UniqueID)
        {
            return;
        }
        curRedPacket = packet;
        // Redraws the opened state, the remaining value and count, and the claim log from the
        // claimed packet.
        renewOpened(curRedPacket);
        renewCurrValue(curRedPacket);
        renewRecord(curRedPacket);
    }
    //#########查询红包前端#########
    [Observer(GameLogType.RedPacketQuery)]
    public void OnQueryRedPacket(GameEvent evt)
    {
        RedPacketDisplay packet = evt.GetObj<RedPacketDisplay>(0);
        if (packet == null)
            return;
        if (packet.UniqueID != curRedPacket.UniqueID)
        {
            return;
        }
        curRedPacket = packet;
        renewData(curRedPacket);
    }
    //#########领取红包列表查询#########
    [Observer(GameLogType.RedPacketListQuery)]
    public void OnRedPacketQuery(GameEvent evt)
    {
        // When the list query leaves no current packet, the window closes.
        RedPacketDisplay curpackage = ActivityUIHelper.GetCurrentRedPacket();
        if (curpackage == null)
        {
            WindowManager.CloseWindow(windowType, true, true, true);
        }
    }
    #endregion

    #region 内容

    RedPacketMyRecoredContent RedcordContent
    {
        get
        {
            // Created once under this window's transform and reused on later accesses.
            if (_recordContent == null)
            {
                _recordContent = UnityHelper.CreateContent<RedPacketMyRecoredContent>(this, "UI/Components/Activity/RedPacketMyRecoredContent", transform);
            }
            return _recordContent;
        }
    }

    RedPacketOtherLogLabel _getRecordLabel(int index)
    {
        RedPacketOtherLogLabel label = UnityHelper.CreateComponent(listCacheOtherLog, index, "UI/Components/Activity/Components/RedPacketOtherLogLabel", gridOtherGamerLog.transform);
        // Rotation is reset and the label activated, because ReShow may hand back a label that was
        // hidden earlier.
        label.transform.localRotation = Quaternion.Euler(Vector3.zero);
        UnityHelper.SetGOActive(label, true);
        return label;
    }

    #endregion
}
