/*
 * Lets the player relearn a hero ability. RenewData shows the current ability, its relearn cost
 * and whether the player can pay, then passes the ability to a HeroSkillRelearnGrid. Confirm sends
 * ReLearnAbility; for Legendary or higher rarity it asks for confirmation first. While the panel
 * is enabled it is bound to ClientNotifier, so its Observer methods receive HeroLearnAbility and
 * HeroUpgradeAbility events. A matching event stores the new ability in learnAbilityUI and passes
 * it to the grid's RenewResult. When the grid's animation ends, onEffectEndNotify redraws the
 * panel from that result and re-enables confirm.
 */
using Destiny.Framework;
using Destiny.Game;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HeroSkillUnderstandContent : EffectAnimator
{
    public UILabel txtTitle;
    public AbilityIcon curAbilityIcon;

    public UILabel txtName;

    public UILabel txtDesc;

    public UILabel txtTips;

    public UILabel txtCostTitle;

    public CostItemIcon costItem;

    public CostValueButton btnConfirm;

    public GameObject effectObj;

    public HeroSkillRelearnGrid relearnGrid;
    private Ability_UI myAbilityUI = null;

    /// <summary>
    /// Holds the latest relearn result, taken from an event and displayed once the grid animation
    /// finishes. RenewData resets it to null.
    /// </summary>
    private Ability_UI learnAbilityUI = null;

    private void Start()
    {
        UIEventListener.Get(btnConfirm.gameObject).onClick = onUnderstandClick;
        txtTitle.text = TranslationHelper.Translate("Msg_LW");
        txtTips.text = TranslationHelper.Translate("Msg_JNLWMS");
        txtCostTitle.text = TranslationHelper.Translate("Msg_LWCL");
        // The grid calls back through this action when its result animation ends, which hands
        // control back to onEffectEndNotify.
        relearnGrid.OnAniEndAction = onEffectEndNotify;
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Binding on enable and unbinding on disable means events reach the panel only while it is
        // active.
        ClientNotifier.GetInstance().Bind<HeroSkillUnderstandContent>(this);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        ClientNotifier.GetInstance().Unbind<HeroSkillUnderstandContent>(this);
    }

    public void RenewData(Destiny.Game.Ability_UI abilityUI)
    {
        UnityHelper.SetGOActive(effectObj, false);
        learnAbilityUI = null;
        renewCurAbility(abilityUI);
        relearnGrid.RenewData(abilityUI);
    }

    private void renewCurAbility(Ability_UI abilityUI)
    {
        myAbilityUI = abilityUI;
        txtName.text = string.Format(TranslationHelper.Translate("Msg_DQJN"), abilityUI.Data.Name, abilityUI.Data.Rarity.ToInt());
        curAbilityIcon.SetAbilityData(abilityUI, false);
        // An ability not yet learned (Ability null) is described at level 1.
        txtDesc.text = UIHelper.GetAbilityDescription(abilityUI.Data.Description, abilityUI.Ability != null ? abilityUI.Ability.Level : 1);


        var value = FormulaHelper.GetSkillReLearnValueCost(abilityUI.Ability);
        List<MaterialItem> costItemList = FormulaHelper.GetRelearnRequireItemList(abilityUI.Ability, abilityUI.Hero.Data);
        // Only the first required material is displayed, but every item in the list is checked for
        // canRelearn below.
        costItem.SetData(costItemList.Get(0), true);
        List<Destiny.Game.Item> itemList = costItemList.ToItemList();
        // Confirm is enabled only if the player holds every required item and can also pay the
        // value cost.
        bool canRelearn = LocalCache.Gamer.ItemList.ValidateItemList(itemList) && LocalCache.Gamer.ValidateCost(value);
        btnConfirm.RenewBtn(value);
        btnConfirm.SetButtonEnable(canRelearn);
    }

    [Observer(GameLogType.HeroLearnAbility)]
    public void RenewLearnAbility(GameEvent evt)
    {
        int heroID = evt.GetInt(0);
        Ability ability = evt.GetObj<Ability>(1);
        int abilityID = evt.GetInt(2);
        // Events that arrive before the first RenewData are ignored.
        if (myAbilityUI == null)
        {
            return;
        }
        // Events are matched by the ability ID in the event's third argument. Events about other
        // abilities are ignored.
        if (myAbilityUI.AbilityID == abilityID)
        {
            learnAbilityUI = new Ability_UI(ability, null, myAbilityUI.Hero, null);
            relearnGrid.RenewResult(learnAbilityUI);
        }
    }

    [Observer(GameLogType.HeroUpgradeAbility)]
    public void OnAbilityUpgrade(GameEvent evt)
    {
        int heroID = evt.GetInt(0);
        Ability ability = evt.GetObj<Ability>(1);
        int abilityID = evt.GetInt(2);
        if (myAbilityUI == null)
        {
            return;
        }
        if (myAbilityUI.AbilityID == abilityID)
        {
            learnAbilityUI = new Ability_UI(ability, null, myAbilityUI.Hero, null);
            // Confirm is disabled while the result animation plays, and onEffectEndNotify turns it
            // back on.
            btnConfirm.SetButtonEnable(false, true);
            relearnGrid.RenewResult(learnAbilityUI);
        }
    }

    private IEnumerator yieldToRenewAbiltiy(Ability ability)
    {
        yield return new WaitForSeconds(1.4f);
    }

    private void onEffectEndNotify()
    {
        // Redraws name, description and cost from the new result, so the next relearn is priced on
        // the ability that was just obtained.
        renewCurAbility(learnAbilityUI);
        btnConfirm.SetButtonEnable(true, true);
    }

    private void onUnderstandClick(GameObject go)
    {
        if (myAbilityUI == null)
        {
            return;
        }
        // For Legendary and higher rarities, the request and the sound happen only inside the
        // confirmation dialog's accept callback.
        if (myAbilityUI.Data.Rarity >= Rarity.Legendary)
        {
            Confirm.Show(TranslationHelper.Translate("Msg_JNLWQRTS"), TranslationHelper.Translate("Msg_JNLWQRTSTIPS"), () =>
            {
                ClientHelper.SendRequest(this, GameRequestType.ReLearnAbility, myAbilityUI.Hero.HeroID, myAbilityUI.AbilityID);
                SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.ReLearnAbility, false);
            });
        }
        else
        {
            ClientHelper.SendRequest(this, GameRequestType.ReLearnAbility, myAbilityUI.Hero.HeroID, myAbilityUI.AbilityID);
            SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.ReLearnAbility, false);
        }
    }

    private void onAbilityClick(GameObject go)
    {
        if (learnAbilityUI == null)
        {
            return;
        }
        Tip.ShowAbilityTip(learnAbilityUI, go);
    }
}
