/*
 * Flips the camera and the map to face the other way, once, as soon as a MapControl with a loaded
 * map object exists. Update polls each frame, adds 180 degrees of Y rotation and a position offset
 * to both the camera and the map, then latches _Inited so the shift is never added twice.
 */
using UnityEngine;

public class CameraReverse : MonoBehaviour
{
    private CameraFollow cameraFollow;
    private Destiny.Game.MapControl mapControl;

    /// <summary>
    /// Added to the camera's local position and also handed to CameraFollow.Offset, so later
    /// following keeps the same shifted distance.
    /// </summary>
    public Vector3 offset = new Vector3(0, 0, 96);
    private Vector3 angle = new Vector3(0, 180, 0);

    public Vector3 mapOffset = new Vector3(0, 0, 5);
    private Vector3 mapAngle = new Vector3(0, 180, 0);

    private bool _Inited = false;

    private void Awake()
    {

    }

    private void Start()
    {
        cameraFollow = GetComponent<CameraFollow>();
    }

    private void Update()
    {
        if (_Inited)
        {
            return;
        }
        // The search result is cached, so FindObjectOfType runs again only while no MapControl has
        // been found.
        if (mapControl == null)
        {
            mapControl = GameObject.FindObjectOfType<Destiny.Game.MapControl>();
        }
        if (mapControl == null)
        {
            return;
        }
        // Waiting for MapObj matters because its transform is moved below; returning early retries
        // on the next frame.
        if (mapControl.MapObj == null)
        {
            return;
        }
        transform.localEulerAngles += angle;
        transform.localPosition += offset;
        cameraFollow.Offset = offset;

        mapControl.MapObj.transform.localEulerAngles += mapAngle;
        mapControl.MapObj.transform.localPosition += mapOffset;
        
        _Inited = true;
    }

    
}
