using UnityEngine;

/// <summary>
/// The zone map's UI, which campaign details are given as their controller.
/// </summary>
public class ZoneUIContent : MonoBehaviour
{
}
