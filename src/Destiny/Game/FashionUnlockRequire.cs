namespace Destiny.Game
{
    using System.Collections.Generic;
    using Destiny.Framework;
    using ProtoBuf;

    /// <summary>
    /// One condition that unlocks a fashion, with its texts.
    /// </summary>
    [ProtoContract]
    public class FashionUnlockRequire
    {
        [ProtoMember(1)]
        public UnlockMode Mode { get; set; }

        [ProtoMember(2)]
        public string Value { get; set; }

        [ProtoMember(3)]
        public List<TagText> TextList { get; set; } = new List<TagText>();

        /// <summary>
        /// Translated text held in TextList under the tag "D", empty without one.
        /// </summary>
        public string Description
        {
            get
            {
                TagText text = TextList.Find(t => t.Tag == "D");
                return text == null ? string.Empty : text.Text;
            }
        }
    }
}
