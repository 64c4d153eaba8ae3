using UnityEngine;

// A void tower floor's idle scene, set up with its Floor; shows the mouse only on the floor that has it.
public class VoidFloorAction : MonoBehaviour
{
    public int Floor;
    public GameObject goMouse;

    public bool HasMouse
    {
        get { return goMouse != null && goMouse.activeSelf; }
        set { UnityHelper.SetGOActive(goMouse, value); }
    }
}
