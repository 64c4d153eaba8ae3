/*
 * Drives one kitchen hearth slot, which shows one of four views: locked, finished meal, cooking in
 * progress or idle. Views are switched by scaling their transforms between zero and one, except
 * the finished view, which uses SetActive. SetData stores the queue config and resets the slot to
 * the locked view; RenewData then picks a view from a CanteenHearth. While cooking, a one-second
 * TimerManager task advances a progress bar and a countdown until time runs out, then sends a
 * canteen query to the server. Button clicks report this slot's Index through the four action
 * delegates.
 */
using System;
using Destiny;
using Destiny.Framework;
using Destiny.Game;

public class CanteenKitchenItem : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Slot number passed to every action delegate so the owner can tell which hearth was clicked.
    /// </summary>
    public int Index;

    #region 未解锁

    /// <summary>
    /// Locked view; clicking it raises UnlockAction.
    /// </summary>
    public UnityEngine.Transform transLock;
    public UILabel TxtLocked;

    #endregion

    #region 已解锁

    //已完成
    public UnityEngine.GameObject CompleteObj;
    public UISprite spMealComplete;
    public UnityEngine.GameObject BtnReceive;

    //正在制作
    public UnityEngine.Transform transOnGoing;
    public UnityEngine.GameObject BtnSpeedUp;
    public ProgressBar pbProgress;
    public UILabel TxtTime;
    public UISprite spMeal;
    public UnityEngine.Animator mGoingAnimator;
    public UnityEngine.GameObject goingEffectObj;

    //空闲状态
    public UnityEngine.Transform transStandBy;
    public UnityEngine.GameObject BtnMake;

    #endregion

    public Action<int> MakeMealAction;
    public Action<int> FastAction;
    public Action<int> RewardAction;
    public Action<int> UnlockAction;

    private SystemQueueConfig config;
    /// <summary>
    /// Seconds remaining and total cooking seconds; _refreshTime shows their difference as progress
    /// and counts _remainSec down.
    /// </summary>
    private int _remainSec;
    private int _totalSec;
    private CanteenHearth hearth;

    /// <summary>
    /// Set once a cooking countdown has started, so that OnEnable registers the timer task again
    /// when the slot is shown.
    /// </summary>
    private bool bRanTick;

    void Start()
    {
        UIEventListener.Get(transLock.gameObject).onClick = OnUnlockClick;
        UIEventListener.Get(BtnReceive).onClick = OnReceiveClick;
        UIEventListener.Get(BtnSpeedUp).onClick = OnSpeedUpClick;
        UIEventListener.Get(BtnMake).onClick = OnMakeClick;
    }

    void OnEnable()
    {
        if (bRanTick)
        {
            TimerManager.AddTask(1, _refreshTime);
        }
    }

    void OnDestroy()
    {
        TimerManager.RemoveTask(_refreshTime);
    }

    public void SetData(SystemQueueConfig _config)
    {
        config = _config;
        // The locked caption places the config's tech name between two translated strings.
        TxtLocked.text =
            string.Format(string.Empty + TranslationHelper.Translate("Msg_SJKJ") + "{0} " +
                          TranslationHelper.Translate("Msg_JSn") + string.Empty, _config.TechName);

        // A new config always starts in the locked view until RenewData chooses a state.
        Reset();
    }

    private void Reset()
    {
        // Reset restores the locked view, hides the other three views and cancels any countdown;
        // RenewData calls it first so that only one view and at most one timer task remain.
        transLock.localScale = UnityEngine.Vector3.one;
        CompleteObj.SetActive(false);
        transOnGoing.localScale = UnityEngine.Vector3.zero;
        transStandBy.localScale = UnityEngine.Vector3.zero;
        UnityHelper.SetGOActive(goingEffectObj, false);

        TimerManager.RemoveTask(_refreshTime);
    }

    public void RenewData(CanteenHearth _hearth = null)
    {
        Reset();
        // A null argument reuses the last hearth, so RenewData() can redraw the slot from stored
        // data; if no hearth was ever given, the slot stays locked.
        if (_hearth != null)
        {
            hearth = _hearth;
        }

        if (hearth == null)
        {
            return;
        }

        // An idle hearth shows the make button; a busy one shows either the finished meal or the
        // running countdown.
        if (!hearth.IsBusy)
        {
            transLock.localScale = UnityEngine.Vector3.zero;
            transStandBy.localScale = UnityEngine.Vector3.one;
        }
        else
        {
            transLock.localScale = UnityEngine.Vector3.zero;
            if (hearth.IsFinished)
            {
                CompleteObj.SetActive(true);
                MealSource mealSource = SourceCache<MealSource>.GetSource(hearth.MealID);

                // Meal icon names are looked up in the MealIcon atlas, which is loaded from the
                // asset bundle and assigned only when the sprite uses a different atlas.
                if (spMealComplete.atlas.name != "MealIcon")
                {
                    UIAtlas atlas =
                        ((UnityEngine.GameObject)
                            AssetBundleLoader.getInstance().GetLoadGameObject("Icons/MealIcon",
                                typeof (UnityEngine.GameObject))).GetComponent<UIAtlas>();
                    spMealComplete.atlas = atlas;
                }

                UIHelper.SetIcon(spMealComplete, mealSource.Icon, string.Empty, 0, 0);
            }
            else
            {
                transOnGoing.localScale = UnityEngine.Vector3.one;
                //remain
                _remainSec = (int) TimeHelper.GetRemainTime(hearth.FinishTime);
                _totalSec = (int) TimeHelper.GetTotalTime(hearth.StartTime, hearth.FinishTime);

                pbProgress.isPercent = true;
                // The first call happens right away so the bar and label are correct before the
                // first timer tick.
                _refreshTime();
                bRanTick = true;
                TimerManager.AddTask(1, _refreshTime);

                MealSource mealSource = SourceCache<MealSource>.GetSource(hearth.MealID);

                if (spMeal.atlas.name != "MealIcon")
                {
                    UIAtlas atlas =
                        ((UnityEngine.GameObject)
                            AssetBundleLoader.getInstance().GetLoadGameObject("Icons/MealIcon",
                                typeof (UnityEngine.GameObject))).GetComponent<UIAtlas>();
                    spMeal.atlas = atlas;
                }

                UIHelper.SetIcon(spMeal, mealSource.Icon, string.Empty, 0, 0);
            }
        }
    }

    private void _refreshTime()
    {
        // Elapsed seconds are shown against the total: with 60 total and 45 remaining, the bar
        // reads 15 of 60. The label shows the remaining value before it is decremented.
        int curr = (_totalSec - _remainSec);
        pbProgress.SetValue(curr, _totalSec);
        TxtTime.text = TimeHelper.GetRemainTimeStr3(_remainSec);
        _remainSec--;
        // Once the count falls below zero, the task stops, the cooking animation and effect are
        // hidden, the still meal sprite is shown, and a CanteenQuery request is sent to fetch
        // fresh canteen state.
        if (_remainSec < 0)
        {
            TimerManager.RemoveTask(_refreshTime);
            ClientHelper.SendRequest(this, GameRequestType.CanteenQuery);
            UnityHelper.SetGOActive(spMeal, true);
            UnityHelper.SetGOActive(mGoingAnimator.gameObject, false);
            UnityHelper.SetGOActive(goingEffectObj, false);
        }
        else
        {
            UnityHelper.SetGOActive(spMeal, false);
            UnityHelper.SetGOActive(mGoingAnimator.gameObject, true);
            UnityHelper.SetGOActive(goingEffectObj, true);
        }
    }

    private void OnUnlockClick(UnityEngine.GameObject go)
    {
        if (UnlockAction != null)
        {
            UnlockAction(Index);
        }
    }

    private void OnReceiveClick(UnityEngine.GameObject go)
    {
        if (RewardAction != null)
        {
            RewardAction(Index);
        }
    }

    private void OnSpeedUpClick(UnityEngine.GameObject go)
    {
        if (FastAction != null)
        {
            FastAction(Index);
        }
    }

    private void OnMakeClick(UnityEngine.GameObject go)
    {
        if (MakeMealAction != null)
        {
            MakeMealAction(Index);
        }
    }
}
