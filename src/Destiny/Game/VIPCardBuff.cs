namespace Destiny.Game
{
    using ProtoBuf;

    /// <summary>
    /// A buff a month card gives: its type and value in percent.
    /// </summary>
    [ProtoContract]
    public class VIPCardBuff
    {
        [ProtoMember(1)]
        public VIPBuffType Type;

        [ProtoMember(2)]
        public int Value;

        public VIPCardBuff()
        {
        }

        public VIPCardBuff(VIPBuffType type, int value)
        {
            this.Type = type;
            this.Value = value;
        }
    }
}
