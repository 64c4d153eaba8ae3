namespace Destiny.Game
{
    using ProtoBuf;

    /// <summary>
    /// A feature buff active in a money house, by the key of the house's feature buff.
    /// </summary>
    [ProtoContract]
    public class HouseBuff
    {
        [ProtoMember(1)]
        public string Key;
    }
}
