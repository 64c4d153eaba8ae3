/*
 * Explicit values 0 to 5 match declaration order; None is the default.
 */
using System;
using UnityEngine;

namespace Destiny.Game
{
    public enum FollowerTriggerType
    {
        None = 0,
        IconTip = 1,
        EnterArea = 2,
        EnterTownHasWanted = 3,
        Random = 4,
        Get = 5,
    }
}
