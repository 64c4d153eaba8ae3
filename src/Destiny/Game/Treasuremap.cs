/*
 * Protobuf-net data for one treasure map expedition of the gamer: map id, status, current zone and
 * tag, start, node completion and expiry dates, the current nodes and the history of events. Data
 * is not serialized; on each read it looks up the map's TreasuremapSource row by MapID.
 */
namespace Destiny.Game
{
    using System;
    using System.Collections.Generic;
    using Destiny.Framework;
    using ProtoBuf;

    /// <summary>
    /// One treasure map expedition of the gamer: where it stands, its times and what happened on the way.
    /// </summary>
    [ProtoContract]
    public class Treasuremap
    {
        [ProtoMember(1)]
        public Guid UniqueID;

        [ProtoMember(2)]
        public int MapID;

        [ProtoMember(3)]
        public TreasuremapGamerStatus Status;

        [ProtoMember(4)]
        public int CurrentZone;

        [ProtoMember(5)]
        public string CurrentTag;

        [ProtoMember(6)]
        public DateTime StartDate;

        [ProtoMember(7)]
        public DateTime NodeCompleteDate;

        [ProtoMember(8)]
        public DateTime ExpiredDate;

        [ProtoMember(9)]
        public List<TreasureMapNode> CurrentNodeList = new List<TreasureMapNode>();

        [ProtoMember(10)]
        public List<TreasuremapEventHistory> EventList = new List<TreasuremapEventHistory>();

        public TreasuremapSource Data { get { return SourceCache<TreasuremapSource>.GetSource(this.MapID); } }
    }
}
