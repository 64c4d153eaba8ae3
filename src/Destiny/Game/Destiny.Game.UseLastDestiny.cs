/*
 * Recasts the last destiny ability used by the caster's side. A caster that is the player-side
 * destiny unit uses Destiny2Manager's last ability and stone for that side. A caster that is the
 * enemy destiny unit uses the enemy values. Nothing is cast when no positive ability ID is found.
 */
using Destiny.Framework;
using System;
using System.Collections.Generic;
using UnityEngine;
using Object=UnityEngine.Object;
namespace Destiny.Game
{
    internal class UseLastDestiny
    {
        public UseLastDestiny()
        {
        }
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            int nAbilityID = 0, nStoneID = 0;
            // Both lookups index the destiny dictionaries by the caster's GamerID, so the caster's
            // gamer needs an entry in the player-side dictionary and, when the player-side check
            // does not succeed, in the enemy-side one too.
            if (instance.CasterUnit == UnitContainer.Instance.DictDestinyUnit[instance.CasterUnit.GamerID]
                 && Destiny2Manager.LastAbilityID > 0)
            {
                nAbilityID = Destiny2Manager.LastAbilityID;
                nStoneID = Destiny2Manager.LastStoneID;
            }
            else if (instance.CasterUnit == UnitContainer.Instance.DictEnemyDestinyUnit[instance.CasterUnit.GamerID]
                                                  && Destiny2Manager.LastAbilityIDEnemy > 0)
            {
                nAbilityID = Destiny2Manager.LastAbilityIDEnemy;
                nStoneID = Destiny2Manager.LastStoneIDEnemy;
            }
            if (nAbilityID > 0)
            {
                // The recast uses the caster's level and the current destiny slot index.
                BattleAbilityHelper.CastDestinyAbility(instance.CasterUnit, nAbilityID
                    , instance.CasterUnit.MobModel.level, 0, Destiny2Manager.CurUseIndex, true, nStoneID);
            }
            return new BattleEffectResult();
        }

    }
}
