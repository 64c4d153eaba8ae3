/*
 * Holds one treasure map row that protobuf-net reads: a tagged text list plus the hero count,
 * money and AdvanceFighting values, stored as plain numbers with no checks here. SourceID and
 * SourceName expose the key and name to ISource code.
 */
using Destiny.Framework;
using ProtoBuf;
using System.Collections.Generic;

namespace Destiny.Game
{
    /// <summary>
    /// Treasure map table: what an exploration asks of the player.
    /// </summary>
    [ProtoContract]
    public class TreasuremapSource : ISource, ILanguage
    {
        public TreasuremapSource()
        {
            // Keeps TextList non-null, so Description can be read on a row that has no texts.
            TextList = new List<TagText>();
        }

        [ProtoMember(1)]
        public int SourceVersion { get; set; }

        [ProtoMember(2)]
        public int TreasuremapID { get; set; }

        [ProtoMember(3)]
        public string Name { get; set; }

        [ProtoMember(4)]
        public List<TagText> TextList { get; set; }

        /// <summary>
        /// Field numbers 1 to 7 identify the members in stored data; renumbering one would load
        /// existing data into the wrong member.
        /// </summary>
        [ProtoMember(5)]
        public int RequireHeroNumber { get; set; }

        [ProtoMember(6)]
        public int RequireMoney { get; set; }

        [ProtoMember(7)]
        public int AdvanceFighting { get; set; }

        /// <summary>
        /// This is an unserialized alias of TreasuremapID: reads and writes go straight through to
        /// it.
        /// </summary>
        public int SourceID { get { return TreasuremapID; } set { TreasuremapID = value; } }

        public string SourceName { get { return Name; } }

        public void Initialize()
        {
        }

        /// <summary>
        /// Translated text held in TextList under the tag "D".
        /// </summary>
        public string Description
        {
            get { return TranslateHelper.LoadText(this, "D"); }
        }
    }
}
