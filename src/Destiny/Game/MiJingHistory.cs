namespace Destiny.Game
{
    using System;
    using ProtoBuf;

    /// <summary>
    /// The gamer's record of one secret realm run: how often it was entered today.
    /// </summary>
    [ProtoContract]
    public class MiJingHistory
    {
        [ProtoMember(1)]
        public Guid UniqueID;

        [ProtoMember(2)]
        public int MiJingID;

        [ProtoMember(3)]
        public int DailyTimes;

        [ProtoMember(4)]
        public bool HasPickCard;
    }
}
