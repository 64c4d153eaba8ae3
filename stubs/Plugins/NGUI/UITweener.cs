// Stand-in for NGUI's UITweener and its tweens (TweenPosition, TweenAlpha, TweenScale, TweenRotation, TweenWidth): values eased over time in the frame loop.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut, CircEaseIn, CircEaseOut, CircEaseInOut }
    public enum Style { Once, Loop, PingPong }

    /// <summary>The tween whose onFinished is being run.</summary>
    public static UITweener current;

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
    public bool ignoreTimeScale = true;
    public float delay;
    public float duration = 1f;
    public int tweenGroup;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    float mFactor;
    float mDirection = 1f;
    bool mStarted;
    float mDelayLeft;

    /// <summary>How far along the tween is, 0 to 1; setting it applies the value there.</summary>
    public float tweenFactor { get { return mFactor; } set { mFactor = Mathf.Clamp01(value); Sample(mFactor, false); } }

    public AnimationOrTween.Direction direction { get { return mDirection < 0f ? AnimationOrTween.Direction.Reverse : AnimationOrTween.Direction.Forward; } }

    protected virtual void Update()
    {
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        // With no delay, the factor already moves on the first frame after a start. NGUI's
        // UITweener uses a zero delta on that frame.
        if (!mStarted) { mStarted = true; mDelayLeft = delay; }
        if (mDelayLeft > 0f) { mDelayLeft -= delta; return; }
        mFactor += (duration > 0f ? delta / duration : 1f) * mDirection;
        bool finished = false;
        if (style == Style.Loop)
        {
            if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
            else if (mFactor < 0f) mFactor += Mathf.Ceil(-mFactor);
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f) { mFactor = 2f - mFactor; mDirection = -mDirection; }
            else if (mFactor < 0f) { mFactor = -mFactor; mDirection = -mDirection; }
        }
        else if (mFactor >= 1f || mFactor <= 0f)
        {
            mFactor = Mathf.Clamp01(mFactor);
            finished = true;
        }
        Sample(mFactor, finished);
        if (!finished) return;
        enabled = false;
        UITweener before = current;
        current = this;
        EventDelegate.Execute(onFinished);
        current = before;
    }

    /// <summary>Applies the value at factor, eased by the method and the curve.</summary>
    public void Sample(float factor, bool isFinished)
    {
        float value = Mathf.Clamp01(factor);
        switch (method)
        {
            case Method.EaseIn: value = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - value)); break;
            case Method.EaseOut: value = Mathf.Sin(0.5f * Mathf.PI * value); break;
            case Method.EaseInOut: value = value - Mathf.Sin(value * 2f * Mathf.PI) / (2f * Mathf.PI); break;
            case Method.CircEaseIn: value = 1f - Mathf.Sqrt(1f - value * value); break;
            case Method.CircEaseOut: value = Mathf.Sqrt(1f - (value - 1f) * (value - 1f)); break;
            case Method.CircEaseInOut:
                value = value < 0.5f ? (1f - Mathf.Sqrt(1f - 4f * value * value)) * 0.5f : (Mathf.Sqrt(1f - (2f * value - 2f) * (2f * value - 2f)) + 1f) * 0.5f;
                break;
        }
        if (animationCurve != null) value = animationCurve.Evaluate(value);
        OnUpdate(value, isFinished);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }

    /// <summary>Runs the tween on from where it is, forwards or backwards.</summary>
    public void Play(bool forward)
    {
        mDirection = forward ? 1f : -1f;
        // This does not restart the delay of a stopped tween and samples nothing at once. NGUI's
        // Play restarts a disabled tween's delay and calls Update.
        enabled = true;
    }

    /// <summary>Goes back to the start of the current direction, with the delay to wait again.</summary>
    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = mDirection < 0f ? 1f : 0f;
        Sample(mFactor, false);
    }

    public void Toggle()
    {
        // This always flips the direction. NGUI's Toggle plays backward when the factor is above 0
        // and forward when it is 0.
        mDirection = -mDirection;
        enabled = true;
    }

    public void SetOnFinished(EventDelegate.Callback callback) { EventDelegate.Set(onFinished, callback); }
    public void AddOnFinished(EventDelegate.Callback callback) { EventDelegate.Add(onFinished, callback); }
    public void RemoveOnFinished(EventDelegate finished) { onFinished.Remove(finished); }

    /// <summary>Gets or adds the tween T on go and starts it from the beginning.</summary>
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        // A reused tween keeps its style and curve here. NGUI's Begin resets them to Once and to
        // the default curve.
        T tween = go.GetComponent<T>();
        if (tween == null) tween = go.AddComponent<T>();
        tween.mStarted = false;
        tween.mFactor = 0f;
        tween.mDirection = 1f;
        tween.duration = duration;
        tween.enabled = true;
        return tween;
    }

    /// <summary>Applies the end value at once when a tween is begun with no duration.</summary>
    protected void FinishIfInstant()
    {
        if (duration > 0f) return;
        Sample(1f, true);
        enabled = false;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;
    public bool worldSpace;

    public Vector3 value
    {
        get { return worldSpace ? transform.position : transform.localPosition; }
        set { if (worldSpace) transform.position = value; else transform.localPosition = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished) { value = Vector3.LerpUnclamped(from, to, factor); }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos) { return Begin(go, duration, pos, false); }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos, bool worldSpace)
    {
        TweenPosition tween = Begin<TweenPosition>(go, duration);
        tween.worldSpace = worldSpace;
        tween.from = tween.value;
        tween.to = pos;
        tween.FinishIfInstant();
        return tween;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    public Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }

    protected override void OnUpdate(float factor, bool isFinished) { value = Vector3.LerpUnclamped(from, to, factor); }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale tween = Begin<TweenScale>(go, duration);
        tween.from = tween.value;
        tween.to = scale;
        tween.FinishIfInstant();
        return tween;
    }
}

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Quaternion value { get { return transform.localRotation; } set { transform.localRotation = value; } }

    protected override void OnUpdate(float factor, bool isFinished) { value = Quaternion.Euler(Vector3.LerpUnclamped(from, to, factor)); }

    public static TweenRotation Begin(GameObject go, float duration, Quaternion rotation)
    {
        TweenRotation tween = Begin<TweenRotation>(go, duration);
        tween.from = tween.value.eulerAngles;
        tween.to = rotation.eulerAngles;
        tween.FinishIfInstant();
        return tween;
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    UIRect mRect;
    float mAlpha = 1f;

    /// <summary>The alpha of the widget or panel on this object.</summary>
    public float value
    {
        // Without a UIRect, the alpha only goes to a field that nothing else reads. NGUI's
        // TweenAlpha falls back to a SpriteRenderer's colour or a material's colour.
        get { if (mRect == null) mRect = GetComponent<UIRect>(); return mRect != null ? mRect.alpha : mAlpha; }
        set { if (mRect == null) mRect = GetComponent<UIRect>(); if (mRect != null) mRect.alpha = value; else mAlpha = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished) { value = from + (to - from) * factor; }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha tween = Begin<TweenAlpha>(go, duration);
        tween.from = tween.value;
        tween.to = alpha;
        tween.FinishIfInstant();
        return tween;
    }
}

public class TweenWidth : UITweener
{
    public int from = 100;
    public int to = 100;

    UIWidget mWidget;

    public int value
    {
        get { if (mWidget == null) mWidget = GetComponent<UIWidget>(); return mWidget != null ? mWidget.width : 0; }
        set { if (mWidget == null) mWidget = GetComponent<UIWidget>(); if (mWidget != null) mWidget.width = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished) { value = Mathf.RoundToInt(from + (to - from) * factor); }

    public static TweenWidth Begin(UIWidget widget, float duration, int width)
    {
        TweenWidth tween = Begin<TweenWidth>(widget.gameObject, duration);
        tween.from = widget.width;
        tween.to = width;
        tween.FinishIfInstant();
        return tween;
    }
}
