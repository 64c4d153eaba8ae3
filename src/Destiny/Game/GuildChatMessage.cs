/*
 * Wraps a ChatMessage as a guild-feed entry that satisfies IGuildMessage. The copy constructor
 * tags the entry as Chat and dates it by its creation time. This class carries no ProtoContract of
 * its own.
 */
namespace Destiny.Game
{
    using System;

    /// <summary>
    /// A guild chat line in the guild feed: the chat message, dated by its creation time.
    /// </summary>
    public class GuildChatMessage : ChatMessage, IGuildMessage
    {
        public GuildMessageType Type { get; set; }

        public DateTime Date { get; set; }

        public bool HasExpired { get; set; }

        /// <summary>
        /// This leaves Type, Date and HasExpired at their defaults. Callers must set them before
        /// the entry is used in the feed.
        /// </summary>
        public GuildChatMessage()
        {
        }

        /// <summary>
        /// The fields are copied one by one. Any field added to ChatMessage must also be copied
        /// here, or it is lost when a message enters the guild feed. HasExpired is not set, so it
        /// starts false.
        /// </summary>
        public GuildChatMessage(ChatMessage chatMessage)
        {
            Type = GuildMessageType.Chat;
            // The feed Date is taken from CreateTime, so both always hold the same value after
            // this constructor.
            Date = chatMessage.CreateTime;
            GamerID = chatMessage.GamerID;
            GamerName = chatMessage.GamerName;
            Content = chatMessage.Content;
            CreateTime = chatMessage.CreateTime;
            IsSend = chatMessage.IsSend;
            SoundData = chatMessage.SoundData;
            SoundUniqueID = chatMessage.SoundUniqueID;
            Time = chatMessage.Time;
            Mode = chatMessage.Mode;
            SamplingRage = chatMessage.SamplingRage;
            Avatar = chatMessage.Avatar;
            AvatarAura = chatMessage.AvatarAura;
            VIPLevel = chatMessage.VIPLevel;
            GamerLevel = chatMessage.GamerLevel;
            GuildID = chatMessage.GuildID;
        }
    }
}
