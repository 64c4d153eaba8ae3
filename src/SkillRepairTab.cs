using Destiny.Game;
using UnityEngine;

/// <summary>
/// The repair tab of an ability's detail: the ability it shows and its level.
/// </summary>
public class SkillRepairTab : MonoBehaviour
{
    public UILabel txtName;
    public UILabel txtLevel;

    private HeroSkillDetailContent _parent;

    public void SetParent(HeroSkillDetailContent parent)
    {
        _parent = parent;
    }

    public void RenewData(Ability_UI abilityUI)
    {
        if (abilityUI == null || abilityUI.Ability == null) return;
        AbilitySource source = abilityUI.Ability.Data;
        txtName.text = source == null ? string.Empty : source.Name;
        txtLevel.text = abilityUI.Ability.Level.ToString();
    }
}
