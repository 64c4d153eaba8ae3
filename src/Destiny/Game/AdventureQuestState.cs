/*
 * Prepared (0) is the default; OnGoing is 1 and Completed is 2.
 */
using UnityEngine;

namespace Destiny.Game
{
    public enum AdventureQuestState
    {
        Prepared,
        OnGoing,
        Completed
    }
}
