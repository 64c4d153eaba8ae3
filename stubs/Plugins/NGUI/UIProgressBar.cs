// Stand-in for NGUI's UIProgressBar, UISlider and UIScrollBar: bars holding a 0..1 value shown by a foreground widget.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    public enum FillDirection { LeftToRight, RightToLeft, BottomToTop, TopToBottom }

    /// <summary>The bar whose onChange is being run.</summary>
    public static UIProgressBar current;

    public UIWidget foregroundWidget;
    public UIWidget backgroundWidget;
    public Transform thumb;
    public FillDirection fillDirection = FillDirection.LeftToRight;
    public int numberOfSteps;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    protected float mValue = 1f;

    /// <summary>The bar's value, 0 to 1, snapped to steps when it has them; a change runs onChange.</summary>
    public float value { get { return mValue; } set { Set(value, true); } }

    public float alpha
    {
        get { return foregroundWidget != null ? foregroundWidget.alpha : 1f; }
        set
        {
            if (foregroundWidget != null) foregroundWidget.alpha = value;
            if (backgroundWidget != null) backgroundWidget.alpha = value;
        }
    }

    public void Set(float newValue, bool notify)
    {
        float clamped = Mathf.Clamp01(newValue);
        if (numberOfSteps > 1) clamped = Mathf.Round(clamped * (numberOfSteps - 1)) / (numberOfSteps - 1);
        if (mValue == clamped) return;
        mValue = clamped;
        ForceUpdate();
        if (!notify) return;
        UIProgressBar before = current;
        current = this;
        EventDelegate.Execute(onChange);
        current = before;
    }

    /// <summary>Shows the value: a filled foreground's fill amount, and the thumb along the background.</summary>
    public virtual void ForceUpdate()
    {
        UIBasicSprite sprite = foregroundWidget as UIBasicSprite;
        if (sprite != null && sprite.type == UIBasicSprite.Type.Filled) sprite.fillAmount = mValue;
        if (thumb == null || backgroundWidget == null) return;
        Vector3[] corners = backgroundWidget.worldCorners;
        bool horizontal = fillDirection == FillDirection.LeftToRight || fillDirection == FillDirection.RightToLeft;
        bool reversed = fillDirection == FillDirection.RightToLeft || fillDirection == FillDirection.TopToBottom;
        Vector3 start = horizontal ? Vector3.Lerp(corners[0], corners[1], 0.5f) : Vector3.Lerp(corners[0], corners[3], 0.5f);
        Vector3 end = horizontal ? Vector3.Lerp(corners[2], corners[3], 0.5f) : Vector3.Lerp(corners[1], corners[2], 0.5f);
        thumb.position = Vector3.Lerp(start, end, reversed ? 1f - mValue : mValue);
    }
}

public class UISlider : UIProgressBar
{
}

public class UIScrollBar : UIProgressBar
{
    float mSize = 1f;

    /// <summary>The handle's share of the bar, 0 to 1.</summary>
    public float barSize { get { return mSize; } set { mSize = Mathf.Clamp01(value); ForceUpdate(); } }
}
