/*
 * Effect animator whose object survives scene loads.
 */
using Destiny.Game;
using UnityEngine;

public class GainGrooveContent : EffectAnimator
{
    protected override void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(this);
    }
}
