namespace Destiny.Game
{
    using System;
    using ProtoBuf;

    /// <summary>
    /// A reserve slot of the smithy: the item forged in it and when it is done.
    /// </summary>
    [ProtoContract]
    public class SmithyReserve
    {
        [ProtoMember(1)]
        public int Index;

        [ProtoMember(2)]
        public int ItemID;

        [ProtoMember(3)]
        public DateTime CompleteTime;

        [ProtoMember(4)]
        public bool IsSpecial;

        [ProtoMember(5)]
        public bool ForbidFast;

        /// <summary>
        /// What a special reserve yields.
        /// </summary>
        [ProtoMember(6)]
        public Item DropItem;

        public bool IsEmpty { get { return ItemID == 0 && DropItem == null; } }

        public bool IsWorking { get { return !IsEmpty && TimeHelper.GetRemainTime(CompleteTime) > 0; } }

        public bool IsComplete { get { return !IsEmpty && TimeHelper.GetRemainTime(CompleteTime) <= 0; } }
    }
}
