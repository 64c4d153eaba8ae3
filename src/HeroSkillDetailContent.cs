/*
 * Detail panel for one hero ability: title, name with rarity, description and icon, plus an
 * advanced tab, a repair tab, and list, understand and study sub-panels that are created only when
 * first needed. RenewData is the single refresh path. Learn, upgrade and deposit events call it
 * again only while the panel is enabled, because binding to ClientNotifier happens in OnEnable and
 * is undone in OnDisable. TransParent has to be set before any sub-panel property is first read.
 */
using Destiny;
using Destiny.Core;
using Destiny.Framework;
using Destiny.Game;
using System.Collections.Generic;
using UnityEngine;

public class HeroSkillDetailContent : EffectAnimator
{
    public UILabel txtTitle;
    public UILabel txtName;
    public AbilityIcon iconAbility;
    public UILabel txtDesc;
    public List<TabButtonBase> listTabs;
    public SkillAdvancedTab tabAdvanced;
    public SkillRepairTab tabRepair;

    private Ability_UI myAbilityUI;
    private HeroSkillListContent _skillListCtx;
    private HeroSkillUnderstandContent _skillUpderstandCtx;
    private HeroSkillStudyContent _skillStudyCtx;
    private Transform _transParent;

    void Start()
    {
        tabRepair.SetParent(this);
        txtTitle.text = TranslationHelper.Translate("Msg_ZYJN");
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        ClientNotifier.GetInstance().Bind(this);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        ClientNotifier.GetInstance().Unbind(this);
    }

    /// <summary>
    /// Passing null redraws the last ability, which lets event handlers refresh without new data.
    /// The first call needs a non-null ability.
    /// </summary>
    public void RenewData(Ability_UI abilityUI = null, bool needInit = false)
    {
        if (abilityUI == null)
        {
            abilityUI = myAbilityUI;
        }
        myAbilityUI = abilityUI;

        // Resets to the first tab and hides the repair tab.
        if (needInit)
        {
            listTabs.Get<TabButtonBase>(0).Checked = true;
            listTabs.Get<TabButtonBase>(1).Checked = false;
            UnityHelper.SetGOActive(tabRepair, false);
        }

        txtName.text = string.Format("{0}  {1}{2}", abilityUI.Data.Name, ((int)abilityUI.Data.Rarity).ToInt(), TranslationHelper.Translate("Msg_Jnn"));
        // An unlearned ability is described at level 1.
        txtDesc.text = UIHelper.GetAbilityDescription(abilityUI.Data.Description, abilityUI.Ability != null ? abilityUI.Ability.Level : 1, false);
        iconAbility.SetAbilityData(abilityUI, false);
        tabRepair.RenewData(myAbilityUI);
        tabAdvanced.RenewData(myAbilityUI);

        // Sub-panels are refreshed only if they were already created through their properties.
        if (_skillListCtx != null)
        {
            _skillListCtx.RenewData(myAbilityUI);
        }
        if (_skillStudyCtx != null)
        {
            _skillStudyCtx.RenewData(myAbilityUI);
        }
    }

    public override void OnOpenFinished()
    {
        base.OnOpenFinished();
        if (tabAdvanced != null)
        {
            // This runs after base.OnOpenFinished, so the advanced tab's cost grid is laid out
            // once opening has finished.
            tabAdvanced.gridCostOuter.Reposition();
        }
    }

    public void OnTabChange(TabButtonBase tab)
    {
        // Unchecked tabs return here. Only the checked tab is refreshed, by Value 0 for advanced
        // or 1 for repair.
        if (!tab.Checked)
        {
            return;
        }

        switch (tab.Value)
        {
            case 0:
                tabAdvanced.RenewData(myAbilityUI);
                break;
            case 1:
                tabRepair.RenewData(myAbilityUI);
                break;
        }
    }

    [Observer(GameLogType.HeroLearnAbility)]
    [Observer(GameLogType.HeroUpgradeAbility)]
    public void RenewLearnAbility(GameEvent evt)
    {
        // Event arguments are read by position: 0 an int, 1 the Ability, 2 the ability ID.
        int isBook = evt.GetInt(0);
        Ability ability = evt.GetObj<Ability>(1);
        int abilityId = evt.GetInt(2);

        if (myAbilityUI == null)
        {
            return;
        }

        // Only an event for the shown ability ID rebuilds the view. It wraps the new Ability with
        // no RoleAbility and the same hero.
        if (myAbilityUI.AbilityID == abilityId)
        {
            Ability_UI ability_UI = new Ability_UI(ability, null, myAbilityUI.Hero);
            RenewData(ability_UI);
        }
    }

    [Observer(GameLogType.DepositPay)]
    [Observer(GameLogType.DepositGain)]
    public void OnDepositRenew(GameEvent evt)
    {
        if (myAbilityUI == null)
        {
            return;
        }

        RenewData(myAbilityUI);
    }

    public HeroSkillListContent SkillListCtx
    {
        get
        {
            // Created on first read as a child of TransParent, then kept for later reads.
            if (_skillListCtx == null)
            {
                _skillListCtx = UnityHelper.CreateContent<HeroSkillListContent>(
                this, "UI/Components/Hero/Ability/HeroSkillListContent", TransParent);
            }
            return _skillListCtx;
        }
    }

    public HeroSkillUnderstandContent SkillUpderstandCtx
    {
        get
        {
            if (_skillUpderstandCtx == null)
            {
                _skillUpderstandCtx = UnityHelper.CreateContent<HeroSkillUnderstandContent>(
                this, "UI/Components/Hero/Ability/HeroSkillUnderstandContent", TransParent);
            }
            return _skillUpderstandCtx;
        }
    }

    public HeroSkillStudyContent SkillStudyCtx
    {
        get
        {
            if (_skillStudyCtx == null)
            {
                _skillStudyCtx = UnityHelper.CreateContent<HeroSkillStudyContent>(
                this, "UI/Components/Hero/Ability/HeroSkillStudyContent", TransParent);
            }
            return _skillStudyCtx;
        }
    }

    public Transform TransParent
    {
        get { return _transParent; }
        set { _transParent = value; }
    }
}
