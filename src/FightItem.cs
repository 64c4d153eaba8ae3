/*
 * Shows one activity entry on the fight or activity tab. RenewData dispatches on Type to a
 * per-activity setter. Each non-empty setter checks the matching system lock, switches the
 * background sprite between lock and open, and shows the icon only when unlocked. It then fills
 * progress text from LocalCache.Gamer or shows the unlock hint. For the ranking game outside any
 * open session, it computes seconds to the nearest start and schedules setRankingGameTime on
 * TimerManager to count down; OnDestroy removes that task.
 */
using Destiny;
using Destiny.Framework;
using Destiny.Game;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 参与活动项, 此处将项内被锁定个性化处理
/// </summary>
public class FightItem : MonoBehaviour
{
    /// <summary>
    /// Set per item; it selects both the RenewData setter and what a click does on the tabs.
    /// </summary>
    public FightActivityType Type;
    //背景
    public UISprite spItemBG;
    //被锁定文本
    public UILabel txtLocked;
    //icon
    public UISprite spItemIcon;
    //副本
    public UILabel txtCurDesc;
    //段位
    public UILabel txtRank;
    //分组
    public UILabel txtGroup;
    public UISprite spFlag;
    public UILabel txtAct;
    public RedPointControl transRedPoint;

    /// <summary>
    /// When true, RenewData ends by showing the whole item only if GlobalVar.EnableNewSystem is 1,
    /// regardless of the lock state.
    /// </summary>
    public bool IsLocked;
    //活动功能
    public UISprite spStatus;
    public UISprite spDone;
    public UISprite spTreasure;

    /// <summary>
    /// Realtime since startup at which the next ranking-game session begins; each countdown tick
    /// subtracts the current realtime from it.
    /// </summary>
    float rankingGameStartTime;

    /// <summary>
    /// Found under the icon on each setRankingGame call and reused by the timer callback.
    /// </summary>
    UILabel _LblTime;

    void Start()
    {
        // The null check lets prefabs without an activity label use this component.
        if(txtAct != null)
        {
            txtAct.text = TranslationHelper.Translate("Msg_HDn");
        }
    }

    public void RenewData()
    {
        switch(Type)
        {
            case FightActivityType.Copy:
                setCopy();
                break;
            case FightActivityType.Arena:
                setArena();
                break;
            case FightActivityType.Treasure:
                setTreasuremap();
                break;
            case FightActivityType.VoidTest:
                setVoidTest();
                break;
            case FightActivityType.MiJing:
                setMiJing();
                break;
            case FightActivityType.RankingGame:
                setRankingGame();
                break;
            case FightActivityType.SilverLeague:
                setSilverLeague();
                break;
            default:
                break;
        }
        // Runs after the setter, so it decides the item's final active state.
        if(IsLocked)
        {
            UnityHelper.SetGOActive(this, GlobalVar.EnableNewSystem == 1);
        }
    }

