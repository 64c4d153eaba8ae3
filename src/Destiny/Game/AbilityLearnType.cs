/*
 * None is 0, so an unset learn type reads as None.
 */
using UnityEngine;

namespace Destiny.Game
{
    public enum AbilityLearnType
    {
        None,
        Born,
        Book,
        MoJing,
        Awaken,
        Assist
    }
}
