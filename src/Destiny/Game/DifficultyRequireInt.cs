using ProtoBuf;

namespace Destiny.Game
{
    /// <summary>
    /// A number required at one difficulty level.
    /// </summary>
    [ProtoContract]
    public class DifficultyRequireInt
    {
        [ProtoMember(1)]
        public int DifficultyLevel { get; set; }

        [ProtoMember(2)]
        public int Require { get; set; }
    }
}
