/*
 * Adds nothing to EffectAnimator; FightingUp refers to it by this type when fading it out.
 */
using UnityEngine;

public class Fighting : EffectAnimator
{
    
}
