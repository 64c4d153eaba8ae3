using ProtoBuf;

namespace Destiny.Game
{
    /// <summary>
    /// A frame span of one animation that a mob model repeats.
    /// </summary>
    [ProtoContract]
    public class AnimateRepeat
    {
        [ProtoMember(1)]
        public AnimateType Type { get; set; }

        [ProtoMember(2)]
        public int StartFrame { get; set; }

        [ProtoMember(3)]
        public int EndFrame { get; set; }

        [ProtoMember(4)]
        public int RepeatTimes { get; set; }

        [ProtoMember(5)]
        public float Speed { get; set; }

        /// <summary>
        /// The animator state name this entry belongs to.
        /// </summary>
        public string AnimatorNameToString
        {
            get { return Type.ToString(); }
        }
    }
}
