/*
 * Plays one configured event effect on a unit. With no object given, it falls back to the local
 * gamer's first unit, then restarts an animation, attaches a timed visual effect and plays a
 * sound, skipping each step whose field is empty.
 */
using Destiny.Game;
using UnityEngine;

namespace Destiny.Mijing
{
    public static class MijingEffectHelper
    {
        public static void DoEffect(GameObject go, MijingEventEffect effect)
        {
            // A null target falls back to the local player; if that is also missing, nothing is
            // played.
            if (go == null) { go = GetPlayer(); }
            if (go == null) { return; }
            UnitPlayAnimate(go, effect.Animate);
            UnitAddEffect(go.transform, effect.Effect, effect.EffectTime, effect.PosType);
            UnitPlaySound(effect.SoundID);
        }

        private static GameObject GetPlayer()
        {
            if (MijingCache.Instance.DictGamerIDToListUnits.ContainsKey(LocalCache.Gamer.GamerID))
            {
                MijingPlayerController resPlayer = MijingCache.Instance.DictGamerIDToListUnits[LocalCache.Gamer.GamerID][0];
                return resPlayer.gameObject;
            }

            return null;
        }

        private static void UnitPlayAnimate(GameObject go, string animate)
        {
            if (string.IsNullOrEmpty(animate)) { return; }
            Animator animator = go.GetComponentInChildren<Animator>();
            // Layer 0 with normalized time 0 restarts the state from its first frame, even if it
            // is already playing.
            animator.Play(animate, 0, 0);
        }
        private static void UnitAddEffect(Transform parent, string effect, float time, int pos)
        {
            if (string.IsNullOrEmpty(effect)) { return; }
            GameObject go = MijingEffectFactory.CreateEffect(effect, Vector3.zero, time);
            // PosType 0 attaches the effect to the unit root and 1 to its child named Head; any
            // other value keeps whatever parent CreateEffect gave.
            if (pos == 0)
            {
                go.transform.parent = parent;
            }
            else if (pos == 1)
            {
                Transform t1 = ModelHelper.FindChindTransformByName(parent, "Head");
                go.transform.parent = t1.transform;
            }
            // Assigning a parent keeps the world position, so zeroing the local values here snaps
            // the effect onto the parent's origin and rotation.
            go.transform.localPosition = Vector3.zero;
            go.transform.localEulerAngles = Vector3.zero;
        }
        private static void UnitPlaySound(string soundID)
        {
            if (string.IsNullOrEmpty(soundID)) { return; }
            SoundManager.Instance.PlaySoundReturnUniqueByID(int.Parse(soundID));
        }
    }
}
