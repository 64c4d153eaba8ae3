namespace Destiny.Game
{
    using System;
    using ProtoBuf;

    /// <summary>
    /// Another gamer met on a treasure map expedition.
    /// </summary>
    [ProtoContract]
    public class TreasuremapGamer
    {
        [ProtoMember(1)]
        public Guid GamerID;

        [ProtoMember(2)]
        public string Name;

        [ProtoMember(3)]
        public int Level;

        [ProtoMember(4)]
        public string Avatar;

        public override string ToString()
        {
            return this.GamerID.ToString();
        }
    }
}
