/*
 * Shows a short message that survives scene loads and destroys itself after a timeout or when the
 * open animation finishes, whichever comes first.
 */
using UnityEngine;


public class EffectMessageContent : EffectAnimator
{
	public UILabel txtTips;
    bool IsPlaying = false;

    protected override void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(this);
    }
    
	public void SetData(string message)
	{
		txtTips.text = message;
		DontDestroyOnLoad(this);
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		mAnimator.enabled = true;
		// Each enable schedules Hide with a timeout of 4.
		TimerManager.AddTimeOutDo(4, Hide);
	}

	void OnDestroy()
	{
		// Cancels the pending Hide so that it does not run against an object that is already
		// destroyed.
		TimerManager.RemoveTimeOutDo(Hide);
	}

	void Hide()
	{
        IsPlaying = false;
        // Destroy(gameObject) removes the whole message object, not only this component.
        Destroy(gameObject);
	}

    public override void OnOpenFinished()
    {
        IsPlaying = false;
        Destroy(gameObject);
    }
    
}
