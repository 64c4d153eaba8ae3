/*
 * Lock is 0, so an unset status reads as Lock, not OnGoing.
 */
using UnityEngine;

namespace Destiny.Game
{
    public enum EventStatus
    {
        Lock,
        OnGoing
    }
}
