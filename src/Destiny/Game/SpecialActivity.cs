/*
 * Protobuf-net data for one special activity instance: unique id, table id, start, end and removal
 * times, status, icon, priority and a list of string variables that starts empty.
 */
namespace Destiny.Game
{
    using System;
    using System.Collections.Generic;
    using Destiny.Framework;
    using ProtoBuf;

    /// <summary>
    /// One special activity opened by the server: its time window, state and variables.
    /// </summary>
    [ProtoContract]
    public class SpecialActivity
    {
        [ProtoMember(1)]
        public Guid UniqueID;

        [ProtoMember(2)]
        public int SpecialActivityID;

        [ProtoMember(3)]
        public DateTime StartTime;

        [ProtoMember(4)]
        public DateTime EndTime;

        [ProtoMember(5)]
        public DateTime RemoveTime;

        [ProtoMember(6)]
        public ActivityStatus Status;

        [ProtoMember(7)]
        public string Icon;

        [ProtoMember(8)]
        public int Priority;

        [ProtoMember(9)]
        public List<string> VarTable = new List<string>();

        /// <summary>
        /// Looked up anew from SourceCache by SpecialActivityID on each read; not serialized.
        /// </summary>
        public SpecialActivitySource Data { get { return SourceCache<SpecialActivitySource>.GetSource(this.SpecialActivityID); } }
    }
}
