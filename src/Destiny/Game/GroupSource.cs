/*
 * Defines one row of the hero-group table, loaded through protobuf-net and exposed through ISource
 * and ILanguage. A row pairs basic-role requirements with a list of ability IDs and a required
 * level. Its translated description comes from TextList through TranslateHelper, and SourceID and
 * SourceName alias GroupID and Name.
 */
using Destiny.Framework;
using ProtoBuf;
using System.Collections.Generic;

namespace Destiny.Game
{
    /// <summary>
    /// Hero group table: group bonuses by basic role.
    /// </summary>
    [ProtoContract]
    public class GroupSource : ISource, ILanguage
    {
        /// <summary>
        /// All three lists are created here, so rows loaded with no entries still give empty lists
        /// to callers.
        /// </summary>
        public GroupSource()
        {
            BasicRoleRequirementList = new List<BasicRoleRequirementConfig>();
            TextList = new List<TagText>();
            AbilityList = new List<int>();
        }

        [ProtoMember(1)]
        public int SourceVersion { get; set; }

        [ProtoMember(2)]
        public int GroupID { get; set; }

        [ProtoMember(3)]
        public string Name { get; set; }

        [ProtoMember(4)]
        public List<BasicRoleRequirementConfig> BasicRoleRequirementList { get; set; }

        [ProtoMember(5)]
        public List<TagText> TextList { get; set; }

        [ProtoMember(6)]
        public List<int> AbilityList { get; set; }

        [ProtoMember(7)]
        public int RequireLevel { get; set; }

        /// <summary>
        /// Setting SourceID writes GroupID. Only GroupID is serialized.
        /// </summary>
        public int SourceID { get { return GroupID; } set { GroupID = value; } }

        public string SourceName { get { return Name; } }

        public void Initialize()
        {
        }

        /// <summary>
        /// Translated text held in TextList under the tag "D".
        /// </summary>
        public string Description
        {
            // This is looked up on every read and never cached, so it follows whatever TextList
            // holds at that moment.
            get { return TranslateHelper.LoadText(this, "D"); }
        }
    }
}
