/*
 * Holds one protobuf row of the astrology table, with the ISource ID backed by AstrologyID. The
 * constructor starts TextList and DisplayRewardList empty, so a row with no display rewards gives
 * an empty list. Description is looked up by tag in TextList through TranslateHelper.
 */
using Destiny.Framework;
using ProtoBuf;
using System.Collections.Generic;

namespace Destiny.Game
{
    /// <summary>
    /// Astrology table: the rewards an astrology draw can show.
    /// </summary>
    [ProtoContract]
    public class AstrologySource : ISource, ILanguage
    {
        public AstrologySource()
        {
            TextList = new List<TagText>();
            DisplayRewardList = new List<ItemRewardWithChance>();
        }

        [ProtoMember(1)]
        public int SourceVersion { get; set; }

        [ProtoMember(2)]
        public int AstrologyID { get; set; }

        [ProtoMember(3)]
        public string Name { get; set; }

        [ProtoMember(4)]
        public List<TagText> TextList { get; set; }

        [ProtoMember(5)]
        public List<ItemRewardWithChance> DisplayRewardList { get; set; }

        /// <summary>
        /// Setting SourceID writes AstrologyID.
        /// </summary>
        public int SourceID { get { return AstrologyID; } set { AstrologyID = value; } }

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
