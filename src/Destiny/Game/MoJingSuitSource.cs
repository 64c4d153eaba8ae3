/*
 * Protobuf-net table row for a MoJing suit: the MoJing ids that form it, attributes and abilities
 * per rank, icon, order, a PvP flag and redirection sources, keyed by MoJingSuitID through
 * ISource.
 */
using Destiny.Framework;
using ProtoBuf;
using System.Collections.Generic;

namespace Destiny.Game
{
    /// <summary>
    /// MoJing suit table: suit attributes and abilities by rank.
    /// </summary>
    [ProtoContract]
    public class MoJingSuitSource : ISource, ILanguage
    {
        public MoJingSuitSource()
        {
            TextList = new List<TagText>();
            MoJingList = new List<int>();
            RankAttributeList = new List<MoJingSuitAttribute>();
            RankAbilityList = new List<MoJingSuitAbility>();
            // All five lists start empty, so callers can iterate them without null checks.
            FromList = new List<Redirection>();
        }

        [ProtoMember(1)]
        public int SourceVersion { get; set; }

        [ProtoMember(2)]
        public int MoJingSuitID { get; set; }

        [ProtoMember(3)]
        public string Name { get; set; }

        [ProtoMember(4)]
        public List<TagText> TextList { get; set; }

        [ProtoMember(5)]
        public List<int> MoJingList { get; set; }

        [ProtoMember(6)]
        public List<MoJingSuitAttribute> RankAttributeList { get; set; }

        [ProtoMember(7)]
        public List<MoJingSuitAbility> RankAbilityList { get; set; }

        [ProtoMember(8)]
        public string Icon { get; set; }

        [ProtoMember(9)]
        public List<Redirection> FromList { get; set; }

        public int SourceID { get { return MoJingSuitID; } set { MoJingSuitID = value; } }

        public string SourceName { get { return Name; } }

        public void Initialize()
        {
        }

        /// <summary>
        /// Order and IsPvP come after Initialize in the class but still serialize as tags 10 and
        /// 11; the tag, not the place in the class, sets the wire layout.
        /// </summary>
        [ProtoMember(10)]
        public int Order { get; set; }

        [ProtoMember(11)]
        public bool IsPvP { get; set; }
    }
}
