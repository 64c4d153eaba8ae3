/*
 * One key slot in a formation view that shows either a lock or an item icon with its name, and
 * drives an Animator for the idle and forge states. SetData switches between these states,
 * ExecuteForge plays the forge animation, and onAnimatoEnd relays its end to OnAniEndAction.
 */
using UnityEngine;
using System;
using Destiny;
using Destiny.Framework;
using Destiny.Game;

public class SecretLandFormationKeyItem : MonoBehaviour
{
    public UISprite spIcon;
    public UISprite spLocked;
    public UILabel txtName;
    public int Index;

    public Action<SecretLandFormationKeyItem> OnItemAction;
    public Action OnAniEndAction;

    public Animator mAnimator;
    public Item mItem;

    void Start()
    {
        UIEventListener.Get(gameObject).onClick = onItemClick;
    }

    void onItemClick(GameObject go)
    {
        if (OnItemAction != null)
        {
            OnItemAction(this);
        }
    }

    public void SetData(Item item = null)
    {
        mItem = item;

        // A null item shows the lock, hides the icon and turns the animator off.
        UnityHelper.SetGOActive(spLocked, item == null);
        UnityHelper.SetGOActive(spIcon, item != null);
        mAnimator.enabled = (item != null);

        if(mItem != null)
        {
            mAnimator.Play("Key_1");

            // "mjing_1" is passed through to UIHelper.SetIcon as its third argument.
            UIHelper.SetIcon(spIcon, item.Data.Icon, "mjing_1");

            // txtName may be left unassigned, so it is null-checked in both branches.
            if(txtName != null)
            {
                txtName.text = item.Data.Name;
            }
        }
        else
        {
            if(txtName != null)
            {
                txtName.text = string.Empty;
            }
        }
    }

    public void ExecuteForge()
    {
        // The animator is re-enabled first because SetData turns it off for an empty slot.
        mAnimator.enabled = true;
        mAnimator.Play("Key_2");
    }

    public void onAnimatoEnd()
    {
        if(OnAniEndAction != null)
        {
            OnAniEndAction();
        }
    }
}
