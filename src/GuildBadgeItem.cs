/*
 * Shows one guild badge icon chosen by index, with a selection marker and an in-use marker shown
 * or hidden by scaling their transforms between one and zero.
 */
using Destiny.Game;
using UnityEngine;

public class GuildBadgeItem : MonoBehaviour
{
    public UISprite spIcon;

    public Transform transSelect;

    public Transform tannsUsed;

    private int _index;

    /// <summary>
    /// Disabling clears both markers, so a re-enabled badge shows neither until its owner sets them
    /// again.
    /// </summary>
    private void OnDisable()
    {
        IsClick = false;
        IsUse = false;
    }

    public int Index
    {
        get
        {
            return _index;
        }
        set
        {
            UIHelper.SetIcon(spIcon, "GuildBadge_" + value, "GuildBadge_1");
            _index = value;
        }
    }

    public bool IsClick
    {
        set
        {
            transSelect.localScale = value ? Vector3.one : Vector3.zero;
        }
    }

    public bool IsUse
    {
        set
        {
            tannsUsed.localScale = value ? Vector3.one : Vector3.zero;
        }
    }
}
