/*
 * Scales the remaining Duration of every status of one BattleStatusType, by a percent that grows
 * with level. It acts on the targets (targetType 0) or the caster (targetType 1, the default). A
 * positive percent lengthens matching statuses and a negative one shortens them.
 */
using Destiny.Framework;
using UnityEngine;
using System.Collections.Generic;

namespace Destiny.Game
{
   internal  class ChangeStatusTime
    {
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            int targetType = LinqHelper.GetInt(methodValues, 0, 1);
            BattleStatusType statusType = LinqHelper.GetEnum<BattleStatusType>(methodValues, 1);
            float changeStatusTimePercent = LinqHelper.GetFloat(methodValues, 2);

            float changeStatusTimePercentLevel = LinqHelper.GetFloat(methodValues, 3);

            int level = EffectHelper.GetLevel(instance);
            changeStatusTimePercent += level * changeStatusTimePercentLevel;

            List<MobController> tempTargetList = new List<MobController>();

            switch (targetType)
            {
                case 0:
                    if (targets != null && targets.Count > 0)
                    {
                        tempTargetList.AddRange(targets);
                    }
                    break;
                case 1:
                    tempTargetList.Add(instance.CasterUnit);
                    break;
            }

            for (int i = 0, j = tempTargetList.Count; i < j; i++)
            {
                if (tempTargetList[i] == null)
                {
                    continue;
                }

                MobController mobController = tempTargetList[i];

                if (mobController == null)
                {

                    continue;
                }

                for (int k = 0, l = mobController.StatusList.Count; k < l; k++)
                {
                    // Every matching status on the unit is changed, not only the first.
                    if (mobController.StatusList[k].Data.Type == statusType)
                    {
                        int duration = mobController.StatusList[k].Duration;
                        // The change is truncated toward zero: duration 75 at -30 percent loses
                        // (int)-22.5 = -22 and becomes 53.
                        float ration = duration * changeStatusTimePercent * 0.01f;

                        duration += (int)ration;
                        mobController.StatusList[k].Duration = duration;
                    }
                }
            }
            return new BattleEffectResult();
        }
    }
}
