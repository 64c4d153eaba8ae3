/*
 * None is 0, the default; RandomDay is the only other value.
 */
using UnityEngine;

namespace Destiny.Framework
{
    public enum RandomType
    {
        None,
        RandomDay
    }
}
