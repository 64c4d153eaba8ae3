namespace Destiny.Game
{
    using System;
    using ProtoBuf;

    /// <summary>
    /// A gamer's place on a secret land (MiJing) ladder: best score and difficulty.
    /// </summary>
    [ProtoContract]
    public class MiJingLadder : ILadder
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
        public int SourceID { get; set; }

        [ProtoMember(6)]
        public int Score { get; set; }

        [ProtoMember(7)]
        public int DiffcultyLevel { get; set; }

        [ProtoMember(8)]
        public GamerLadderDisplay Display { get; set; }
    }
}
