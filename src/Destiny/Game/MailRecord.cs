namespace Destiny.Game
{
    using System;
    using System.Collections.Generic;
    using ProtoBuf;

    /// <summary>
    /// A mail of the gamer: its template, the values the template shows, its reward and state.
    /// </summary>
    [ProtoContract]
    public class MailRecord
    {
        [ProtoMember(1)]
        public Guid UniqueID;

        [ProtoMember(2)]
        public Guid MailTemplateID;

        [ProtoMember(3)]
        public int SourceID;

        [ProtoMember(4)]
        public List<string> Data;

        [ProtoMember(5)]
        public Reward Reward;

        [ProtoMember(6)]
        public bool HasRead;

        [ProtoMember(7)]
        public bool HasReward;

        [ProtoMember(8)]
        public bool HasRewarded;

        [ProtoMember(9)]
        public DateTime LastUpdateTime;
    }
}
