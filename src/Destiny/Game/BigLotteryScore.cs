namespace Destiny.Game
{
    using ProtoBuf;

    /// <summary>
    /// The score gathered towards a lottery's big reward.
    /// </summary>
    [ProtoContract]
    public class BigLotteryScore
    {
        [ProtoMember(1)]
        public int LotteryID;

        [ProtoMember(2)]
        public int Score;
    }
}
