/*
 * Level2 is 5, after Academy and Activity; WeeklyLoop is 6.
 */
using UnityEngine;

namespace Destiny.Game
{
    public enum LotteryType
    {
        Unknown,
        Level0,
        Level1,
        Academy,
        Activity,
        Level2,
        WeeklyLoop
    }
}
