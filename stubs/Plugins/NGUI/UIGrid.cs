// Stand-in for NGUI's UIGrid, UITable and UIWrapContent: components that lay out their children.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical, CellSnap }

    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
    public bool hideInactive = true;
    public bool keepWithinPanel;
    /// <summary>Lays the children out last first.</summary>
    public bool reverse;
    /// <summary>Children glide to their cells instead of jumping.</summary>
    public bool animateSmoothly;
    public bool repositionNow;
    public UIGrid.OnReposition onReposition;

    public delegate void OnReposition();

    /// <summary>The children that take part in the layout, in layout order.</summary>
    public List<Transform> GetChildList()
    {
        List<Transform> children = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (!hideInactive || child.gameObject.activeSelf) children.Add(child);
        }
        if (reverse) children.Reverse();
        return children;
    }

    /// <summary>
    /// When animateSmoothly is set, the first layout here can already glide. NGUI's UIGrid turns
    /// animateSmoothly off for the layout it makes in Start.
    /// </summary>
    protected virtual void Start() { Reposition(); }

    protected virtual void Update()
    {
        if (repositionNow) Reposition();
    }

    /// <summary>Puts the children in cells, maxPerLine to a line (0: one line), then shifts them by the pivot.</summary>
    public virtual void Reposition()
    {
        repositionNow = false;
        List<Transform> children = GetChildList();
        Vector3[] positions = new Vector3[children.Count];
        float maxX = 0f, minY = 0f;
        for (int i = 0; i < children.Count; i++)
        {
            int along = maxPerLine > 0 ? i % maxPerLine : i;
            int across = maxPerLine > 0 ? i / maxPerLine : 0;
            // CellSnap is laid out like Horizontal here. NGUI's UIGrid instead snaps each child's
            // own position to the nearest cell.
            float x = arrangement == Arrangement.Vertical ? across * cellWidth : along * cellWidth;
            float y = arrangement == Arrangement.Vertical ? -along * cellHeight : -across * cellHeight;
            positions[i] = new Vector3(x, y, children[i].localPosition.z);
            maxX = Mathf.Max(maxX, x);
            minY = Mathf.Min(minY, y);
        }
        Vector2 offset = NGUIMath.GetPivotOffset(pivot);
        Vector3 shift = new Vector3(Mathf.Lerp(0f, maxX, offset.x), Mathf.Lerp(minY, 0f, offset.y));
        for (int i = 0; i < children.Count; i++)
        {
            // Gliding uses a 0.2-second TweenPosition here, where NGUI's UIGrid starts a
            // SpringPosition.
            if (animateSmoothly) TweenPosition.Begin(children[i].gameObject, 0.2f, positions[i] - shift);
            else children[i].localPosition = positions[i] - shift;
        }
        // Only the scrollbars are refreshed here. NGUI's UIGrid first constrains the grid to its
        // panel's bounds.
        if (keepWithinPanel)
        {
            UIScrollView scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
            if (scrollView != null) scrollView.UpdateScrollbars(true);
        }
        if (onReposition != null) onReposition();
    }
}

public class UITable : MonoBehaviour
{
    public enum Direction { Down, Up }

    public int columns;
    public Direction direction = Direction.Down;
    public Vector2 padding = Vector2.zero;
    public bool hideInactive = true;
    public bool keepWithinPanel;
    public bool repositionNow;
    public UITable.OnReposition onReposition;

    public delegate void OnReposition();

