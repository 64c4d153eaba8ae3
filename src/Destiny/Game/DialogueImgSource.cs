/*
 * Dialogue image row, serialized with ProtoBuf. ListComponent is created empty in the constructor.
 * SourceID maps to ImgID and SourceName to Name. Initialize does nothing.
 */
using Destiny.Framework;
using ProtoBuf;
using System.Collections.Generic;

namespace Destiny.Game
{
    /// <summary>
    /// Dialogue image table: the picture pieces shown beside a dialogue.
    /// </summary>
    [ProtoContract]
    public class DialogueImgSource : ISource
    {
        public DialogueImgSource()
        {
            ListComponent = new List<DialogueImgComponent>();
        }

        [ProtoMember(1)]
        public int SourceVersion { get; set; }

        [ProtoMember(2)]
        public int ImgID { get; set; }

        [ProtoMember(3)]
        public string Name { get; set; }

        [ProtoMember(4)]
        public int MobID { get; set; }

        [ProtoMember(5)]
        public List<DialogueImgComponent> ListComponent { get; set; }

        /// <summary>
        /// Tag 6 sits after the component list on the wire, whatever its place in the source.
        /// </summary>
        [ProtoMember(6)]
        public int ImgSeq { get; set; }

        public int SourceID { get { return ImgID; } set { ImgID = value; } }

        public string SourceName { get { return Name; } }

        public void Initialize()
        {
        }
    }
}
