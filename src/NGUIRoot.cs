/*
 * Holds one public Camera reference set on the component.
 */
using UnityEngine;

public class NGUIRoot : MonoBehaviour
{
    public Camera NGUICamera;
}
