/*
 * Protobuf contract pairing a type label string with a raw byte payload.
 */
using ProtoBuf;

namespace Destiny.Framework
{
    [ProtoContract]
    public class SourceData
    {
        [ProtoMember(1)]
        public string Type;
        [ProtoMember(2)]
        public byte[] Data;
    }
}
