using UnityEngine;

/// <summary>
/// Marks an item of a sliding list; the list reads nothing from it.
/// </summary>
public class SliderTrigger : MonoBehaviour
{
}
