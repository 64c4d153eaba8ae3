namespace Destiny.Game
{
    using System.Collections.Generic;
    using ProtoBuf;

    /// <summary>
    /// A person met in a secret realm room: what kind it is, whether it has been met or hidden, and its wares.
    /// </summary>
    [ProtoContract]
    public class MiJingNPC : IMiJingEvent
    {
        [ProtoMember(1)]
        public string Tag { get; set; }

        [ProtoMember(2)]
        public MiJingEventType Type
        {
            get { return MiJingEventType.NPC; }
            set { }
        }

        [ProtoMember(3)]
        public int RoomID { get; set; }

        [ProtoMember(4)]
        public MiJingNPCType NPCType;

        [ProtoMember(5)]
        public bool HasTriggered;

        [ProtoMember(6)]
        public bool IsHidden;

        [ProtoMember(7)]
        public List<MiJingShopItem> ShopItemList = new List<MiJingShopItem>();
    }
}
