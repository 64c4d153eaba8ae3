/*
 * Data types for wanted NPCs: rarity groups with a refresh date, each NPC's town placement and win
 * flag, per-level stat modifiers, and per-ID counts. Only members that have ProtoMember tags are
 * serialized. WantedPosition has no tags at all.
 */
using System.Collections.Generic;
using Destiny.Framework;
using System;
using ProtoBuf;
using UnityEngine;

namespace Destiny.Game
{
    public class WantedPosition
    {
        public int TownID;
        public string PositionTag;
        public int RequireCompleteOrHasQuestID;
    }

    [ProtoContract]
    public class WantedNpcGroup
    {
        [ProtoMember(1)]
        public Rarity Rarity = Rarity.Unknown;
        [ProtoMember(2)]
        public List<WantedNpc> NpcList = new List<WantedNpc>();
        [ProtoMember(3)]
        public DateTime RefreshDate;
    }

    [ProtoContract]
    public class WantedNpc
    {
        [ProtoMember(1)]
        public int WantedID = 0;
        [ProtoMember(2)]
        public int TownID = 0;
        [ProtoMember(3)]
        public string TownPositionTag;
        [ProtoMember(4)]
        public bool HasWin = false;

        /// <summary>
        /// The source is looked up on every get and not cached, so each access repeats the
        /// SourceCache query; TownData works the same way.
        /// </summary>
        public WantedSource WantedData
        {
            get { return SourceCache<WantedSource>.GetSource(this.WantedID); }
        }

        public TownSource TownData
        {
            get { return SourceCache<TownSource>.GetSource(this.TownID); }
        }

        /// <summary>
        /// Position has no ProtoMember tag, so it is not kept through a serialization round-trip.
        /// </summary>
        public int Position { get; set; }
    }

    [ProtoContract]
    public class WantedModify
    {
        [ProtoMember(1)]
        public int WantedID = 0;
        [ProtoMember(2)]
        public List<WantedLevelModify> LevelDataList = new List<WantedLevelModify>();
        [ProtoMember(3)]
        public double HPFactor = 0;
        [ProtoMember(4)]
        public double AttackFactor = 0;
    }

    [ProtoContract]
    public class WantedLevelModify
    {
        [ProtoMember(1)]
        public int Level = 0;
        [ProtoMember(2)]
        public int HPRatio = 0;
        [ProtoMember(3)]
        public int AttackRatio = 0;
    }

    [ProtoContract]
    public class WantedHistory
    {
        [ProtoMember(1)]
        public int WantedID = 0;
        [ProtoMember(2)]
        public int Times = 0;
    }
}
