/*
 * Closes a target on click: a GameObject or a window through WindowManager, depending on
 * closeType. In GAMEOBJECT mode the object is destroyed or deactivated. When it carries an
 * EffectAnimator, the close goes through that animator, so the effect can run before the object
 * goes away.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class ButtonClose : MonoBehaviour
{
    public CloseType closeType = CloseType.GAMEOBJECT;
    [SerializeField]
    [HideInInspector]
	public WindowType windowType;
    [SerializeField]
    [HideInInspector]
	public GameObject closeObj;
    [SerializeField]
    [HideInInspector]
	public bool IsDestroy;

    public bool IsEnable = true;
    void Start()
    {

    }

    /// <summary>
    /// Does nothing while IsEnable is false. GAMEOBJECT mode uses closeObj and IsDestroy, and WINDOW mode
    /// uses windowType.
    /// </summary>
    public void OnClick()
    {
        if (!IsEnable)
        {
            return;
        }
        if (closeType == CloseType.GAMEOBJECT)
        {
            if (closeObj != null)
            {
                if (IsDestroy)
                {
                    EffectAnimator animator = closeObj.GetComponent<EffectAnimator>();
                    if (animator != null)
                    {
                        // Destroy runs in the animator's completion callback, so the object stays
                        // alive until the close effect ends.
                        animator.Close(delegate()
                        {
                            GameObject.Destroy(closeObj);
                        });
                    }
                    else
                    {
                        GameObject.Destroy(closeObj);
                    }

                }
                else
                {
                    EffectAnimator animator = closeObj.GetComponent<EffectAnimator>();
                    if (animator != null)
                    {
                        // While an effect is still running, PlayToEnd completes it instead of
                        // closing. Once it has finished, a click closes it unless IsOpening
                        // reports true, in which case the click is ignored.
                        if (animator.isEffectFinished)
                        {
                            if (animator.IsOpening)
                            {

                                return;
                            }
                            animator.Close();
                        }
                        else
                        {
                            animator.PlayToEnd();

                        }
                    }
                    else
                    {
                        // Without an animator the object is only deactivated, not destroyed, so it
                        // can be shown again later.
                        NGUITools.SetActive(closeObj, false);
                    }                   

                }
            }
        }
        else if (closeType == CloseType.WINDOW)
        {
            WindowManager.CloseWindow(windowType);
        }
        return;
    }
}
