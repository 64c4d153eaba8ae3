/*
 * Plays the power-up sound on start and shows a fighting gain. It calls OnEndAction when
 * OnAnimationEnd runs.
 */
using System;
using UnityEngine;
using Destiny.Game;
public class PowerUp : MonoBehaviour
{
    public System.Action OnEndAction;

    public UILabel TxtFighting;

    void Start()
    {
        SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.PowerUP);

    }
    
    public void DisplayFighting(int fighting)
    {
     // A gain of 120 shows as +120.
     TxtFighting.text = "+" + fighting;
    }

    void OnAnimationEnd()
    {
        if (OnEndAction != null)
        {
            OnEndAction();
        }
    }
}
