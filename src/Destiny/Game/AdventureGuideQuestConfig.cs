using ProtoBuf;

namespace Destiny.Game
{
    /// <summary>
    /// One quest of an adventure guide stage.
    /// </summary>
    [ProtoContract]
    public class AdventureGuideQuestConfig
    {
        [ProtoMember(1)]
        public int QuestID { get; set; }

        [ProtoMember(2)]
        public string Icon { get; set; }

        [ProtoMember(3)]
        public int CompleteLevel { get; set; }
    }
}
