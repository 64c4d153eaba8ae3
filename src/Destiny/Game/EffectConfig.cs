using ProtoBuf;

namespace Destiny.Game
{
    /// <summary>
    /// An effect a mob model shows for some turns.
    /// </summary>
    [ProtoContract]
    public class EffectConfig
    {
        [ProtoMember(1)]
        public EffectType Type { get; set; }

        [ProtoMember(2)]
        public string ModelPath { get; set; }

        [ProtoMember(3)]
        public int LastTurn { get; set; }

        [ProtoMember(4)]
        public string BindTransform { get; set; }
    }
}
