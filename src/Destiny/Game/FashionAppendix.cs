namespace Destiny.Game
{
    using ProtoBuf;

    /// <summary>
    /// A model a fashion adds, by name and mob.
    /// </summary>
    [ProtoContract]
    public class FashionAppendix
    {
        [ProtoMember(1)]
        public string AppendixName { get; set; }

        [ProtoMember(2)]
        public int MobID { get; set; }
    }
}
