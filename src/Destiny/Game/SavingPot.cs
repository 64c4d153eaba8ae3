namespace Destiny.Game
{
    using System.Collections.Generic;
    using ProtoBuf;

    /// <summary>
    /// The month card's saving pot: the items and values saved up for the holder.
    /// </summary>
    [ProtoContract]
    public class SavingPot
    {
        [ProtoMember(1)]
        public List<Item> ItemList = new List<Item>();

        [ProtoMember(2)]
        public List<GameValue> ValueList = new List<GameValue>();

        public bool IsEmpty { get { return ItemList.Count == 0 && ValueList.Count == 0; } }
    }
}
