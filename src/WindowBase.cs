/*
 * Base class for windows that play optional "In" and "Out" Animator states around opening and
 * closing and manage a shared return button. Open stores its arguments and plays "In", and
 * OnOpenFinished then hands those arguments to Initialize; without an Animator both happen in one
 * call. Close plays "Out" or finishes at once. OnCloseFinished then either destroys the window or
 * just hides it. Subclasses hook in through the virtual methods.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Destiny;
using Destiny.Game;
using UnityEngine;

/// <summary>
/// 窗口的基类
/// </summary>
public class WindowBase : MonoBehaviour
{
	public WindowType windowType;

	/// <summary>
	/// 是否是全屏窗体
	/// </summary>
	public bool IsFullScreen = false;

    /// <summary>
    /// 手机端的界面，是否有半透明的底部背景显示
    /// </summary>
    public bool HasReturn = true;

    [HideInInspector]
    public bool isNoDependent = true;

	/// <summary>
	/// 是否已经被打开过了
	/// </summary>
	[HideInInspector]
	public bool IsOpened = false;

    private Animator animator;

    /// <summary>
    /// Open fills this list and OnOpenFinished passes it to Initialize, so the arguments outlive
    /// the "In" animation.
    /// </summary>
    private List<object> openParams = new List<object>();

    private AnimatorEx animatorEx;

    public System.Action<GameObject> OnReturn;

    private EffectLevelType effectLevel;

	public bool IsPlaySystem;

    #region  virtual
    public virtual IEnumerator Prepare(params object[] vars)
    {
        yield return 0;
    }

    public virtual void Initialize(params object[] vars)
    {

    }

    public virtual bool IsReady()
    {
        return true;
    }

	protected virtual void OnOpenAction()
	{

	}

	protected virtual void OnCloseAction()
	{
		
	}

    public virtual void RenewWindow(params object[] vars)
    {
        
    }
    #endregion

    public virtual void Awake()
    {
        animator = GetComponent<Animator>();
        Transform content = transform.Find("Content");
        if (animator != null && content != null && content.GetComponent<UIWidget>() != null)
        {
            // Windows with an Animator start with their Content widget at alpha 0.01, nearly
            // invisible.
            content.GetComponent<UIWidget>().alpha = 0.01f;
        }
    }

    #region 开关

    public void Open(params object[] vars)
    {
        openParams.Clear();
        if (vars != null)
        {
            openParams.AddRange(vars);
        }
        transform.localPosition = Vector3.zero;
        if (animator != null)
        {
            effectLevel = EffectManager.GetEffectLevel();
            // Only the Low effect level skips the clip, by starting it at normalized time 0.99.
            if (effectLevel != EffectLevelType.Low)
            {
                animator.Play("In");
            }
            else
            {
                animator.Play("In", 0, 0.99f);
            }
        }
        else
        {
            OnOpenFinished();
        }

        AddReturnButton();   

        // The open sound plays only for animated windows without a return handler. With a handler,
        // unique sounds and music are faded instead, to 0 when IsPlaySystem is set and to 0.3
        // otherwise.
        if (animator != null && OnReturn == null)
        {
            SoundManager.Instance.PlaySoundReturnUniqueByType(Destiny.Game.SoundTriggerType.PopupOpen);
        }
        
		if(OnReturn != null)
		{
			SoundManager.Instance.FadeForUniqueSoundAll(IsPlaySystem?0f:0.3f);
			SoundManager.Instance.FadeForUniqueMusic(IsPlaySystem?0f:0.3f);
		}

		OnOpenAction();
    }

    public void OnOpenFinished()
    {
        IsOpened = true;
        Initialize(openParams.ToArray());
        IsReady();
        
        // Hides the root background for windows with HasReturn off; OnCloseFinished shows it
        // again.
        if (!HasReturn && WindowManager.WinRoot != null)
            WindowManager.WinRoot.HideBG(true);
    }

    public void Redraw()
    {
        NGUITools.SetActive(gameObject, true);
        AddReturnButton();
    }

	public void Close(bool closeByUser)
	{
		// The Out clip plays only when the user closed the window and some clip name contains
		// "Out"; in every other case the window finishes closing at once.
		if(animator != null && HasOutAnimation() && closeByUser!=false)
		{
			animator.enabled = true;
			effectLevel = EffectManager.GetEffectLevel();
			if (effectLevel != EffectLevelType.Low)
			{
				animator.Play("Out");
			}
			else
			{
				animator.Play("Out", 0, 0.99f);
			}

		}else{
			OnCloseFinished ();
		}

        RemoveReturnButton(closeByUser);
        if (animator != null && OnReturn == null && SoundManager.Instance != null)
        {
            SoundManager.Instance.PlaySoundReturnUniqueByType(Destiny.Game.SoundTriggerType.PopupClose);
        }

	    OnCloseAction();
	}

	public void OnCloseFinished()
	{
    	// Windows with isNoDependent set are destroyed and the manager rechecks that window type;
    	// others are only deactivated so they can be shown again.
    	if(isNoDependent)
    	{
    		Destroy(gameObject);
    		WindowManager.RecheckWindow(windowType);
    	}
    	else
    	{
    		NGUITools.SetActive(gameObject, false);
    	}
        if (!HasReturn && WindowManager.WinRoot != null)
            WindowManager.WinRoot.HideBG(false);

        WindowManager.CloseWindowRoot();
	}

    #endregion

    #region 通用返回系统
    /// <summary>
    /// 手机屏幕左下角返回按钮代码
    /// </summary>
    protected void AddReturnButton()
    {
        GameObject returnButton = WindowManager.ReturnButton;
        if (returnButton != null)
        {
            // With no return handler, the shared button is hidden by zero scale. Otherwise this
            // window's click handler is added and the button is shown at full scale.
            if (OnReturn == null)
            {
                returnButton.transform.localScale = Vector3.zero;
                WindowManager.HideBottomSceneBtn(false);
            }
            else
            {
                UIEventListener.Get(returnButton).onClick += _returnClickEvent;
                returnButton.transform.localScale = Vector3.one;
                WindowManager.HideBottomSceneBtn(true);
            }
        }
    }

    /// <summary>
    /// 移除事件，并隐藏返回按钮
    /// </summary>
    void RemoveReturnButton(bool needHide)
    {
        if (OnReturn == null)
        {
            return;
        }
        GameObject returnButton = WindowManager.ReturnButton;
        if (returnButton != null)
        {
            UIEventListener.Get(returnButton).onClick -= _returnClickEvent;
            // The button is hidden only when the user closed the window; the click handler is
            // removed either way.
            if (needHide)
            {
                returnButton.transform.localScale = Vector3.zero;
                WindowManager.HideBottomSceneBtn(false);
            }
        }
    }

    private void _returnClickEvent(GameObject go)
    {
        if (OnReturn != null)
        {
            // Unity's overloaded equality reports a destroyed component as null, so a click after
            // the window is destroyed does nothing.
            if (this == null)
            { 
                return; 
            }

			OnReturn(gameObject);
		}
    }

    #endregion

	private bool HasOutAnimation()
	{
		AnimationClip[] clips = animator.runtimeAnimatorController.animationClips;
		int size = clips.Length;
		for (int i = 0; i < size; ++i) {
			if (clips[i].name.IndexOf("Out") != -1) {
				return true;
			}
		}
		return false;
	}
}
