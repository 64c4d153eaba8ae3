namespace Destiny.Game
{
    using ProtoBuf;

    /// <summary>
    /// One purchase of gold with diamonds: what it cost, the gold got and the critical ratio.
    /// </summary>
    [ProtoContract]
    public class BuyMoneyReward
    {
        [ProtoMember(1)]
        public int RMBCost;

        [ProtoMember(2)]
        public int Money;

        [ProtoMember(3)]
        public int Ratio;
    }
}
