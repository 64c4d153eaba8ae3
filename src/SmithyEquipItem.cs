/*
 * Empty MonoBehaviour with no fields or methods.
 */
using UnityEngine;
using Destiny.Game;

public class SmithyEquipItem : MonoBehaviour
{
    
}
