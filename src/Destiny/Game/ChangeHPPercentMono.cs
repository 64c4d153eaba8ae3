/*
 * Swaps health proportions between one enemy and one friend of the caster. The first unit of each
 * side is taken after FilterLowestHP has run on that side's list. Each unit is then given the
 * other's HP fraction scaled to its own maximum. init runs the four steps in order, and each later
 * step returns early if a side yielded no unit. init destroys its game object when done, so the
 * effect acts once.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Destiny.Game
{
    public class ChangeHPPercentMono : BaseAbilityEffectMono
    {
        private MobController mobMax;       //血量最高  
        private MobController mobMin;   //血量最低

        private float hpPercentMax;     //生命百分比
        private float hpPercentMin;     //生命百分比

        private int hpMax;      //变换成的HP
        private int hpMin;      //变换成的HP

        public override void init()
        {
            base.init();

            if (CheckUnit())
                return;

            SelectEnemyHp();
            SelectFriendHP();
            CalPercent();
            ChangeHP();

            Object.Destroy(this.gameObject);
        }

        private void SelectEnemyHp()
        {
            List<MobController> targets = UnitContainer.Instance.GetTargetBySelectTargetCamp(SelectTargerCampEnum.Enemy, ActionInstance.CasterUnit.listFriendCategory,
                ActionInstance.CasterUnit.listTargetCategory, true);

            // Only targets[0] is read after FilterLowestHP has been applied, so which unit is
            // chosen depends on how that call leaves the list.
            FilterLowestHP.ApplyBattleEffect(this.ActionInstance, targets, new List<string>() { "1", "1" });

            if (targets != null && targets.Count > 0 && targets[0] != null)
            {
                // The 1.0f factor makes the division floating point, so 300 HP of 1000 maximum
                // gives 0.3.
                hpPercentMax = targets[0].MobModel.GetAttribute(AttributeType.HitPoint) * 1.0f / targets[0].MobModel.GetAttribute(AttributeType.MaxHitPoint);
                mobMax = targets[0];
            }
        }

        private void SelectFriendHP()
        {
            // Skipped when no enemy was found, which leaves mobMin null, so CalPercent and
            // ChangeHP also do nothing.
            if (mobMax == null)
                return;

            List<MobController> targets = UnitContainer.Instance.GetTargetBySelectTargetCamp(SelectTargerCampEnum.Friend, ActionInstance.CasterUnit.listFriendCategory,
                ActionInstance.CasterUnit.listTargetCategory, true);

            FilterLowestHP.ApplyBattleEffect(this.ActionInstance, targets, new List<string>() { "1", "0" });

            if (targets != null && targets.Count > 0 && targets[0] != null)
            {
                hpPercentMin = targets[0].MobModel.GetAttribute(AttributeType.HitPoint) * 1.0f / targets[0].MobModel.GetAttribute(AttributeType.MaxHitPoint);
                mobMin = targets[0];
            }
        }

        private void CalPercent()
        {
            if (mobMax == null || mobMin == null)
                return;

            // The values cross over: hpMax uses the enemy's fraction with the friend's maximum,
            // and hpMin uses the friend's fraction with the enemy's maximum. An enemy at 300/1000
            // and a friend at 80/400 give hpMax = 0.3 × 400 = 120 and hpMin = 0.2 × 1000 = 200.
            // The int cast truncates toward zero.
            hpMax = (int)(hpPercentMax * mobMin.MobModel.GetAttribute(AttributeType.MaxHitPoint));
            hpMin = (int)(hpPercentMin * mobMax.MobModel.GetAttribute(AttributeType.MaxHitPoint));
        }

        private void ChangeHP()
        {
            if (mobMax == null || mobMin == null)
                return;

            // The enemy (mobMax) receives hpMin and the friend (mobMin) receives hpMax, which
            // completes the swap. The other ChangeAttribute arguments are identical in both calls.
            ChangeAttribute.ApplyBattleEffect(this.ActionInstance, new List<MobController>() { mobMax }, new List<string>() { "1", hpMin.ToString(), "0", "1", "0", "0", "0", "0", "1" });
            ChangeAttribute.ApplyBattleEffect(this.ActionInstance, new List<MobController>() { mobMin }, new List<string>() { "1", hpMax.ToString(), "0", "1", "0", "0", "0", "0", "1" });
        }
    }
}
