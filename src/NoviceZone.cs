/*
 * Runs a zone tutorial. Start tweens the follow camera toward the object P_100 with smoothing 2.5,
 * moves the talk panel off screen and hides it, hides UITrans and AlertTrans, and blocks tutorial
 * UI clicks until OnDestroy. Update then waits for the camera tween to end, holds for one second,
 * and smoothly follows the first unit. When that tween ends it shows the two transforms. From then
 * on, clicks move the first unit until it comes within 2 units of xienEndPos, which restores
 * camera follow and destroys this object.
 */
using UnityEngine;
using Destiny.Framework;

public class NoviceZone : MonoBehaviour {
    public Transform UITrans;
    public Transform AlertTrans;
    private MapUnit firstUnit;
    private ZoneController controller;
    private int step = 0;
    private MapCameraFllow cameraFollow;

    private NoviceTalk noviceTalk;
    private Vector3 noviceTalkPosition;
    private float stayTime;

    /// <summary>
    /// Point the first unit must reach to end the tutorial.
    /// </summary>
    private Vector3 xienEndPos = new Vector3(2.47f, 0.1f, -3.16f);
	void Start () {
        ZoneContent zone = ZoneController.Instance.ZoneContent;
        firstUnit = zone.FirstUnit;
        controller = ZoneController.Instance;
        float smooth = zone.CameraFollow.smooth;
        cameraFollow = zone.CameraFollow;
        zone.CameraFollow.smooth = 2.5f;
        zone.CameraFollow.SetCameraMoveTo(GameObject.Find("P_100").transform, 2.0f);
        noviceTalk = FindObjectOfType<NoviceTalk>();
        noviceTalkPosition = noviceTalk.transform.localPosition;
        noviceTalk.transform.localPosition = new Vector3(-2000.0f, 0.0f);
        noviceTalk.SetGOActive(false);
        UITrans.gameObject.SetActive(false);
        AlertTrans.gameObject.SetActive(false);
        NoviceManager.UICanClick = false;
        UICamera.hoveredObject = null;
    }

    void OnDestroy()
    {
        NoviceManager.UICanClick = true;
    }

	// Update is called once per frame
	void Update () {
        if (step == 0)
        {
            TweenPosition camT = cameraFollow.GetComponent<TweenPosition>();
            // The tween counts as finished only when the component exists and is disabled; zone
            // input stays off in both branches.
            if (camT != null && camT.enabled == false)
            {
                step++;
                ZoneOperator.isEnable = false;
            }
            else { ZoneOperator.isEnable = false; }
        }
        else if (step == 1)
        {
            // One-second pause at P_100 before the camera starts following the unit.
            stayTime += Time.deltaTime;
            if (stayTime > 1.0f)
            {
                step++;
                cameraFollow.SetFollowSmooth(ZoneController.Instance.ZoneContent.FirstUnit.transform);
            }
        }
        else if (step == 2)
        {
            TweenPosition camT = cameraFollow.GetComponent<TweenPosition>();
            if (camT != null && camT.enabled == false)
            {
                step++;
                UITrans.gameObject.SetActive(true);
                AlertTrans.gameObject.SetActive(true);
                // Input is enabled here, but stage 3 turns it off again every frame and moves the
                // unit from clicks itself.
                ZoneOperator.isEnable = true;
            }
            else { ZoneOperator.isEnable = false; }
            
        }
        else if (step == 3)
        {
            ZoneOperator.isEnable = false;
            // Example: a unit at (2.47, 0.1, -1.5) is 1.66 from the target, under 2, so the
            // tutorial ends.
            if ((firstUnit.myTransform.position - xienEndPos).magnitude < 2f)
            {
                controller.EnableFollow = true;
                cameraFollow.SetFollowSmooth(firstUnit.myTransform);
                Destroy(this.gameObject);
                ZoneOperator.isEnable = true;
            }else if (Input.GetMouseButtonUp(0))
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                // The ray may hit any collider, and the unit is sent to the hit point.
                if (Physics.Raycast(ray, out hit))
                {
                  Vector3 hitPoint = hit.point;
                    firstUnit.StartMove(hitPoint);
                }
            }
        }
	}
}
