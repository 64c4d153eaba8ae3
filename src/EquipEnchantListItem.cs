/*
 * Shows an ability source's description in the loop grid, colored with the hero enchant max level
 * as both current and max level, or leaves the label blank for null.
 */
using Destiny;
using Destiny.Game;

public class EquipEnchantListItem : LoopItem
{
    public UILabel          txtDesc;

    public override void SetData(object obj)
    {
        AbilitySource source = (AbilitySource)obj;
        var level = GlobalVar.HeroEnchantMaxLevel;
        if (source != null)
        {
            txtDesc.text = UIHelper.GetAbilityColorDescription(source.Description, level, level, "[583916]", "[559100]");
        } 
        else
        {
            txtDesc.text = string.Empty;
        }
    }
}
