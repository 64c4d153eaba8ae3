using UnityEngine;
using Destiny.Game;
using Destiny.Collection;

/// <summary>
/// Empty component with no members.
/// </summary>
public class SmithyEquipItem : MonoBehaviour
{
    
}
