/*
 * Shows and hides a popup board by playing the "In" and "Out" animator states with open and close
 * sounds. PlayOut leaves the object active until OnOutEnd deactivates it.
 */
using UnityEngine;
using Destiny.Game;

public class SystemBoard : MonoBehaviour {

    public Animator mAnimator;

    SystemButtonContent buttonController;
	// Use this for initialization
    void Start() 
    {
        buttonController = GameObject.FindObjectOfType<SystemButtonContent>();
	}
    public bool Active
    {
        set
        {
            NGUITools.SetActive(this.gameObject, value);
        }
    }
    public void PlayIn()
    {
        // The animator is re-enabled before "In" plays.
        mAnimator.enabled = true;
        mAnimator.Play("In");
        SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.PopupOpen);
    }
    public void PlayOut()
    {
        mAnimator.Play("Out");
        // Unlike PlayIn, PlayOut still works when no SoundManager instance exists.
        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.PopupClose);
        }
    }
    public void OnOutEnd()
    {
        this.Active = false;
    }

}
