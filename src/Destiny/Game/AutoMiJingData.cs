/*
 * Declares the protobuf contract of a swept secret realm; the tags on its fields fix its wire
 * layout, and Data ties the record to its realm's table row through MiJingID.
 */
namespace Destiny.Game
{
    using System;
    using Destiny.Framework;
    using System.Collections.Generic;
    using Destiny.Framework;
    using ProtoBuf;

    /// <summary>
    /// A secret realm cleared by sweeping: its score and the reward cards left to pick.
    /// </summary>
    [ProtoContract]
    public class AutoMiJingData
    {
        [ProtoMember(1)]
        public Guid UniqueID;

        [ProtoMember(2)]
        public int MiJingID;

        [ProtoMember(3)]
        public int Difficulty;

        [ProtoMember(4)]
        public int TotalScore;

        [ProtoMember(5)]
        public int UsedScore;

        [ProtoMember(6)]
        public int RedropTimes;

        [ProtoMember(7)]
        public bool HasPickedRMBCard;

        /// <summary>
        /// Starts empty, so a new record has a card list to add to.
        /// </summary>
        [ProtoMember(8)]
        public List<MiJingCard> CardList = new List<MiJingCard>();

        /// <summary>
        /// Looked up anew on each read, so it follows any change to MiJingID.
        /// </summary>
        public MiJingSource Data { get { return SourceCache<MiJingSource>.GetSource(this.MiJingID); } }
    }
}
