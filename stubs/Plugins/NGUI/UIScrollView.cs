// Stand-in for NGUI's UIScrollView, UIDragScrollView, UICenterOnChild and SpringPanel: content moved inside a clipped panel.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical, Unrestricted, Custom }
    public enum DragEffect { None, Momentum, MomentumAndSpring }
    public enum ShowCondition { Always, OnlyIfNeeded, WhenDragging }
    public delegate void OnDragNotification();

    /// <summary>Every enabled scroll view.</summary>
    public static BetterList<UIScrollView> list = new BetterList<UIScrollView>();

    public Movement movement = Movement.Horizontal;
    public DragEffect dragEffect = DragEffect.MomentumAndSpring;
    public bool restrictWithinPanel = true;
    public bool constrainOnDrag;
    public bool disableDragIfFits;
    public bool smoothDragStart = true;
    public bool iOSDragEmulation = true;
    public float scrollWheelFactor = 0.25f;
    public float momentumAmount = 35f;
    public float dampenStrength = 9f;
    public UIProgressBar horizontalScrollBar;
    public UIProgressBar verticalScrollBar;
    public ShowCondition showScrollBars = ShowCondition.OnlyIfNeeded;
    public Vector2 customMovement = new Vector2(1f, 0f);
    public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;
    public OnDragNotification onDragStarted;
    public OnDragNotification onDragFinished;
    public OnDragNotification onMomentumMove;
    public OnDragNotification onStoppedMoving;
    public Vector3 currentMomentum = Vector3.zero;
    // Set by the code (and by NGUI from the centring script), not by a prefab.
    [System.NonSerialized] public UICenterOnChild centerOnChild;
    /// <summary>Whether the content is larger than the view, as last worked out by _ShouldMove.</summary>
    public bool mShouldMove;
    /// <summary>The project's flag for views whose position is to be put back.</summary>
    public bool NeedbackPosition;

    UIPanel mPanel;
    bool mPressed;

    public UIPanel panel { get { if (mPanel == null) mPanel = GetComponent<UIPanel>(); return mPanel; } }
    public bool isDragging { get { return mPressed; } }

    /// <summary>The content's bounds in the view's own space.</summary>
    public Bounds bounds { get { return NGUIMath.CalculateRelativeWidgetBounds(transform, transform); } }

    public bool canMoveHorizontally { get { return movement == Movement.Horizontal || movement == Movement.Unrestricted || (movement == Movement.Custom && customMovement.x != 0f); } }
    public bool canMoveVertically { get { return movement == Movement.Vertical || movement == Movement.Unrestricted || (movement == Movement.Custom && customMovement.y != 0f); } }
    public bool shouldMoveHorizontally { get { return bounds.size.x > ViewSize().x + 0.001f; } }
    public bool shouldMoveVertically { get { return bounds.size.y > ViewSize().y + 0.001f; } }

    Vector2 ViewSize()
    {
        if (panel == null) return Vector2.zero;
        Vector4 region = panel.finalClipRegion;
        return new Vector2(region.z - panel.clipSoftness.x * 2f, region.w - panel.clipSoftness.y * 2f);
    }

    void OnEnable() { list.Add(this); }
    void OnDisable() { list.Remove(this); }

    /// <summary>Whether the content is larger than the view along the ways it can move.</summary>
    public bool ShouldMove()
    {
        if (!disableDragIfFits) return true;
        return (canMoveHorizontally && shouldMoveHorizontally) || (canMoveVertically && shouldMoveVertically);
    }

    /// <summary>Works out whether the content overflows the view, and keeps the answer in mShouldMove.</summary>
    public bool _ShouldMove()
    {
        mShouldMove = (canMoveHorizontally && shouldMoveHorizontally) || (canMoveVertically && shouldMoveVertically);
        return mShouldMove;
    }

    /// <summary>Moves the content by relative, keeping the clipped area where it is.</summary>
    public void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
        if (panel != null) panel.clipOffset -= new Vector2(relative.x, relative.y);
        UpdateScrollbars(false);
    }

    /// <summary>Moves the content by a world-space offset.</summary>
    public void MoveAbsolute(Vector3 absolute)
    {
        MoveRelative(transform.InverseTransformPoint(absolute) - transform.InverseTransformPoint(Vector3.zero));
    }

    public bool RestrictWithinBounds(bool instant) { return RestrictWithinBounds(instant, true, true); }

    /// <summary>Brings the content back inside the view; true if it had to move.</summary>
    public bool RestrictWithinBounds(bool instant, bool horizontal, bool vertical)
    {
        if (panel == null) return false;
        Bounds content = bounds;
        Vector3 constraint = panel.CalculateConstrainOffset(content.min, content.max);
        if (!horizontal || !canMoveHorizontally) constraint.x = 0f;
        if (!vertical || !canMoveVertically) constraint.y = 0f;
        if (constraint.sqrMagnitude <= 0.1f) return false;
        if (instant) MoveRelative(constraint);
        else SpringPanel.Begin(panel.gameObject, transform.localPosition + constraint, 13f);
        return true;
    }

    public void DisableSpring()
    {
        SpringPanel spring = GetComponent<SpringPanel>();
        if (spring != null) spring.enabled = false;
    }

    // Bounds are worked out at each read, so there is nothing to throw away.
    public void InvalidateBounds() { }

    public void UpdateScrollbars() { UpdateScrollbars(true); }

    /// <summary>Sets the scroll bars' values and sizes from where the content is.</summary>
    public void UpdateScrollbars(bool recalculateBounds)
    {
        if (panel == null) return;
        Bounds content = bounds;
        Vector4 region = panel.finalClipRegion;
        if (horizontalScrollBar != null)
            SetBar(horizontalScrollBar, content.size.x, region.z, (region.x - region.z * 0.5f) - content.min.x);
        if (verticalScrollBar != null)
            SetBar(verticalScrollBar, content.size.y, region.w, content.max.y - (region.y + region.w * 0.5f));
    }

    static void SetBar(UIProgressBar bar, float contentSize, float viewSize, float scrolled)
    {
        UIScrollBar scrollBar = bar as UIScrollBar;
        if (scrollBar != null) scrollBar.barSize = contentSize > 0f ? Mathf.Clamp01(viewSize / contentSize) : 1f;
        bar.Set(contentSize > viewSize ? Mathf.Clamp01(scrolled / (contentSize - viewSize)) : 0f, false);
    }

    /// <summary>Places the content: 0 shows its left (top) edge, 1 its right (bottom) edge.</summary>
    public void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        if (panel == null) return;
        Bounds content = bounds;
        Vector4 region = panel.finalClipRegion;
        Vector3 move = Vector3.zero;
        if (canMoveHorizontally)
        {
            float viewLeft = region.x - region.z * 0.5f;
            move.x = viewLeft - (content.min.x + x * (content.size.x - region.z));
        }
        if (canMoveVertically)
        {
            float viewTop = region.y + region.w * 0.5f;
            move.y = viewTop - (content.max.y - y * (content.size.y - region.w));
        }
        transform.localPosition += move;
        panel.clipOffset -= new Vector2(move.x, move.y);
        if (updateScrollbars) UpdateScrollbars(false);
    }

    /// <summary>Puts the content at the start given by the content pivot.</summary>
    public void ResetPosition()
    {
        DisableSpring();
        Vector2 pivot = NGUIMath.GetPivotOffset(contentPivot);
        SetDragAmount(pivot.x, 1f - pivot.y, true);
    }

    /// <summary>Keeps the content in the view after it changed, lined up by the content pivot when it fits.</summary>
    public void UpdatePosition()
    {
        if (!_ShouldMove()) ResetPosition();
        else RestrictWithinBounds(true);
    }

    /// <summary>Moves the content to where the scroll bars say.</summary>
    public void OnScrollBar()
    {
        float x = horizontalScrollBar != null ? horizontalScrollBar.value : 0f;
        float y = verticalScrollBar != null ? verticalScrollBar.value : 0f;
        SetDragAmount(x, y, false);
    }

    public void Press(bool pressed)
    {
        mPressed = pressed;
        if (pressed)
        {
            DisableSpring();
            currentMomentum = Vector3.zero;
            if (onDragStarted != null) onDragStarted();
            return;
        }
        if (restrictWithinPanel) RestrictWithinBounds(dragEffect == DragEffect.None);
        if (onDragFinished != null) onDragFinished();
        if (centerOnChild != null && centerOnChild.enabled) centerOnChild.Recenter();
        if (onStoppedMoving != null) onStoppedMoving();
    }

    /// <summary>Follows the current touch's movement.</summary>
    public void Drag()
    {
        if (UICamera.currentTouch == null) return;
        OnPan(UICamera.currentTouch.delta);
    }

    public void OnPan(Vector2 delta)
    {
        Vector3 move = new Vector3(canMoveHorizontally ? delta.x : 0f, canMoveVertically ? delta.y : 0f);
        if (movement == Movement.Custom) move = new Vector3(delta.x * customMovement.x, delta.y * customMovement.y);
        MoveRelative(move);
        if (restrictWithinPanel && constrainOnDrag) RestrictWithinBounds(true);
    }

    public void Scroll(float delta)
    {
        float step = delta * scrollWheelFactor * 100f;
        OnPan(canMoveVertically ? new Vector2(0f, -step) : new Vector2(step, 0f));
    }
}

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;

    void Start()
    {
        if (scrollView == null) scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
    }

    void OnPress(bool pressed) { if (scrollView != null && enabled) scrollView.Press(pressed); }
    void OnDrag(Vector2 delta) { if (scrollView != null && enabled) scrollView.OnPan(delta); }
    void OnScroll(float delta) { if (scrollView != null && enabled) scrollView.Scroll(delta); }
}

