/*
 * Fills two labels for one ability entry of the battle statistics. All three public setters pass
 * ID, level and value to SetText, so damage, heal and buff entries show the same layout.
 */
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// Tip of an item's ability in the battle statistics: its name and what it did (damage, heal or buff).
    /// </summary>
    public class BattleTip_Item : MonoBehaviour
    {
        public UILabel lblAbilityName;
        public UILabel lblAbilityDes;

        public void SetDamageData(BattleStatisticAbility ability)
        {
            SetText(ability.AbilityID, ability.Lv, ability.Value);
        }

        public void SetHealData(BattleStatisticAbility ability)
        {
            SetText(ability.AbilityID, ability.Lv, ability.Value);
        }

        public void SetBuffData(BattleStatisticBuffControl buff)
        {
            SetText(buff.AbilityID, buff.Lv, buff.Value);
        }

        private void SetText(int abilityID, int level, int value)
        {
            AbilitySource source = SourceCache<AbilitySource>.GetSource(abilityID);
            lblAbilityName.text = source == null ? string.Empty : source.Name;
            // With no ability row, the name is empty and the description is only the value.
            // Otherwise the level-based description comes first, then a line break, then the
            // value, so a value of 120 ends the text with "\n120".
            lblAbilityDes.text = source == null ? value.ToString() : UIHelper.GetAbilityDescription(source.Description, level) + "\n" + value;
        }
    }
}
