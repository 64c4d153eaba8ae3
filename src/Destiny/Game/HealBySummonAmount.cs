/*
 * Heals the caster by a fixed amount multiplied by how many units with a given mob ID and dynamic
 * status the caster has, as counted by TargetHelper.GetAmountByMobID. The level-scaled heal is
 * built here, the target list is reduced to the caster alone, and the rest of the work is handed
 * to HealHP.
 */
using System.Collections.Generic;

namespace Destiny.Game
{
    /// <summary>
    /// 根据玩家当前存在的单位加血
    /// </summary>
    class HealBySummonAmount
    {
        public HealBySummonAmount()
        {
        }

        /// <summary> 
        /// 根据场上指定动态单位数量加血。 
        /// </summary> 
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            #region 获取数据
            int mobid = Destiny.Framework.LinqHelper.GetInt(methodValues, 0, 0);   //单位MobID,0表示本体  
            int dyStatus = Destiny.Framework.LinqHelper.GetInt(methodValues, 1, 0);  //动态状态  
            int healValue = Destiny.Framework.LinqHelper.GetInt(methodValues, 2, 0);   //加血量   
            int perLevelHealValue = Destiny.Framework.LinqHelper.GetInt(methodValues, 3, 0);   //每级增加的加血量   
            int samaraLv = EffectHelper.GetLevel(instance);
            healValue += samaraLv * perLevelHealValue;

            #endregion 获取数据

            if (instance.CasterUnit == null)
            {
                return new BattleEffectResult();
            }
            int amount = TargetHelper.GetAmountByMobID(mobid, dyStatus, instance.CasterUnit);
            if (targets == null)
            {
                targets = new List<MobController>();
            }
            else
            {
                // The caller's list is cleared in place, so after this call that list holds only
                // the caster.
                targets.Clear();
            }
            targets.Add(instance.CasterUnit);
            // In HealHP these values give an attack percent of zero, a flat amount of heal ×
            // count, attribute type 2, a final percent of 100 and isShowFloatFont true. The heal
            // is therefore the flat amount with no attack bonus: 30 per unit with 4 units heals
            // 120 before enhancement scaling.
            return HealHP.ApplyBattleEffect(instance, targets, new List<string>() { "0", (healValue * amount).ToString(), "2", "100", "1"});
        }
    }
}
