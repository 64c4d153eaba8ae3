/*
 * Shows the notice text in a scrollable label, opens any link clicked inside it, and shows an
 * arrow while more text lies below. The arrow is set one frame after the panel is enabled, based
 * on the label height. It is set again from the scroll bar position whenever the scroll view stops
 * or moves with momentum.
 */
using UnityEngine;
using System.Collections;
using Destiny.Framework;

/// <summary>
/// 公告的DisplayObject
/// </summary>
public class NoticeContent : MonoBehaviour
{
    private const int MaxHeight = 570;

    public UILabel ContentLabel;
    public UISprite spArrow;

    public UIScrollView mScroller;
    void Awake() {
        UIEventListener.Get(ContentLabel.gameObject).onClick = OnLabelClick;
        mScroller.onStoppedMoving = this.onStopMoveingHandler;
        mScroller.onMomentumMove = this.onStopMoveingHandler;
    }

    void OnLabelClick(GameObject go)
    {
        // Reads the link under the last UI hit point. A click on plain text yields no URL and does
        // nothing.
        string url = ContentLabel.GetUrlAtPosition(UICamera.lastHit.point);
        if (!string.IsNullOrEmpty(url))
        {
            Application.OpenURL(url);
        }
    }

    public void SetNotice(string notice)
    {
        ContentLabel.text = notice;
    }

    void OnEnable() {
        StartCoroutine(yieldToCheck());
    }

    IEnumerator yieldToCheck() {
        // After one frame, resizes the label's collider and shows the arrow only when the label is
        // 570 or taller.
        yield return 0;
        ContentLabel.ResizeCollider();
        UnityHelper.SetGOActive(spArrow, ContentLabel.height >= MaxHeight);
    }

    private void onStopMoveingHandler()
    {
        // A bar value of 0.95 or more counts as the bottom and hides the arrow.
        bool atBottom = mScroller.verticalScrollBar.value >= 0.95f;
        UnityHelper.SetGOActive(spArrow, !atBottom);
    }
}
