namespace Destiny.Game
{
    using System;
    using ProtoBuf;

    /// <summary>
<<<<<<< HEAD
    /// A gamer's place on the ranking match ladder: his score.
=======
    /// A row of the ranking match (peak duel) ranking.
>>>>>>> main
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
<<<<<<< HEAD
        public int Score { get; set; }

        [ProtoMember(6)]
        public GamerLadderDisplay Display { get; set; }
=======
        public GamerLadderDisplay Display { get; set; }

        [ProtoMember(6)]
        public int Score { get; set; }
>>>>>>> main
    }
}
