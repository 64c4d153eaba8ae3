using ProtoBuf;

namespace Destiny.Game
{
    /// <summary>
    /// A battle variable an ability changes.
    /// </summary>
    [ProtoContract]
    public class ModifyVar
    {
        [ProtoMember(1)]
        public BattleVar Type { get; set; }

        [ProtoMember(2)]
        public int Value { get; set; }
    }
}
