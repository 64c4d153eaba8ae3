/*
 * Scrolls a UIScrollView by a fixed offset every frame once Start has run, along the chosen axis,
 * with Direction setting the sign.
 */
using UnityEngine;

[RequireComponent(typeof(UIWrapContent))]
public class ScrollerAutoMove : MonoBehaviour {

    /// <summary>
    /// 滚动速度
    /// </summary>
    public float Speed = 5f;

    /// <summary>
    /// -1-BehindofAhead// 1-AheadofBehind
    /// </summary>
    public int Direction;

    public enum Movement {
        Horizontal,
        Vertical
    }
    public Movement movement;

    public UIScrollView mScroller;

    /// <summary>
    /// 滚动帧速度
    /// </summary>
    private Vector3 frameSpeed = new Vector3();

    private bool isCreate;

    void Start()
    {
        if (mScroller == null)
        {
            mScroller = GetComponent<UIScrollView>();
        }
        isCreate = true;
    }

    void Update() 
    {
        if (!isCreate)
            return;
        if (mScroller == null)
            return;

        if (movement == Movement.Horizontal)
        {
            // The per-frame step is Direction*Speed/10/targetFrameRate; for example, Speed 5,
            // Direction 1 and a target of 60 give about 0.0083 units per frame. The step ignores
            // real frame time, and a Direction of 0 stops movement.
            frameSpeed = new Vector3(Direction * Speed / 10 / Application.targetFrameRate, 0, 0);
        }
        else
        {
            frameSpeed = new Vector3(0, Direction * Speed / 10 / Application.targetFrameRate, 0);
        }
        mScroller.MoveAbsolute(frameSpeed);
    }
}