    //副本
    private void setCopy()
    {
        bool isLocked = SystemLockHelper.IsSystemLock(SystemType.Copy);
        spItemBG.spriteName = isLocked ? "lock" : "open";
        UnityHelper.SetGOActive(spItemIcon, !isLocked);
        // The icon name is set even while the icon is hidden, so it is ready once the system
        // unlocks.
        spItemIcon.SetIcon("icon_2");
        if (!isLocked)
        {
            txtLocked.alpha = 0;
            ChapterSource chpater = CopyUIHelper.GetCurrentChallengeCopy();
            // With no current challenge chapter, the name of chapter source 1 is shown.
            if(chpater != null)
                txtCurDesc.text = chpater.Name;
            else
                txtCurDesc.text = SourceCache<ChapterSource>.GetSource(1).Name;
        }
        else
        {
            txtLocked.alpha = 1;
            txtLocked.text = SystemLockHelper.GetUnlockText(SystemType.Copy);
        }
        bool hasDrop = ActivityUIHelper.HasCopyActivityDrop();
        // spFlag is optional; when present it is shown only while a copy-activity drop exists.
        if(spFlag != null)
            UnityHelper.SetGOActive(spFlag, hasDrop);
    }
    //竞技场
    private void setArena()
    {
        bool isLocked = SystemLockHelper.IsSystemLock(SystemType.Arena);
        spItemBG.spriteName = isLocked ? "lock" : "open";
        UnityHelper.SetGOActive(spItemIcon, !isLocked);
        spItemIcon.SetIcon("icon_3");
        if (!isLocked)
        {
            txtLocked.alpha = 0;
            GamerArenaData data = LocalCache.Gamer.ArenaData;
            ArenaGamerData gamer = LocalCache.Gamer.ArenaShadowData;
            // Without arena shadow data it shows group 2 and a no-rank text, then returns early,
            // which skips the red-point refresh below.
            if (gamer == null)
            {
                txtGroup.text = ArenaUIHelper.GetGroupName("2");//开服进入竞技场为分组2
                txtRank.text = "" + TranslationHelper.Translate("Msg_ZWPM") + "";
                return;
            }
            else
            {
                txtGroup.text = ArenaUIHelper.GetGroupName(gamer.GroupID.ToString());
                txtRank.text = gamer.Rank.ToString();
            }
        }
        else
        {
            txtLocked.alpha = 1;
            txtLocked.text = SystemLockHelper.GetUnlockText(SystemType.Arena);
        }

        if (transRedPoint != null)
        {
            transRedPoint.RefreshArena();
        }
    }
    //宝图抢夺
    private void setTreasuremap()
    {
        bool isLocked = SystemLockHelper.IsSystemLock(SystemType.Treasuremap);
        spItemBG.spriteName = isLocked ? "lock" : "open";
        UnityHelper.SetGOActive(spItemIcon, !isLocked);
        spItemIcon.SetIcon("icon_4");
        if (!isLocked)
        {
            txtLocked.alpha = 0;
            List<TreasuremapDisplay> dataList = LocalCache.Gamer.TreasuremapData.MapDisplayList;
            // Progress is the number of maps whose status is not Idle over all maps: 2 busy of 5
            // shows 2/5.
            int count = dataList.Count(t => t.Status != TreasuremapGamerStatus.Idle);
            txtCurDesc.text = string.Format("{0}/{1}", count, dataList.Count);
        }
        else
        {
            txtLocked.alpha = 1;
            txtLocked.text = SystemLockHelper.GetUnlockText(SystemType.Treasuremap);
        }

        if (transRedPoint != null)
        {
            transRedPoint.RefreshTreasureMap();
        }
    }

    private void setMiJing()
    {
        bool isLocked = SystemLockHelper.IsSystemLock(SystemType.MiJing);
        spItemBG.spriteName = isLocked ? "lock" : "open";
        UnityHelper.SetGOActive(spItemIcon, !isLocked);
        spItemIcon.SetIcon("icon_mijing");
        
        if (!isLocked)
        {
            txtLocked.alpha = 0;
            int number = LocalCache.Gamer.MiJingData.SlotList.Count;
            //已开启门(包括重开的秘境)
            List<MiJingSlotInfo> slotList = LocalCache.Gamer.MiJingData.SlotList
                                                .Where(t => t.Status == MiJingDoorInfoStatus.Open
                                                        || t.Status == MiJingDoorInfoStatus.ReOpen)
                                                .ToList();
            txtCurDesc.text = string.Format("{0}/{1}", slotList.Count, number);
        }
        else
        {
            txtLocked.alpha = 1;
            txtLocked.text = SystemLockHelper.GetUnlockText(SystemType.MiJing);
        }
    }
    //虚境试炼
    private void setVoidTest()
    {
        bool isLocked = SystemLockHelper.IsSystemLock(SystemType.VoidTest);
        spItemBG.spriteName = isLocked ? "lock" : "open";
        UnityHelper.SetGOActive(spItemIcon, !isLocked);
        spItemIcon.SetIcon("icon_5");
        if (!isLocked)
        {
            txtLocked.alpha = 0;
            GamerVoidTestData gamer = LocalCache.Gamer.VoidTestData; 
            // Without void-test data it shows 0 completed over GlobalVar.VoidTestInitFloor.
            if(gamer == null)
            {
                int complete = 0;
                txtCurDesc.text = string.Format("{0}/{1}", complete, GlobalVar.VoidTestInitFloor);
            }
            else
            {
                int complete = gamer.CompleteFloor;
                txtCurDesc.text = string.Format("{0}/{1}", complete, gamer.MaxFloor);
            }
        }
        else
        {
            txtLocked.alpha = 1;
            txtLocked.text = SystemLockHelper.GetUnlockText(SystemType.VoidTest);
        }
        if (transRedPoint != null)
        {
            transRedPoint.RefreshVoidTest();
        }
    }

