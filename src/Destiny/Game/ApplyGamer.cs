/*
 * Declares a protobuf message that uses public fields rather than properties. Each field is tied
 * to a fixed field number, and data written earlier is read back through those numbers, so they
 * must stay unchanged.
 */
namespace Destiny.Game
{
    using System;
    using ProtoBuf;

    /// <summary>
    /// A player who asked to join the guild.
    /// </summary>
    [ProtoContract]
    public class ApplyGamer
    {
        [ProtoMember(1)]
        public Guid GamerID;

        [ProtoMember(2)]
        public string Name;

        [ProtoMember(3)]
        public string Avatar;

        [ProtoMember(4)]
        public string AvatarAura;

        [ProtoMember(5)]
        public int Level;

        [ProtoMember(6)]
        public int VIPLevel;

        [ProtoMember(7)]
        public int Fighting;

        [ProtoMember(8)]
        public DateTime RequestTime;
    }
}
