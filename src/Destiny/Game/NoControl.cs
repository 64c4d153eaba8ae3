/*
 * Clears control-type statuses (Stun, Immobilize, Sleep, UnableToUseAbility, Seal and Change) from
 * the first target only. An empty targets list makes targets[0] throw.
 */
namespace Destiny.Game
{
    using System.Collections.Generic;

    internal class NoControl
    {
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            var target = targets[0];
            // IDs are gathered in one pass and removed in a second, so StatusList is not walked by
            // index while RemoveStatus runs. A repeated ID is passed to RemoveStatus once for each
            // matching status.
            var tempRemove = new List<int>();
            for (var i = 0; i < target.StatusList.Count; i++)
            {
                switch (target.StatusList[i].Data.Condition)
                {
                    case BattleConditionType.Stun:
                    case BattleConditionType.Immobilize:
                    case BattleConditionType.Sleep:
                    case BattleConditionType.UnableToUseAbility:
                    case BattleConditionType.Seal:
                    case BattleConditionType.Change:
                        tempRemove.Add(target.StatusList[i].StatusID);
                        break;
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
