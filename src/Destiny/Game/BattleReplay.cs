/*
 * Protobuf-net contracts for a stored battle replay: an ID, battle info, winning group, record
 * time, and lists of BattleRecord grouped by Guid. Each BattleRecord carries a turn range, float
 * values and a DestinyRecord, which holds a position split into three floats. ProcessRecord and
 * AbilityRecord hold per-source battle statistics. The ProtoMember numbers are the wire
 * identifiers, so renumbering them breaks reading already-stored data.
 */
using System;
using System.Collections.Generic;
using Destiny.Framework;
using ProtoBuf;

namespace Destiny.Game
{
    [ProtoContract]
    public class BattleReplay
    {
        /// <summary>
        /// Gives a fresh replay a non-null BattleInfo and an empty operation map.
        /// </summary>
        public BattleReplay()
        {
            BattleInfo = new BattleInfo();
            OperationList = new Dictionary<Guid, List<BattleRecord>>();
        }

        [ProtoMember(1)]
        public Guid BattleReplayID { get; set; }

        [ProtoMember(2)]
        public BattleInfo BattleInfo { get; set; }

        [ProtoMember(3)]
        public int WinGroup { get; set; }

        [ProtoMember(4)]
        public DateTime RecordTime { get; set; }

        [ProtoMember(5)]
        public Dictionary<Guid, List<BattleRecord>> OperationList { get; set; }
    }

    [ProtoContract]
    public class BattleRecord
    {
        [ProtoMember(1)]
        public BattleRecordType Type;

        [ProtoMember(2)]
        public int StartTurn;

        [ProtoMember(3)]
        public int EndTurn;

        /// <summary>
        /// Has no ProtoMember tag, so it is not serialized and is lost on a round trip.
        /// </summary>
        public string GamerID;

        [ProtoMember(4)]
        public List<float> Value = new List<float>();

        [ProtoMember(5)]
        public DestinyRecord ArrPara = new DestinyRecord();
    }

    [ProtoContract]
    public class DestinyRecord
    {
        [ProtoMember(1)]
        public FacadeCategoryEnum Category;

        [ProtoMember(2)]
        public DestinyOperatorData Data = new DestinyOperatorData();

        [ProtoMember(3)]
        public int Level;

        [ProtoMember(4)]
        public float Vector3X;

        [ProtoMember(5)]
        public float Vector3Y;

        [ProtoMember(6)]
        public float Vector3Z;

        [ProtoMember(7)]
        public int Group;

        [ProtoMember(8)]
        public string SystemUniqueTag;

        /// <summary>
        /// Not serialized itself; the getter builds a new Vector3 from the three stored floats and
        /// the setter splits one back into them.
        /// </summary>
        public UnityEngine.Vector3 Vec
        {
            get { return new UnityEngine.Vector3(Vector3X, Vector3Y, Vector3Z); }
            set
            {
                Vector3X = value.x;
                Vector3Y = value.y;
                Vector3Z = value.z;
            }
        }
    }

    [ProtoContract]
    public class ProcessRecord
    {
        [ProtoMember(1)]
        public ProcessRecordType RecordType;

        [ProtoMember(2)]
        public int SourceID;

        [ProtoMember(3)]
        public float MaxCriticalRating;

        [ProtoMember(4)]
        public int MaxCriticalDamage;

        [ProtoMember(5)]
        public int MaxDamage;

        [ProtoMember(6)]
        public int Level;

        /// <summary>
        /// Starts empty so callers can add per-ability entries without a null check.
        /// </summary>
        [ProtoMember(7)]
        public List<AbilityRecord> AbilityList = new List<AbilityRecord>();
    }

    [ProtoContract]
    public class AbilityRecord
    {
        [ProtoMember(1)]
        public int AbilityID;

        [ProtoMember(2)]
        public int UseTimes;

        [ProtoMember(3)]
        public int MaxLevel;
    }
}
