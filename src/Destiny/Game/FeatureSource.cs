/*
 * Feature row, serialized with ProtoBuf and translated through TextList, which the constructor
 * creates empty. SourceID maps to FeatureID and SourceName to Name. Initialize does nothing.
 */
using Destiny.Framework;
using ProtoBuf;
using System.Collections.Generic;

namespace Destiny.Game
{
    /// <summary>
    /// Feature table.
    /// </summary>
    [ProtoContract]
    public class FeatureSource : ISource, ILanguage
    {
        public FeatureSource()
        {
            TextList = new List<TagText>();
        }

        [ProtoMember(1)]
        public int SourceVersion { get; set; }

        [ProtoMember(2)]
        public int FeatureID { get; set; }

        [ProtoMember(3)]
        public string Name { get; set; }

        [ProtoMember(4)]
        public FeatureType Type { get; set; }

        [ProtoMember(5)]
        public int Level { get; set; }

        [ProtoMember(6)]
        public string Icon { get; set; }

        [ProtoMember(7)]
        public List<TagText> TextList { get; set; }

        public int SourceID { get { return FeatureID; } set { FeatureID = value; } }

        public string SourceName { get { return Name; } }

        public void Initialize()
        {
        }

        /// <summary>
        /// Translated text held in TextList under the tag "D".
        /// </summary>
        public string Description
        {
            // Not cached, so each read translates the tag "D" text again.
            get { return TranslateHelper.LoadText(this, "D"); }
        }
    }
}
