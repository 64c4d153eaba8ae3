/*
 * Holds one protobuf row of the adventure quest group table, with the ISource ID backed by
 * AdventureID. The constructor starts TextList, which holds tagged texts for ILanguage, and
 * QuestList empty. Field numbers fix each property's serialized slot and must not change for
 * stored rows to load.
 */
using Destiny.Framework;
using ProtoBuf;
using System.Collections.Generic;

namespace Destiny.Game
{
    /// <summary>
    /// Adventure quest group table: the quests a group draws from, by level.
    /// </summary>
    [ProtoContract]
    public class AdventureQuestGroupSource : ISource, ILanguage
    {
        public AdventureQuestGroupSource()
        {
            TextList = new List<TagText>();
            QuestList = new List<AdventureQuestConfig>();
        }

        [ProtoMember(1)]
        public int SourceVersion { get; set; }

        [ProtoMember(2)]
        public int AdventureID { get; set; }

        [ProtoMember(3)]
        public string Name { get; set; }

        [ProtoMember(4)]
        public List<TagText> TextList { get; set; }

        [ProtoMember(5)]
        public List<AdventureQuestConfig> QuestList { get; set; }

        [ProtoMember(6)]
        public int MinLevel { get; set; }

        [ProtoMember(7)]
        public int MaxLevel { get; set; }

        /// <summary>
        /// Setting SourceID writes AdventureID.
        /// </summary>
        public int SourceID { get { return AdventureID; } set { AdventureID = value; } }

        public string SourceName { get { return Name; } }

        public void Initialize()
        {
        }
    }
}
