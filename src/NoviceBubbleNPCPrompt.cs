using Destiny.Game;
using UnityEngine;

// Stands in for the game's missing NoviceBubbleNPCPrompt: the NPC prompt bubble as the tutorial
// shows it, with its text and NPC head given directly.
public class NoviceBubbleNPCPrompt : MonoBehaviour
{
    public Animator mAnimator;

    public UISprite spNPCHead;

    public UILabel BubbleText;

    public void showBubble(string text, string headImg)
    {
        UIHelper.SetIcon(spNPCHead, headImg, "head_smithy", 0, 0);
        BubbleText.text = text;
        transform.localScale = Vector3.one;
        if (mAnimator != null)
        {
            mAnimator.enabled = true;
            mAnimator.Play("In");
        }
    }
}
