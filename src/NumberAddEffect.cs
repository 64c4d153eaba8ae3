using System;
using UnityEngine;

/// <summary>
/// Counts a label's number up (or down) to a new value over a short time, then calls OnEffectEnd.
/// </summary>
[RequireComponent(typeof(UILabel))]
public class NumberAddEffect : MonoBehaviour
{
    /// <summary>Seconds the count takes.</summary>
    public float duration = 0.5f;

    public Action OnEffectEnd;

    private UILabel mLabel;
    private float mFrom;
    private float mTo;
    private float mTime;
    private bool mIsPercent;
    private bool mShowPlus;
    private bool mPlaying;

    /// <summary>The number the next count starts from.</summary>
    public void InitNumber(int number)
    {
        mFrom = mTo = number;
        Show(number);
    }

    /// <summary>Counts to number; isPercent shows it as a percent of 100, showPlus puts "+" before a positive one.</summary>
    public void SetNumber(int number, bool isPercent = false, bool showPlus = false)
    {
        mFrom = mTo;
        mTo = number;
        mIsPercent = isPercent;
        mShowPlus = showPlus;
        mTime = 0f;
        mPlaying = true;
        enabled = true;
    }

    void Update()
    {
        if (!mPlaying)
            return;
        mTime += Time.deltaTime;
        float factor = duration > 0f ? Mathf.Clamp01(mTime / duration) : 1f;
        Show(Mathf.Lerp(mFrom, mTo, factor));
        if (factor < 1f)
            return;
        mPlaying = false;
        mFrom = mTo;
        if (OnEffectEnd != null)
            OnEffectEnd();
    }

    /// <summary>Stops a running count; the next count starts from 0.</summary>
    public void Reset()
    {
        mPlaying = false;
        mFrom = mTo = 0f;
    }

    void Show(float number)
    {
        if (mLabel == null)
            mLabel = GetComponent<UILabel>();
        int value = Mathf.RoundToInt(number);
        string text = mIsPercent ? (value / 100f) + "%" : value.ToString();
        mLabel.text = mShowPlus && value > 0 ? "+" + text : text;
    }
}
