namespace Destiny.Game
{
    using ProtoBuf;

    /// <summary>
    /// Whether the VIP reward of one level and type was bought.
    /// </summary>
    [ProtoContract]
    public class VIPBuyHistory
    {
        [ProtoMember(1)]
        public int VIPLevel;

        [ProtoMember(2)]
        public VIPRewardType Type;

        [ProtoMember(3)]
        public bool HasBought;
    }
}
