namespace Destiny.Game
{
    using ProtoBuf;

    /// <summary>
    /// A crystal setup of a hero (normal or PvP) and whether it is in effect.
    /// </summary>
    [ProtoContract]
    public class MoJingConfig
    {
        [ProtoMember(1)]
        public MoJingConfigType Type;

        [ProtoMember(2)]
        public bool IsEffect;
    }
}
