using ProtoBuf;

namespace Destiny.Game
{
    /// <summary>
    /// A card drop of a secret realm by level range.
    /// </summary>
    [ProtoContract]
    public class MiJingCardConfig
    {
        [ProtoMember(1)]
        public MiJingCardType Type { get; set; }

        [ProtoMember(2)]
        public int LevelMin { get; set; }

        [ProtoMember(3)]
        public int LevelMax { get; set; }

        [ProtoMember(4)]
        public int DropGroupID { get; set; }
    }
}
