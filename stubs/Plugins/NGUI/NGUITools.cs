// Stand-in for NGUI's helpers: NGUITools, NGUIMath, BetterList, RealTime and UIGeometry.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state)
    {
        if (go != null) go.SetActive(state);
    }

    public static bool GetActive(GameObject go) { return go != null && go.activeInHierarchy; }
    public static bool GetActive(Behaviour behaviour) { return behaviour != null && behaviour.enabled && behaviour.gameObject.activeInHierarchy; }

    /// <summary>The first active camera on the layer (the engine stand-in's cameras keep no culling mask).</summary>
    public static Camera FindCameraForLayer(int layer)
    {
        foreach (Camera camera in Camera.allCameras)
            if (camera.gameObject.layer == layer) return camera;
        return null;
    }

    /// <summary>A new empty object under parent, on the parent's layer.</summary>
    public static GameObject AddChild(GameObject parent)
    {
        GameObject go = new GameObject();
        Attach(parent, go);
        return go;
    }

    /// <summary>A copy of prefab under parent, at the parent's origin and on its layer.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab);
        go.name = prefab.name;
        Attach(parent, go);
        return go;
    }

    /// <summary>A new object under parent carrying a T.</summary>
    public static T AddChild<T>(this GameObject parent) where T : Component
    {
        GameObject go = AddChild(parent);
        go.name = typeof(T).Name;
        return go.AddComponent<T>();
    }

    static void Attach(GameObject parent, GameObject go)
    {
        if ((object)parent == null) return;
        Transform child = go.transform;
        child.parent = parent.transform;
        child.localPosition = Vector3.zero;
        child.localRotation = Quaternion.identity;
        child.localScale = Vector3.one;
        go.layer = parent.layer;
    }

    /// <summary>A new child of go holding a widget T at depth (int.MaxValue: above the others).</summary>
    public static T AddWidget<T>(GameObject go, int depth) where T : UIWidget
    {
        if (depth == int.MaxValue) depth = CalculateNextDepth(go);
        GameObject child = AddChild(go);
        child.name = typeof(T).Name;
        T widget = child.AddComponent<T>();
        widget.depth = depth;
        return widget;
    }

    public static UISprite AddSprite(GameObject go, UIAtlas atlas, string spriteName, int depth)
    {
        UISprite sprite = AddWidget<UISprite>(go, depth);
        sprite.atlas = atlas;
        sprite.spriteName = spriteName;
        return sprite;
    }

    /// <summary>One above the deepest widget in go's hierarchy.</summary>
    public static int CalculateNextDepth(GameObject go)
    {
        int depth = -1;
        foreach (UIWidget widget in go.GetComponentsInChildren<UIWidget>(true)) depth = Mathf.Max(depth, widget.depth);
        return depth + 1;
    }

    /// <summary>A new UI root on the layer with its event camera and panel.</summary>
    public static UIPanel CreateUI(bool advanced3D, int layer)
    {
        GameObject root = new GameObject(advanced3D ? "UI Root (3D)" : "UI Root");
        root.layer = layer;
        root.AddComponent<UIRoot>();
        UIPanel panel = root.AddComponent<UIPanel>();
        GameObject cameraObject = AddChild(root);
        cameraObject.name = "Camera";
        cameraObject.AddComponent<Camera>();
        cameraObject.AddComponent<UICamera>();
        return panel;
    }

    // Nothing is drawn, so there are no draw calls to make.
    public static void ImmediatelyCreateDrawCalls(GameObject root) { }

    public static void Destroy(Object obj)
    {
        GameObject go = obj as GameObject;
        if (go != null) go.transform.parent = null;
        if (obj != null) Object.Destroy(obj);
    }

    public static void DestroyImmediate(Object obj)
    {
        if (obj != null) Object.DestroyImmediate(obj);
    }

    /// <summary>The nearest T on go or above it, active or not.</summary>
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        for (Transform each = go != null ? go.transform : null; each != null; each = each.parent)
        {
            // Only what the objects hold: GetComponent on a placeholder would add one (a scroll view on the item itself).
            T[] found = each.GetComponents<T>();
            if (found.Length > 0) return found[0];
        }
        return null;
    }

    public static GameObject GetRoot(GameObject go)
    {
        Transform each = go.transform;
        while (each.parent != null) each = each.parent;
        return each.gameObject;
    }
}

