namespace Destiny.Game
{
    using System.Collections.Generic;
    using ProtoBuf;

    /// <summary>
    /// What one fight of a copy sweep dropped: its number, the values and the items.
    /// </summary>
    [ProtoContract]
    public class CopyAutoDrop
    {
        [ProtoMember(1)]
        public int Times;

        [ProtoMember(2)]
        public List<GameValue> ValueList = new List<GameValue>();

        [ProtoMember(3)]
        public List<Item> ItemList = new List<Item>();
    }
}
