using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// One ability row of the damage-taken tip: the ability, its damage type, and the damage it
    /// did with its share of the whole.
    /// </summary>
    public class BattleTip_LabelAbility : MonoBehaviour
    {
        public UILabel LabelName;
        public UILabel LabelNum;

        public void SetData(int abilityID, int hurt, int percent, DamageType type)
        {
            AbilitySource source = SourceCache<AbilitySource>.GetSource(abilityID);
            LabelName.text = (source != null ? source.Name : string.Empty) + "(" + TranslationHelper.Translate("Msg_DamageType_" + (int)type) + ")";
            LabelNum.text = string.Format("{0}（{1}%）", hurt, percent);
        }
    }
}
