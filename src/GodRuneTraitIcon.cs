/*
 * Shows one rune suit ability icon with the rune count it needs. The icon is lit when enough runes
 * are held, and the ability's tip is shown while the icon is pressed.
 */
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class GodRuneTraitIcon : MonoBehaviour
{
    public UISprite spIcon;
    public UILabel txtNumber;

    private RuneSuitAbility curAbility;
    private RoleAbility tipData;

    void Start()
    {
        UIEventListener.Get(gameObject).onPress = onIconPress;
    }

    public void SetAbility(RuneSuitAbility ability, int count)
    {
        curAbility = ability;
        UIHelper.SetIcon(spIcon, ability.Data.Icon, "S_644");
        SetRuneNumber(count);
    }

    private void SetRuneNumber(int number)
    {
        // Example: an ability needing 4 runes shows 4 in the label; with 3 runes held the icon is
        // black, and with 4 or more it is white.
        int abilityCount = curAbility == null ? 0 : curAbility.Number;
        txtNumber.text = string.Format("{0}" + TranslationHelper.Translate("Msg_JT") + string.Empty, abilityCount);

        if (number >= abilityCount)
        {
            spIcon.color = Color.white;
        }
        else
        {
            spIcon.color = Color.black;
        }
    }

    void onIconPress(GameObject go, bool isPress)
    {
        if (isPress)
        {
            if (curAbility == null)
            {
                return;
            }
            // A single RoleAbility is kept and its AbilityID is updated on each press.
            if (tipData == null)
            {
                tipData = new RoleAbility() { AbilityID = curAbility.AbilityID };
            }
            else
            {
                tipData.AbilityID = curAbility.AbilityID;
            }
            Ability_UI ability = new Ability_UI(null, tipData);
            Tip.ShowAbilityTip(ability, go);
        }
        else
        {
            Tip.Hide();
        }
    }
}
