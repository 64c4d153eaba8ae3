/*
 * Drives a notification button. StartNotify stores the type and plays In, the next click passes
 * that type to NPCAction and plays Out, and later clicks call ReturnAction instead. Whenever any
 * window opens or closes it tweens itself between two positions, subscribing in Awake and
 * unsubscribing in OnDestroy.
 */
using System;
using UnityEngine;

public class MapNotifyInfo : MonoBehaviour
{
    public Action<NotifyType> NPCAction;
    public Action ReturnAction;
    private Animator animator;
    private bool hasNPC;
	private NotifyType notifyType;
	public UISprite npcSprite;

    private void Awake()
    {
        animator = GetComponent<Animator>();
        UIEventListener.Get(gameObject).onClick = OnNpcClick;

        WindowManager.OnWindowOpenOrClose += OnWindow;
    }

    private void OnDestroy()
    {
        WindowManager.OnWindowOpenOrClose -= OnWindow;
    }

    public void StartNotify(NotifyType type)
    {
        notifyType = type;
        hasNPC = true;
        animator.enabled = true;
        animator.Play("In");
    }

    private void OnNpcClick(GameObject go)
    {
        if (hasNPC)
        {
            NPCAction(notifyType);
            hasNPC = false;
            animator.enabled = true;
            animator.Play("Out");
        }
        else
        {
            ReturnAction();
        }
    }

    /// <summary>
    /// Turns the animator off; StartNotify and the click handler turn it back on before each Play.
    /// </summary>
    public void OnEffectEnd()
    {
        animator.enabled = false;
    }

    private void OnWindow(WindowType type, bool open)
    {
        if (open)
        {
            TweenPosition.Begin(gameObject, 0.2f, new Vector3(800, 420, 0));
        }
        else
        {
            TweenPosition.Begin(gameObject, 0.2f, new Vector3(293,420,0));
        }
    }
}
