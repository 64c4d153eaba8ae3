/*
 * Experience row, serialized with ProtoBuf: a type and a list of level entries. ExpTable starts
 * empty. SourceID maps to ExpID. Initialize does nothing.
 */
using Destiny.Framework;
using ProtoBuf;
using System.Collections.Generic;

namespace Destiny.Game
{
    /// <summary>
    /// Experience table: the experience curve of one kind of levelling.
    /// </summary>
    [ProtoContract]
    public class ExpSource : ISource
    {
        public ExpSource()
        {
            ExpTable = new List<LevelExp>();
        }

        [ProtoMember(1)]
        public int SourceVersion { get; set; }

        [ProtoMember(2)]
        public int ExpID { get; set; }

        [ProtoMember(3)]
        public string Name { get; set; }

        [ProtoMember(4)]
        public ExpType Type { get; set; }

        /// <summary>
        /// Entries keep the order they were stored in. This class neither sorts nor checks them.
        /// </summary>
        [ProtoMember(5)]
        public List<LevelExp> ExpTable { get; set; }

        public int SourceID { get { return ExpID; } set { ExpID = value; } }

        public string SourceName { get { return Name; } }

        public void Initialize()
        {
        }
    }
}
