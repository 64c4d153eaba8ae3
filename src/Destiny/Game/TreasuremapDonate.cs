namespace Destiny.Game
{
    using System;
    using ProtoBuf;

    /// <summary>
    /// One donation to a guild wish.
    /// </summary>
    [ProtoContract]
    public class TreasuremapDonate
    {
        [ProtoMember(1)]
        public Guid GamerID;

        [ProtoMember(2)]
        public int ItemID;
    }
}
