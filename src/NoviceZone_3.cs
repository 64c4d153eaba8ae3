/*
 * Fires the NoviceClickTown trigger and destroys itself when a left-button release, not over UI,
 * hits the Terrain layer within 1000 units at a point less than 1 unit from AlertTrans.
 */
using UnityEngine;
using Destiny.Framework;
using Destiny.Game;

public class NoviceZone_3 : MonoBehaviour {
    public Transform AlertTrans;
    private Transform firstUnit;
	// Use this for initialization
	void Start () {
        ZoneContent zone = ZoneController.Instance.ZoneContent;
        firstUnit = zone.FirstUnit.myTransform;
    }

	// Update is called once per frame
	void Update () {
        if (Input.GetMouseButtonUp(0))
        {
            if (UICamera.isOverUI)
                return;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            // The mask 1 << Layer.Terrain holds only that layer, so colliders on other layers in
            // front of the ground are passed through.
            if (Physics.Raycast(ray, out hit, 1000, 1 << Layer.Terrain))
            {
              Vector3 hitPoint = hit.point;
              if ((AlertTrans.position - hitPoint).magnitude < 1f)
              {
                  Destroy(this.gameObject);
                  NoviceManager.Controller.NoviceTrigger(NoviceTriggerType.NoviceClickTown);
              }
            }
        }
    }
}
