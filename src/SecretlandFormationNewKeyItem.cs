/*
 * Shows one key icon in a formation view. RenewData sets the icon, restarts the forge effect and
 * hides the icon; Display then reveals the icon and plays the Key_In animation. Disabling the
 * object hides the effect and stops the animator, and SetData only changes the icon.
 */
using UnityEngine;
using Destiny.Game;
using Destiny.Framework;

public class SecretlandFormationNewKeyItem : MonoBehaviour
{
    public UISprite spIcon;
    public GameObject forgeEffectObj;
    public GameObject loogEffectObj;
    public Animator mAnimator;

    private void OnDisable()
    {
        forgeEffectObj.SetGOActive(false);
        mAnimator.enabled = false;
    }

    public void Display()
    {
        this.SetGOActive(true);
        spIcon.SetGOActive(true);
        mAnimator.enabled = true;
        mAnimator.Play("Key_In");
    }

    public void RenewData(int itemID)
    {
        forgeEffectObj.SetGOActive(false);
        // Turning the effect off first ensures this activation re-enables it even when it was
        // already active.
        forgeEffectObj.SetGOActive(true);
        ItemSource source = SourceCache<ItemSource>.GetSource(itemID);
        if (source != null)
        {
            spIcon.SetIcon(source.Icon, "mijing_bk");
        }
        spIcon.SetGOActive(false);
    }

    public void SetData(int itemID)
    {
        ItemSource source = SourceCache<ItemSource>.GetSource(itemID);
        if (source != null)
        {
            spIcon.SetIcon(source.Icon, "mijing_bk");
        }
    }
}
