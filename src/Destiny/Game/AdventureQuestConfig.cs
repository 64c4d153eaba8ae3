using ProtoBuf;

namespace Destiny.Game
{
    /// <summary>
    /// One quest of an adventure quest group, with its draw chance.
    /// </summary>
    [ProtoContract]
    public class AdventureQuestConfig
    {
        [ProtoMember(1)]
        public int QuestID { get; set; }

        [ProtoMember(2)]
        public int Chance { get; set; }
    }
}
