/*
 * Unknown is 0; Idle, Working and NoInstall take 1 to 3.
 */
using UnityEngine;

namespace Destiny.Game
{
    public enum AcademyQueueStatus
    {
        Unknown,
        Idle,
        Working,
        NoInstall
    }
}
