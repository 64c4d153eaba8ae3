/*
 * Fills one LoopGrid row from an AbilitySource: icon, rarity frame, name and a shortened level-1
 * description. Each AbilityIcon part is optional; the description label is not.
 */
using Destiny.Framework;
using Destiny.Game;

public class HeroSkillListItem : LoopItem
{
    public AbilityIcon iconAbility;
    public UILabel txtDesc;

    public override void SetData(object obj)
    {
        AbilitySource source = (AbilitySource)obj;
        if (source == null)
        {
            return;
        }

        if (iconAbility.spIcon != null)
        {
            AtlasHelper.SetAbilityIcon(iconAbility.spIcon, source.Icon, "skillNone");
        }

        if (iconAbility.spFrame != null)
        {
            string rarityKey = UIHelper.GetRarityKey1(source.Rarity);
            AtlasHelper.SetAbilityIcon(iconAbility.spFrame, "skillFrame_" + rarityKey, "skillFrame_1");
        }

        if (iconAbility.txtName != null)
        {
            iconAbility.txtName.text = source.Name;
        }

        // The level-1 description is passed to ToTruncat with a limit of 40 and a "..." suffix.
        txtDesc.text = UIHelper.ToTruncat(UIHelper.GetAbilityDescription(source.Description, 1, false), 40, "...");
    }
}
