// Stand-in for NGUI's UIRect and UIWidget: a rectangle on the UI with anchors, size, depth, pivot and colour.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public enum AnchorUpdate { OnEnable, OnUpdate, OnStart }

    /// <summary>One edge's anchor: the edge sits at relative (0..1) across the target's span, plus absolute pixels.</summary>
    public class AnchorPoint
    {
        public Transform target;
        public float relative;
        public int absolute;
        public UIRect rect;

        public AnchorPoint() { }
        public AnchorPoint(float relative) { this.relative = relative; }
    }

    public AnchorPoint leftAnchor = new AnchorPoint();
    public AnchorPoint rightAnchor = new AnchorPoint(1f);
    public AnchorPoint bottomAnchor = new AnchorPoint();
    public AnchorPoint topAnchor = new AnchorPoint(1f);
    public AnchorUpdate updateAnchors = AnchorUpdate.OnUpdate;

    public GameObject cachedGameObject { get { return gameObject; } }
    public Transform cachedTransform { get { return transform; } }

    /// <summary>The nearest rectangle above this one.</summary>
    public UIRect parent
    {
        get
        {
            Transform above = transform.parent;
            return above != null ? above.GetComponentInParent<UIRect>() : null;
        }
    }

    public abstract float alpha { get; set; }

    /// <summary>Alpha multiplied by the alphas of the rectangles above.</summary>
    public virtual float finalAlpha
    {
        get
        {
            UIRect above = parent;
            return above != null ? alpha * above.finalAlpha : alpha;
        }
    }

    public abstract Vector3[] localCorners { get; }
    public abstract Vector3[] worldCorners { get; }

    public bool isAnchored { get { return leftAnchor.target != null || rightAnchor.target != null || bottomAnchor.target != null || topAnchor.target != null; } }
    public bool isAnchoredHorizontally { get { return leftAnchor.target != null || rightAnchor.target != null; } }
    public bool isAnchoredVertically { get { return bottomAnchor.target != null || topAnchor.target != null; } }

    /// <summary>Sides (left, top, right, bottom middles) in relativeTo's space, or world space.</summary>
    public virtual Vector3[] GetSides(Transform relativeTo)
    {
        Vector3[] corners = worldCorners;
        Vector3[] sides = new Vector3[4];
        for (int i = 0; i < 4; i++)
        {
            Vector3 side = Vector3.Lerp(corners[i], corners[(i + 1) % 4], 0.5f);
            sides[i] = relativeTo != null ? relativeTo.InverseTransformPoint(side) : side;
        }
        return sides;
    }

    /// <summary>
    /// Does nothing in this stub; NGUI's version marks the rectangle as changed, and with
    /// includeChildren also every rectangle below it.
    /// </summary>
    public virtual void Invalidate(bool includeChildren) { }

    /// <summary>Moves the edges that have a target onto their anchor points.</summary>
    public void UpdateAnchors()
    {
        if (isAnchored) OnAnchor();
    }

    protected virtual void OnAnchor() { }

    protected virtual void Update()
    {
        // Only OnUpdate ever anchors in this stub; NGUI also anchors once at start for OnStart and
        // on each enable for OnEnable, which here happen only through a direct UpdateAnchors call.
        if (updateAnchors == AnchorUpdate.OnUpdate) UpdateAnchors();
    }

    /// <summary>An anchor target's corners in world space: a rectangle's corners, or the target's position.</summary>
    protected static Vector3[] TargetCorners(AnchorPoint anchor)
    {
        UIRect targetRect = anchor.rect != null ? anchor.rect : anchor.target.GetComponent<UIRect>();
        if (targetRect != null) return targetRect.worldCorners;
        Vector3 position = anchor.target.position;
        return new Vector3[] { position, position, position, position };
    }
}

