namespace Destiny.Game
{
    using System;
    using System.Collections.Generic;
    using ProtoBuf;

    /// <summary>
    /// One good an NPC of a secret realm sells: the item, its price, the stack and who bought it.
    /// </summary>
    [ProtoContract]
    public class MiJingShopItem
    {
        [ProtoMember(1)]
        public int ItemID;

        [ProtoMember(2)]
        public int ItemNumber;

        [ProtoMember(3)]
        public GameValueType CostType;

        [ProtoMember(4)]
        public int CostValue;

        [ProtoMember(5)]
        public int MaxStackNumber;

        [ProtoMember(6)]
        public List<Guid> BuyHistory = new List<Guid>();
    }
}
