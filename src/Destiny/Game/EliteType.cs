/*
 * Normal is 0, the default; Boss is 2 and Active is 3.
 */
using UnityEngine;

namespace Destiny.Game
{
    public enum EliteType
    {
        Normal,
        Elite,
        Boss,
        Active
    }
}
