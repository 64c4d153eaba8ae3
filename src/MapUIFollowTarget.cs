using UnityEngine;

/// <summary>
/// Keeps a map UI element (name, bubble, health bar) over its target in the zone, shifted by a local offset
/// and, when a rectangle is given, kept inside it.
/// </summary>
public class MapUIFollowTarget : MonoBehaviour
{
    public Transform target;
    public Camera gameCamera;
    public Camera uiCamera;
    public Vector3 localOffset;
    public MoveRect localRect;

    /// <summary>
    /// The bubble followed at the moment, kept in CacheManager like the other statics of the map.
    /// </summary>
    public static MapUIFollowTarget MapFollowTarget
    {
        get { return CacheManager.MapUIFollowTarget_MapFollowTarget; }
        set { CacheManager.MapUIFollowTarget_MapFollowTarget = value; }
    }

    void LateUpdate()
    {
        if (target == null)
        {
            return;
        }
        if (gameCamera == null)
        {
            gameCamera = NGUITools.FindCameraForLayer(target.gameObject.layer);
        }
        if (uiCamera == null)
        {
            uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
        }
        if (gameCamera == null || uiCamera == null)
        {
            return;
        }
        Vector3 position = uiCamera.ViewportToWorldPoint(gameCamera.WorldToViewportPoint(target.position));
        position.z = 0f;
        transform.position = position;
        Vector3 local = transform.localPosition + localOffset;
        // An empty rectangle means the element may go anywhere.
        if (localRect.Up != localRect.Down && localRect.Left != localRect.Right)
        {
            local.x = Mathf.Clamp(local.x, localRect.Left, localRect.Right);
            local.y = Mathf.Clamp(local.y, localRect.Down, localRect.Up);
        }
        transform.localPosition = local;
    }
}
