/*
 * One talent level row holding two talent choices. SetData checks the level requirement of the
 * first entry and shows the lock sprite and label if it is not met. For each order, 0 and 1, it
 * picks the entry to display and pairs it with the pet's learned talent. SwitchAbility marks
 * whichever talent matches an ability ID, but only for the row with that level.
 */
using UnityEngine;
using System.Collections.Generic;
using Destiny.Game;
using System.Linq;

public class GodTalentGroup : MonoBehaviour
{
    public GodTalentItem Talent1;
    public GodTalentItem Talent2;
    public GameObject LockSprite;
    public UILabel UnlockLabel;
    public int Level;

    public void SetData(Pet pet, int level, List<PetTalentData> talentDataList)
    {
        Level = level;
        // Needs a non-empty list. isLocked is true when the first entry's requirement is met,
        // which hides the lock sprite and label.
        bool isLocked = pet.Level >= talentDataList[0].RequirePetLevel;
        NGUITools.SetActive(LockSprite, !isLocked);
        NGUITools.SetActive(UnlockLabel.gameObject, !isLocked);
        if (!isLocked)
            UnlockLabel.text = string.Format(string.Empty + TranslationHelper.Translate("Msg_TSnn") + "{0}" + TranslationHelper.Translate("Msg_JJS") + string.Empty, talentDataList[0].RequirePetLevel);

        var talent1DataList = talentDataList.Where(t => t.Order == 0).OrderByDescending(t => t.RequirePetLevel).ToList();
        var talent2DataList = talentDataList.Where(t => t.Order == 1).OrderByDescending(t => t.RequirePetLevel).ToList();

        // The lists are sorted by descending requirement. If the requirement is not met, the last
        // item, the lowest requirement, is shown. Otherwise Find picks the highest requirement
        // reached, so with requirements 30, 20 and 10 a level-25 pet gets 20.
        PetTalentData talent1_data = !isLocked ? talent1DataList.LastOrDefault() : talent1DataList.Find(t => t.RequirePetLevel <= pet.Level);
        PetTalentData talent2_data = !isLocked ? talent2DataList.LastOrDefault() : talent2DataList.Find(t => t.RequirePetLevel <= pet.Level);

        Talent1.SetData(new PetTalentData_UI()
        {
            TalentSource = talent1_data,
            Talent = pet.TalentList.Find(t => t.AbilityID == talent1_data.AbilityID),
            PetLevel = pet.Level,
        });
        Talent2.SetData(new PetTalentData_UI()
        {
            TalentSource = talent2_data,
            Talent = pet.TalentList.Find(t => t.AbilityID == talent2_data.AbilityID),
            PetLevel = pet.Level,
        });
    }

    public void SwitchAbility(int abilityID, int level)
    {
        // Lets one call be broadcast to every row while only the matching level reacts.
        if (Level != level) return;
        NGUITools.SetActive(Talent1.SelectObj, Talent1.AbilityID == abilityID);
        NGUITools.SetActive(Talent2.SelectObj, Talent2.AbilityID == abilityID);
    }
}
