/*
 * Holds a guild-feed entry in which a member asks for an item's materials, as a protobuf-net
 * contract that implements IGuildMessage. It carries the member's profile, the wished ItemID, the
 * donations received, a completion flag and its own expiry date besides the feed's HasExpired
 * flag. The Data property resolves ItemID to its ItemSource row through SourceCache on each read,
 * and the message itself never stores that row.
 */
namespace Destiny.Game
{
    using System;
    using System.Collections.Generic;
    using ProtoBuf;

    /// <summary>
    /// A member's wish for an item's materials, and what the others gave to it.
    /// </summary>
    [ProtoContract]
    public class GuildTreasuremapDonateMessage : IGuildMessage
    {
        [ProtoMember(1)]
        public GuildMessageType Type { get; set; }

        [ProtoMember(2)]
        public DateTime Date { get; set; }

        [ProtoMember(3)]
        public bool HasExpired { get; set; }

        [ProtoMember(4)]
        public Guid UniqueID { get; set; }

        [ProtoMember(5)]
        public Guid GamerID { get; set; }

        [ProtoMember(6)]
        public string GamerName { get; set; }

        [ProtoMember(7)]
        public int GamerLevel { get; set; }

        [ProtoMember(8)]
        public int Avatar { get; set; }

        [ProtoMember(9)]
        public int AvatarAura { get; set; }

        [ProtoMember(10)]
        public int VIPLevel { get; set; }

        [ProtoMember(11)]
        public Title Title { get; set; }

        [ProtoMember(12)]
        public int ItemID { get; set; }

        /// <summary>
        /// This has no initializer, so it is null until assigned or filled by deserialization, and
        /// callers must check before adding to it.
        /// </summary>
        [ProtoMember(13)]
        public List<TreasuremapDonate> DonateList { get; set; }

        [ProtoMember(14)]
        public bool HasComplete { get; set; }

        /// <summary>
        /// This date is stored on its own, and nothing here links it to HasExpired.
        /// </summary>
        [ProtoMember(15)]
        public DateTime ExpritedDate { get; set; }

        /// <summary>
        /// The wished item's table row.
        /// </summary>
        public ItemSource Data { get { return Destiny.Framework.SourceCache<ItemSource>.GetSource(ItemID); } }
    }
}
