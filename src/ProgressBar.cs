using UnityEngine;

/// <summary>
/// A bar with a label: the slider shows the ratio, the label the numbers (or the percent, or a text).
/// </summary>
public class ProgressBar : MonoBehaviour
{
    public UISlider slider;
    public UILabel Label;

    /// <summary>Whether the label shows the ratio as a percent instead of "value/max".</summary>
    public bool isPercent;

    private string mForeSprite;
    private string mFullSprite;

    /// <summary>Shows a ratio from 0 to 1, with no numbers.</summary>
    public void SetValue(float ratio)
    {
        SetText(Label != null ? Label.text : string.Empty, ratio);
    }

    /// <summary>Shows value of max: "value/max", or the percent when isPercent.</summary>
    public void SetValue(float value, float max)
    {
        float ratio = max > 0f ? value / max : 0f;
        SetText(isPercent ? Mathf.FloorToInt(ratio * 100f) + "%" : value + "/" + max, ratio);
    }

    public void SetText(string text, float ratio = 0f)
    {
        if (Label != null)
            Label.text = text;
        if (slider != null)
            slider.value = Mathf.Clamp01(ratio);
        RefreshForeSprite();
    }

    /// <summary>The foreground's sprite while the bar is not full, and once full.</summary>
    public void SetForeSprite(string spriteName, string fullSpriteName)
    {
        mForeSprite = spriteName;
        mFullSprite = fullSpriteName;
        RefreshForeSprite();
    }

    void RefreshForeSprite()
    {
        UISprite sprite = slider != null ? slider.foregroundWidget as UISprite : null;
        if (sprite != null && mForeSprite != null)
            sprite.spriteName = slider.value >= 1f ? mFullSprite : mForeSprite;
    }
}
