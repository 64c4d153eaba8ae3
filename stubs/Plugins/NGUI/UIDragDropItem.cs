// Stand-in for NGUI's UIDragDropItem and UISpriteAnimation: an item dragged by the pointer, and a sprite stepping through frames.
using System.Collections.Generic;
using UnityEngine;

public class UIDragDropItem : MonoBehaviour
{
    public bool cloneOnDrag;

    protected Transform mTrans;
    protected Transform mParent;
    protected bool mDragging;

    protected virtual void Start()
    {
        mTrans = transform;
    }

    protected virtual void OnPress(bool isPressed)
    {
        if (!isPressed && mDragging) StopDragging(UICamera.hoveredObject);
    }

    protected virtual void OnDragStart()
    {
        if (enabled) StartDragging();
    }

    /// <summary>Picks the item (or its copy) up: it becomes the touch's dragged object.</summary>
    public virtual void StartDragging()
    {
        if (mDragging) return;
        if (cloneOnDrag)
        {
            GameObject clone = NGUITools.AddChild(transform.parent.gameObject, gameObject);
            clone.transform.localPosition = transform.localPosition;
            UIDragDropItem item = clone.GetComponent<UIDragDropItem>();
            item.cloneOnDrag = false;
            item.Start();
            item.StartDragging();
            return;
        }
        if (mTrans == null) mTrans = transform;
        mDragging = true;
        mParent = mTrans.parent;
        if (UICamera.currentTouch != null) UICamera.currentTouch.dragged = gameObject;
        OnDragDropStart();
    }

    /// <summary>
    /// This is empty in the stub, so the item keeps its parent and collider while it is dragged.
    /// NGUI's UIDragDropItem moves it under the drag-drop root and turns its collider off.
    /// </summary>
    protected virtual void OnDragDropStart() { }

    protected virtual void OnDrag(Vector2 delta)
    {
        if (mDragging && enabled) OnDragDropMove(delta);
    }

    /// <summary>Follows the pointer.</summary>
    protected virtual void OnDragDropMove(Vector2 delta)
    {
        mTrans.localPosition += (Vector3)delta;
    }

    protected virtual void OnDragEnd()
    {
        if (mDragging) StopDragging(UICamera.hoveredObject);
    }

    /// <summary>Lets the item go over surface.</summary>
    public void StopDragging(GameObject go)
    {
        if (!mDragging) return;
        mDragging = false;
        if (UICamera.currentTouch != null && UICamera.currentTouch.dragged == gameObject) UICamera.currentTouch.dragged = null;
        OnDragDropRelease(go);
    }

    /// <summary>Puts the item back under its parent and lets the parent's grid or table lay it out again.</summary>
    protected virtual void OnDragDropRelease(GameObject surface)
    {
        // The surface is never used here, so the item always goes back under its old parent.
        // NGUI's UIDragDropItem moves it under a UIDragDropContainer found on the surface.
        if (mParent == null) return;
        mTrans.parent = mParent;
        UIGrid grid = mParent.GetComponent<UIGrid>();
        if (grid != null) grid.repositionNow = true;
        UITable table = mParent.GetComponent<UITable>();
        if (table != null) table.repositionNow = true;
    }
}

[RequireComponent(typeof(UISprite))]
public class UISpriteAnimation : MonoBehaviour
{
    public int framesPerSecond = 30;
    public string namePrefix = "";
    public bool loop = true;

    UISprite mSprite;
    List<string> mSpriteNames = new List<string>();
    float mDelta;
    int mIndex;
    bool mActive = true;

    public bool isPlaying { get { return mActive; } }

    void Start() { RebuildSpriteList(); }

    /// <summary>Collects the atlas's sprites whose names start with the prefix, in name order.</summary>
    public void RebuildSpriteList()
    {
        if (mSprite == null) mSprite = GetComponent<UISprite>();
        mSpriteNames.Clear();
        if (mSprite == null || mSprite.atlas == null) return;
        foreach (UISpriteData sprite in mSprite.atlas.spriteList)
            if (string.IsNullOrEmpty(namePrefix) || sprite.name.StartsWith(namePrefix)) mSpriteNames.Add(sprite.name);
        mSpriteNames.Sort(string.CompareOrdinal);
    }

    void Update()
    {
        if (!mActive || mSpriteNames.Count < 2 || framesPerSecond <= 0) return;
        mDelta += RealTime.deltaTime;
        float rate = 1f / framesPerSecond;
        while (mDelta >= rate)
        {
            mDelta -= rate;
            if (++mIndex >= mSpriteNames.Count)
            {
                mIndex = 0;
                mActive = loop;
            }
            if (mActive) mSprite.spriteName = mSpriteNames[mIndex];
        }
    }

    public void Play() { mActive = true; }
    public void Pause() { mActive = false; }

    public void ResetToBeginning()
    {
        mActive = true;
        mIndex = 0;
        if (mSprite != null && mSpriteNames.Count > 0) mSprite.spriteName = mSpriteNames[0];
    }
}
