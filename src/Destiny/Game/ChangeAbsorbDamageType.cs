/*
 * Sets the absorbed damage type on the owner of the triggering status. When there is no triggering
 * status the method does nothing, and the targets are ignored in either case.
 */
using UnityEngine;
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Core;
namespace Destiny.Game
{
    /// <summary>
    /// 改变魔法吸收类型
    /// </summary>
    class ChangeAbsorbDamageType
    {
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            DamageType enumType = methodValues.GetEnum<DamageType>(0);
            if (instance.Status != null)
            {
                instance.Status.Owner.MobModel.DTAbsorb = enumType;
            }
            return new BattleEffectResult();
        }
    }
}
