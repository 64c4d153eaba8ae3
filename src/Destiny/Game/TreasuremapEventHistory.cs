/*
 * Protobuf-net data for one step of a treasure map expedition: event id and date, the from and
 * target tags and the target zone, whether it was a path, was won or had a feature, the required
 * feature ids, friends, gained values and items, and boss and status time changes.
 */
namespace Destiny.Game
{
    using System;
    using System.Collections.Generic;
    using Destiny.Framework;
    using ProtoBuf;

    /// <summary>
    /// One step of a treasure map expedition: the way walked or the event met, with its outcome and gains.
    /// </summary>
    [ProtoContract]
    public class TreasuremapEventHistory
    {
        [ProtoMember(1)]
        public int EventID;

        [ProtoMember(2)]
        public DateTime Date;

        [ProtoMember(3)]
        public string FromTag;

        [ProtoMember(4)]
        public string TargetTag;

        [ProtoMember(5)]
        public bool IsPath;

        [ProtoMember(6)]
        public bool HasWin;

        [ProtoMember(7)]
        public bool HasFeature;

        [ProtoMember(8)]
        public List<int> RequireFeatureIDList = new List<int>();

        [ProtoMember(9)]
        public List<TreasuremapGamer> FriendList = new List<TreasuremapGamer>();

        [ProtoMember(10)]
        public List<GameValue> GameValueList = new List<GameValue>();

        [ProtoMember(11)]
        public List<Item> ItemList = new List<Item>();

        [ProtoMember(12)]
        public int BossTimeChange;

        [ProtoMember(13)]
        public int StatusTimeChange;

        /// <summary>
        /// Not serialized; it resolves EventID through SourceCache on every read.
        /// </summary>
        public TreasuremapEventSource Data { get { return SourceCache<TreasuremapEventSource>.GetSource(this.EventID); } }

        /// <summary>
        /// TargetZone is declared after Data but is tag 14, the next free number; its place in the
        /// class does not affect the wire layout.
        /// </summary>
        [ProtoMember(14)]
        public int TargetZone;
    }
}
