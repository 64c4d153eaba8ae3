/*
 * Makes units play a named ability animation. A type parameter chooses who plays it: the caster,
 * all given targets, or the owner of the action's status. The name is stored on each unit before
 * its animation starts.
 */
using Destiny.Framework;
using System.Collections.Generic;
using System.Text;

namespace Destiny.Game
{
    /// <summary>
    /// 播放角色动作
    /// </summary>
    class PlayAction
    {
        public PlayAction()
        {
        }

        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            // Parameter 0 is the action name, defaulting to "Idle". Parameter 1 picks the units: 0
            // is the caster, 1 the targets and 2 the status owner; any other value selects nobody,
            // so nothing plays.
            string actionName = LinqHelper.GetString(methodValues, 0, "Idle");
            int targetType = LinqHelper.GetInt(methodValues, 1, 0);

            List<MobController> list = new List<MobController>();

            switch (targetType)
            {
                case 0: // 施法者
                    list.Add(instance.CasterUnit);
                    break;
                case 1: // 目标
                    list.AddRange(targets);
                    break;
                case 2: // 状态持有者
                    {
                        if (instance.Status != null)
                        {
                            list.Add(instance.Status.Owner);
                        }
                    }
                    break;
            }

            for (int i = 0, imax = list.Count; i < imax; i++)
            {
                list[i].AbilityActionName = actionName;
                list[i].PlayAbilityAnimation(actionName);
            }

            return new BattleEffectResult();
        }
    }
}
