/*
 * Shows a repeating reward box in one of two states. In countdown it shows a timer until the box
 * is available; once available it offers a claim button and plays its jump animation every 2
 * seconds. SetCD switches between the two states. In countdown it registers onTimeRefresh with
 * TimerManager, which updates the label and decrements the remaining seconds. Once the count
 * passes zero it switches to the ready state and broadcasts a client message after a further
 * one-second timeout. Clicks are forwarded to OnRewardClick.
 */
using Destiny;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;
using System;

public class LoopRewardGift : MonoBehaviour
{
    public ButtonBase RewardBtn;
    public UILabel CDLabel;
    public GameObject CDOuter;
    public Animator BoxAnimator;

    public Action OnRewardClick;

    private int cdTime;

    void Start()
    {
        UIEventListener.Get(RewardBtn.gameObject).onClick = onRewardClick;
    }

    /// <summary>
    /// Removes the timer task and the repeating invoke, so nothing keeps ticking on a disabled
    /// object.
    /// </summary>
    void OnDisable()
    {
        TimerManager.RemoveTask(onTimeRefresh);
        CancelInvoke("OnBoxTimer");
    }

    public void Hide()
    {
        transform.localScale = Vector3.zero;
    }

    public void SetCD(int cd)
    {
        cdTime = cd;
        if (cd <= 0)
        {
            NGUITools.SetActive(RewardBtn.gameObject, true);
            CDOuter.transform.localScale = Vector3.zero;
            CDLabel.transform.localScale = Vector3.zero;

            // Both branches remove any existing timer task and invoke before scheduling, so
            // repeated SetCD calls do not stack duplicates.
            TimerManager.RemoveTask(onTimeRefresh);
            CancelInvoke("OnBoxTimer");
            InvokeRepeating("OnBoxTimer", 2, 2);
        }
        else
        {
            NGUITools.SetActive(RewardBtn.gameObject, false);
            CancelInvoke("OnBoxTimer");
            CDOuter.transform.localScale = Vector3.one;
            CDLabel.transform.localScale = Vector3.one;

            TimerManager.RemoveTask(onTimeRefresh);
            TimerManager.AddTask(1, onTimeRefresh);

            string strTime = TimeHelper.GetRemainTimeStr3(cdTime);
            CDLabel.text = strTime + " " + TranslationHelper.Translate("Msg_KLQ");
        }

        // Restores the scale that Hide set to zero, so SetCD also makes the gift visible again.
        transform.localScale = Vector3.one;
    }

    private void onRewardClick(GameObject go)
    {
        if (OnRewardClick != null)
        {
            OnRewardClick();
        }
    }

    private void onTimeRefresh()
    {
        string strTime = TimeHelper.GetRemainTimeStr3(cdTime);
        CDLabel.text = strTime + " " + TranslationHelper.Translate("Msg_KLQ");

        // The label shows cdTime before the decrement. With cd 2 the ticks show 2, 1 and 0, and
        // the third tick drops cdTime to -1 and calls SetCD(0).
        cdTime --;
        if (cdTime < 0)
        {
            SetCD(0);
            TimerManager.AddTimeOutDo(1, () =>
            {
                var msg = new Destiny.Framework.Message(GameLogType.LoopRewardCD_Client, 0);
                MessageHelper.NotifyAll(msg);
            });
        }
    }

    private void OnBoxTimer()
    {
        if (BoxAnimator != null)
        {
            BoxAnimator.enabled = true;
            BoxAnimator.Play("Jump");
        }
    }
}
