using Destiny.Game;
using UnityEngine;

// The gamer's boat on a treasure map: shows the expedition's state and turns to face where it sails.
public class TreasureMapBoat : MonoBehaviour
{
    public UILabel TxtStatus;
    public Transform transBoat;

    public void RenewData(Treasuremap map)
    {
        transform.localPosition = Vector3.zero;
        if (TxtStatus != null && map != null) TxtStatus.text = map.Status.ToString();
    }

    // Faces the boat towards target, mirrored when direction is -1.
    public void RenewDirection(int direction, Transform target)
    {
        transform.localPosition = Vector3.zero;
        Transform boat = transBoat != null ? transBoat : transform;
        float side = target != null && target.position.x < boat.position.x ? -1f : 1f;
        Vector3 scale = boat.localScale;
        boat.localScale = new Vector3(Mathf.Abs(scale.x) * side * direction, scale.y, scale.z);
    }
}
