/*
 * Popup for a newly gained ability, looked up by ID in the ability source cache. It shows a
 * background chosen by rarity, the ability's icon and its formatted description.
 */
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class GainNewBuffContent : EffectAnimator
{
    public UISprite spIconBG;
    public UISprite spIcon;
    public UILabel txtDesc;
    public ButtonBase btnConfirm;

    protected override void Awake()
    {
        base.Awake();
        // This is set after base.Awake, so any value the base class assigns is replaced with
        // false.
        NeedSound = false;
    }
    void Start()
    {
        btnConfirm.Label.text = TranslationHelper.Translate("Msg_QD");
    }

    public void RenewData(int abilityID)
    {
        AbilitySource ability = SourceCache<AbilitySource>.GetSource(abilityID);

        if (ability == null)
        {
            // An unknown ID returns early, so the widgets keep whatever they showed before.
            return;
        }

        string itemrb = ItemUIHelper.GetItemRarityBottom(ability.Rarity);
        UIHelper.SetIcon(spIconBG, itemrb);
        AtlasHelper.SetAbilityIcon(spIcon, ability.Icon, "S_10");

        txtDesc.text = UIHelper.GetAbilityDescription(ability.Description);
    }
}