    //跨服排位赛
    private void setRankingGame()
    {
        // The item also counts as locked when cross-server play is disabled, whatever the system
        // lock says.
        bool isLocked = SystemLockHelper.IsSystemLock(SystemType.RankingGame) || GlobalVar.EnableCrossServer == 0;
        spItemBG.spriteName = isLocked ? "lock" : "open";
        UnityHelper.SetGOActive(spItemIcon, !isLocked);
        // Requires a child named Label under the icon; the countdown or in-progress text is
        // written there instead of txtCurDesc, which is hidden below.
        _LblTime = spItemIcon.transform.Find("Label").GetComponent<UILabel>();
        _LblTime.color = Color.white;
        UnityHelper.SetGOActive(txtCurDesc, false);
        spItemIcon.SetIcon("icon_ranginGame");
        if (!isLocked)
        {
            txtLocked.alpha = 0;
            //活动时段
            List<TimeDurationSpan> times = RankingGameHelper.GetOpenTime();
            DateTime nowDate = TimeHelper.GetServerTime();
            // A span whose start and end minutes bracket the server time means a session is
            // running now.
            TimeDurationSpan openTimer = times.Find(t => nowDate.IsBetween(t.StartMinute, t.EndMinute));
            if(openTimer == null)
            {
                // The seed exceeds any gap within a day, so the first candidate always replaces
                // it.
                int time = 99999999;
                for (int i = 0; i < times.Count; i++)
                {
                    // A start still ahead today counts from today, and a start already passed
                    // counts to the same minute tomorrow. At 20:00 with starts at 21:00 and 12:00
                    // the gaps are 3600 and 57600 seconds, so 3600 is kept.
                    if (TimeHelper.Today.AddMinutes(times[i].StartMinute) > nowDate)
                    {
                        int t = (int)(TimeHelper.Today.AddMinutes(times[i].StartMinute) - nowDate).TotalSeconds;
                        if (t < time)
                        {//正在计算这天
                            time = t;
                        }
                    }
                    else
                    {
                        int t = (int)(TimeHelper.Today.AddMinutes(times[i].StartMinute).AddDays(1) - nowDate).TotalSeconds;
                        if (t < time)
                        {//第二天
                            time = t;
                        }
                    }
                }
                TimeDurationSpan isOpenTimer = times.Find(t => nowDate.IsBetween(t.StartMinute, t.EndMinute));
                //未开始
                _LblTime.text = string.Format(TranslationHelper.Translate("Msg_JLBSKSSY"), TimeHelper.GetRemainTimeStr3(time));
                // Storing an absolute realtime lets each tick recompute the remaining seconds from
                // the clock instead of decrementing a counter.
                rankingGameStartTime = time + Time.realtimeSinceStartup;
                // The task is removed by setRankingGameTime once time reaches zero, and by
                // OnDestroy.
                TimerManager.AddTask(1, setRankingGameTime);
            }
            else
            {
                //进行中
                _LblTime.SetTransText("Msg_BSJXZ");
            }
        }
        else
        {
            txtLocked.alpha = 1;
            // With cross-server enabled the lock came from the system, so its unlock hint is
            // shown; otherwise a generic not-open text appears.
            if (GlobalVar.EnableCrossServer == 1)
            {
                txtLocked.text = SystemLockHelper.GetUnlockText(SystemType.RankingGame);
            }
            else
            {
                txtLocked.SetTransText("Msg_NotOpen");
            }
        }
    }

    void setRankingGameTime()
    {
        // Remaining whole seconds, truncated toward zero, and negative once the start has passed.
        int time = (int)(rankingGameStartTime - Time.realtimeSinceStartup);
        // The lock is checked again on every tick, so a lock that appears mid-countdown switches
        // the item to its unlock hint.
        var isLoccked = SystemLockHelper.IsSystemLock(SystemType.RankingGame, false);
        if (!isLoccked)
        {
            if (time > 0)
            {
                _LblTime.text = string.Format(TranslationHelper.Translate("Msg_JLBSKSSY"), TimeHelper.GetRemainTimeStr3(time));
            }
            else
            {
                _LblTime.SetTransText("Msg_BSJXZ");
            }
        }
        else
        {
            txtLocked.alpha = 1;
            txtLocked.text = SystemLockHelper.GetUnlockText(SystemType.RankingGame);
        }
        // Removal depends only on time, so the task stops at zero even while the system is locked.
        if(time <= 0)
        {
            TimerManager.RemoveTask(setRankingGameTime);
        }
    }


    //银牌联赛
    private void setSilverLeague()
    {
        
    }

    void OnDestroy()
    {
        // Removes the countdown task so the timer no longer calls into this destroyed item.
        TimerManager.RemoveTask(setRankingGameTime);
    }
}
