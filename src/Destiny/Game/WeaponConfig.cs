using ProtoBuf;

namespace Destiny.Game
{
    /// <summary>
    /// A weapon model attached to a mob model.
    /// </summary>
    [ProtoContract]
    public class WeaponConfig
    {
        [ProtoMember(1)]
        public string ModelName { get; set; }

        [ProtoMember(2)]
        public string WeaponName { get; set; }
    }
}
