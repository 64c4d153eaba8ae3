namespace Destiny.Game
{
    using System;
    using System.Collections.Generic;
    using ProtoBuf;

    /// <summary>
    /// A guild event: who did what (join, leave, title change, point battle...). Data holds the event's values joined by '_'.
    /// </summary>
    [ProtoContract]
    public class GuildOperateMessage : IGuildMessage
    {
        [ProtoMember(1)]
        public GuildMessageType Type { get; set; }

        [ProtoMember(2)]
        public DateTime Date { get; set; }

        [ProtoMember(3)]
        public bool HasExpired { get; set; }

        [ProtoMember(4)]
        public Guid GamerID { get; set; }

        [ProtoMember(5)]
        public string OperatorGamerName { get; set; }

        [ProtoMember(6)]
        public string Data { get; set; }
    }
}
