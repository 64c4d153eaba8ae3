namespace Destiny.Game
{
    using System;
    using ProtoBuf;

    /// <summary>
    /// A row of the ranking by number of different stones.
    /// </summary>
    [ProtoContract]
    public class StoneNumberLadder : ILadder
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
        public int Number { get; set; }
    }
}
