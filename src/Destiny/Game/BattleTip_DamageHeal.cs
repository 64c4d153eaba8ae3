using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// Tip of one ability's damage or heal in the battle statistics: name, total, range and hit counts.
    /// </summary>
    public class BattleTip_DamageHeal : MonoBehaviour
    {
        public UILabel lblAbilityName;
        public UILabel lblValue;
        public UILabel lblRange;
        public UILabel lblTimes;

        public void SetData(BattleStatisticAbility ability, bool isDamage, int stoneID, int mobID)
        {
            // A destiny card's ability is named by its stone, a unit's by the ability itself.
            int abilityID = stoneID != 0 ? SourceCache<StoneSource>.GetSource(stoneID).AbilityID : ability.AbilityID;
            AbilitySource source = SourceCache<AbilitySource>.GetSource(abilityID);
            lblAbilityName.text = source == null ? string.Empty : source.Name;
            lblValue.text = ability.Value.ToString();
            lblRange.text = string.Format("{0}-{1} ({2})", ability.Min, ability.Max, ability.Avg);
            lblTimes.text = isDamage ? string.Format("{0}/{1}/{2}", ability.CastTimes, ability.CriticalTimes, ability.DodgeTimes) : string.Format("{0}/{1}", ability.CastTimes, ability.CriticalTimes);
        }
    }
}
