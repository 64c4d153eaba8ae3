using ProtoBuf;

namespace Destiny.Game
{
    /// <summary>
    /// A quest of a map event and where it is placed.
    /// </summary>
    [ProtoContract]
    public class EventQuest
    {
        [ProtoMember(1)]
        public int QuestID { get; set; }

        [ProtoMember(2)]
        public int CampaignID { get; set; }

        [ProtoMember(3)]
        public int ZoneID { get; set; }

        [ProtoMember(4)]
        public int ZoneX { get; set; }

        [ProtoMember(5)]
        public int ZoneY { get; set; }
    }
}
