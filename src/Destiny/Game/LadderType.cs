/*
 * Arena is 9 while Fighting resets to 2, so RankingMatch is 7 and 8 is unused.
 */
using UnityEngine;

namespace Destiny.Game
{
    public enum LadderType
    {
        None,
        Level,
        Arena = 9,
        Fighting = 2,
        Guild,
        VoidTest,
        StoneNumber,
        MiJing,
        RankingMatch,

    }
}
