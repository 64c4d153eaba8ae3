using System;
using UnityEngine;

/// <summary>
/// A clickable button of the UI: its label, sprite, number and red point, whether it takes clicks
/// (its collider) and looks enabled, a press callback, and a pause after a click.
/// </summary>
public class ButtonBase : MonoBehaviour
{
    public UILabel Label;
    public UISprite Sprite;
    public UILabel txtNum;
    public UISprite spRedpoint;

    /// <summary>Whether the button shrinks while pressed, and to what scale.</summary>
    public bool enableScale = true;
    public float scaleRate = 0.9f;

    /// <summary>A number the owner keeps on the button (a slot index, an ID).</summary>
    public int IntValue;

    /// <summary>Called with true on press and false on release.</summary>
    public Action<bool> PressFunc;

    private bool mEnable = true;
    private int mDuration;
    private Vector3 mScale = Vector3.one;

    public string Text
    {
        get { return Label != null ? Label.text : string.Empty; }
        set { if (Label != null) Label.text = value; }
    }

    /// <summary>Whether the button was last set enabled.</summary>
    public bool GetEnable { get { return mEnable; } }

    void Awake()
    {
        mScale = transform.localScale;
    }

    /// <summary>Enables or disables the button: its collider when setCollider, its look when setGray.</summary>
    public void SetButtonEnable(bool isEnable, bool setCollider = true, bool setGray = true)
    {
        mEnable = isEnable;
        if (setCollider)
            SetDisEnable(!isEnable);
        if (setGray)
            SetDark(!isEnable, false);
    }

    /// <summary>Stops (or lets again) the button take clicks, leaving its look.</summary>
    public void SetDisEnable(bool disable)
    {
        Collider box = GetComponent<Collider>();
        if (box != null)
            box.enabled = !disable;
    }

    /// <summary>Darkens the button's sprite; with setCollider also stops its clicks.</summary>
    public void SetDark(bool isDark, bool setCollider = true)
    {
        if (Sprite != null)
            Sprite.color = isDark ? Color.gray : Color.white;
        if (setCollider)
            SetDisEnable(isDark);
    }

    public void SetSprite(string spriteName)
    {
        if (Sprite != null)
            Sprite.spriteName = spriteName;
    }

    /// <summary>Sets the sprite again, even to the name it has.</summary>
    public void ReLoadSprite(string spriteName)
    {
        if (Sprite == null)
            return;
        Sprite.spriteName = string.Empty;
        Sprite.spriteName = spriteName;
    }

    /// <summary>Shows or hides the red point; playTween runs its tweens while shown.</summary>
    public void RefreshPoint(bool show, bool playTween = true)
    {
        if (spRedpoint == null)
            return;
        NGUITools.SetActive(spRedpoint.gameObject, show);
        foreach (UITweener tween in spRedpoint.GetComponents<UITweener>())
            tween.enabled = show && playTween;
    }

    /// <summary>Shows the red point again as it stands, restarting its tweens.</summary>
    public void RefreshPoint()
    {
        RefreshPoint(spRedpoint != null && spRedpoint.gameObject.activeSelf);
    }

    /// <summary>After each click the button takes no clicks for this many seconds.</summary>
    public void SetDuration(int seconds, bool keep = true)
    {
        mDuration = seconds;
        if (!keep)
            Pause(seconds);
    }

    /// <summary>Takes no clicks for this many seconds, from now.</summary>
    public void mSetDuration(int seconds)
    {
        Pause(seconds);
    }

    void Pause(int seconds)
    {
        SetDisEnable(true);
        CancelInvoke("Resume");
        Invoke("Resume", seconds);
    }

    void Resume()
    {
        SetDisEnable(!mEnable);
    }

    void OnPress(bool isPressed)
    {
        if (enableScale)
            transform.localScale = isPressed ? mScale * scaleRate : mScale;
        if (PressFunc != null)
            PressFunc(isPressed);
    }

    void OnClick()
    {
        if (mDuration > 0)
            Pause(mDuration);
    }
}
