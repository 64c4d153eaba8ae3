/*
 * Fills one buff icon with an ability's sprite, name and rate text, hiding the icon when there is
 * nothing to show. SetData shows a single buff. SetDeBuffData shows one ability against a second,
 * countering one. Both store the shown ability, and holding a press on the icon opens a sideways
 * tip for it, while releasing hides the tip.
 */
using UnityEngine;
using Destiny.Core;
using Destiny.Game;

public class VoidBuffIcon : MonoBehaviour
{
    public UISprite spIcon;
    public UILabel txtName;
    public UILabel txtAddRate;
    public UILabel txtDeBuffRate;
    private Ability mAbility;
    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(this.gameObject).onPress = onIconPress;
    }

    public void SetData(Ability buff,int killNum)
    {
        if (buff == null)
        {
            UnityHelper.SetGOActive(this, false);
            return;
        }
        mAbility = buff;
        UnityHelper.SetGOActive(this, true);
        AtlasHelper.SetAbilityIcon(spIcon, buff.Data.Icon, "S_10");
        txtName.text = buff.Data.Name;
        string straddRate = VoidTestHelpe.GetBuffAttDesc(buff, buff.Level);
        txtAddRate.text = straddRate;
        // A buff with Order 1 is greyed out once killNum is above zero: its rate turns red and its
        // button is disabled.
        bool isDisable = buff.Order == 1 && killNum > 0;
        txtAddRate.color = isDisable ? Color.red : Color.white;
        UIHelper.SetButtonEnable(this.gameObject, !isDisable);
        if (txtDeBuffRate != null)
        {
            txtDeBuffRate.text=string.Empty;
        }
    }

    public void SetDeBuffData(Ability obuff, Ability cbuff)
    {
        if (obuff == null || cbuff == null)
        {
            UnityHelper.SetGOActive(this, false);
            return;
        }
        mAbility = obuff;
        UnityHelper.SetGOActive(this, true);
        AtlasHelper.SetAbilityIcon(spIcon, obuff.Data.Icon, "S_10");
        txtName.text = obuff.Data.Name;
        string straddRate =VoidTestHelpe.GetBuffAttDesc(obuff, obuff.Level);
        // The description is compared as text, so the icon is hidden only when the formatter
        // returns exactly "0%".
        if (straddRate == "0%")
        {
            UnityHelper.SetGOActive(this, false);
            return;
        }
        txtAddRate.text = straddRate;
        // The level passed is the gap between the two abilities plus one, so levels 5 and 3 give
        // 3.
        string strbuffRate = VoidTestHelpe.GetBuffAttDesc(cbuff, (obuff.Level- cbuff.Level + 1),true);
        // With a level-0 counter, the reduction shown equals the added rate itself.
        if (cbuff.Level == 0)
        {
            strbuffRate = straddRate;
        }
        if (!string.IsNullOrEmpty(strbuffRate))
        {
            // A minus sign is added in front, and a "0%" result leaves the label blank.
            txtDeBuffRate.text = strbuffRate != "0%"?"-" + strbuffRate:string.Empty;
        }
        else
        {
            txtDeBuffRate.text = string.Empty;
        }
    }

    private void onIconPress(GameObject go, bool isPress)
    {
        if (isPress)
        {
            // The tip wraps whichever ability SetData or SetDeBuffData stored last, with null as
            // the second argument.
            Ability_UI buf = new Ability_UI(mAbility, null);
            Tip.ShowAbilityTip(buf, go, TipPosition.Crosswise);
        }
        else
        {
            Tip.Hide();
        }
    }
}
