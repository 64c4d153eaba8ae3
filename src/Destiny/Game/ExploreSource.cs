/*
 * Explore row, serialized with ProtoBuf: a type, raw string values and translated texts. Both
 * lists start empty. SourceID maps to ExploreID and SourceName to Name. Initialize does nothing.
 */
using Destiny.Framework;
using ProtoBuf;
using System.Collections.Generic;

namespace Destiny.Game
{
    /// <summary>
    /// Explore table.
    /// </summary>
    [ProtoContract]
    public class ExploreSource : ISource, ILanguage
    {
        public ExploreSource()
        {
            Value = new List<string>();
            TextList = new List<TagText>();
        }

        [ProtoMember(1)]
        public int SourceVersion { get; set; }

        [ProtoMember(2)]
        public int ExploreID { get; set; }

        [ProtoMember(3)]
        public string Name { get; set; }

        [ProtoMember(4)]
        public ExploreType Type { get; set; }

        /// <summary>
        /// Stored as raw strings. This class does not parse them by Type.
        /// </summary>
        [ProtoMember(5)]
        public List<string> Value { get; set; }

        [ProtoMember(6)]
        public List<TagText> TextList { get; set; }

        public int SourceID { get { return ExploreID; } set { ExploreID = value; } }

        public string SourceName { get { return Name; } }

        public void Initialize()
        {
        }
    }
}
