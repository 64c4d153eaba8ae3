using ProtoBuf;

namespace Destiny.Game
{
    /// <summary>
    /// A frame span of one animation that a mob model holds while singing.
    /// </summary>
    [ProtoContract]
    public class AnimateSing
    {
        [ProtoMember(1)]
        public AnimateType Type { get; set; }

        [ProtoMember(2)]
        public int StartFrame { get; set; }

        [ProtoMember(3)]
        public int EndFrame { get; set; }

        [ProtoMember(4)]
        public AnimateSingType SingType { get; set; }
    }
}
