/*
 * Holds one protobuf row of the adventure quest table, with the ISource ID backed by
 * AdventureQuestID. Brief is read through TranslateHelper from the tagged texts in TextList. Every
 * other member is a plain value loaded from data. The field numbers fix each property's slot in
 * serialized rows, so renumbering one would load stored values into the wrong property.
 */
using Destiny.Framework;
using ProtoBuf;
using System.Collections.Generic;

namespace Destiny.Game
{
    /// <summary>
    /// Adventure quest table: hotel quests with their requirements and rewards.
    /// </summary>
    [ProtoContract]
    public class AdventureQuestSource : ISource, ILanguage
    {
        /// <summary>
        /// Only the two lists are created here. Requirement, CompleteRequirement, ExtraRequirement
        /// and the numbers keep their type defaults until they are set or loaded.
        /// </summary>
        public AdventureQuestSource()
        {
            TextList = new List<TagText>();
            RewardValueList = new List<GameValue>();
        }

        [ProtoMember(1)]
        public int SourceVersion { get; set; }

        [ProtoMember(2)]
        public int AdventureQuestID { get; set; }

        [ProtoMember(3)]
        public string Name { get; set; }

        [ProtoMember(4)]
        public List<TagText> TextList { get; set; }

        [ProtoMember(5)]
        public QuestType Type { get; set; }

        [ProtoMember(6)]
        public int ItemDropSourceID { get; set; }

        [ProtoMember(7)]
        public List<GameValue> RewardValueList { get; set; }

        [ProtoMember(8)]
        public AdventureQuestRequirement Requirement { get; set; }

        [ProtoMember(9)]
        public AdventureQuestCompleteRequirement CompleteRequirement { get; set; }

        [ProtoMember(10)]
        public AdventureQuestExtraRequirement ExtraRequirement { get; set; }

        [ProtoMember(11)]
        public int ExtraDropID { get; set; }

        [ProtoMember(12)]
        public int CompleteTime { get; set; }

        [ProtoMember(13)]
        public int FirstCoolDown { get; set; }

        [ProtoMember(14)]
        public int CoolDown { get; set; }

        [ProtoMember(15)]
        public int QuestLevel { get; set; }

        [ProtoMember(16)]
        public int QuestDifficulty { get; set; }

        [ProtoMember(17)]
        public int DailyTimes { get; set; }

        /// <summary>
        /// SourceID reads and writes AdventureQuestID, so the two always match.
        /// </summary>
        public int SourceID { get { return AdventureQuestID; } set { AdventureQuestID = value; } }

        public string SourceName { get { return Name; } }

        /// <summary>
        /// Nothing needs preparing after this table is loaded.
        /// </summary>
        public void Initialize()
        {
        }

        /// <summary>
        /// Translated text held in TextList under the tag "B".
        /// </summary>
        public string Brief
        {
            get { return TranslateHelper.LoadText(this, "B"); }
        }
    }
}
