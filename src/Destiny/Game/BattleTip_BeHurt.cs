/*
 * Fills a tooltip with the damage one mob took, broken down by ability. SetData looks up the mob's
 * name, then walks the per-ability entries. The first entry with ability ID 0 fills the
 * normal-attack label. Every other entry spawns an ability label under the table. Each share is
 * floored against the total hurt.
 */
using System;
using System.Collections.Generic;
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
    public class BattleTip_BeHurt : MonoBehaviour
    {
        public UILabel LabelName;                  //名称
        public UILabel LabelNormalAttackNum;
        public UILabel LableNormalName;
        public UITable TableDetail;                //技能面板     

        private List<BattleTip_LabelAbility> listAbility;           //技能
        private BattleStatisticBeHurt beHurt;

        void Awake()
        {
            listAbility = new List<BattleTip_LabelAbility>();
            LabelName.text = string.Empty;
            LabelNormalAttackNum.text = string.Empty;
        }

        public void SetData(BattleStatisticBeHurt behurt)
        {
            this.beHurt = behurt;

            MobSource mob = SourceCache<MobSource>.GetSource(behurt.ID);
            LabelName.text = mob.Name;
            // This default of zero damage at 0% stays if no entry has ability ID 0.
            LabelNormalAttackNum.text = string.Format("{0}（{1}%）", 0, 0);

            int count = 0;
            int countAll = behurt.DictAbilityIDToItem.Count;
            int percent = 0;
            int normalAttackCount = 0;
            foreach (var i in behurt.DictAbilityIDToItem)
            {
                int hurt = i.Value.Hurt;
                // Floored, so shares can sum below 100: three entries of 1 out of 3 each give 33.
                int per = Mathf.FloorToInt(hurt * 100.0f / behurt.Hurt);

                // Only the first ability-ID-0 entry is treated as the normal attack; any later one
                // falls through to the table.
                if (i.Value.AbilityID == 0&&normalAttackCount == 0)
                {
                    normalAttackCount ++;
                    LabelNormalAttackNum.text = string.Format("{0}（{1}%）", hurt, per);
                    // The damage-type suffix is appended only when some damage was actually dealt.
                    if (hurt > 0)
                    {
                        LableNormalName.text = TranslationHelper.Translate("Msg_PTGJ") + "(" + TranslationHelper.Translate("Msg_DamageType_" + (int)i.Value.Type) + ")";
                    }
                    else
                    {
                        LableNormalName.text = TranslationHelper.Translate("Msg_PTGJ");
                    }
                    
                }
                else
                {
                    Transform prefab = BattleUIFactory.CreateBattleUI(BattleUIEnum.Tip_LabelAbility, Vector3.zero, string.Empty, 0, 0, null, TableDetail.transform);
                    BattleTip_LabelAbility label = prefab.GetComponent<BattleTip_LabelAbility>();
                    listAbility.Add(label);
                    // The last entry takes the remainder so the shown shares total 100: with 33
                    // and 33 already counted, it gets 34. If the normal attack is the last entry,
                    // no remainder is applied.
                    if (count == countAll - 1)
                    {
                        per = 100 - percent;
                    }
                    label.SetData(i.Value.AbilityID, hurt, per, i.Value.Type);
                }
                // The normal attack's share also counts here, so the remainder accounts for it.
                percent += per;
                count ++;
            }
            // Lays out the labels spawned above inside the table.
            TableDetail.Reposition();
        }
    }
}
