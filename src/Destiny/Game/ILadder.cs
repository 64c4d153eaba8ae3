/*
 * Ranking entry keyed by Guid, with current and previous rank and a long compare value.
 */
using System;
using UnityEngine;

namespace Destiny.Game
{
    public interface ILadder
    {
        Guid Key { get; set; }
        int Rank { get; set; }
        int PreviousRank { get; set; }
        long CompareValue { get; set; }
    }
}
