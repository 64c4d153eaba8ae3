/*
 * Protobuf-net table row for a town on a zone map, keyed by TownID through ISource. It records
 * where the town sits (zone, map tag, point, chapter), its kind and flags, the level, campaign and
 * quest conditions tied to it, the quests, copies, dungeons and battles it lists, quest rewards,
 * lock spans, name configs and building appearances. ZoneData and ZoneName are not serialized; on
 * each read they look up the town's zone through SourceCache by ZoneID.
 */
using Destiny.Framework;
using ProtoBuf;
using System.Collections.Generic;

namespace Destiny.Game
{
    /// <summary>
    /// Town table: the points of a zone map and what opens each.
    /// </summary>
    [ProtoContract]
    public class TownSource : ISource, ILanguage
    {
        public TownSource()
        {
            TextList = new List<TagText>();
            RequireOnGoingQuestList = new List<int>();
            EventQuestList = new List<int>();
            GuideCopyList = new List<int>();
            GuideDungeonList = new List<int>();
            BattleList = new List<int>();
            QuestRewardList = new List<TownDramaQuestReward>();
            TownLockSpanList = new List<TownLockSpan>();
            // These nine lists start empty here; BuildingAppearanceList gets its empty list from
            // its own initializer, so all ten are non-null after construction.
            TownNameConfigList = new List<TownNameConfig>();
        }

        [ProtoMember(1)]
        public int SourceVersion { get; set; }

        [ProtoMember(2)]
        public int TownID { get; set; }

        [ProtoMember(3)]
        public string Name { get; set; }

        [ProtoMember(4)]
        public List<TagText> TextList { get; set; }

        [ProtoMember(5)]
        public TownType Type { get; set; }

        [ProtoMember(6)]
        public int ZoneID { get; set; }

        [ProtoMember(7)]
        public string MapPosTag { get; set; }

        [ProtoMember(8)]
        public int PointID { get; set; }

        [ProtoMember(9)]
        public int CopyChapterID { get; set; }

        [ProtoMember(10)]
        public bool IsMajorCity { get; set; }

        [ProtoMember(11)]
        public bool IsSafeArea { get; set; }

        [ProtoMember(12)]
        public bool HasWantedBoard { get; set; }

        [ProtoMember(13)]
        public int RequireLevel { get; set; }

        [ProtoMember(14)]
        public int RequireCampaignID { get; set; }

        [ProtoMember(15)]
        public int RequireCompleteCampaignID { get; set; }

        [ProtoMember(16)]
        public int RequireCompleteQuestID { get; set; }

        [ProtoMember(17)]
        public int RequireCompleteOrHasQuestID { get; set; }

        [ProtoMember(18)]
        public List<int> RequireOnGoingQuestList { get; set; }

        [ProtoMember(19)]
        public int ActiveQuestID { get; set; }

        [ProtoMember(20)]
        public int FinalQuestID { get; set; }

        [ProtoMember(21)]
        public int BossCampaignID { get; set; }

        [ProtoMember(22)]
        public List<int> EventQuestList { get; set; }

        [ProtoMember(23)]
        public List<int> GuideCopyList { get; set; }

        [ProtoMember(24)]
        public List<int> GuideDungeonList { get; set; }

        [ProtoMember(25)]
        public List<int> BattleList { get; set; }

        [ProtoMember(26)]
        public List<TownDramaQuestReward> QuestRewardList { get; set; }

        [ProtoMember(27)]
        public List<TownLockSpan> TownLockSpanList { get; set; }

        [ProtoMember(28)]
        public List<TownNameConfig> TownNameConfigList { get; set; }

        public int SourceID { get { return TownID; } set { TownID = value; } }

        public string SourceName { get { return Name; } }

        public void Initialize()
        {
        }

        /// <summary>
        /// The ZoneSource row named by ZoneID, or null.
        /// </summary>
        public ZoneSource ZoneData
        {
            get { return SourceCache<ZoneSource>.GetSource(ZoneID); }
        }

        /// <summary>
        /// The name of the town's zone, or an empty string when the zone is not cached.
        /// </summary>
        public string ZoneName
        {
            // ZoneData is read twice, so the cache is asked twice. When the cache has no row for
            // ZoneID, the first read gives null and the name comes back empty instead of throwing.
            get { return ZoneData == null ? string.Empty : ZoneData.Name; }
        }

        /// <summary>
        /// Tag 29 follows tag 28 even though it is declared after the lookups; a new field must
        /// take a number not yet used.
        /// </summary>
        [ProtoMember(29)]
        public List<TownBuildingAppearance> BuildingAppearanceList { get; set; } = new List<TownBuildingAppearance>();
    }
}
