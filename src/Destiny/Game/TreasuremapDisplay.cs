namespace Destiny.Game
{
    using System;
    using System.Collections.Generic;
    using ProtoBuf;

    /// <summary>
    /// One expedition queue as listed: the map sent on and its state (Idle for a free queue).
    /// </summary>
    [ProtoContract]
    public class TreasuremapDisplay
    {
        [ProtoMember(1)]
        public Guid UniqueID;

        [ProtoMember(2)]
        public int MapID;

        [ProtoMember(3)]
        public TreasuremapGamerStatus Status;

        [ProtoMember(4)]
        public DateTime ExpiredDate;

        [ProtoMember(5)]
        public List<int> HeroList = new List<int>();
    }
}
