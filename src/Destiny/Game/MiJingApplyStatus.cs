/*
 * None is 0; Apply is 1 and Refuse is 2.
 */
using UnityEngine;

namespace Destiny.Game
{
    public enum MiJingApplyStatus
    {
        None,
        Apply,
        Refuse
    }
}
