/*
 * Protobuf-net table row for one MoJing item: type, rarity, level limits, experience table, rank,
 * material limit, PvP flag and the prefix groups tied to it, keyed by MoJingID through ISource.
 * Description and Brief are not serialized fields; TranslateHelper reads them from and writes them
 * into TextList under fixed tags, so TextList has to stay serialized for those texts to survive.
 */
using Destiny.Framework;
using ProtoBuf;
using System.Collections.Generic;

namespace Destiny.Game
{
    /// <summary>
    /// MoJing table.
    /// </summary>
    [ProtoContract]
    public class MoJingSource : ISource, ILanguage
    {
        public MoJingSource()
        {
            TextList = new List<TagText>();
            // Both lists start empty, so a row with no texts or prefix groups reads as empty
            // lists, not null.
            MoJingPrefixGroupIDList = new List<int>();
        }

        [ProtoMember(1)]
        public int SourceVersion { get; set; }

        [ProtoMember(2)]
        public int MoJingID { get; set; }

        [ProtoMember(3)]
        public string Name { get; set; }

        [ProtoMember(4)]
        public string Icon { get; set; }

        [ProtoMember(5)]
        public MoJingType Type { get; set; }

        [ProtoMember(6)]
        public List<TagText> TextList { get; set; }

        [ProtoMember(7)]
        public int MaxLevel { get; set; }

        [ProtoMember(8)]
        public Rarity Rarity { get; set; }

        [ProtoMember(9)]
        public int RequireLevel { get; set; }

        [ProtoMember(10)]
        public int ExpTableID { get; set; }

        [ProtoMember(11)]
        public int RootID { get; set; }

        [ProtoMember(12)]
        public List<int> MoJingPrefixGroupIDList { get; set; }

        [ProtoMember(13)]
        public int Rank { get; set; }

        [ProtoMember(14)]
        public int MaxMaterialTimes { get; set; }

        [ProtoMember(15)]
        public bool IsPvP { get; set; }

        public int SourceID { get { return MoJingID; } set { MoJingID = value; } }

        public string SourceName { get { return Name; } }

        public void Initialize()
        {
        }

        /// <summary>
        /// Translated text held in TextList under the tag "D".
        /// </summary>
        public string Description
        {
            // Getter and setter must use the same tag; a different tag on one side would read text
            // the other never wrote.
            get { return TranslateHelper.LoadText(this, "D"); }
            set { TranslateHelper.SaveText(this, "D", value); }
        }

        /// <summary>
        /// Translated text held in TextList under the tag "B".
        /// </summary>
        public string Brief
        {
            get { return TranslateHelper.LoadText(this, "B"); }
            set { TranslateHelper.SaveText(this, "B", value); }
        }
    }
}
