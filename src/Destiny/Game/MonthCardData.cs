namespace Destiny.Game
{
    using System;
    using ProtoBuf;

    /// <summary>
    /// A month card the gamer holds, by level, and when it ends.
    /// </summary>
    [ProtoContract]
    public class MonthCardData
    {
        [ProtoMember(1)]
        public int CardLevel;

        [ProtoMember(2)]
        public DateTime EndTime;

        [ProtoMember(3)]
        public DateTime StartTime;
    }
}
