/*
 * Shows a message label and hides it again, either after a four-second timer or when
 * OnOpenFinished is called. SetData needs Awake to have cached the label first. It stores a
 * completion callback that only OnOpenFinished invokes; the timed Hide path just deactivates the
 * object.
 */
using System;
using Destiny.Game;

using UnityEngine;

public class FixedMessage : MonoBehaviour
{
    [HideInInspector]
    public bool IsPlaying;
    private UISprite BG;
    private UILabel ContentLabel;
    private Action OnFinish;

    private bool _isReset;

    void Awake()
    {
        BG = transform.Find("UIRoot/BG").GetComponent<UISprite>();
        ContentLabel = transform.Find("UIRoot/Content").GetComponent<UILabel>();
    }

    public void SetData(string message, bool playAnm = true, Action onFinish = null)
    {
        NGUITools.SetActive(gameObject, true);
        ContentLabel.text = message;
        OnFinish = onFinish;
        ResetSize();
        // Removing before adding means a second SetData restarts the four-second countdown, so an
        // earlier timer cannot hide the newer message.
        TimerManager.RemoveTimeOutDo(Hide);
        TimerManager.AddTimeOutDo(4, Hide);
    }

    void Hide()
    {
        IsPlaying = false;
        if (this != null && gameObject != null)
        {
            NGUITools.SetActive(gameObject, false);
        }        
    }

    public void OnOpenFinished()
    {
        IsPlaying = false;
        if (OnFinish != null && !_isReset)
        {
            OnFinish();            
        }
        TimerManager.RemoveTimeOutDo(Hide);
        NGUITools.SetActive(gameObject, false);
    }
    void ResetSize()
    {
    }
}
