namespace Destiny.Game
{
    using System;
    using System.Collections.Generic;
    using ProtoBuf;

    /// <summary>
    /// A guild chat line in the guild feed.
    /// </summary>
    [ProtoContract]
    public class GuildChatMessage : IGuildMessage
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
        public string Content { get; set; }

        public GuildChatMessage()
        {
        }

        public GuildChatMessage(ChatMessage chatMessage)
        {
            Type = GuildMessageType.Chat;
            Date = chatMessage.CreateTime;
            GamerID = chatMessage.GamerID;
            Content = chatMessage.Content;
        }
    }
}