    /// <summary>The children that take part in the layout, in sibling order.</summary>
    public List<Transform> GetChildList()
    {
        List<Transform> children = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (!hideInactive || child.gameObject.activeSelf) children.Add(child);
        }
        return children;
    }

    protected virtual void Start() { Reposition(); }

    protected virtual void LateUpdate()
    {
        if (repositionNow) Reposition();
    }

    /// <summary>Puts the children in rows of columns (0: one row), each cell as large as its row's and column's largest child.</summary>
    public virtual void Reposition()
    {
        repositionNow = false;
        List<Transform> children = GetChildList();
        int perRow = columns > 0 ? columns : Mathf.Max(children.Count, 1);
        Bounds[] bounds = new Bounds[children.Count];
        float[] columnWidths = new float[perRow];
        float[] rowHeights = new float[(children.Count + perRow - 1) / perRow];
        for (int i = 0; i < children.Count; i++)
        {
            bounds[i] = NGUIMath.CalculateRelativeWidgetBounds(children[i], children[i]);
            columnWidths[i % perRow] = Mathf.Max(columnWidths[i % perRow], bounds[i].size.x);
            rowHeights[i / perRow] = Mathf.Max(rowHeights[i / perRow], bounds[i].size.y);
        }
        float y = 0f;
        for (int row = 0; row < rowHeights.Length; row++)
        {
            float x = 0f;
            for (int column = 0; column < perRow && row * perRow + column < children.Count; column++)
            {
                int i = row * perRow + column;
                Vector3 position = children[i].localPosition;
                position.x = x + padding.x - bounds[i].min.x;
                position.y = direction == Direction.Down ? y - padding.y - bounds[i].max.y : y + padding.y - bounds[i].min.y;
                children[i].localPosition = position;
                x += columnWidths[column] + padding.x * 2f;
            }
            float rowStep = rowHeights[row] + padding.y * 2f;
            y += direction == Direction.Down ? -rowStep : rowStep;
        }
        // As in UIGrid here, only the scrollbars are refreshed. NGUI's UITable also constrains
        // itself to its panel first.
        if (keepWithinPanel)
        {
            UIScrollView scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
            if (scrollView != null) scrollView.UpdateScrollbars(true);
        }
        if (onReposition != null) onReposition();
    }
}

public class UIWrapContent : MonoBehaviour
{
    public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

    public int itemSize = 100;
    /// <summary>
    /// cullContent is never read here. When it is set, NGUI's UIWrapContent hides children that
    /// fall outside the panel.
    /// </summary>
    public bool cullContent = true;
    public int minIndex;
    public int maxIndex;
    public OnInitializeItem onInitializeItem;

    UIScrollView mScrollView;
    UIPanel mPanel;

    void Start()
    {
        mScrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
        if (mScrollView != null) mPanel = mScrollView.panel;
        SortBasedOnScrollMovement();
    }

    bool horizontal { get { return mScrollView == null || mScrollView.movement != UIScrollView.Movement.Vertical; } }

    /// <summary>Lines the children up one item apart along the scroll direction.</summary>
    public void SortBasedOnScrollMovement()
    {
        // Children are taken in sibling order here. NGUI's UIWrapContent first sorts them by their
        // position along the scroll axis.
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            child.localPosition = horizontal ? new Vector3(i * itemSize, 0f) : new Vector3(0f, -i * itemSize);
            UpdateItem(child, i);
        }
    }

    void LateUpdate() { WrapContent(); }

    /// <summary>Moves children that scrolled half the strip out of view to its other end.</summary>
    public void WrapContent()
    {
        if (mPanel == null || transform.childCount == 0) return;
        float extent = itemSize * transform.childCount;
        Vector3[] corners = mPanel.worldCorners;
        Vector3 center = transform.InverseTransformPoint((corners[0] + corners[2]) * 0.5f);
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            Vector3 position = child.localPosition;
            float distance = horizontal ? position.x - center.x : position.y - center.y;
            float shift = distance < -extent * 0.5f ? extent : distance > extent * 0.5f ? -extent : 0f;
            if (shift == 0f) continue;
            if (horizontal) position.x += shift; else position.y += shift;
            int realIndex = horizontal ? Mathf.RoundToInt(position.x / itemSize) : Mathf.RoundToInt(-position.y / itemSize);
            if (minIndex != maxIndex && (realIndex < minIndex || realIndex > maxIndex)) continue;
            child.localPosition = position;
            UpdateItem(child, i);
        }
    }

    void UpdateItem(Transform item, int index)
    {
        if (onInitializeItem == null) return;
        Vector3 position = item.localPosition;
        int realIndex = horizontal ? Mathf.RoundToInt(position.x / itemSize) : Mathf.RoundToInt(-position.y / itemSize);
        onInitializeItem(item.gameObject, index, realIndex);
    }
}
