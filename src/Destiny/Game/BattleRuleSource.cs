/*
 * Battle rule row, serialized with ProtoBuf, holding translated texts and two condition lists.
 * SourceID maps to BattleRuleID and SourceName to Name. Initialize does nothing.
 */
using Destiny.Framework;
using ProtoBuf;
using System.Collections.Generic;

namespace Destiny.Game
{
    /// <summary>
    /// Battle rule table: the win and lose conditions of a battle.
    /// </summary>
    [ProtoContract]
    public class BattleRuleSource : ISource, ILanguage
    {
        /// <summary>
        /// Creating the lists here keeps them empty rather than null when a row has no texts or
        /// conditions.
        /// </summary>
        public BattleRuleSource()
        {
            TextList = new List<TagText>();
            WinConditionList = new List<BattleRuleCondition>();
            LoseConditionList = new List<BattleRuleCondition>();
        }

        [ProtoMember(1)]
        public int SourceVersion { get; set; }

        [ProtoMember(2)]
        public int BattleRuleID { get; set; }

        [ProtoMember(3)]
        public string Name { get; set; }

        [ProtoMember(4)]
        public List<TagText> TextList { get; set; }

        [ProtoMember(5)]
        public List<BattleRuleCondition> WinConditionList { get; set; }

        [ProtoMember(6)]
        public List<BattleRuleCondition> LoseConditionList { get; set; }

        public int SourceID { get { return BattleRuleID; } set { BattleRuleID = value; } }

        public string SourceName { get { return Name; } }

        public void Initialize()
        {
        }
    }
}
