/*
 * Shows a notice that a skill was used, then fades and removes itself. SetData fills the labels
 * and icons, PlayMove steps the Animator's state parameter to move the notice, and Update counts
 * time so that once three seconds pass PlayOut starts the exit and the object is destroyed.
 */
using Destiny.Game;
using UnityEngine;

public class BattleDestinyUseUIItem : MonoBehaviour
{
    public UILabel LabelSkillName;
    public UILabel LabelControllerName;
    public UISprite SpriteIcon;
    public UISprite SpriteBorder;

    private Animator animator;

    private const float showTime = 3f;
    private float curTime;

    private bool IsDying;
    private bool Die;
    private UIPanel widget;

    private int state;

    void Awake()
    {
        animator = GetComponent<Animator>();
        widget = GetComponent<UIPanel>();
    }

    public void SetData(DestinyUseInfo info)
    {
        LabelSkillName.text = info.DestinyName;
        LabelControllerName.text = info.ControllerName;
        UIHelper.SetIcon(SpriteIcon, info.Icon);
        // The border sprite follows the zero-based Index, so Index 0 uses skillFrame_1.
        UIHelper.SetIcon(SpriteBorder, string.Format("skillFrame_{0}", info.Index + 1));

        state = 0;
    }

    void Update()
    {
        if (Die)
        {
            return;
        }

        if (IsDying)
        {
            curTime += Time.deltaTime;
            // The exit ends when the panel alpha is 0.01 or below or one second has passed since
            // PlayOut, whichever comes first; Die then blocks further Update and PlayMove work.
            if (widget.alpha <= 0.01f || curTime >= 1)
            {
                Die = true;
                Destroy(gameObject);
            }
        }
        else
        {
            curTime += Time.deltaTime;
            if (curTime >= showTime)
            {
                PlayOut();
            }
        }
    }

    public void PlayMove()
    {
        // state climbs 0, 1, 2 and then stops, since 3 is the value PlayOut uses for the exit.
        if (Die || IsDying || state == 2)
        {
            return;
        }
        state++;
        animator.SetInteger("state", state);
    }

    private void PlayOut()
    {
        IsDying = true;
        curTime = 0;
        animator.SetInteger("state", 3);
    }
}
