/*
 * Tweens the follow camera toward P_1 with smoothing 2.5 and blocks tutorial UI clicks until
 * OnDestroy. After the tween it waits one second, then smoothly follows the first unit. Once that
 * tween ends, zone input is enabled. Later clicks finish the tutorial by triggering
 * NoviceEnterTower, but only when the first unit already stands within 1 unit of AlertTrans.
 */
using UnityEngine;
using Destiny.Framework;
using Destiny.Game;

public class NoviceZone_2 : MonoBehaviour {
    public Transform AlertTrans;
    private Transform firstUnit;
    private MapCameraFllow cameraFollow;
    private int step;
    private float stayTime;

    void Start () {
        ZoneContent zone = ZoneController.Instance.ZoneContent;
        firstUnit = zone.FirstUnit.myTransform;
        NoviceManager.UICanClick = false;
        UICamera.hoveredObject = null;
        float smooth = zone.CameraFollow.smooth;
        cameraFollow = zone.CameraFollow;
        zone.CameraFollow.smooth = 2.5f;
        zone.CameraFollow.SetCameraMoveTo(GameObject.Find("P_1").transform, 2.0f);
    }

    void OnDestroy()
    {
        NoviceManager.UICanClick = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (step == 0)
        {
            TweenPosition camT = cameraFollow.GetComponent<TweenPosition>();
            // The tween counts as finished only when it exists and is disabled; until then zone
            // input stays off.
            if (camT != null && camT.enabled == false)
            {
                step++;
                ZoneOperator.isEnable = false;
            }
            else { ZoneOperator.isEnable = false; }
        }
        else if (step == 1)
        {
            // One-second pause at P_1 before following the unit.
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
                // Unlike stage 3's clicks, movement is left to the zone's own input from here on.
                ZoneOperator.isEnable = true;
            }
            else { ZoneOperator.isEnable = false; }
        }
        else if (step == 3)
        {
            if (Input.GetMouseButtonUp(0))
            {
                if (UICamera.isOverUI)
                    return;
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit))
                {
                    Vector3 hitPoint = hit.point;
                    // The distance uses the unit's position, not the hit point: the click only has
                    // to hit some collider, and the unit must already be within 1 unit of the
                    // alert.
                    if ((AlertTrans.position - firstUnit.position).magnitude < 1f)
                    {
                        Destroy(this.gameObject);
                        NoviceManager.Controller.NoviceTrigger(NoviceTriggerType.NoviceEnterTower);
                    }
                }
                // The hover is cleared after every click release that passes the UI check, whether
                // or not the ray hit.
                UICamera.hoveredObject = null;
            }
        }
    }
}
