/*
 * Protobuf-net contract pairing an integer ID with a timestamp.
 */
using System;
using ProtoBuf;

namespace Destiny.Game
{
    [ProtoContract]
    public class DateRecord
    {
        public DateRecord()
        {
        }

        [ProtoMember(1)]
        public int ID { get; set; }

        [ProtoMember(2)]
        public System.DateTime Time { get; set; }
    }
}
