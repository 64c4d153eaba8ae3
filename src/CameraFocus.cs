/// <summary>
/// Plays a fixed focus animation on a separate camera transform: it flies from a point in front of
/// the main camera to a unit while shrinking, tilting and spinning, then flies back and hides.
/// FocusUnit starts it only when state is 0, and Update then steps a small state machine every
/// frame using real time. State 1 moves, scales to 0.5, tilts X to -15 and spins Y from 0 to 180.
/// State 2 only spins Y from -180 toward -90, and state 3 undoes move, scale and tilt while Y
/// reaches 0. Finish then restores the pose and returns to 0, so CheckIsSkill reports false again.
/// </summary>
public class CameraFocus : UnityEngine.MonoBehaviour
{
    private const float totalTime = 1.5f;
    public UnityEngine.Transform TransCamera;
    int state;
    float lastRealTime;
    float deltaTime;
    public bool CheckIsSkill()
    {
        if (state == 0)
            return false;
        else
            return true;
    }
    UnityEngine.Vector3 dest;
    float speedMove;
    bool moveFinish = false;
    float destScale;
    float speedScale;
    bool scaleFinish = false;
    float destRotate;
    float speedRotate;
    /// <summary>
    /// Tracked separately from the transform because reading eulerAngles back gives values
    /// normalised to 0..360, so targets such as -180 or -15 could not be compared against it.
    /// </summary>
    float curEulerAnglesY;
    float destRotateX;
    float speedRotateX;
    float curEulerAnglesX;
    bool rotateXFinish = false;
    public void FocusUnit(UnityEngine.Transform unit)
    {
        if (state == 0)
        {
            dest = unit.position;
            // Start point is the main camera's x, height 0 and the camera's z plus 46.
            // SetState2Data and Finish use the same point, so the return leg ends where this leg
            // began.
            TransCamera.position = new UnityEngine.Vector3(UnityEngine.Camera.main.transform.position.x, 0, UnityEngine.Camera.main.transform.position.z + 46);
            TransCamera.gameObject.SetActive(true);
            Reset();
            state = 1;
            CalcSpeed();
            lastRealTime = UnityEngine.Time.realtimeSinceStartup;
        }
    }
    void Reset()
    {
        moveFinish = false;
        scaleFinish = false;
        rotateXFinish = false;
        destScale = 0.5f;
        destRotate = 180;
        destRotateX = -15;
        curEulerAnglesY = 0;
        curEulerAnglesX = 0;
    }
    void CalcSpeed()
    {
        // Speeds are per second, chosen so each leg takes 0.375 s and each Y spin 0.75 s. Example:
        // Y from 0 to 180 gives 180 / 0.75 = 240 degrees per second. The scale speed is negative
        // when shrinking, which is why Scale compares absolute values. Phases total 0.75 + 0.375 +
        // 0.375 = 1.5 s.
        float distance = UnityEngine.Vector3.Distance(dest, TransCamera.position);
        speedMove = distance / 0.375f;
        speedScale = (destScale - TransCamera.localScale.x) / 0.375f;
        speedRotateX = (destRotateX - curEulerAnglesX) / 0.375f;
        speedRotate = (destRotate - curEulerAnglesY) / (0.375f * 2);
    }
    private void Update()
    {
        if (state != 0)
        {
            // Real time rather than Time.deltaTime, so the animation keeps running when the game's
            // time scale is changed or zero.
            deltaTime = UnityEngine.Time.realtimeSinceStartup - lastRealTime;
            lastRealTime = UnityEngine.Time.realtimeSinceStartup;
        }
        switch (state)
        {
            case 1:
                MovePos();
                Scale();
                RotateX();
                RotateY();
                break;
            case 2:
                RotateY();
                break;
            case 3:
                MovePos();
                Scale();
                RotateX();
                RotateY();
                break;
        }
    }
    void MovePos()
    {
        if (moveFinish)
        {
            return;
        }
        UnityEngine.Vector3 curToDestDir = dest - TransCamera.position;
        float deltaMove = speedMove * deltaTime;
        if (UnityEngine.Vector3.Distance(dest, TransCamera.position) <= deltaMove)
        {
            TransCamera.position = dest;
            moveFinish = true;
        }
        else
        {
            TransCamera.position += curToDestDir.normalized * deltaMove;
        }
    }
    void Scale()
    {
        if (scaleFinish)
        {
            return;
        }
        float deltaScale = speedScale * deltaTime;
        if (UnityEngine.Mathf.Abs(TransCamera.localScale.x - destScale) <= UnityEngine.Mathf.Abs(deltaScale))
        {
            TransCamera.localScale = UnityEngine.Vector3.one * destScale;
            scaleFinish = true;
        }
        else
        {
            UnityEngine.Vector3 s = TransCamera.localScale;
            s += UnityEngine.Vector3.one * deltaScale;
            TransCamera.localScale = s;
        }
    }
    void RotateX()
    {
        if (rotateXFinish)
        {
            return;
        }
        UnityEngine.Vector3 eulerAngle = TransCamera.eulerAngles;
        eulerAngle.x = curEulerAnglesX;
        float deltaRotate = speedRotateX * deltaTime;
        if (UnityEngine.Mathf.Abs(destRotateX - curEulerAnglesX) <= UnityEngine.Mathf.Abs(deltaRotate))
        {
            eulerAngle.x = destRotateX;
            rotateXFinish = true;
        }
        else
        {
            eulerAngle.x = eulerAngle.x + deltaRotate;
        }
        curEulerAnglesX = eulerAngle.x;
        TransCamera.eulerAngles = eulerAngle;
    }
    void RotateY()
    {
        float deltaRotate = speedRotate * deltaTime;
        UnityEngine.Vector3 eulerAngle = TransCamera.eulerAngles;
        eulerAngle.y = curEulerAnglesY;
        // Reaching the Y target ends a phase. In state 1 the angle is rewritten as -180, the same
        // orientation as 180, so the return spin counts up from -180 to 0 at a positive 240
        // degrees per second.
        if (UnityEngine.Mathf.Abs(curEulerAnglesY - destRotate) <= deltaRotate)
        {
            if (state == 1)
            {
                eulerAngle.y = -180;
                SetState2Data();
                state = 2;
            }
            else
            {
                eulerAngle.y = 0;
                Finish();
            }
        }
        else if (UnityEngine.Mathf.Abs(curEulerAnglesY + 90) <= deltaRotate && state == 2)
        {
            eulerAngle.y = -90;
            state = 3;
        }
        else
        {
            eulerAngle.y = eulerAngle.y + deltaRotate;
        }
        curEulerAnglesY = eulerAngle.y;
        TransCamera.eulerAngles = eulerAngle;
    }
    void SetState2Data()
    {
        dest = new UnityEngine.Vector3(UnityEngine.Camera.main.transform.position.x, 0, UnityEngine.Camera.main.transform.position.z+46);
        destScale = 1;
        destRotate = 0;
        curEulerAnglesY = -180;
        destRotateX = 0;
        moveFinish = false;
        scaleFinish = false;
        rotateXFinish = false;
        CalcSpeed();
    }
    void Finish()
    {
        TransCamera.gameObject.SetActive(false);
        TransCamera.localScale = UnityEngine.Vector3.one;
        TransCamera.position = new UnityEngine.Vector3(UnityEngine.Camera.main.transform.position.x, 0, UnityEngine.Camera.main.transform.position.z + 46);
        TransCamera.rotation = UnityEngine.Quaternion.identity;
        state = 0;
    }
}
