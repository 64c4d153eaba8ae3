using UnityEngine;

/// <summary>
/// A room of the tower in the town; a click opens its building interface once the room is unlocked.
/// </summary>
public class TowerRoom : MonoBehaviour
{
    public TowerRoomType Type;
    public int CurrentFloor;
    public bool ISLock;
    public Collider roomCollider;

    void Start()
    {
        ISLock = !TowerManager.IsRoomOpened(Type);
        UIEventListener.Get(gameObject).onClick = (go) => OnClickFun(this);
    }

    public void OnClickFun(TowerRoom room)
    {
        TowerManager.OpenRoom(room.Type);
    }

    public void SetEneable(bool isEnable)
    {
        if (roomCollider != null)
        {
            roomCollider.enabled = isEnable;
        }
    }

    // The unlock effect has ended: the room can be entered.
    public void RoopEffectHandler()
    {
        ISLock = false;
    }
}
