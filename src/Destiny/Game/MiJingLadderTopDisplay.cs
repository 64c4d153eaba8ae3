namespace Destiny.Game
{
    using System.Collections.Generic;
    using ProtoBuf;

    /// <summary>
    /// The top of one secret realm's ladder, with the gamer's own entry.
    /// </summary>
    [ProtoContract]
    public class MiJingLadderTopDisplay
    {
        [ProtoMember(1)]
        public int MiJingID;

        [ProtoMember(2)]
        public List<MiJingLadder> TopGamerList = new List<MiJingLadder>();

        [ProtoMember(3)]
        public MiJingLadder SelfLadder;
    }
}
