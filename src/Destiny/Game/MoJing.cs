namespace Destiny.Game
{
    using System;
    using ProtoBuf;

    /// <summary>
    /// A magic crystal the gamer owns, by unique id.
    /// </summary>
    [ProtoContract]
    public class MoJing
    {
        [ProtoMember(1)]
        public Guid UniqueID;

        [ProtoMember(2)]
        public int MoJingID;

        [ProtoMember(3)]
        public int Level;

        [ProtoMember(4)]
        public int Exp;
    }
}
