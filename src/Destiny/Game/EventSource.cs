/*
 * Event row, serialized with ProtoBuf and translated through TextList. The constructor creates
 * TextList, ThreadList and QuestList empty, so they are never null after construction. SourceID
 * maps to EventID and SourceName to Name. Initialize does nothing.
 */
using Destiny.Framework;
using ProtoBuf;
using System.Collections.Generic;

namespace Destiny.Game
{
    /// <summary>
    /// Event table: map events with their threads and quests.
    /// </summary>
    [ProtoContract]
    public class EventSource : ISource, ILanguage
    {
        public EventSource()
        {
            TextList = new List<TagText>();
            ThreadList = new List<int>();
            QuestList = new List<EventQuest>();
        }

        [ProtoMember(1)]
        public int SourceVersion { get; set; }

        [ProtoMember(2)]
        public int EventID { get; set; }

        [ProtoMember(3)]
        public string Name { get; set; }

        [ProtoMember(4)]
        public EventDataType Type { get; set; }

        [ProtoMember(5)]
        public string Icon { get; set; }

        [ProtoMember(6)]
        public List<TagText> TextList { get; set; }

        /// <summary>
        /// Holds plain integers. Nothing in this class resolves them.
        /// </summary>
        [ProtoMember(7)]
        public List<int> ThreadList { get; set; }

        [ProtoMember(8)]
        public int RequireEnergy { get; set; }

        [ProtoMember(9)]
        public List<EventQuest> QuestList { get; set; }

        public int SourceID { get { return EventID; } set { EventID = value; } }

        public string SourceName { get { return Name; } }

        public void Initialize()
        {
        }
    }
}
