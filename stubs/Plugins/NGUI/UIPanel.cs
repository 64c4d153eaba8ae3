// Stand-in for NGUI's UIPanel and UIRoot: the clipped area that holds widgets, and the root that scales the UI.
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : UIRect
{
    public enum Clipping { None, TextureMask, SoftClip, ConstrainButDontClip }

    float mAlpha = 1f;

    public int depth;
    public int sortingOrder;
    public bool cullWhileDragging = true;
    public Clipping clipping = Clipping.None;
    /// <summary>Clip rectangle: centre x, y and size z, w, before the clip offset.</summary>
    public Vector4 baseClipRegion = new Vector4(0f, 0f, 300f, 200f);
    public Vector2 clipOffset;
    public Vector2 clipSoftness = new Vector2(4f, 4f);

    public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }

    public bool hasClipping { get { return clipping == Clipping.SoftClip || clipping == Clipping.TextureMask; } }

    /// <summary>The clip rectangle moved by the clip offset.</summary>
    public Vector4 finalClipRegion
    {
        get
        {
            // With no clipping, the raw screen size is returned. NGUI's UIPanel scales the screen
            // size by the root's pixel size adjustment.
            if (clipping == Clipping.None) return new Vector4(0f, 0f, Screen.width, Screen.height);
            return new Vector4(baseClipRegion.x + clipOffset.x, baseClipRegion.y + clipOffset.y, baseClipRegion.z, baseClipRegion.w);
        }
    }

    public float width { get { return finalClipRegion.z; } }
    public float height { get { return finalClipRegion.w; } }

    public Vector2 GetViewSize() { Vector4 region = finalClipRegion; return new Vector2(region.z, region.w); }

    public override Vector3[] localCorners
    {
        get
        {
            Vector4 region = finalClipRegion;
            float left = region.x - region.z * 0.5f, right = region.x + region.z * 0.5f;
            float bottom = region.y - region.w * 0.5f, top = region.y + region.w * 0.5f;
            return new Vector3[] { new Vector3(left, bottom), new Vector3(left, top), new Vector3(right, top), new Vector3(right, bottom) };
        }
    }

    public override Vector3[] worldCorners
    {
        get
        {
            Vector3[] corners = localCorners;
            for (int i = 0; i < 4; i++) corners[i] = transform.TransformPoint(corners[i]);
            return corners;
        }
    }

    /// <summary>Anchored edges move the clip rectangle.</summary>
    protected override void OnAnchor()
    {
        Vector3[] corners = localCorners;
        float left = corners[0].x, bottom = corners[0].y, right = corners[2].x, top = corners[2].y;
        if (leftAnchor.target != null) left = AnchorEdge(leftAnchor, true);
        if (rightAnchor.target != null) right = AnchorEdge(rightAnchor, true);
        if (bottomAnchor.target != null) bottom = AnchorEdge(bottomAnchor, false);
        if (topAnchor.target != null) top = AnchorEdge(topAnchor, false);
        baseClipRegion = new Vector4((left + right) * 0.5f - clipOffset.x, (bottom + top) * 0.5f - clipOffset.y, right - left, top - bottom);
    }

    float AnchorEdge(AnchorPoint anchor, bool horizontal)
    {
        Vector3[] corners = TargetCorners(anchor);
        Vector3 low = transform.InverseTransformPoint(corners[0]);
        Vector3 high = transform.InverseTransformPoint(corners[2]);
        return Mathf.Lerp(horizontal ? low.x : low.y, horizontal ? high.x : high.y, anchor.relative) + anchor.absolute;
    }

    /// <summary>Whether a world point is inside the clip rectangle.</summary>
    public bool IsVisible(Vector3 worldPosition)
    {
        // A fully transparent panel still reports points as visible here. NGUI's UIPanel returns
        // false while its alpha is below 0.001.
        if (!hasClipping) return true;
        Vector3 local = transform.InverseTransformPoint(worldPosition);
        Vector4 region = finalClipRegion;
        return Mathf.Abs(local.x - region.x) <= region.z * 0.5f && Mathf.Abs(local.y - region.y) <= region.w * 0.5f;
    }

    /// <summary>How far a rectangle must move to cover the view (larger) or stay inside it (smaller).</summary>
    public Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max)
    {
        Vector4 region = finalClipRegion;
        // Softness is taken off for every clipping mode here. NGUI's UIPanel takes it off only for
        // SoftClip.
        Vector2 viewMin = new Vector2(region.x - region.z * 0.5f + clipSoftness.x, region.y - region.w * 0.5f + clipSoftness.y);
        Vector2 viewMax = new Vector2(region.x + region.z * 0.5f - clipSoftness.x, region.y + region.w * 0.5f - clipSoftness.y);
        return new Vector3(ConstrainAxis(min.x, max.x, viewMin.x, viewMax.x), ConstrainAxis(min.y, max.y, viewMin.y, viewMax.y));
    }

    static float ConstrainAxis(float min, float max, float viewMin, float viewMax)
    {
        bool larger = max - min > viewMax - viewMin;
        if (larger ? min > viewMin : min < viewMin) return viewMin - min;
        if (larger ? max < viewMax : max > viewMax) return viewMax - max;
        return 0f;
    }

    public void Refresh() { UpdateAnchors(); }
}

public class UIRoot : MonoBehaviour
{
    public enum Scaling { Flexible, Constrained, ConstrainedOnMobiles }

    /// <summary>Every enabled root.</summary>
    public static List<UIRoot> list = new List<UIRoot>();

    public Scaling scalingStyle = Scaling.Flexible;
    public int manualWidth = 1280;
    public int manualHeight = 720;
    public bool fitWidth;
    public bool fitHeight = true;

    /// <summary>The height the UI is laid out for: the screen's, or the design height fitted to the screen.</summary>
    public int activeHeight
    {
        get
        {
            // ConstrainedOnMobiles acts as Constrained on every platform here. On platforms that
            // are not mobile, NGUI's UIRoot uses Flexible for it.
            if (scalingStyle == Scaling.Flexible) return Screen.height;
            if (fitWidth && !fitHeight && Screen.width > 0) return Mathf.RoundToInt((float)manualWidth * Screen.height / Screen.width);
            return manualHeight;
        }
    }

    public float pixelSizeAdjustment { get { return Screen.height > 0 ? (float)activeHeight / Screen.height : 1f; } }

    void OnEnable() { list.Add(this); }
    void OnDisable() { list.Remove(this); }
}
