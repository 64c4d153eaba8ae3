/*
 * Waiting (0) through Pause (5); Unknown is set to 9, leaving 6 to 8 unused.
 */
using UnityEngine;

namespace Destiny.Game
{
    public enum ActivityStatus
    {
        Waiting,
        Open,
        Ongoing,
        Closed,
        Reward,
        Pause,
        Unknown = 9
    }
}
