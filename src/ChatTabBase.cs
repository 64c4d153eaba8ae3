/*
 * Base behaviour for a chat tab. Subclasses override RenewMsgData and RenewGamerList and set
 * lastItem to the newest message row. IsBottom follows the scroll bar after each drag, and after a
 * relayout moveToBottom uses it to decide whether to jump to the newest message.
 */
using System;
using Destiny.Game;
using System.Collections;
using UnityEngine;

public class ChatTabBase : MonoBehaviour
{
    protected const int MaxMsgNum = 30;

    public UITable TableOuter;
    public Transform transOuter;
    public UIScrollView mScrollView;
    protected DateTime curTime;

    [HideInInspector]
    public float mScrollerHeight = 500;//根据databoard的变化而变化

    public bool IsBottom = true;
    protected int lastIndex = 0;
    protected Transform lastItem;

    void OnEnable()
    {
        mScrollView.onDragFinished += OnDrageFinishedHandler;
    }

    void OnDisable()
    {
        mScrollView.onDragFinished -= OnDrageFinishedHandler;
    }

    public virtual void RenewMsgData()
    {

    }

    public virtual void RenewGamerList()
    {
    }

    public virtual IEnumerator YieldToResposition()
    {
        yield return 0;
        TableOuter.Reposition();
        moveToBottom();
    }

    protected virtual void moveToBottom()
    {
        if (lastItem != null && lastItem.GetComponent<ChatMsgItem>() != null)
        {
            Bounds bound = NGUIMath.CalculateRelativeWidgetBounds(lastItem);
            Vector3 itemSize = bound.size;
            // Overflow test. With mScrollerHeight 450, a last row at y -400 that is 80 high gives
            // 450 - 480 = -30, so the content overflows. The view then scrolls to the end only if
            // the reader was at the bottom or the message is their own; otherwise the scroll
            // position is kept.
            if (mScrollerHeight - (System.Math.Abs(lastItem.localPosition.y) + itemSize.y) < 0)
            {
                if (IsBottom || lastItem.GetComponent<ChatMsgItem>().IsMineMsg)
                {
                    mScrollView.verticalScrollBar.value = 1;//分屏后长度不够时，下移
                }
                mScrollView.UpdatePosition();
                return;
            }
        }
        mScrollView.verticalScrollBar.value = 0;
        mScrollView.UpdatePosition();
        IsBottom = false;
    }

    private void OnDrageFinishedHandler()
    {
        // Only a scroll bar value of exactly 1 counts as the bottom.
        if (mScrollView.verticalScrollBar.value == 1)
        {
            IsBottom = true;
        }
        else
        {
            IsBottom = false;
        }
    }

}
