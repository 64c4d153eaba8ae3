/*
 * Normal is 0, the default; Dissolve is 1.
 */
using UnityEngine;

namespace Destiny.Game
{
    public enum GuildStatus
    {
        Normal,
        Dissolve
    }
}
