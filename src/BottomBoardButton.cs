/*
 * Shows a button as locked or unlocked by tinting its sprite and showing or hiding a lock overlay
 * through its scale.
 */
using UnityEngine;

public class BottomBoardButton : MonoBehaviour
{
    public Transform LockObj;

    public UISprite BtnSprite;

    public bool IsLock = true;

    private void Start()
    {
        refreshLockData();
        // The overlay's collider is switched off so the overlay itself takes no clicks.
        BoxCollider component = LockObj.GetComponent<BoxCollider>();
        component.enabled = false;
    }

    private void refreshLockData()
    {
        if (!IsLock)
        {
            BtnSprite.color = Color.white;
            BtnSprite.alpha = 1f;
            LockObj.localScale = Vector3.zero;
        }
        else
        {
            BtnSprite.color = Color.black;
            BtnSprite.alpha = 0.588f;
            LockObj.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Refreshes at once so the visuals match the new flag.
    /// </summary>
    public void SetLock(bool _isLock)
    {
        IsLock = _isLock;
        refreshLockData();
    }
}
