namespace Destiny.Game
{
    using System;
    using ProtoBuf;

    /// <summary>
    /// When a lottery's draw size is next free.
    /// </summary>
    [ProtoContract]
    public class LotteryFreeDrawTime
    {
        [ProtoMember(1)]
        public int LotteryID;

        [ProtoMember(2)]
        public int DrawTimes;

        [ProtoMember(3)]
        public DateTime Date;
    }
}
