using ProtoBuf;

namespace Destiny.Game
{
    /// <summary>
    /// An event frame of one animation of a mob model.
    /// </summary>
    [ProtoContract]
    public class AnimateEvent
    {
        [ProtoMember(1)]
        public AnimateType AnimatorName { get; set; }

        [ProtoMember(2)]
        public int Frame { get; set; }

        /// <summary>
        /// The animator state name this entry belongs to.
        /// </summary>
        public string AnimatorNameToString
        {
            get { return AnimatorName.ToString(); }
        }
    }
}
