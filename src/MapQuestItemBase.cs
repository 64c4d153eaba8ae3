/*
 * Base behaviour for map quest popups. Update adds frame time until three seconds pass, then
 * PlayOut fades the widget alpha to zero over 0.2 seconds. When the fade ends, the item destroys
 * its own GameObject and passes itself to OutAction. Die stops Update from doing any more work,
 * and IsDying stops the timer and PlayMove. PlayMove steps the Animator's "state" integer from 0
 * through 2.
 */
using System;
using UnityEngine;

public class MapQuestItemBase : MonoBehaviour
{
    private const float showTime = 3f;
    private Animator animator;
    private float curTime;
    private bool IsDying = false;
    private bool Die = false;
    private UIWidget widget;

    /// <summary>
    /// 0显示，1移动，2移动完成
    /// </summary>
    private int state = 0;

    /// <summary>
    /// 淡出释放后回调
    /// </summary>
    public Action<MapQuestItemBase> OutAction;

    private void Awake()
    {
        animator = GetComponent<Animator>();
        widget = GetComponent<UIWidget>();
    }

    public virtual void SetData(object obj)
    {

    }

    private void Update()
    {
        if (Die) return;
        if (IsDying)
        {
            // The alpha check can destroy the item as soon as the fade is almost finished, without
            // waiting for the tween's finish callback.
            if (widget.alpha <= 0.01f)
            {
                Die = true;
                Destroy(gameObject);
                if (OutAction != null) OutAction(this);
            }
            return;
        }
        curTime += Time.deltaTime;
        if (curTime >= showTime)
        {
            PlayOut();
        }
    }

    /// <summary>
    /// 整体移动
    /// </summary>
    public void PlayMove()
    {
        // Each call advances the animator state by one, so two calls reach 2 and any later call is
        // ignored.
        if (Die || IsDying || state == 2) return;
        state++;
        animator.SetInteger("state", state);
    }

    /// <summary>
    /// 淡出
    /// </summary>
    private void PlayOut()
    {
        IsDying = true;
        // The timer is cleared, and Update returns early while IsDying is set, so PlayOut is
        // started only once.
        curTime = 0;
        TweenAlpha.Begin(widget.gameObject, 0.2f, 0).AddOnFinished(() =>
        {
            OnTweenEnd();
        });
    }

    private void OnTweenEnd()
    {
        Die = true;
        Destroy(gameObject);
        if (OutAction != null)
            OutAction(this);
    }
}
