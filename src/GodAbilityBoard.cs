/*
 * Shows a pet's attack and defend abilities side by side. Start writes the fixed title texts.
 * RenewData looks up each ability by the ID on the pet's data, writes its name and a
 * level-specific description, and then re-lays out the table. RenewData deactivates the board's
 * GameObject first, so the filled content is only seen once something activates it again.
 */
using UnityEngine;
using Destiny.Game;
using Destiny.Mijing;
using Destiny.Framework;

/// <summary>
/// 物灵强化检测
/// </summary>
public class GodAbilityBoard : MonoBehaviour {

    public UILabel txtTitle;
    public UILabel txtDesc1;
    public UILabel txtDesc2;
    public UISprite spAtk;
    public UILabel txtAtkName;
    public UILabel txtAtkDesc;
    public UILabel txtAtkRoleDesc;
    public UISprite spDef;
    public UILabel txtDefName;
    public UILabel txtDefDesc;
    public UILabel txtDefRoleDesc;
    public UITable tableDesc;

    void Start() {
        txtTitle.text = TranslationHelper.Translate("Msg_TSJC");
        txtAtkRoleDesc.text = TranslationHelper.Translate("Msg_GODSKILL_ATTACK_ROLE");
        txtDefRoleDesc.text = TranslationHelper.Translate("Msg_GODSKILL_DEFEND_ROLE");
    }

    public void RenewData(Pet pet)
    {
        // 条件未明确 先隐藏
        UnityHelper.SetGOActive(this, false);
        txtDesc1.text = TranslationHelper.Translate("Msg_DZJJDJJS");
        txtDesc2.text = TranslationHelper.Translate("Msg_DZJJSM");

        int abilityId = pet.Data.AbilityIDAttack;
        spAtk.spriteName = "formationHeroType_2";
        AbilitySource abilitySource = SourceCache<AbilitySource>.GetSource(abilityId);
        if (abilitySource != null) {
            txtAtkName.text = abilitySource.Name;
            // The description is resolved for pet.Level and then truncated by ToTruncat to 55 with
            // "..." appended. If no source is found, both attack labels keep the previous pet's
            // text.
            txtAtkDesc.text = UIHelper.ToTruncat(UIHelper.GetAbilityDescription(abilitySource.Description,
                                pet.Level, false),
                                55, "...");
        }

        abilityId = pet.Data.AbilityIDDefend;
        spDef.spriteName = "formationHeroType_3";
        abilitySource = SourceCache<AbilitySource>.GetSource(abilityId);
        if (abilitySource != null)
        {
            txtDefName.text = abilitySource.Name;
            txtDefDesc.text = UIHelper.ToTruncat(UIHelper.GetAbilityDescription(abilitySource.Description,
                                pet.Level, false),
                                55, "...");
        }

        // Reposition runs after all the labels have changed, so each row is laid out for its new
        // text.
        tableDesc.Reposition();
    }

}
