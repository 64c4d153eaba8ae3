/*
 * Builds a BattleStatus from a status ID, filling in its duration, caster identity and stack
 * limits. For halo statuses it also copies the owner's friend or target categories as the affected
 * categories.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Destiny.Game
{
    public class StatusFactory
    {
        public static BattleStatus CreateStatus(int statusID, int durationTurn, BattleDamage damage, BattleActionInstance instance,
            MobController owner, int stackNumber, int haloType, int abilityID, int stoneID, int level = 1)
        {
            BattleStatus status = new BattleStatus(statusID);

            // A duration of 0 turns is stored as -1.
            if (durationTurn == 0)
            {
                durationTurn = -1;
            }

            // InitialDuration holds the turn value from GetTurn(true), not a length, while
            // Duration holds the turn count.
            status.InitialDuration = GameControl.Instance.CoreExecutor.GetTurn(true);
            status.Duration = durationTurn;

            status.Damage = damage;
            MobController mc = instance.CasterUnit;
            status.CasterUnit = mc;

            // Without a caster unit, the identity comes from the action instance. With one, the
            // owner's mob ID, gamer ID and name take priority over the unit's own when set, and an
            // owner mob ID of 260 counts as unset.
            if (mc == null)
            {
                status.CastMobID = instance.MobID;
                status.GamerID = instance.GamerID;
                status.CastName = instance.CastName;
            }
            else
            {
                if (mc.OwnerMobID > 0 && mc.OwnerMobID != 260)
                {
                    status.CastMobID = mc.OwnerMobID;
                }
                else
                {
                    status.CastMobID = mc.MobModel.mobID;
                }

                if (!string.IsNullOrEmpty(mc.OwnerGamerID))
                {
                    status.GamerID = mc.OwnerGamerID;
                }
                else
                {
                    status.GamerID = mc.GamerID;
                }

                if (string.IsNullOrEmpty(mc.OwnerName))
                {
                    status.CastName = mc.name;
                }
                else
                {
                    status.CastName = mc.OwnerName;
                }
            }

            status.AbilityID = abilityID;
            status.StoneID = stoneID;
            if(mc != null)
            {
                status.CasterUnitID = mc.name;
                status.Category = mc.Category;
            }
            status.StackNumber = stackNumber;
            // MaxStackNumber comes from the status data row, while StackNumber is the caller's
            // value.
            status.MaxStackNumber = status.Data.MaxStackNumber;
            
            
            status.Owner = owner;
            if (status.Data.Type == BattleStatusType.Halo)
            {
                // haloType 0 adds friend categories, 1 adds target categories and 2 adds both; any
                // other value adds nothing. Halo statuses need a non-null owner here.
                switch (haloType)
                {
                    case 0:
                        status.HaloEffectTypeList.AddRange(owner.listFriendCategory);
                        break;
                    case 1:
                        status.HaloEffectTypeList.AddRange(owner.listTargetCategory);
                        break;
                    case 2:
                        status.HaloEffectTypeList.AddRange(owner.listFriendCategory);
                        status.HaloEffectTypeList.AddRange(owner.listTargetCategory);
                        break;
                }
                
            }
            // SetLevel runs last, after all the fields above are set.
            status.SetLevel(level);
            return status;
        }

    }
}
