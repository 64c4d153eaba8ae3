namespace Destiny.Game
{
    using System;
    using System.Collections.Generic;
    using ProtoBuf;

    /// <summary>
    /// The gamer's secret realms: the slots, the running realm and the daily key forging count.
    /// </summary>
    [ProtoContract]
    public class GamerMiJingData
    {
        [ProtoMember(1)]
        public List<MiJingSlotInfo> SlotList = new List<MiJingSlotInfo>();

        [ProtoMember(2)]
        public Guid CurrentMiJingID;

        [ProtoMember(3)]
        public int DailyForgeTreasureKeyTimes;

        [ProtoMember(4)]
        public AutoMiJingData AutoMiJingData = new AutoMiJingData();
    }
}
