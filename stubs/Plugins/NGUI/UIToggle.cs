// Stand-in for NGUI's UIToggle, UIToggledObjects, UIInput and UIPopupList: controls that keep a value and report its changes.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    /// <summary>Every toggle, for switching off the others of a group.</summary>
    static List<UIToggle> all = new List<UIToggle>();
    /// <summary>The toggle whose onChange is being run.</summary>
    public static UIToggle current;

    public int group;
    public UIWidget activeSprite;
    public bool startsActive;
    public bool optionCanBeNone;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    bool mIsActive;

    public bool value { get { return mIsActive; } set { Set(value); } }

    void Awake() { all.Add(this); }
    void OnDestroy() { all.Remove(this); }

    void Start()
    {
        if (startsActive && !mIsActive) Set(true);
    }

    void OnClick()
    {
        if (enabled && (group == 0 || optionCanBeNone || !mIsActive)) value = !value;
    }

    public void Set(bool state) { Set(state, true); }

    /// <summary>Switches the toggle; switching one on switches off the rest of its group.</summary>
    public void Set(bool state, bool notify)
    {
        if (mIsActive == state) return;
        mIsActive = state;
        if (state && group != 0)
            foreach (UIToggle other in all.ToArray())
                if (other != this && other != null && other.group == group && other.mIsActive) other.Set(false, notify);
        if (activeSprite != null) activeSprite.alpha = state ? 1f : 0f;
        if (!notify) return;
        UIToggle before = current;
        current = this;
        EventDelegate.Execute(onChange);
        current = before;
    }
}

public class UIToggledObjects : MonoBehaviour
{
    public List<GameObject> activate = new List<GameObject>();
    public List<GameObject> deactivate = new List<GameObject>();

    void Awake()
    {
        UIToggle toggle = GetComponent<UIToggle>();
        if (toggle != null) EventDelegate.Add(toggle.onChange, Toggle);
    }

    void Toggle()
    {
        if (enabled && UIToggle.current != null) Set(UIToggle.current.value);
    }

    /// <summary>Shows the activate list and hides the deactivate list when state is on, the other way round when off.</summary>
    public void Set(bool state)
    {
        foreach (GameObject go in activate) if (go != null) NGUITools.SetActive(go, state);
        foreach (GameObject go in deactivate) if (go != null) NGUITools.SetActive(go, !state);
    }
}

public class UIInput : MonoBehaviour
{
    public delegate char OnValidate(string text, int charIndex, char addedChar);

    /// <summary>The input whose onSubmit or onChange is being run.</summary>
    public static UIInput current;
    public static UIInput selection;

    public UILabel label;
    public int characterLimit;
    public OnValidate onValidate;
    public List<EventDelegate> onSubmit = new List<EventDelegate>();
    public List<EventDelegate> onChange = new List<EventDelegate>();

    string mValue = "";
    string mDefaultText = "";

    /// <summary>The typed text; the label shows the default text while it is empty.</summary>
    public string value
    {
        get { return mValue; }
        set
        {
            string text = value ?? "";
            if (characterLimit > 0 && text.Length > characterLimit) text = text.Substring(0, characterLimit);
            if (text == mValue) return;
            mValue = text;
            UpdateLabel();
            Raise(onChange);
        }
    }

    public string defaultText { get { return mDefaultText; } set { mDefaultText = value ?? ""; UpdateLabel(); } }

    public bool isSelected
    {
        get { return selection == this; }
        set { if (value) selection = this; else if (selection == this) selection = null; }
    }

    void Awake()
    {
        if (label == null) label = GetComponentInChildren<UILabel>();
        if (label != null && string.IsNullOrEmpty(mDefaultText)) mDefaultText = label.text;
    }

    void OnSelect(bool isSelected) { this.isSelected = isSelected; }

    public void UpdateLabel()
    {
        if (label != null) label.text = string.IsNullOrEmpty(mValue) ? mDefaultText : mValue;
    }

    /// <summary>Types one character, through onValidate when it is set.</summary>
    public void Insert(char character)
    {
        char added = onValidate != null ? onValidate(mValue, mValue.Length, character) : character;
        if (added != 0) value = mValue + added;
    }

    public void Submit() { Raise(onSubmit); }

    void Raise(List<EventDelegate> list)
    {
        UIInput before = current;
        current = this;
        EventDelegate.Execute(list);
        current = before;
    }
}

public class UIPopupList : MonoBehaviour
{
    /// <summary>The list whose onChange is being run.</summary>
    public static UIPopupList current;

    public List<string> items = new List<string>();
    public List<EventDelegate> onChange = new List<EventDelegate>();

    string mSelectedItem;

    /// <summary>The chosen item; setting it runs onChange.</summary>
    public string value
    {
        get { return mSelectedItem; }
        set
        {
            if (mSelectedItem == value) return;
            mSelectedItem = value;
            UIPopupList before = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = before;
        }
    }

    public void AddItem(string text) { items.Add(text); }

    public void Clear() { items.Clear(); }
}
