/*
 * Removes every Stun status from the first target. The IDs are collected first and RemoveStatus is
 * called for each one afterwards, so StatusList is not walked while removals run.
 */
namespace Destiny.Game
{
    using System.Collections.Generic;

    internal class NoStun
    {
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            var target = targets[0];
            var tempRemove = new List<int>();
            for (var i = 0; i < target.StatusList.Count; i++)
            {
                if (target.StatusList[i].Data.Condition == BattleConditionType.Stun)
                {
                    tempRemove.Add(target.StatusList[i].StatusID);
                }
            }

            for (var i = 0; i < tempRemove.Count; i++)
            {
                BattleStatusHelper.RemoveStatus(target, tempRemove[i]);
            }

            return new BattleEffectResult();
        }
    }
}
