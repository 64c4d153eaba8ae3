namespace Destiny.Game
{
    using System;
    using System.Collections.Generic;
    using ProtoBuf;

    /// <summary>
    /// The steps the gamer has bought in one "buy diamonds with money" activity.
    /// </summary>
    [ProtoContract]
    public class RMBBuyRMBHistory
    {
        [ProtoMember(1)]
        public Guid UniqueID;

        [ProtoMember(2)]
        public List<DateRecord> StepList = new List<DateRecord>();
    }
}
