/*
 * Returns the length in seconds of the first clip with the given name on an Animator's controller,
 * or 0 when there is no controller or no clip of that name.
 */
using UnityEngine;
public static class AnimatorHelper
{

    static public float GetAnimationClipTime(this Animator animator, string actionName)
    {
        RuntimeAnimatorController arc = animator.runtimeAnimatorController;
        AnimationClip ac = null;
        if (arc != null)
        {
            for (int i = 0; i < arc.animationClips.Length; i++)
            {
                // The name must match exactly, and the first match ends the search.
                if (arc.animationClips[i].name == actionName)
                {
                    ac = arc.animationClips[i];
                    break;
                }
            }
            if (ac != null)
            {
                return ac.length;
            }
        }
        return 0;
    }
}
