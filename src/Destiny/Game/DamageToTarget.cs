/*
 * Redirects a percentage of an action's incoming damage to each target, dealt as if by the unit
 * that caused the original damage, and leaves the remainder on the action's damage. The source
 * unit is looked up by its SystemUniqueTag in UnitContainer. The method returns early, changing
 * nothing, when there are no targets, no damage or damage source, or no controller for that
 * source.
 */
using System;
using System.Collections.Generic;
using Destiny.Core;
using Destiny.Framework;
using UnityEngine;
namespace Destiny.Game
{
    /// <summary>
    /// 伤害转移给对象
    /// </summary>
    public class DamageToTarget
    {
        public DamageToTarget()
        {
        }

        /// <summary> 
        /// 转移伤害给敌方单位 
        /// </summary> 
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            int skillTranLostToEnemyCount = LinqHelper.GetInt(methodValues, 0, 0);   //转移给敌人的总量  
            float skillTranLostToEnemyPe = LinqHelper.GetFloat(methodValues, 1, 0);  //转移给敌人的结果            
            if (null == targets || 0 == targets.Count)
            {
                return new BattleEffectResult();                
            }
            if (null == instance.damage || 0 == instance.damage.Damage || null == instance.damage.DamageFrom)
            {
                return new BattleEffectResult();
            }
            List<MobController> dmgFroms = UnitContainer.Instance.GetControllerBySystemUniqueTag(instance.damage.DamageFrom.SystemUniqueTag);
            if (null == dmgFroms || 0 == dmgFroms.Count || null == dmgFroms[0])
            {
                return new BattleEffectResult();
            }
            int allDamage = instance.damage.Damage;
            // Example: 200 damage at 25 percent gives 50, so every target is hurt by 50 and 150 is
            // left on the instance. One damage object is passed to every GetHurtDamage call, so
            // its Damage is lowered before the loop and set to the remainder afterwards.
            int tranDamage = Mathf.RoundToInt(instance.damage.Damage * skillTranLostToEnemyPe * 0.01f);
            instance.damage.Damage = tranDamage;
            for (int i = 0, imax = targets.Count; i < imax; i++)
            {
                targets[i].GetHurtDamage(instance.damage, dmgFroms[0], true);
            }
            instance.damage.Damage = allDamage - tranDamage;
            return new BattleEffectResult();
        }
    }
}
