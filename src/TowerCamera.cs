/*
 * Zooms and pans a camera by fixed steps, using its own copies of the orthographic size and x/y
 * that Awake takes from the camera and transform. Each call changes a stored value and writes it
 * back, so RefreshCurrentPosition must run after anything else moves the transform, or the next
 * pan jumps from stale coordinates.
 */
using UnityEngine;

public class TowerCamera : MonoBehaviour
{
    public float MinOrthagraphicSize;
    public Camera curCamera;
    private float curOrthaSize;
    private float curX;
    private float curY;

    private Transform mTrans;
    // Use this for initialization
    void Awake()
    {
        curCamera = GetComponent<Camera>();
        curOrthaSize = curCamera.orthographicSize;
        mTrans = transform;
        curX = mTrans.localPosition.x;
        curY = mTrans.localPosition.y;
    }

    /// <summary>
    /// 设置相机的视野范围
    /// </summary>
    /// <param name="openOrClose">true表示为放大</param>
    public void SetOrthographicSize(bool openOrClose,float sizeSpeed)
    {
        
        if (openOrClose)
        {
            curOrthaSize -= sizeSpeed;
            // Zooming in stops at MinOrthagraphicSize.
            curOrthaSize = Mathf.Max(curOrthaSize, MinOrthagraphicSize);
        }
        else 
        {
            curOrthaSize += sizeSpeed;
            // Zooming out is capped at 1, so a size of 0.95 plus a step of 0.1 becomes 1.
            curOrthaSize = Mathf.Min(curOrthaSize,1);
        }
        curCamera.orthographicSize = curOrthaSize;
    }

    public void RefreshCurrentPosition()
    {
        curX = mTrans.localPosition.x;
        curY = mTrans.localPosition.y;
    }

    public void SetTransformPostion(bool openOrClose, float xSpeed, float ySpeed)
    {
        if (openOrClose)
        {
            curX += xSpeed;
            curY += ySpeed;
        }
        else
        {
            curX -= xSpeed;
            curY -= ySpeed;
        }
        // The z value is read live from the transform, so only x and y come from the stored
        // values.
        transform.localPosition = new Vector3(curX, curY, mTrans.localPosition.z);
    }
}
