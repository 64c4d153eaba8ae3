/*
 * Empty MonoBehaviour component with no fields or behaviour of its own.
 */
using UnityEngine;

namespace Destiny.Game
{
    public class TriggerHurtController : MonoBehaviour
    {
    }
}
