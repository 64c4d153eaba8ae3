/*
 * A confirmation panel for giving up a wanted target. RenewData stores the target, shows the panel
 * and hides the caller's ignore button by scaling it to zero. Confirm sends the give-up request
 * and hides the panel; Cancel goes through Close, which also restores the button and runs
 * OnCloseAction.
 */
using UnityEngine;
using Destiny.Framework;

public class WantedIgnorePanel : MonoBehaviour
{
    public ButtonBase btnConfirm;
    public ButtonBase btnCancel;

    int mWantedID, mRarity;

    Transform mBtnIgnore;

    public System.Action OnCloseAction;

    void Start()
    {
        UIEventListener.Get(btnConfirm.gameObject).onClick = onConfirmClick;
        UIEventListener.Get(btnCancel.gameObject).onClick = onCancelClick;
    }

    public void RenewData(int wantedID, int rarity, Transform transBtn)
    {
        // The button hidden by an earlier call is restored before a new one is taken, so a
        // replaced button is not left at zero scale.
        if (mBtnIgnore != null)
        {
            mBtnIgnore.localScale = Vector3.one;
        }
        mWantedID = wantedID;
        mRarity = rarity;
        UnityHelper.SetGOActive(this, true);

        mBtnIgnore = transBtn;
        transBtn.localScale = Vector3.zero;
    }
    private void onConfirmClick(GameObject go)
    {
        // A zero ID counts as no target, so the panel is only hidden.
        if (mWantedID != 0)
        {
            ClientHelper.SendRequest(this, GameRequestType.WantedGiveUp, mRarity, mWantedID);
        }
        UnityHelper.SetGOActive(this, false);
    }

    public void Close()
    {
        UnityHelper.SetGOActive(this, false);
        if (mBtnIgnore != null)
        {
            mBtnIgnore.localScale = Vector3.one;
        }
        if (OnCloseAction != null)
        {
            OnCloseAction();
        }
    }

    private void onCancelClick(GameObject go)
    {
        Close();
    }
}
