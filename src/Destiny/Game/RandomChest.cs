namespace Destiny.Game
{
    using ProtoBuf;

    /// <summary>
    /// A chest a copy may drop at random: what it holds, its two values and how many drop.
    /// </summary>
    [ProtoContract]
    public class RandomChest
    {
        [ProtoMember(1)]
        public ChestType Type;

        [ProtoMember(2)]
        public int Value1;

        [ProtoMember(3)]
        public int Value2;

        [ProtoMember(4)]
        public int MinNumber;

        [ProtoMember(5)]
        public int MaxNumber;
    }
}