public class UIWidget : UIRect
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    protected Color mColor = Color.white;
    protected Pivot mPivot = Pivot.Center;
    protected int mWidth = 100;
    protected int mHeight = 100;
    protected int mDepth;

    public bool autoResizeBoxCollider;

    public virtual Color color { get { return mColor; } set { mColor = value; } }

    public override float alpha
    {
        get { return mColor.a; }
        set { Color newColor = mColor; newColor.a = value; color = newColor; }
    }

    public virtual int width { get { return mWidth; } set { mWidth = Mathf.Max(value, minWidth); } }
    public virtual int height { get { return mHeight; } set { mHeight = Mathf.Max(value, minHeight); } }
    public virtual int minWidth { get { return 2; } }
    public virtual int minHeight { get { return 2; } }
    public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }

    public int depth { get { return mDepth; } set { mDepth = value; } }
    public int raycastDepth { get { return mDepth; } }

    public virtual Pivot pivot { get { return mPivot; } set { mPivot = value; } }

    /// <summary>Where the pivot sits in the rectangle: (0,0) bottom-left to (1,1) top-right.</summary>
    public Vector2 pivotOffset { get { return NGUIMath.GetPivotOffset(mPivot); } }

    public virtual Material material { get; set; }
    /// <summary>
    /// The mainTexture and shader setters ignore the value here, where NGUI's base UIWidget throws
    /// NotImplementedException.
    /// </summary>
    public virtual Texture mainTexture { get { return material != null ? material.mainTexture : null; } set { } }
    public virtual Shader shader { get { return material != null ? material.shader : null; } set { } }

    public bool isVisible { get { return enabled && gameObject.activeInHierarchy && finalAlpha > 0.001f; } }

    public virtual Vector4 drawingDimensions
    {
        get
        {
            Vector2 offset = pivotOffset;
            float left = -offset.x * mWidth;
            float bottom = -offset.y * mHeight;
            return new Vector4(left, bottom, left + mWidth, bottom + mHeight);
        }
    }

    /// <summary>Corners in local space: bottom-left, top-left, top-right, bottom-right.</summary>
    public override Vector3[] localCorners
    {
        get
        {
            Vector2 offset = pivotOffset;
            float left = -offset.x * mWidth;
            float bottom = -offset.y * mHeight;
            float right = left + mWidth;
            float top = bottom + mHeight;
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

    public void SetDimensions(int width, int height)
    {
        this.width = width;
        this.height = height;
    }

    public virtual void MakePixelPerfect()
    {
        Vector3 position = transform.localPosition;
        // Only rounds the local position; NGUI's base version also sets the local scale to the
        // sign of each axis.
        transform.localPosition = new Vector3(Mathf.Round(position.x), Mathf.Round(position.y), Mathf.Round(position.z));
    }

    /// <summary>
    /// Empty here; in NGUI it flags the widget so its panel rebuilds the geometry.
    /// </summary>
    public virtual void MarkAsChanged() { }

    public void ResizeCollider()
    {
        BoxCollider box = GetComponent<BoxCollider>();
        if (box == null) return;
        Vector4 dimensions = drawingDimensions;
        box.center = new Vector3((dimensions.x + dimensions.z) * 0.5f, (dimensions.y + dimensions.w) * 0.5f);
        box.size = new Vector3(dimensions.z - dimensions.x, dimensions.w - dimensions.y);
    }

    protected override void OnAnchor()
    {
        Transform parent = transform.parent;
        Vector3 position = transform.localPosition;
        Vector2 offset = pivotOffset;
        float left = position.x - offset.x * mWidth;
        float bottom = position.y - offset.y * mHeight;
        float right = left + mWidth;
        float top = bottom + mHeight;
        if (leftAnchor.target != null) left = AnchorEdge(leftAnchor, parent, true);
        if (rightAnchor.target != null) right = AnchorEdge(rightAnchor, parent, true);
        if (bottomAnchor.target != null) bottom = AnchorEdge(bottomAnchor, parent, false);
        if (topAnchor.target != null) top = AnchorEdge(topAnchor, parent, false);
        width = Mathf.RoundToInt(right - left);
        height = Mathf.RoundToInt(top - bottom);
        transform.localPosition = new Vector3(left + offset.x * (right - left), bottom + offset.y * (top - bottom), position.z);
    }

    /// <summary>An anchored edge's coordinate in the parent's space.</summary>
    static float AnchorEdge(AnchorPoint anchor, Transform parent, bool horizontal)
    {
        Vector3[] corners = TargetCorners(anchor);
        Vector3 low = parent != null ? parent.InverseTransformPoint(corners[0]) : corners[0];
        Vector3 high = parent != null ? parent.InverseTransformPoint(corners[2]) : corners[2];
        float from = horizontal ? low.x : low.y;
        float to = horizontal ? high.x : high.y;
        return Mathf.Lerp(from, to, anchor.relative) + anchor.absolute;
    }
}