public static class NGUIMath
{
    /// <summary>Where a pivot sits in a rectangle: (0,0) bottom-left to (1,1) top-right.</summary>
    public static Vector2 GetPivotOffset(UIWidget.Pivot pivot)
    {
        Vector2 offset = Vector2.zero;
        if (pivot == UIWidget.Pivot.Top || pivot == UIWidget.Pivot.Center || pivot == UIWidget.Pivot.Bottom) offset.x = 0.5f;
        else if (pivot == UIWidget.Pivot.TopRight || pivot == UIWidget.Pivot.Right || pivot == UIWidget.Pivot.BottomRight) offset.x = 1f;
        if (pivot == UIWidget.Pivot.Left || pivot == UIWidget.Pivot.Center || pivot == UIWidget.Pivot.Right) offset.y = 0.5f;
        else if (pivot == UIWidget.Pivot.TopLeft || pivot == UIWidget.Pivot.Top || pivot == UIWidget.Pivot.TopRight) offset.y = 1f;
        return offset;
    }

    public static Bounds CalculateRelativeWidgetBounds(Transform trans) { return CalculateRelativeWidgetBounds(trans, trans); }

    /// <summary>The bounds of the active widgets under content, in relativeTo's space.</summary>
    public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content)
    {
        bool any = false;
        Bounds bounds = new Bounds(Vector3.zero, Vector3.zero);
        foreach (UIWidget widget in content.GetComponentsInChildren<UIWidget>())
        {
            if (!widget.enabled) continue;
            foreach (Vector3 corner in widget.worldCorners)
            {
                Vector3 local = relativeTo.InverseTransformPoint(corner);
                if (any) bounds.Encapsulate(local);
                else { bounds = new Bounds(local, Vector3.zero); any = true; }
            }
        }
        return bounds;
    }

    /// <summary>The point under worldPos as seen by worldCam, placed on uiCam's view, in relativeTo's space.</summary>
    public static Vector3 WorldToLocalPoint(Vector3 worldPos, Camera worldCam, Camera uiCam, Transform relativeTo)
    {
        Vector3 onUI = uiCam.ViewportToWorldPoint(worldCam.WorldToViewportPoint(worldPos));
        return relativeTo != null ? relativeTo.InverseTransformPoint(onUI) : onUI;
    }

    /// <summary>The colour as 0xRRGGBBAA.</summary>
    public static int ColorToInt(Color c)
    {
        int value = 0;
        value |= Mathf.RoundToInt(c.r * 255f) << 24;
        value |= Mathf.RoundToInt(c.g * 255f) << 16;
        value |= Mathf.RoundToInt(c.b * 255f) << 8;
        value |= Mathf.RoundToInt(c.a * 255f);
        return value;
    }

    public static string DecimalToHex24(int num) { return (num & 0xFFFFFF).ToString("X6"); }
}

/// <summary>A growable list with its backing array open to read.</summary>
public class BetterList<T> : IEnumerable<T>
{
    public T[] buffer = new T[0];
    public int size;

    public int Count { get { return size; } }

    public T this[int i] { get { return buffer[i]; } set { buffer[i] = value; } }

    public void Add(T item)
    {
        if (size == buffer.Length) Array.Resize(ref buffer, Math.Max(buffer.Length * 2, 8));
        buffer[size++] = item;
    }

    public bool Remove(T item)
    {
        int index = Array.IndexOf(buffer, item, 0, size);
        if (index < 0) return false;
        RemoveAt(index);
        return true;
    }

    public void RemoveAt(int index)
    {
        size--;
        Array.Copy(buffer, index + 1, buffer, index, size - index);
        buffer[size] = default(T);
    }

    public bool Contains(T item) { return Array.IndexOf(buffer, item, 0, size) >= 0; }
    public void Clear() { size = 0; }
    public T[] ToArray() { T[] items = new T[size]; Array.Copy(buffer, items, size); return items; }

    public IEnumerator<T> GetEnumerator()
    {
        for (int i = 0; i < size; i++) yield return buffer[i];
    }

    IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
}

/// <summary>Time that ignores the time scale.</summary>
public static class RealTime
{
    public static float time { get { return Time.realtimeSinceStartup; } }
    public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}

/// <summary>The vertices a widget would draw; the stand-in draws none.</summary>
public class UIGeometry
{
    public BetterList<Vector3> verts = new BetterList<Vector3>();
    public BetterList<Vector2> uvs = new BetterList<Vector2>();
    public BetterList<Color> cols = new BetterList<Color>();

    public bool hasVertices { get { return verts.size > 0; } }
}
