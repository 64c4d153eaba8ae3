using UnityEngine;

public class GainValueFlyTarget : MonoBehaviour
{
    public GameValueType Type;


}
