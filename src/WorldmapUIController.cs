/*
 * Zooms the world map's orthographic camera with a two-finger pinch, and hides the window root's
 * background while the window is shown. On each frame with two or more touches, the camera size is
 * scaled by the ratio of the previous finger distance to the current one and bounded by
 * MinCameraSize and MaxCameraSize. Frames with fewer touches end the gesture.
 */
using Destiny.Game;


public class WorldmapUIController : WindowBase {
    public UnityEngine.Camera Camera;

    public float MaxCameraSize;
    public float MinCameraSize;
    int OutFlag;
    float lastDistance;
    float currentSize;
    float scaleRate = 1;
    void Start()
    {
        currentSize = Camera.orthographicSize;
        OnReturn = OnClickReturn;
        if (WindowManager.WinRoot != null)
        {
            WindowManager.WinRoot.HideBG(true);
        }
    }

    public override void Initialize(params object[] vars)
    {
        base.Initialize(vars);
    }

    void OnEnable()
    {
        // Hides the background again when the window is re-enabled after having been opened.
        if (IsOpened)
        {
            if (WindowManager.WinRoot != null) WindowManager.WinRoot.HideBG(true);
        }
    }

    void OnDisable()
    {
        if (WindowManager.WinRoot != null) WindowManager.WinRoot.HideBG(false);
    }

    void Update()
    {

        int touchCount = 0;
        touchCount = UnityEngine.Input.touchCount;
        if (touchCount > 1)
        {

            UnityEngine.Touch touch0 = UnityEngine.Input.GetTouch(0);
            UnityEngine.Touch touch2 = UnityEngine.Input.GetTouch(1);

            float distance = (touch0.position - touch2.position).magnitude;
            // A zero lastDistance marks a new pinch: the stored size is resynced with the camera,
            // and the first ratio works out to 1.
            if (lastDistance == 0)
            {
                lastDistance = distance;
                currentSize = Camera.orthographicSize;
            }

            if (lastDistance != 0 && distance != 0)
            {
                // Spreading the fingers from 200 to 250 pixels gives 0.8, which shrinks the size
                // by a fifth and zooms in; a zero distance reuses the previous ratio.
                scaleRate = lastDistance / distance;
            }
            lastDistance = distance;

            currentSize = currentSize * scaleRate;
            currentSize = Destiny.Framework.MathHelper.GetBetween(currentSize, MinCameraSize, MaxCameraSize);

            Camera.orthographicSize = currentSize;
        }
        else
        {
            // Resetting lets the next two-finger touch start a fresh gesture.
            lastDistance = 0;
        }
    }

    void OnClickReturn(UnityEngine.GameObject go)
    {
        WindowManager.CloseWindow(this.windowType);
    }
}
