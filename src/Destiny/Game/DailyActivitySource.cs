/*
 * Daily activity row, serialized with ProtoBuf. Its constructor creates every list empty. SourceID
 * maps to DailyActivityID. Initialize copies translated texts into the objectives and buffs, so it
 * only has an effect once ObjectiveList and BuffList are filled.
 */
using Destiny.Framework;
using ProtoBuf;
using System.Collections.Generic;

namespace Destiny.Game
{
    /// <summary>
    /// Daily activity table: objectives, reward groups and bought buffs.
    /// </summary>
    [ProtoContract]
    public class DailyActivitySource : ISource, ILanguage
    {
        public DailyActivitySource()
        {
            TextList = new List<TagText>();
            ObjectiveList = new List<Objective>();
            GroupList = new List<DailyActivityGroup>();
            BuffList = new List<DailyActivityBuff>();
            PeriodList = new List<Period>();
        }

        [ProtoMember(1)]
        public int SourceVersion { get; set; }

        [ProtoMember(2)]
        public int DailyActivityID { get; set; }

        [ProtoMember(3)]
        public string Name { get; set; }

        [ProtoMember(4)]
        public List<TagText> TextList { get; set; }

        [ProtoMember(5)]
        public string Icon { get; set; }

        [ProtoMember(6)]
        public List<Objective> ObjectiveList { get; set; }

        [ProtoMember(7)]
        public List<DailyActivityGroup> GroupList { get; set; }

        [ProtoMember(8)]
        public List<DailyActivityBuff> BuffList { get; set; }

        [ProtoMember(9)]
        public List<Period> PeriodList { get; set; }

        [ProtoMember(10)]
        public int RequireLevel { get; set; }

        public int SourceID { get { return DailyActivityID; } set { DailyActivityID = value; } }

        public string SourceName { get { return Name; } }

        public void Initialize()
        {
            // Objective and buff texts are kept in TextList by list position, as QuestSource does.
            for (int i = 0; i < ObjectiveList.Count; i++)
            {
                // Each objective takes its text from tag "O" plus its index, and its completion
                // text from "OCT" plus its index. The second objective therefore reads "O1" and
                // "OCT1", and reordering the list changes which text it receives.
                ObjectiveList[i].Text = TranslateHelper.LoadText(this, "O" + i);
                ObjectiveList[i].ObjectiveCompleteText = TranslateHelper.LoadText(this, "OCT" + i);
            }
            for (int i = 0; i < BuffList.Count; i++)
            {
                // Buffs use "BT" plus their index the same way. Text is overwritten on every call.
                BuffList[i].Text = TranslateHelper.LoadText(this, "BT" + i);
            }
        }
    }
}
