// Stands in for the engine's animation curves: AnimationCurve and Keyframe.
using System;

namespace UnityEngine
{
    public struct Keyframe
    {
        public float time;
        public float value;
        public float inTangent;
        public float outTangent;

        public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }
        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time;
            this.value = value;
            this.inTangent = inTangent;
            this.outTangent = outTangent;
        }
    }

    // Keys kept in time order; between two keys the curve is the cubic Hermite of their values and tangents.
    [Serializable]
    public class AnimationCurve
    {
        [SerializeField] Keyframe[] keyframes;

        public AnimationCurve() : this(new Keyframe[0]) { }

        public AnimationCurve(params Keyframe[] keys)
        {
            keyframes = (Keyframe[])(keys ?? new Keyframe[0]).Clone();
            Array.Sort(keyframes, (a, b) => a.time.CompareTo(b.time));
        }

        public Keyframe[] keys
        {
            get { return (Keyframe[])keyframes.Clone(); }
            set
            {
                keyframes = (Keyframe[])(value ?? new Keyframe[0]).Clone();
                Array.Sort(keyframes, (a, b) => a.time.CompareTo(b.time));
            }
        }

        public int length { get { return keyframes.Length; } }

        public Keyframe this[int index] { get { return keyframes[index]; } }

        public float Evaluate(float time)
        {
            if (keyframes.Length == 0) return 0f;
            // Always clamps outside the keys; Unity's curve follows preWrapMode and postWrapMode,
            // which can also loop or ping-pong.
            if (time <= keyframes[0].time) return keyframes[0].value;
            Keyframe last = keyframes[keyframes.Length - 1];
            if (time >= last.time) return last.value;
            int next = 1;
            while (keyframes[next].time < time) next++;
            Keyframe from = keyframes[next - 1], to = keyframes[next];
            float span = to.time - from.time;
            if (span <= 0f) return to.value;
            float t = (time - from.time) / span, t2 = t * t, t3 = t2 * t;
            return (2f * t3 - 3f * t2 + 1f) * from.value + (t3 - 2f * t2 + t) * span * from.outTangent
                + (-2f * t3 + 3f * t2) * to.value + (t3 - t2) * span * to.inTangent;
        }
    }
}
