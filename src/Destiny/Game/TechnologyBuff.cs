namespace Destiny.Game
{
    using ProtoBuf;

    /// <summary>
    /// The gamer's total of one kind of technology buff.
    /// </summary>
    [ProtoContract]
    public class TechnologyBuff
    {
        [ProtoMember(1)]
        public TechnologyBuffType Type;

        [ProtoMember(2)]
        public int Value;
    }
}
