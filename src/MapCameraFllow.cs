/// <summary>
/// Keeps a top-down camera following a target transform on the x and z axes at its starting height,
/// and clamps the followed point inside a rectangle. The active rectangle, Region, is blended
/// between MaxRect and MinRect by ScaleRate. Awake first narrows the left and right edges of both
/// rectangles on screens wider than 750 pixels. Update eases toward the clamped point each frame,
/// SetRegionImmedi jumps straight to it, and SetCameraMoveTo tweens there before following resumes.
/// Assigning follow snaps the camera to the target and fixes the offset that every later clamp adds
/// to the target position.
/// </summary>
public class MapCameraFllow : UnityEngine.MonoBehaviour
{
    public float smooth;
    public MoveRect MaxRect;
    public MoveRect MinRect;
    MoveRect Region;

    UnityEngine.Vector3 targetPosition;
    UnityEngine.Vector3 offsetUnit;
    UnityEngine.Transform _follow;
    float cameraY;

    void Awake()
    {
        calcultResolutionRatio();
        Region = MaxRect;
        cameraY = transform.position.y;
    }

    private void calcultResolutionRatio()
    {
        int width = UnityEngine.Screen.width;
        // Extra width in units of 750 pixels. A 1125-pixel screen gives (1125 - 750) / 750 = 0.5,
        // so MaxRect loses 0.5 on each side and MinRect loses 0.77, while 750 pixels or fewer give
        // 0.
        float newWidth = (UnityEngine.Mathf.Max(750, width) - 750) * 1.0f / 750.0f;
        MinRect.Left = MinRect.Left + newWidth + 0.27f;
        MinRect.Right = MinRect.Right - newWidth - 0.27f;
        MaxRect.Left = MaxRect.Left + newWidth;
        MaxRect.Right = MaxRect.Right - newWidth;
    }


    public UnityEngine.Transform follow
    {
        get { return _follow; }
        set
        {
            _follow = value;
            transform.position = new UnityEngine.Vector3(_follow.transform.position.x, cameraY, _follow.transform.position.z);
            // Since x and z were just copied from the target, the offset differs only in y, so the
            // clamped target lies directly over the followed object.
            offsetUnit = transform.position - follow.position;
            SetRegionImmedi();
        }
    }


    /// <summary>
    /// 镜头移动至某人(不设进度条)
    /// </summary>
    public void SetFollowSmooth(UnityEngine.Transform follow)
    {
        // Unlike the follow setter, this neither snaps the camera nor recomputes offsetUnit, so
        // Update eases toward the new transform using the old offset.
        _follow = follow;
    }


    //缩放
    public void ScaleRate(float rate)
    {
        // Each edge is a linear blend where rate 0 gives MaxRect and rate 1 gives MinRect; with
        // MaxRect.Up 10 and MinRect.Up 6, rate 0.5 gives 8.
        Region.Up = MaxRect.Up - (MaxRect.Up - MinRect.Up) * rate;
        Region.Down = MaxRect.Down - (MaxRect.Down - MinRect.Down) * rate;
        Region.Left = MaxRect.Left - (MaxRect.Left - MinRect.Left) * rate;
        Region.Right = MaxRect.Right - (MaxRect.Right - MinRect.Right) * rate;

        SetRegionImmedi();
    }

    /// <summary>
    /// 镜头移动至某人(有移动时间)
    /// </summary>
    public void SetCameraMoveTo(UnityEngine.Transform trans, float during)
    {
        // Disabling the component stops Update from pulling the camera during the tween. The
        // finish callback re-enables it and assigns follow through the setter, which snaps to
        // trans and recomputes the offset.
        this.enabled= false;
        UnityEngine.Vector3 targetPosition = trans.position + this.offsetUnit;
        // Clamps z into Down..Up and x into Left..Right; the lower bound is applied last, so it
        // wins if a rectangle is inverted.
        targetPosition.z = targetPosition.z >= Region.Up ? Region.Up : targetPosition.z;
        targetPosition.z = targetPosition.z <= Region.Down ? Region.Down : targetPosition.z;
        targetPosition.x = targetPosition.x >= Region.Right ? Region.Right : targetPosition.x;
        targetPosition.x = targetPosition.x <= Region.Left ? Region.Left : targetPosition.x;
        TweenPosition.Begin(gameObject, during, targetPosition).SetOnFinished(() => { enabled = true; follow = trans; });
    }

    public void SetRegionImmedi()
    {
        // Does nothing until a target has been assigned.
        if (follow != null)
        {
            targetPosition = follow.position + this.offsetUnit;
            targetPosition.z = targetPosition.z >= Region.Up ? Region.Up : targetPosition.z;
            targetPosition.z = targetPosition.z <= Region.Down ? Region.Down : targetPosition.z;
            targetPosition.x = targetPosition.x >= Region.Right ? Region.Right : targetPosition.x;
            targetPosition.x = targetPosition.x <= Region.Left ? Region.Left : targetPosition.x;
            transform.position = targetPosition;
        }
    }


    public bool IsMoving
    {
        get
        {
            if (follow == null) return false;
            targetPosition = follow.position + this.offsetUnit;
            targetPosition.z = targetPosition.z >= Region.Up ? Region.Up : targetPosition.z;
            targetPosition.z = targetPosition.z <= Region.Down ? Region.Down : targetPosition.z;
            targetPosition.x = targetPosition.x >= Region.Right ? Region.Right : targetPosition.x;
            targetPosition.x = targetPosition.x <= Region.Left ? Region.Left : targetPosition.x;
            // Counts as moving while the camera is more than 0.3 units from the clamped target,
            // including any height gap.
            return (transform.position - targetPosition).magnitude > 0.3f;
        }
    }

    void Update()
    {

        if (follow == null)
            return;
        targetPosition = follow.position + this.offsetUnit;
        // Keeps the current height so the easing only moves x and z.
        targetPosition.y = transform.position.y;
        targetPosition.z = targetPosition.z >= Region.Up ? Region.Up : targetPosition.z;
        targetPosition.z = targetPosition.z <= Region.Down ? Region.Down : targetPosition.z;
        targetPosition.x = targetPosition.x >= Region.Right ? Region.Right : targetPosition.x;
        targetPosition.x = targetPosition.x <= Region.Left ? Region.Left : targetPosition.x;
        // Lerp with t = deltaTime * smooth covers that fraction of the remaining gap. With smooth
        // 5 at 60 frames per second the camera moves about 8 percent per frame, and a t of 1 or
        // more snaps straight to the target.
        transform.position = UnityEngine.Vector3.Lerp(transform.position, targetPosition, UnityEngine.Time.deltaTime * smooth);
    }
}
