/*
 * Lazily creates a single NotifyPanel from a cached prefab under UIManager.Root and routes show
 * and close calls to it. The panel instance and a one-shot close callback live in CacheManager
 * fields rather than in this class, so they last as long as those fields do.
 */
using Destiny.Game;
using UnityEngine;
using System;

public class Notify
{

    private static NotifyPanel _panel {
        get { return CacheManager.Notify__panel; }
        set { CacheManager.Notify__panel = value; }
    }

    public static Action CloseAction {
        get { return CacheManager.Notify_CloseAction; }
        set { CacheManager.Notify_CloseAction = value; }
    }

    /// <summary>
    /// True only when the panel exists and at least one direct child is active; inactive children
    /// do not count.
    /// </summary>
    public static bool HasContent {
        get {
            if (_panel == null) {
                return false;
            }
            if (_panel.transform.childCount == 0) {
                return false;
            }

            for (int i = 0; i < _panel.transform.childCount; i++) {
                Transform trans = _panel.transform.GetChild(i);
                if (trans.gameObject.activeSelf) {
                    return true;
                }
            }
            return false;
        }
    }

    public static void RemoveAllContent() {
        if (_panel == null) {
            return;
        }
        if (_panel.transform.childCount == 0) {
            return;
        }
        _panel.transform.RemoveAllChildren();
    }

    private static GameObject getPrefab() {
        return CacheManager.GetCache("FirstLoad/UI/Components/Common/NotifyPanel");
    }

    /// <summary>
    /// 提示界面
    /// </summary>
    public static NotifyPanel getPanel() {
        var prefab = getPrefab();
        // Unity's overloaded null check also treats a destroyed panel as null, so a new one is
        // created in that case.
        if (_panel == null) {
            GameObject obj = UnityEngine.Object.Instantiate(prefab) as GameObject;
            obj.transform.parent = UIManager.Root;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            obj.layer = Layer.NGUI;
            _panel = obj.GetComponent<NotifyPanel>();
        }
        return _panel;
    }

    public static void Show(object content, bool hasEffect = false) {
        var panel = getPanel();
        panel.Show(content, hasEffect);
    }

    public static void Close(GameObject go = null) {
        var panel = getPanel();
        panel.Close(go);
        if (CloseAction != null) {
            // CloseAction is cleared before it runs, so it fires once, and a callback that sets a
            // new CloseAction keeps that one for the next close.
            Action action = CloseAction;
            CloseAction = null;
            action();
        }
    }

}
