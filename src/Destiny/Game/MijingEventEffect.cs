using ProtoBuf;

namespace Destiny.Game
{
    /// <summary>
    /// The animation, effect and sound of one step of a secret realm map event.
    /// </summary>
    [ProtoContract]
    public class MijingEventEffect
    {
        [ProtoMember(1)]
        public string Animate { get; set; }

        [ProtoMember(2)]
        public string Effect { get; set; }

        [ProtoMember(3)]
        public float EffectTime { get; set; }

        [ProtoMember(4)]
        public string SoundID { get; set; }

        [ProtoMember(5)]
        public int PosType { get; set; }
    }
}
