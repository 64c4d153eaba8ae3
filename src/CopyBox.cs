/*
 * Wraps an Animator for a box. Play starts a named state, optionally at a normalized time; if the
 * component is inactive, it stores the request so ShowBox(true) can replay it. ShowBox shows or
 * hides the animator's object and disables the animator when hiding. OnOpenFinished does work only
 * while needInvoke is set: it clears the flag, disables the animator and fires OnPlayEnd.
 */
using UnityEngine;

public class CopyBox : MonoBehaviour
{
    public Animator myAnimator;
    public System.Action OnPlayEnd;
    [HideInInspector]
    public bool needInvoke;

    /// <summary>
    /// Set to 1 after playing "Run" and 0 after any other state.
    /// </summary>
    public int aState;
    private float runFrame;
    /// <summary>
    /// Pending state from a Play call made while inactive; empty means nothing is waiting.
    /// </summary>
    private string runStatus = string.Empty;

    private bool isDisplay = true;

    public void Rest()
    {
        myAnimator.enabled = true;
        myAnimator.Play("Rest");
    }

    public void Idle()
    {
        myAnimator.enabled = true;
        myAnimator.Play("Idle");
    }

    public void Play(string status,float frame=0)
    { 
		// If the object's active state disagrees with isDisplay, this call only corrects it and
		// returns without playing.
		if(this.gameObject.activeSelf!= isDisplay)
		{
			this.gameObject.SetActive(isDisplay);
			return;
		}
		// While inactive, the request is stored for ShowBox(true) to replay.
		if (!this.isActiveAndEnabled)
        {
            runStatus = status;
            runFrame = frame;
			return;
        }
        
        runStatus = string.Empty;
        runFrame = 0;

        myAnimator.enabled = true;

        // A frame of 0 uses the default Play overload; otherwise the state starts on layer 0 at
        // that normalized time.
        if (frame != 0)
        {
            myAnimator.Play(status, 0, frame);
        }
        else
        {
            myAnimator.Play(status);
        }

        aState = status == "Run" ? 1 : 0;
    }

    public void OnOpenFinished()
    {
        // needInvoke makes the end callback one-shot per arming.
        if (!needInvoke)
            return;
        needInvoke = false;
        myAnimator.enabled = false;
        if (OnPlayEnd != null)
        {
            OnPlayEnd.Invoke();
        }
    }

    public void ShowBox(bool isShow)
    {
        isDisplay = isShow;
        myAnimator.gameObject.SetActive(isShow);
        if (isShow)
        {
            if (runStatus != string.Empty)
            {
                Play(runStatus, runFrame);
            }
        }
        else
        {
            myAnimator.enabled = false;
        }
    }
}
