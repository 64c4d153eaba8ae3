using ProtoBuf;

namespace Destiny.Game
{
    /// <summary>
    /// The experience of one level of an experience curve.
    /// </summary>
    [ProtoContract]
    public class LevelExp
    {
        [ProtoMember(1)]
        public int Level { get; set; }

        [ProtoMember(2)]
        public int CurrentLevelValue { get; set; }

        [ProtoMember(3)]
        public int TotalValue { get; set; }
    }
}
