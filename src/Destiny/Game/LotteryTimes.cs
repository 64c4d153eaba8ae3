namespace Destiny.Game
{
    using ProtoBuf;

    /// <summary>
    /// How many times a lottery (or one of its draw sizes) has been drawn.
    /// </summary>
    [ProtoContract]
    public class LotteryTimes
    {
        [ProtoMember(1)]
        public int LotteryID;

        [ProtoMember(2)]
        public int DrawTimes;

        [ProtoMember(3)]
        public int Times;
    }
}
