/*
 * Shows a pet's two abilities, attack in slot 1 and defend in slot 2.
 */
using Destiny.Game;
using Destiny.Framework;
using UnityEngine;

public class GodSkillTipPanel : MonoBehaviour {
    public UISprite spIcon1;
    public UILabel txtName1;
    public UILabel txtDesc1;

    public UISprite spIcon2;
    public UILabel txtName2;
    public UILabel txtDesc2;


    /// <summary>
    /// Each slot gets a fixed icon sprite. Its name is the "Msg_TSJC" text plus the ability name,
    /// and its description is cut by ToTruncat to 55 with "...". If an ability ID has no source,
    /// that slot keeps whatever text it showed before.
    /// </summary>
    public void RenewData(Pet pet) {
        int abilityID = pet.Data.AbilityIDAttack;
        spIcon1.spriteName = "formationHeroType_2";
        AbilitySource source = SourceCache<AbilitySource>.GetSource(abilityID);
        if (source != null) {
            txtName1.text = TranslationHelper.Translate("Msg_TSJC")+":"+source.Name;
            // The description is built for pet.Level + 1, not the current level.
            txtDesc1.text = UIHelper.ToTruncat(UIHelper.GetAbilityDescription(source.Description, pet.Level + 1, false), 55, "...");
        }

        abilityID = pet.Data.AbilityIDDefend;
        spIcon2.spriteName = "formationHeroType_3";
        source = SourceCache<AbilitySource>.GetSource(abilityID);
        if (source != null) {
            txtName2.text = TranslationHelper.Translate("Msg_TSJC") + ":" + source.Name;
            txtDesc2.text = UIHelper.ToTruncat(UIHelper.GetAbilityDescription(source.Description, pet.Level + 1, false), 55, "...");
        }
    }
}
