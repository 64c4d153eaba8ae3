using ProtoBuf;

namespace Destiny.Game
{
    /// <summary>
    /// An effect a mob model plays during one animation.
    /// </summary>
    [ProtoContract]
    public class AnimateEffect
    {
        [ProtoMember(1)]
        public AnimateType AnimatorName { get; set; }

        [ProtoMember(2)]
        public string EffectPath { get; set; }

        [ProtoMember(3)]
        public int BeginFrame { get; set; }

        [ProtoMember(4)]
        public int DelayAction { get; set; }

        [ProtoMember(5)]
        public string Transform { get; set; }

        [ProtoMember(6)]
        public int Length { get; set; }

        [ProtoMember(7)]
        public string EndAnimate { get; set; }

        /// <summary>
        /// The animator state name this entry belongs to.
        /// </summary>
        public string AnimatorNameToString
        {
            get { return AnimatorName.ToString(); }
        }

        /// <summary>
        /// The effect object spawned for this entry while it plays; not stored.
        /// </summary>
        public UnityEngine.GameObject EffectObject { get; set; }
    }
}
