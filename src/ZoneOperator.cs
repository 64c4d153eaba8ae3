using UnityEngine;

/// <summary>
/// The player's input on the zone map: a tap on an NPC opens its talk panel, a tap on the ground sends the party
/// there. Stories, chests and tutorials switch it off for a while.
/// </summary>
public class ZoneOperator : MonoBehaviour
{
    public static bool isEnable = true;

    void Update()
    {
        if (!isEnable || !Input.GetMouseButtonUp(0) || UICamera.hoveredObject != null)
        {
            return;
        }
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit) && hit.collider.GetComponent<MapNPC>() != null)
        {
            GetComponent<ZoneContent>().OnClickNPC(hit.collider.GetComponent<MapNPC>().NPCID);
        }
        else if (hit.collider != null)
        {
            GetComponent<ZoneContent>().MoveTo(hit.point);
        }
    }
}
