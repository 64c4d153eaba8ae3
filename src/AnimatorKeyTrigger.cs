/*
 * Sets a public flag and relays a callback when KeyTrigger runs, and lazily finds and caches this
 * object's Animator through CurAnimator.
 */
using UnityEngine;
using Destiny.Game;

public class AnimatorKeyTrigger : MonoBehaviour
{
    public bool trigger;
    public System.Action OnKeyTriggerAction;
    private Animator _ani;

    private void KeyTrigger()
    {
        // The flag is set before the callback runs.
        trigger = true;
        if (OnKeyTriggerAction != null)
            OnKeyTriggerAction();
    }

    public Animator CurAnimator
    {
        get
        {
            // The lookup happens only while the cache is null.
            if (_ani == null)
            {
                _ani = this.gameObject.GetComponent<Animator>();
            }
            return _ani;
        }
    }
}
