using ProtoBuf;

namespace Destiny.Game
{
    /// <summary>
    /// A secret realm placed on a zone map.
    /// </summary>
    [ProtoContract]
    public class MiJingZoneData
    {
        [ProtoMember(1)]
        public int SecretlandID { get; set; }

        [ProtoMember(2)]
        public int MapX { get; set; }

        [ProtoMember(3)]
        public int MapY { get; set; }
    }
}
