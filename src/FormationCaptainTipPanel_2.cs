/*
 * Fills a captain tip panel from a hero and a pet ID. The hero's role type picks the icon sprite
 * and decides whether the pet's attack or defend ability is described. The pet is looked up in the
 * local gamer's cache and supplies the name, title, ability text at its current level, and
 * description.
 */
using Destiny.Game;
using UnityEngine;

public class FormationCaptainTipPanel_2 : MonoBehaviour
{
	public UISprite spIcon;
	public UILabel txtGodName;
	public UILabel txtBegin;
	public UILabel txtBuffAdd;
	public UILabel txtAbilityDesc;
	public UILabel txtBreaf;
	public UITable tableOuter;

	/// <summary>
	/// A null hero changes nothing. If the pet is not found, only the icon is updated and every
	/// label keeps its earlier text.
	/// </summary>
	public void RwnewData(Hero hero, int petID)
	{
		if (hero != null)
		{
			BasicRoleType roleType = hero.BasicRole.RoleType;
			string spriteName = (roleType != BasicRoleType.Defense) ? "formationHeroType_2" : "formationHeroType_3";
			spIcon.spriteName = spriteName;
			Pet pet = PetHelper.GetPet(LocalCache.Gamer, petID);
			if (pet != null)
			{
				txtGodName.text = pet.Data.Name + TranslationHelper.Translate("Msg_TSDBH");
				txtBegin.text = pet.Data.PetTitle + pet.Data.Name + TranslationHelper.Translate("Msg_TSJDLZYXG");
				// Any role type other than Defense counts as attack here, matching the icon choice
				// above.
				int abilityID = (roleType != BasicRoleType.Defense) ? pet.Data.AbilityIDAttack : pet.Data.AbilityIDDefend;
				txtBuffAdd.text = TranslationHelper.Translate("Msg_CZ") + ":" + TranslationHelper.Translate("Msg_LDZJJDJTGS");
				AbilitySource source = Destiny.Framework.SourceCache<AbilitySource>.GetSource(abilityID);
				// If no ability source exists for the chosen ID, the description is left empty
				// instead of failing.
				string text = (source != null) ? UIHelper.GetAbilityDescription(source.Description, pet.Level, false) : string.Empty;
				txtAbilityDesc.text = TranslationHelper.Translate("Msg_CZ") + ":" + text;
				txtBreaf.text = pet.Data.Description;
			}
		}
	}
}
