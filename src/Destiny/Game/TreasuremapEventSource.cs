/*
 * Describes one treasure map event row that protobuf-net fills from the numbered members. SourceID
 * and SourceName expose the row's key and name to ISource code. The three description properties
 * look their text up again on every read, so nothing is cached.
 */
using Destiny.Framework;
using ProtoBuf;
using System.Collections.Generic;

namespace Destiny.Game
{
    /// <summary>
    /// Treasure map event table.
    /// </summary>
    [ProtoContract]
    public class TreasuremapEventSource : ISource, ILanguage
    {
        public TreasuremapEventSource()
        {
            // Starting with an empty list keeps TextList non-null for the text lookups on a row
            // that carries no texts.
            TextList = new List<TagText>();
        }

        [ProtoMember(1)]
        public int SourceVersion { get; set; }

        [ProtoMember(2)]
        public int TreasuremapEventID { get; set; }

        [ProtoMember(3)]
        public string Name { get; set; }

        [ProtoMember(4)]
        public List<TagText> TextList { get; set; }

        /// <summary>
        /// This property is not serialized and aliases TreasuremapEventID, so writing here changes
        /// the stored key.
        /// </summary>
        public int SourceID { get { return TreasuremapEventID; } set { TreasuremapEventID = value; } }

        public string SourceName { get { return Name; } }

        public void Initialize()
        {
        }

        /// <summary>
        /// The member number fixes the wire field, not the position in the class, so Type is field
        /// 5 even though it is declared after unserialized members.
        /// </summary>
        [ProtoMember(5)]
        public TreasuremapEventType Type { get; set; }

        /// <summary>
        /// Translated texts held in TextList under the tags "D", "WD" (won) and "LD" (lost).
        /// </summary>
        public string Description { get { return TranslateHelper.LoadText(this, "D"); } }

        public string WinDescription { get { return TranslateHelper.LoadText(this, "WD"); } }

        public string LoseDescription { get { return TranslateHelper.LoadText(this, "LD"); } }
    }
}
