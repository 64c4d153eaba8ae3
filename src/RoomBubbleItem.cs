/*
 * Once SetNPC assigns an NPC, each LateUpdate asks BubbleManager to place this bubble relative to
 * the NPC's head transform.
 */
using UnityEngine;

public class RoomBubbleItem : MonoBehaviour
{
    public Animator mAnimator;

    private RoomUnit currUnit;
    public void SetNPC(RoomUnit unit)
    {
        currUnit = unit;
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
        BubbleManager.Instance.setRoomBubblePos(transform, currUnit.unitHead);
    }
}
