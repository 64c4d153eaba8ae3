/*
 * Waits for a left-button release that is not over UI and whose raycast hit lies within 1.7 units
 * of AlertTrans. It then destroys itself and opens the formation window for campaign 88, which it
 * also stores in LocalCache.CacheCampaignID. UITrans is hidden and tutorial UI clicks are blocked
 * from Start until OnDestroy.
 */
using UnityEngine;
using Destiny.Framework;
using Destiny.Game;

public class NoviceZone_1 : MonoBehaviour {
    public Transform UITrans;
    public Transform AlertTrans;
    private Transform firstUnit;
    private int step;

	void Start () {
        ZoneContent zone = ZoneController.Instance.ZoneContent;
        firstUnit = zone.FirstUnit.myTransform;
        UITrans.gameObject.SetActive(false);
        NoviceManager.UICanClick = false;
    }

    void OnDestroy()
    {
        NoviceManager.UICanClick = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
            if (UICamera.isOverUI) return;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                Vector3 hitPoint = hit.point;
                // Example: a hit 1.5 units from the alert counts; one at 1.8 does not.
                if ((AlertTrans.position - hitPoint).magnitude < 1.7f)
                {
                    Destroy(this.gameObject);
                    LocalCache.CacheCampaignID = 88;
                    WindowManager.OpenFormationWindow(WindowType.Formation, false, new object[] { FormationType.Campaign, LocalCache.CacheCampaignID });
                }
            }
        }
    }
}
