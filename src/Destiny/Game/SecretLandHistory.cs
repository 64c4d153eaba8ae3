namespace Destiny.Game
{
    using System;
    using ProtoBuf;

    /// <summary>
    /// The gamer's record of one secret land (one instance of it when the unique id is set).
    /// </summary>
    [ProtoContract]
    public class SecretLandHistory
    {
        [ProtoMember(1)]
        public int SecretLandID;

        [ProtoMember(2)]
        public Guid SecretLandUniqueID;

        [ProtoMember(3)]
        public int StarLevel;

        [ProtoMember(4)]
        public int TotalWinTimes;

        [ProtoMember(5)]
        public DateTime LastFinishTime;

        [ProtoMember(6)]
        public int SpanFinishTimes;

        [ProtoMember(7)]
        public int DailyTimes;
    }
}
