using ProtoBuf;

namespace Destiny.Game
{
    /// <summary>
    /// A name a town takes once a quest is accepted or completed.
    /// </summary>
    [ProtoContract]
    public class TownNameConfig
    {
        [ProtoMember(1)]
        public TownNameQuestType Type { get; set; }

        [ProtoMember(2)]
        public string QuestID { get; set; }

        [ProtoMember(3)]
        public string Text { get; set; }
    }
}
