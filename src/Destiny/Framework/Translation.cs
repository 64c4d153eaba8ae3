/*
 * Protobuf contract for one source item's translated name and its tagged texts. The constructor
 * starts TextList as an empty list.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Destiny.Framework
{
    [ProtoContract]
    public class Translation
        : ILanguage
    {
        public Translation()
        {
            this.TextList = new List<TagText>();
        }

        [ProtoMember(1)]
        public int SourceID { get; set; }

        [ProtoMember(2)]
        public string Name { get; set; }

        [ProtoMember(3)]
        public List<TagText> TextList { get; set; }
    }
}
