/*
 * Describes a player as shown on a ranking row, as a protobuf-net contract with fixed wire tags.
 */
namespace Destiny.Game
{
    using System;
    using System.Collections.Generic;
    using ProtoBuf;

    /// <summary>
    /// A player on a ladder.
    /// </summary>
    [ProtoContract]
    public class GamerLadderDisplay
    {
        [ProtoMember(1)]
        public string GamerName;

        [ProtoMember(2)]
        public int HeadIndex;

        [ProtoMember(3)]
        public int AvatarAura;

        [ProtoMember(4)]
        public int Level;

        [ProtoMember(5)]
        public int VIPLevel;

        [ProtoMember(6)]
        public int Fighting;

        [ProtoMember(7)]
        public string GuildName;

        /// <summary>
        /// This list has no initializer, unlike the list fields of the gamer data classes, so
        /// callers must expect null.
        /// </summary>
        [ProtoMember(8)]
        public List<int> DisplayValueList;
    }
}
