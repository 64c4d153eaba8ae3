/*
 * Plays the "In" and "Out" states of an attached Animator when the object is shown and closed, and
 * runs the finish steps straight away when there is no Animator. Enabling the object triggers
 * Open, which checks the global effect level and jumps near the end of the clip when the current
 * level is above this effect's own. Close stores a callback that OnCloseFinished runs after hiding
 * the object. Subclasses hook in through the empty virtual methods.
 */
using System;
using UnityEngine;

public class EffectAnimator : MonoBehaviour {
	public EffectLevelType EffectLevel;
	public Animator mAnimator;
	public bool ignoreSpeedUp;
	[HideInInspector]
	public bool IsNotify = false;

	private Action onCallBack;
	private EffectAnimatorType _type;

	/// <summary>
	/// 特效是否播放完
	/// </summary>
	public bool isEffectFinished = false;

	public virtual void CloseNotify() {}

	public EffectAnimatorType Type
	{
		get { return _type; }
		set { _type = value; }
	}

    public DepositType DepositType { get; set; }

	[HideInInspector]
	public bool IsOpening = false;
	protected bool HasInAnimator = true;
	/// <summary>
	/// 是否需要音效
	/// </summary>
	public bool NeedSound = true;

	protected virtual void GoToEnd() {}

	protected virtual void OnCloseAction() {}

	protected virtual void OnEffectToEndNotifyAction() {}


	protected virtual void Awake() 
	{
		mAnimator = GetComponent<Animator>();
		if (mAnimator != null)
		{
            // Unscaled time keeps the clips playing when Time.timeScale is changed, for example
            // set to 0.
            mAnimator.updateMode = AnimatorUpdateMode.UnscaledTime;
		}
	}
	protected virtual void OnEnable() 
	{
		mAnimator = GetComponent<Animator>();
		// The Animator is switched off here and switched back on inside Open just before a state
		// is played.
		if(mAnimator != null)mAnimator.enabled = false;
		if(Type != EffectAnimatorType.Panel)
		{
			// OnDisable clears this again for the same types, so the flag is true only while a
			// non-panel effect is enabled.
			LocalCache.IsMsgContentDisplay = true;
		}

		IsOpening = true;
		Open();
	}

	protected virtual void OnDisable() 
	{
		if(Type != EffectAnimatorType.Panel)
		{
			LocalCache.IsMsgContentDisplay = false;
		}
		// Runs the close steps when the object is disabled while still active itself, as when a
		// parent is deactivated.
		if (gameObject.activeSelf && mAnimator != null) 
		{
			OnCloseFinished();
		}
	}

	public virtual void Open() {
		EffectLevelType curLevel = EffectManager.GetEffectLevel();
		OnOpenStart();
		if (mAnimator != null) {
			mAnimator.enabled = true;
			if (HasInAnimator) {
				// When the current level is higher than this effect's EffectLevel, the clip starts
				// at normalized time 0.99, so only its final state shows.
				if (curLevel <= EffectLevel) {
					mAnimator.Play("In");
				} else {
					mAnimator.Play("In", 0, 0.99f);
				}
			}
		} else {
			OnOpenFinished();
		}
		if (mAnimator != null && Type == EffectAnimatorType.Panel && NeedSound == true) 
		{
            SoundManager.Instance.PlaySoundReturnUniqueByType(Destiny.Game.SoundTriggerType.PopupOpen);
		}
	}
	public virtual void Close(Action callBack = null) 
	{
        onCallBack = callBack;
        OnCloseAction ();
		EffectLevelType curLevel = EffectManager.GetEffectLevel();
		// HasAnimationState matches any clip whose name contains the text, so a clip named
		// "FadeOut" also counts.
		if (mAnimator != null && HasAnimationState("Out")) {
			mAnimator.enabled = true;
			if (curLevel <= EffectLevel) {
				mAnimator.Play("Out");
			} else {
				mAnimator.Play("Out", 0, 0.99f);
			}
		} else {
			OnCloseFinished();
		}
        if (mAnimator != null && NeedSound && Type == EffectAnimatorType.Panel && SoundManager.Instance != null) 
        {
            SoundManager.Instance.PlaySoundReturnUniqueByType(Destiny.Game.SoundTriggerType.PopupClose);
		}
	}

    public void PlayToEnd()
    {
        if (mAnimator != null && !isEffectFinished && HasInAnimator)
        {
            mAnimator.enabled = true;
            mAnimator.Play("In", 0, 0.99f);
            OnEffectToEndNotifyAction();
        }
        else
        {
            OnOpenFinished();
        }
    }

	public virtual void OnOpenStart() {}
	public virtual void OnOpenFinished() 
	{
		IsOpening = false;

		if(IsNotify)
		{
			Invoke("InvokeToFinished",0.2f);
		}
        isEffectFinished = true;
	}

    void InvokeToFinished()
    {
		
    }

	public virtual void OnCloseFinished() 
	{
		if(IsNotify)
		{
			Notify.Close(gameObject);
		}
		else
		{
            NGUITools.SetActive(gameObject, false);
		}

		if(onCallBack != null)
		{
			onCallBack();
		}

	}

	/// <summary>
	/// 快速播放动画。
	/// </summary>
	public void SpeedUp()
	{
		if(mAnimator != null && ignoreSpeedUp == false)
		{
			mAnimator.speed = 3;
		}
		GoToEnd();
	}

	private bool HasAnimationState(string state) {
		AnimationClip[] clips = mAnimator.runtimeAnimatorController.animationClips;
		int size = clips.Length;
		for (int i = 0; i < size; ++i) {
			if (clips[i].name.IndexOf(state) != -1) {
				return true;
			}
		}
		return false;
	}
}
