/*
 * Removes buffs or debuffs from a chosen set of units. Matching is by status ID, or, when that ID
 * is 0, by buff/debuff type. The number of stacks removed can be capped. A buff dispelled from
 * another gamer's unit is counted in the battle statistics under the ability and stone that caused
 * the removal.
 */
using Destiny.Framework;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Destiny.Game
{
    internal class RemoveStatus
    {
        public RemoveStatus()
        {
        }
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            // The parameters are read by position. Index 0 picks the units: 0 for the targets, 1
            // for the caster, 2 for the status owner, and any other value for none. Index 1 is the
            // status ID, with 0 meaning match by type. Index 2 is the type: 1 means Buff, anything
            // else Debuff. Index 3 is the stack cap, with 0 meaning unlimited.
            int target = LinqHelper.GetInt(methodValues, 0, 0);
            int nSatusID = LinqHelper.GetInt(methodValues, 1, 0);
            BattleStatusType nType = LinqHelper.GetInt(methodValues, 2, 0) == 1 ? BattleStatusType.Buff : BattleStatusType.Debuff;
            int nCount = LinqHelper.GetInt(methodValues, 3, 0);

            List<MobController> mobs = new List<MobController>();
            switch (target)
            {
                case 0:
                    if (targets != null)
                    {
                        mobs = targets;
                    }
                    break;

                case 1:
                    mobs = new List<MobController>() { instance.CasterUnit };
                    break;

                case 2:
                    mobs = new List<MobController>() { instance.Status.Owner };
                    break;
            }
            // The ability, level and stone credited in the statistics come from the status when
            // there is one, otherwise from the cast ability, and otherwise stay 0.
            int nAbilityID = 0, nAbilityLv = 0, nStoneID = 0;
            if (instance.Status != null)
            {
                nAbilityID = instance.Status.AbilityID;
                nAbilityLv = instance.Status.Level;
                nStoneID = instance.Status.StoneID;
            }
            else if (instance.CastAbility != null)
            {
                nAbilityID = instance.CastAbility.AbilityID;
                nAbilityLv = instance.CastAbility.Level;
                nStoneID = instance.CastAbility.StoneID;
            }
            for (int i = 0; i < mobs.Count; i++)
            {
                if (mobs[i] == null) continue;
                int nCountSum = 0;
                // The first matching status of each ability uses up the stack cap. Later matches
                // from the same ability lose the same number of stacks without counting against
                // the cap again.
                Dictionary<int, int> dicAbilityUseCount = new Dictionary<int, int>();
                // The list is walked from the end so that entries removed by RemoveStatus do not
                // shift the ones still to be visited.
                for (int j = mobs[i].StatusList.Count - 1; j >= 0; j--)
                {
                    BattleStatus currentStatus = mobs[i].StatusList[j];
                    if ((nSatusID > 0 && nSatusID == currentStatus.StatusID) || (nSatusID == 0 && nType == currentStatus.Data.Type))
                    {
                        if (dicAbilityUseCount.ContainsKey(currentStatus.AbilityID))
                        {
                            int nValCover = dicAbilityUseCount[currentStatus.AbilityID];
                            BattleStatusHelper.RemoveStatus(mobs[i], currentStatus.StatusID, nValCover, false);
                        }
                        else
                        {
                            if (nCount == 0 || nCount > nCountSum)
                            {
                                int nVal = currentStatus.StackNumber;
                                // With a cap of 3 and a first match of 5 stacks, 3 stacks are
                                // removed and the sum reaches 3. Any further match from a
                                // different ability is then skipped.
                                if (nCount > 0 && nCount - nCountSum < nVal)
                                {
                                    nVal = nCount - nCountSum;
                                }
                                nCountSum += nVal;

                                BattleStatusHelper.RemoveStatus(mobs[i], currentStatus.StatusID, nVal, false);
                                dicAbilityUseCount.Add(currentStatus.AbilityID, nVal);

                                // Only buffs removed from a unit of a different gamer are counted
                                // as dispels.
                                if (currentStatus.Data.Type == BattleStatusType.Buff && instance.CasterUnit.GamerID != mobs[i].GamerID)
                                {
                                    BattleStatisticControl.Instance.AddDispedTimes(instance.GamerID, instance.MobID, nAbilityID
                                        , nAbilityLv, nVal, nStoneID);
                                }
                             }
                        }
                    }
                }
            }
            return new BattleEffectResult();
        }

    }
}
