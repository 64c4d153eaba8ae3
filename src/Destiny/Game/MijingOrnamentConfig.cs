/*
 * Protobuf-net data for one ornament on a secret realm map; Position, Rotation and Scale are kept
 * as strings rather than vectors, and Percent is the only numeric field.
 */
using ProtoBuf;

namespace Destiny.Game
{
    /// <summary>
    /// An ornament placed on a secret realm map.
    /// </summary>
    [ProtoContract]
    public class MijingOrnamentConfig
    {
        [ProtoMember(1)]
        public string Name { get; set; }

        [ProtoMember(2)]
        public string Path { get; set; }

        [ProtoMember(3)]
        public string Position { get; set; }

        [ProtoMember(4)]
        public string Rotation { get; set; }

        [ProtoMember(5)]
        public string Scale { get; set; }

        [ProtoMember(6)]
        public float Percent { get; set; }
    }
}
