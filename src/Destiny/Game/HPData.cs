/*
 * Protobuf-net contracts for HP state and HP changes. HPData keeps doubles, while HPChange keeps
 * long change and total values.
 */
using System;
using ProtoBuf;

namespace Destiny.Game
{
    [ProtoContract]
    public class HPData
    {
        [ProtoMember(1)]
        public HPDataType Type;

        [ProtoMember(2)]
        public int SourceID;

        [ProtoMember(3)]
        public double HPValue;

        [ProtoMember(4)]
        public double RageRatio;

        [ProtoMember(5)]
        public double HPChangeRatio;

    }

    [ProtoContract]
    public class HPChange
    {
        [ProtoMember(1)]
        public HPDataType Type;

        [ProtoMember(2)]
        public int SourceID;

        [ProtoMember(3)]
        public long HPChangeValue;

        [ProtoMember(4)]
        public long HPTotal;
    }

}
