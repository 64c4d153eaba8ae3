/*
 * Protobuf-net table row for a thread, holding only its id, its name and a TextList of translated
 * texts; it is keyed by ThreadID through ISource, and the SourceID setter writes ThreadID.
 */
using Destiny.Framework;
using ProtoBuf;
using System.Collections.Generic;

namespace Destiny.Game
{
    /// <summary>
    /// Thread table.
    /// </summary>
    [ProtoContract]
    public class ThreadSource : ISource, ILanguage
    {
        public ThreadSource()
        {
            TextList = new List<TagText>();
        }

        [ProtoMember(1)]
        public int SourceVersion { get; set; }

        [ProtoMember(2)]
        public int ThreadID { get; set; }

        [ProtoMember(3)]
        public string Name { get; set; }

        [ProtoMember(4)]
        public List<TagText> TextList { get; set; }

        public int SourceID { get { return ThreadID; } set { ThreadID = value; } }

        public string SourceName { get { return Name; } }

        public void Initialize()
        {
        }
    }
}
