/*
 * Follower row, serialized with ProtoBuf and translated through TextList. The constructor creates
 * TextList and TalkList empty. SourceID maps to the property named ExpID, not to a FollowerID.
 * Initialize does nothing.
 */
using Destiny.Framework;
using ProtoBuf;
using System.Collections.Generic;

namespace Destiny.Game
{
    /// <summary>
    /// Follower table: the creatures that follow the player on the map.
    /// </summary>
    [ProtoContract]
    public class FollowerSource : ISource, ILanguage
    {
        public FollowerSource()
        {
            TextList = new List<TagText>();
            TalkList = new List<FollowerTalk>();
        }

        [ProtoMember(1)]
        public int SourceVersion { get; set; }

        [ProtoMember(2)]
        public int ExpID { get; set; }

        [ProtoMember(3)]
        public string Name { get; set; }

        [ProtoMember(4)]
        public int MobID { get; set; }

        [ProtoMember(5)]
        public List<TagText> TextList { get; set; }

        [ProtoMember(6)]
        public int TownID { get; set; }

        [ProtoMember(7)]
        public string Icon { get; set; }

        [ProtoMember(8)]
        public List<FollowerTalk> TalkList { get; set; }

        /// <summary>
        /// Read together with TalkList. This class only stores it.
        /// </summary>
        [ProtoMember(9)]
        public int TalkCD { get; set; }

        [ProtoMember(10)]
        public float ZoneScale { get; set; }

        /// <summary>
        /// Reads and writes ExpID, so a row's ID is whatever ExpID holds.
        /// </summary>
        public int SourceID { get { return ExpID; } set { ExpID = value; } }

        public string SourceName { get { return Name; } }

        public void Initialize()
        {
        }
    }
}
