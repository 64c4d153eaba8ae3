namespace Destiny.Game
{
    using System.Collections.Generic;
    using ProtoBuf;

    /// <summary>
    /// The current floor of the void tower: what kind it is, the chosen opponent and the buffs on sale.
    /// </summary>
    [ProtoContract]
    public class VoidTest
    {
        [ProtoMember(1)]
        public VoidTestFloorType Type;

        [ProtoMember(2)]
        public VoidTestOpponent Opponent;

        [ProtoMember(3)]
        public List<VoidTestBuffSale> BuffSaleList = new List<VoidTestBuffSale>();

        [ProtoMember(4)]
        public VoidTestChest Chest;

        [ProtoMember(5)]
        public bool HasPassed;
    }
}
