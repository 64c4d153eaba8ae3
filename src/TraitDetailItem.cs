using UnityEngine;
using Destiny.Game;

/// <summary>
/// A row for one rune suit ability. SetAbility stores the ability and sets its icon, then shows the
/// rune count it needs, greys the row when the owned count is below that, and fills the description
/// at the given level.
/// </summary>
public class TraitDetailItem : MonoBehaviour
{
    public UISprite spIcon;
    public UILabel txtNumTitle;
    public UILabel txtDesc;

    RuneSuitAbility curAbility;
    public void SetAbility(RuneSuitAbility ability, int count, int level)
    {
        curAbility = ability;
        // Uses the fallback sprite "S_644" when the ability has no icon.
        UIHelper.SetIcon(spIcon, ability.Data.Icon, "S_644");
        SetRuneNumber(count, level);
    }

    void SetRuneNumber(int number, int level)
    {
        int num = curAbility == null ? 0 : curAbility.Number;
        txtNumTitle.text = num + TranslationHelper.Translate("Msg_JT");
        // Owning 2 runes against a required 4 gives Locked true, which greys the icon and darkens
        // the text.
        Locked = number < num;
        txtDesc.text = UIHelper.GetAbilityDescription(curAbility.Data.Description, level);
    }

    public bool Locked
    {
        set
        {
            // A write-only property: each set reapplies the grey state and text color, with no
            // stored value.
            if (value)
            {
                UIHelper.SetGray(spIcon.gameObject, true, true);
                txtDesc.color = UIHelper.CreateColor(this, 71, 71, 71);
            }
            else
            {
                UIHelper.SetGray(spIcon.gameObject, false, true);
                txtDesc.color = UIHelper.CreateColor(this, 203, 175, 140);
            }
        }
    }
}
