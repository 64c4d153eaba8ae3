using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A tab among its siblings: checking one unchecks the others, shows the objects it activates and
/// reports the change; a locked tab reports the click instead.
/// </summary>
public class TabButtonBase : MonoBehaviour
{
    /// <summary>Which tab this is, as its owner numbers them.</summary>
    public int Value;
    public UILabel Label;
    public UISprite spRedpoint;

    /// <summary>Shown while the tab is checked.</summary>
    public GameObject checkedObject;

    /// <summary>Objects shown while the tab is checked and hidden otherwise.</summary>
    public List<GameObject> activateObjects = new List<GameObject>();

    /// <summary>Called on every change of Checked, with this tab.</summary>
    public Action<TabButtonBase> TabChangeAction;

    /// <summary>Called with Value when a locked tab is clicked.</summary>
    public Action<int> LockTabChangeAction;

    public bool Locked;

    /// <summary>Checked when the tab starts, as its prefab holds it (the page a window first shows).</summary>
    public bool startsChecked;

    private bool mChecked;

    /// <summary>Checked before its owner gave it its action (the owner's Start): reported when it starts.</summary>
    private bool unreported;

    public bool Checked
    {
        get { return mChecked; }
        set
        {
            if (value && transform.parent != null)
            {
                Transform group = Group(transform);
                foreach (TabButtonBase tab in group.GetComponentsInChildren<TabButtonBase>(true))
                {
                    if (tab != this && tab.mChecked && Group(tab.transform) == group)
                        tab.Checked = false;
                }
            }
            bool changed = mChecked != value;
            mChecked = value;
            if (checkedObject != null)
                checkedObject.SetActive(value);
            foreach (GameObject go in activateObjects)
            {
                if (go != null)
                    go.SetActive(value);
            }
            if (changed && TabChangeAction != null)
                TabChangeAction(this);
            unreported = value && TabChangeAction == null;
        }
    }

    /// <summary>
    /// The tab's group: its parent, or, where the parent holds no other tab (a tab inside a button of its own, as the
    /// activity hall's), the nearest ancestor that does.
    /// </summary>
    static Transform Group(Transform tab)
    {
        List<TabButtonBase> own = new List<TabButtonBase>();
        for (Transform up = tab; up != null; up = up.parent)
            own.AddRange(up.GetComponents<TabButtonBase>());
        Transform group = tab.parent;
        while (group.parent != null && Array.TrueForAll(group.GetComponentsInChildren<TabButtonBase>(true), own.Contains))
            group = group.parent;
        return group;
    }

    public void SetText(string text)
    {
        if (Label != null)
            Label.text = text;
    }

    public void RefreshPoint(bool show)
    {
        if (spRedpoint != null)
            NGUITools.SetActive(spRedpoint.gameObject, show);
    }

    public void SetActivateObject(GameObject go)
    {
        if (!activateObjects.Contains(go))
            activateObjects.Add(go);
        go.SetActive(mChecked);
    }

    public void RemoveActivateObject(GameObject go)
    {
        activateObjects.Remove(go);
    }

    void Start()
    {
        if (startsChecked && !mChecked)
            Checked = true;
        else if (unreported && TabChangeAction != null)
            TabChangeAction(this);
    }

    void OnClick()
    {
        if (Locked)
        {
            if (LockTabChangeAction != null)
                LockTabChangeAction(Value);
            return;
        }
        if (!mChecked)
            Checked = true;
    }
}
