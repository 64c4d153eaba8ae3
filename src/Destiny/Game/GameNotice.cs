namespace Destiny.Game
{
    using System;
    using ProtoBuf;

    /// <summary>
    /// A server notice shown in the scrolling banner between its start and end time.
    /// </summary>
    [ProtoContract]
    public class GameNotice
    {
        [ProtoMember(1)]
        public Guid UniqueID;

        [ProtoMember(2)]
        public GameNoticeType Type;

        [ProtoMember(3)]
        public string Content;

        [ProtoMember(4)]
        public DateTime StartTime;

        [ProtoMember(5)]
        public DateTime EndTime;
    }
}
