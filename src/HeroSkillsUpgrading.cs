/*
 * Upgrades a hero ability's level. RenewData shows the ability's name, level, type and
 * description, plus its brief at the current and next level. It prices two buttons: one for a
 * single level, and one for going up to a cap equal to the lower of the hero's Level and MaxLevel.
 * Both buttons send request 1568 with the gamer and hero IDs as string parameters, plus the
 * serialized passport and one pair of ability ID and number of levels to add. While enabled, the
 * panel sets LocalCache.WinType and listens through ClientNotifier for learn and upgrade events,
 * redrawing itself when one concerns its ability.
 */
using UnityEngine;
using Destiny.Game;
using Destiny.Framework;
using System.Collections.Generic;

public class HeroSkillsUpgrading : MonoBehaviour {
    public UITable _UITable2;
    public UITable _UITable;
    public UILabel txtTitle;

    public AbilityIcon iconAbility;

    public UILabel txtType;

    public UILabel txtDesc;

    public UILabel txtBreaf1;

    public UILabel txtBreaf2;

    public GameObject NextBreaf;

    public CostValueButton btnUpgrade;

    public CostValueButton btnAutoUpgrade;

    public UILabel txtMaxTips;

    private Ability_UI myAbilityUI = null;

    void Start ()
    {
	   UIEventListener.Get(btnUpgrade.gameObject).onClick = onUpgradeClick;
       UIEventListener.Get(btnAutoUpgrade.gameObject).onClick = onAutoUpgradeClick;
    }

    private void OnEnable()
    {
        // WinType points to this panel while it is enabled and goes back to HeroDetailContent when
        // it is disabled.
        LocalCache.WinType = InterfaceType.HeroSkillsUpgrading;
        ClientNotifier.GetInstance().Bind<HeroSkillsUpgrading>(this);
    }

    private void OnDisable()
    {
        LocalCache.WinType = InterfaceType.HeroDetailContent;
        ClientNotifier.GetInstance().Unbind<HeroSkillsUpgrading>(this);
    }

    public void RenewData(Ability_UI abilityUI = null)
    {
        // With no argument the panel redraws the last ability shown, so at least one earlier call
        // must have passed a non-null value; myAbilityUI is dereferenced right after.
        if(abilityUI == null)
        {
            abilityUI = myAbilityUI;
        }
        myAbilityUI = abilityUI;
        int maxLv = myAbilityUI.Hero.GetMaxLevel(LocalCache.Gamer.Level);
        // The cap is the lower of the hero's level and MaxLevel. For example, hero level 30 with
        // MaxLevel 50 gives 30.
        maxLv = Mathf.Min(myAbilityUI.Hero.Level, myAbilityUI.Hero.MaxLevel);
        iconAbility.SetAbilityData(abilityUI, false);
        txtTitle.text = string.Format("{0}  等级{1}", abilityUI.Data.Name, abilityUI.Ability != null ? abilityUI.Ability.Level : abilityUI.Level);
        if (abilityUI.Data.Energy >= 1000)
        {
            txtType.text = TranslationHelper.Translate("Msg_JJn") + abilityUI.Data.TipTypeText;
        }
        else
        {
            txtType.text = TranslationHelper.Translate("Msg_PTJN")+abilityUI.Data.TipTypeText;
        }
        txtDesc.text = UIHelper.GetAbilityDescription(abilityUI.Data.Description, abilityUI.Ability != null ? abilityUI.Ability.Level : 1);
        txtBreaf1.text = UIHelper.GetAbilityDescription(abilityUI.Data.Brief, abilityUI.Ability != null ? abilityUI.Ability.Level : 1);
        // This is the brief for the next level. For an unlearned ability (Ability null), both
        // briefs are shown at level 1.
        txtBreaf2.text = UIHelper.GetAbilityDescription(abilityUI.Data.Brief, abilityUI.Ability != null ? abilityUI.Ability.Level + 1 : 1);

        var value = FormulaHelper.GetAbilityUpgradeCost(abilityUI.Hero, abilityUI.AbilityID, abilityUI.Level, abilityUI.Level + 1);
        btnUpgrade.RenewBtn(value);

        // The auto-upgrade cost covers the current level up to the cap. For example, level 12 with
        // cap 30 is priced from 12 to 30.
        value = FormulaHelper.GetAbilityUpgradeCost(abilityUI.Hero, abilityUI.AbilityID, abilityUI.Level, maxLv);
        btnAutoUpgrade.RenewBtn(value);

        // At max level, both buttons and the next-level brief are hidden and the max hint is
        // shown.
        bool isMax = abilityUI.IsMax;
        NextBreaf.SetActive(!isMax);
        UnityHelper.SetGOActive(btnAutoUpgrade, !isMax);
        UnityHelper.SetGOActive(btnUpgrade, !isMax);
        UnityHelper.SetGOActive(txtMaxTips, isMax);

        // Both tables are repositioned after the labels change, because their layout depends on
        // the text sizes.
        _UITable.Reposition();
        _UITable2.Reposition();
    }

    [Observer(GameLogType.HeroLearnAbility)]
    [Observer(GameLogType.HeroUpgradeAbility)]
    public void RenewLearnAbility(GameEvent evt)
    {
        int heroID = evt.GetInt(0);
        Ability ability = evt.GetObj<Ability>(1);
        int abilityID = evt.GetInt(2);
        if (myAbilityUI == null)
        {
            return;
        }
        // Unlike HeroSkillUnderstandContent, this match uses the event ability's own AbilityID
        // rather than the third event argument.
        if (myAbilityUI.AbilityID == ability.AbilityID)
        {
            RenewData(myAbilityUI);
        }
    }

    private void onUpgradeClick(GameObject go)
	{
        if (myAbilityUI == null || myAbilityUI.Ability == null || myAbilityUI.Hero == null)
        {
            return;
        }
        // The Value of the pair is the number of levels to add, here 1.
        var killIDLevelList = new List<KeyValueInt> { new KeyValueInt { Key = myAbilityUI.AbilityID, Value = 1 } };
        var paramList = new List<string> { LocalCache.Gamer.GamerID.ToString(), myAbilityUI.Hero.HeroID.ToString() };
        var dataList = new List<byte[]> { Destiny.Framework.SerializationHelper.Serialize(LocalCache.Gamer.Passport), 
            Destiny.Framework.SerializationHelper.Serialize(killIDLevelList) };
        ClientHelper.SendRequestData(1568, paramList, dataList);
    }

    private void onAutoUpgradeClick(GameObject go)
    {
        if (myAbilityUI == null || myAbilityUI.Ability == null || myAbilityUI.Hero == null)
        {
            return;
        }
        int maxLv = myAbilityUI.Hero.GetMaxLevel(LocalCache.Gamer.Level);
        maxLv = Mathf.Min(myAbilityUI.Hero.Level, myAbilityUI.Hero.MaxLevel);
        // The number of levels to add is the cap minus the current level. For example, cap 30 and
        // level 12 request 18 levels.
        var killIDLevelList = new List<KeyValueInt> { new KeyValueInt { Key = myAbilityUI.AbilityID, Value = maxLv - myAbilityUI.Ability.Level } };
        var paramList = new List<string> { LocalCache.Gamer.GamerID.ToString(), myAbilityUI.Hero.HeroID.ToString() };
        var dataList = new List<byte[]> { Destiny.Framework.SerializationHelper.Serialize(LocalCache.Gamer.Passport), 
            Destiny.Framework.SerializationHelper.Serialize(killIDLevelList) };
        ClientHelper.SendRequestData(1568, paramList, dataList);
    }
}
