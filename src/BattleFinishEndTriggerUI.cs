/*
 * Relays two end-of-animation calls to delegates assigned by another component.
 */
using UnityEngine;


public class BattleFinishEndTriggerUI : MonoBehaviour
{
    public delegate void OneAnimatorEndDelegate();
    public delegate void FinalAnimatorEndDelegate();
    
    public FinalAnimatorEndDelegate OnFinalAnimatorEnd;
    public OneAnimatorEndDelegate OnOneAnimatorEnd;

    public void AnimatorEnd()
    {
        // OnFinalAnimatorEnd must be assigned before this runs; only OnOneAnimatorEnd is checked
        // for null.
        OnFinalAnimatorEnd();
    }

    public void OneAnimatorEnd()
    {
        if (OnOneAnimatorEnd != null)
            OnOneAnimatorEnd();
    }
}
