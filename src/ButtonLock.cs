/*
 * Disables a ButtonBase on the same object for a number of seconds. Lock with needCD runs a
 * per-second countdown in the button's label through onTimeRefresh, and without it a timeout calls
 * yieldToUnlock. mLock runs the same countdown as a permanent TimerManager task. OnDisable leaves
 * that task running and only OnDestroy removes it. The label text captured in Awake is restored
 * when a countdown ends.
 */
using UnityEngine;

public class ButtonLock : MonoBehaviour {

    ButtonBase mButton;
    int mSec;

    private string btnTxt = string.Empty;

    void Awake()
    {
        mButton = GetComponent<ButtonBase>();
        // Awake reads mButton.Text without a null check, so a ButtonBase must be present when this
        // component wakes.
        btnTxt = mButton.Text;
    }

    public void Lock(int seconds, bool needCD)
    {
        if (needCD)
        {
            if (mButton != null)
            {
                mButton.SetButtonEnable(false);
            }

            mSec = seconds;
            TimerManager.AddTask(TimeType.Second, onTimeRefresh);
            // Called once right away, so the label shows the full count before the first tick.
            onTimeRefresh();
        }
        else
        {
            if (mButton != null)
            {
                mButton.SetDisEnable(true);
            }

            // Removing first keeps a repeated Lock from stacking two pending unlocks.
            TimerManager.RemoveTimeOutDo(yieldToUnlock);
            TimerManager.AddTimeOutDo(seconds, yieldToUnlock);
        }
    }

    /// <summary>
    /// 永久性计时器隔离正常计时器
    /// </summary>
    public void mLock(int seconds)
    {
        if (mButton != null)
        {
            mButton.SetButtonEnable(false);
        }
        mSec = seconds;
        TimerManager.AddPermanentTask(TimeType.Second, _onTimeRefresh);
        _onTimeRefresh();
    }

    void onTimeRefresh()
    {
        mButton.SetButtonEnable(false);
        mButton.Text = btnTxt + "(" + mSec + ")";
        // With seconds = 3, successive calls show (3), (2), (1). The fourth call takes mSec from 0
        // to -1, removes the task and restores the plain text in that same call.
        mSec--;

        if (mSec < 0)
        {
            TimerManager.RemoveTask(onTimeRefresh);
            mButton.Text = btnTxt;

            if (mButton != null)
            {
                mButton.SetButtonEnable(true);
            }
        }
    }

    void _onTimeRefresh()
    {
        mButton.SetButtonEnable(false);
        mButton.Text = btnTxt + "(" + mSec + ")";
        mSec--;

        if (mSec < 0)
        {
            TimerManager.RemovePermanentTask(_onTimeRefresh);
            mButton.Text = btnTxt;

            if (mButton != null)
            {
                mButton.SetButtonEnable(true);
            }
        }
    }

    void yieldToUnlock()
    {
        if (mButton != null)
        {
            mButton.SetDisEnable(false);
        }
    }

    void OnDisable()
    {
        // Cancels only the normal countdown and timeout, so an mLock countdown keeps going while
        // the object is disabled.
        TimerManager.RemoveTimeOutDo(yieldToUnlock);
        TimerManager.RemoveTask(onTimeRefresh);

        if (mButton != null)
        {
            mButton.SetButtonEnable(mButton.GetEnable, false);
            mButton.SetDisEnable(false);
        }
    }

    void OnDestroy()
    {

        TimerManager.RemovePermanentTask(_onTimeRefresh);
    }
}
