/*
 * Protobuf-net row of the ranking match ladder that satisfies ILadder: the entry's Guid key,
 * current and previous rank, a long compare value, its display data and its score.
 */
namespace Destiny.Game
{
    using System;
    using ProtoBuf;

    /// <summary>
    /// A row of the ranking match (peak duel) ranking.
    /// </summary>
    [ProtoContract]
    public class RankingMatchLadder : ILadder
    {
        [ProtoMember(1)]
        public Guid Key { get; set; }

        [ProtoMember(2)]
        public int Rank { get; set; }

        [ProtoMember(3)]
        public int PreviousRank { get; set; }

        [ProtoMember(4)]
        public long CompareValue { get; set; }

        [ProtoMember(5)]
        public GamerLadderDisplay Display { get; set; }

        [ProtoMember(6)]
        public int Score { get; set; }
    }
}
