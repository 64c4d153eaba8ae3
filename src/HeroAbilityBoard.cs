/*
 * Shows a hero's role name and rank abilities in a fixed row of AbilityIcon slots, and shows an
 * ability tip while a slot is held. Start wires each slot's press callback once, and
 * RenewAblityContent refills the slots from the hero's source data.
 */
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class HeroAbilityBoard : MonoBehaviour
{
    public UILabel TxtRoleType;
    public List<AbilityIcon> bornAbilityList;

    private void Start()
    {
        for (int i = 0; i < bornAbilityList.Count; ++i)
        {
            bornAbilityList.Get(i).OnIconPress = OnAbilityPress;
        }
    }

    public void RenewAblityContent(Hero_UI hero)
    {
        if (hero == null)
        {
            return;
        }
        TxtRoleType.text = string.Format("" + TranslationHelper.Translate("Msg_ZYn") + "：{0}", hero.Data.BasicRole.Name);
        List<RoleAbility> abilityList = hero.HeroSource.RankAbilityList;
        // The loop runs over the slot count, not the ability count. Each slot gets an Ability_UI
        // built from the RoleAbility alone, and only slot 0 gets the true flag.
        for (int i = 0, iMax = bornAbilityList.Count; i < iMax; ++i)
        {
            RoleAbility roleAbility = abilityList.Get(i);
            Ability_UI ability = new Ability_UI(null, roleAbility, hero);
            bornAbilityList.Get(i).SetAbilityData(ability, i == 0);
        }
    }

    private void OnAbilityPress(bool isPress, Ability_UI ability, GameObject go)
    {
        if (isPress)
        {
            Tip.ShowAbilityTip(ability, go, TipPosition.Crosswise);
        }
        else
        {
            Tip.Hide();
        }
    }
}
