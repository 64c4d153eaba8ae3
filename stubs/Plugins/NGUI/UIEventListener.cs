// Stand-in for NGUI's UICamera (with MouseOrTouch), UIEventListener, UIButton and EventDelegate: the UI's events and their handlers.
using System.Collections.Generic;
using UnityEngine;

/// <summary>One pointer: where it is, how it moved, and what it pressed and drags.</summary>
public class MouseOrTouch
{
    public Vector2 pos;
    public Vector2 lastPos;
    public Vector2 delta;
    public Vector2 totalDelta;
    public GameObject current;
    public GameObject pressed;
    public GameObject dragged;
}

public class UICamera : MonoBehaviour
{
    /// <summary>Every enabled event camera, first is main.</summary>
    public static List<UICamera> list = new List<UICamera>();
    public static UICamera current;
    public static MouseOrTouch currentTouch;
    public static RaycastHit lastHit;
    public static GameObject hoveredObject;

    static Camera mCurrentCamera;

    public static Camera currentCamera { get { return mCurrentCamera != null ? mCurrentCamera : mainCamera; } set { mCurrentCamera = value; } }

    public static Camera mainCamera { get { return list.Count > 0 ? list[0].cachedCamera : null; } }

    /// <summary>Whether the pointer is over a UI object.</summary>
    public static bool isOverUI { get { return hoveredObject != null; } }

    /// <summary>The touches of the host player's pointer.</summary>
    public static int touchCount { get { return Input.touchCount; } }

    public Camera cachedCamera { get { return GetComponent<Camera>(); } }

    void OnEnable() { list.Add(this); }
    void OnDisable() { list.Remove(this); }

    // Presses reach UI objects through Notify; the pointer's touches are not sent to them.
    public void ProcessTouches() { }

    /// <summary>Sends the event funcName (OnClick, OnPress, ...) to go's scripts, its UIEventListener among them.</summary>
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go == null || !go.activeInHierarchy) return;
        MouseOrTouch before = currentTouch;
        if (currentTouch == null) currentTouch = new MouseOrTouch { current = go, pressed = go };
        go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
        currentTouch = before;
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void ObjectDelegate(GameObject go, GameObject obj);

    public object parameter;
    public VoidDelegate onClick;
    public BoolDelegate onPress;
    public BoolDelegate onTooltip;
    public VoidDelegate onDragOver;
    public VoidDelegate onDragOut;

    /// <summary>The listener on go, added if it has none.</summary>
    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }

    void OnClick() { if (onClick != null) onClick(gameObject); }
    void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
    void OnTooltip(bool show) { if (onTooltip != null) onTooltip(gameObject, show); }
    void OnDragOver(GameObject dragged) { if (onDragOver != null) onDragOver(gameObject); }
    void OnDragOut(GameObject dragged) { if (onDragOut != null) onDragOut(gameObject); }
}

public class UIButton : MonoBehaviour
{
    /// <summary>The button whose onClick is being run.</summary>
    public static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>();

    /// <summary>Whether the button takes clicks: enabled, and its collider (if any) enabled.</summary>
    public bool isEnabled
    {
        get
        {
            Collider box = GetComponent<Collider>();
            return enabled && (box == null || box.enabled);
        }
        set
        {
            Collider box = GetComponent<Collider>();
            if (box != null) box.enabled = value;
            else enabled = value;
        }
    }

    void OnClick()
    {
        if (!isEnabled) return;
        UIButton before = current;
        current = this;
        EventDelegate.Execute(onClick);
        current = before;
    }
}

/// <summary>A callback kept in an event list (onClick, onFinished, onChange, ...), set in code or, by a prefab, as a
/// target's method named (its parameters left at their defaults).</summary>
[System.Serializable]
public class EventDelegate
{
    public delegate void Callback();

    [SerializeField] Callback mCallback;
    public bool oneShot;
    public MonoBehaviour target;
    public string methodName;

    public EventDelegate() { }
    public EventDelegate(Callback call) { mCallback = call; }
    public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }

    public bool isValid { get { return mCallback != null || (target != null && !string.IsNullOrEmpty(methodName)); } }

    public bool Execute()
    {
        if (mCallback == null && target != null && !string.IsNullOrEmpty(methodName))
        {
            System.Reflection.MethodInfo method = target.GetType().GetMethod(methodName,
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
            method.Invoke(target, new object[method.GetParameters().Length]);
            return true;
        }
        if (mCallback == null) return false;
        mCallback();
        return true;
    }

    /// <summary>Runs every delegate in the list, dropping the one-shot ones.</summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate each in list.ToArray())
        {
            if (each == null) continue;
            if (each.oneShot) list.Remove(each);
            each.Execute();
        }
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback) { return Add(list, callback, false); }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        if (list == null) return null;
        EventDelegate added = list.Find(each => each != null && each.mCallback == callback);
        if (added != null) return added;
        added = new EventDelegate(callback) { oneShot = oneShot };
        list.Add(added);
        return added;
    }

    public static void Add(List<EventDelegate> list, EventDelegate ev)
    {
        if (list != null && ev != null && !list.Contains(ev)) list.Add(ev);
    }

    public static EventDelegate Set(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return null;
        list.Clear();
        return Add(list, callback);
    }

    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        return list != null && list.RemoveAll(each => each != null && each.mCallback == callback) > 0;
    }

    public static bool Remove(List<EventDelegate> list, EventDelegate ev)
    {
        return list != null && list.Remove(ev);
    }
}