public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback(GameObject centeredObject);

    public float springStrength = 8f;
    public SpringPanel.OnFinished onFinished;
    public OnCenterCallback onCenter;

    UIScrollView mScrollView;
    GameObject mCenteredObject;

    public GameObject centeredObject { get { return mCenteredObject; } }

    void Start() { Recenter(); }

    /// <summary>Finds the scroll view above again, as after the content has moved to another one; its drags' ends recentre.</summary>
    public void ResetScrollerView()
    {
        mScrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
        if (mScrollView != null) mScrollView.centerOnChild = this;
    }

    /// <summary>Centres the active child nearest the view's centre.</summary>
    public void Recenter()
    {
        if (mScrollView == null) ResetScrollerView();
        if (mScrollView == null || mScrollView.panel == null) return;
        Vector3 center = ViewCenter();
        Transform closest = null;
        float closestDistance = float.MaxValue;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (!child.gameObject.activeInHierarchy) continue;
            float distance = (child.position - center).sqrMagnitude;
            if (distance < closestDistance) { closestDistance = distance; closest = child; }
        }
        if (closest != null) CenterOn(closest);
    }

    /// <summary>Springs the view so target sits at its centre.</summary>
    public void CenterOn(Transform target)
    {
        if (mScrollView == null) ResetScrollerView();
        if (mScrollView == null || mScrollView.panel == null || target == null) return;
        Transform panelTransform = mScrollView.panel.transform;
        Vector3 offset = panelTransform.InverseTransformPoint(target.position) - panelTransform.InverseTransformPoint(ViewCenter());
        if (!mScrollView.canMoveHorizontally) offset.x = 0f;
        if (!mScrollView.canMoveVertically) offset.y = 0f;
        offset.z = 0f;
        mCenteredObject = target.gameObject;
        SpringPanel.Begin(mScrollView.panel.gameObject, panelTransform.localPosition - offset, springStrength).onFinished = onFinished;
        if (onCenter != null) onCenter(mCenteredObject);
    }

    Vector3 ViewCenter()
    {
        Vector3[] corners = mScrollView.panel.worldCorners;
        return (corners[0] + corners[2]) * 0.5f;
    }
}

public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public OnFinished onFinished;

    UIScrollView mScrollView;
    UIPanel mPanel;

    /// <summary>Starts moving the panel's object towards pos, springing with the given strength.</summary>
    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel spring = go.GetComponent<SpringPanel>();
        if (spring == null) spring = go.AddComponent<SpringPanel>();
        spring.target = pos;
        spring.strength = strength;
        spring.onFinished = null;
        spring.enabled = true;
        return spring;
    }

    void Update()
    {
        if (mPanel == null) { mPanel = GetComponent<UIPanel>(); mScrollView = GetComponent<UIScrollView>(); }
        Vector3 before = transform.localPosition;
        Vector3 after = Vector3.Lerp(before, target, 1f - (float)System.Math.Exp(-strength * RealTime.deltaTime));
        bool arrived = (after - target).sqrMagnitude < 0.01f;
        if (arrived) after = target;
        Vector3 move = after - before;
        if (mScrollView != null) mScrollView.MoveRelative(move);
        else
        {
            transform.localPosition = after;
            if (mPanel != null) mPanel.clipOffset -= new Vector2(move.x, move.y);
        }
        if (!arrived) return;
        enabled = false;
        if (onFinished != null) onFinished();
    }
}
