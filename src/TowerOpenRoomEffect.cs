/*
 * Passes the end of the room-opening effect on to the linked TowerRoom.
 */
using UnityEngine;

public class TowerOpenRoomEffect : MonoBehaviour {

    public TowerRoom Room;

    public void OnEffectEnd()
    {
        Room.RoopEffectHandler();
    }
}
