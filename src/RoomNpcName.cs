/*
 * Labels a room NPC with its mob name from SourceCache, or "NPC" when no source exists. Each
 * LateUpdate moves the label to the UI position of the NPC's head.
 */
using UnityEngine;
using Destiny.Game;
using Destiny.Framework;

public class RoomNpcName : MonoBehaviour
{
    public UILabel TxtNPCName;

    private RoomUnit currUnit;
    public void SetNPC(RoomUnit unit)
    {
        currUnit = unit;
        int mobID = unit.MobID;
        var source = SourceCache<MobSource>.GetSource(mobID);
        TxtNPCName.text = source == null ? "NPC" : source.Name;
    }

    void LateUpdate()
    {
        if (currUnit == null)
        {
            return;
        }

        refreshPos();
    }

    void refreshPos()
    {
        Vector3 unityPos = currUnit.unitHead.position;
        transform.position = TowerManager.GetUIPos(unityPos);
    }
}
