/*
 * Passes 3 and whether param1 is "1" to Destiny2Manager.SetDestinyUse, then posts a NoviceEvent.
 * When enabling, it also sets the final-ability energy and the UI's maxRage to 1000, and fills the
 * local gamer's main unit Rage up to its MaxRage.
 */
using UnityEngine;

namespace Destiny.Game.Novice
{
    public class NoviceBattleSetDestinyBigEnable
    {
        /// <summary>
        /// 新手引导专用，前端直接开启天命值管理，让玩家自己点击。
        /// </summary>
        public static void Execute(string param1, string param2, string param3, string param4)
        {
            Destiny2Manager.SetDestinyUse(3, param1 == "1");

            if (param1 == "1")
            {
                BattleFinalAbilityUI f = GameObject.FindObjectOfType<BattleFinalAbilityUI>();
                BattleCache.GetInstance().FinalAbilityEnergy = 1000;
                // f comes from FindObjectOfType with no null check, so a BattleFinalAbilityUI must
                // exist when param1 is "1".
                f.maxRage = 1000;

                // The rage top-up runs only when MainUnits has an entry for the local GamerID.
                if (Destiny2Manager.MainUnits != null && Destiny2Manager.MainUnits.ContainsKey(LocalCache.Gamer.GamerID))
                {
                    MobAttributeHelper.SetAttributeValue(Destiny2Manager.MainUnits[LocalCache.Gamer.GamerID].MobModel, AttributeType.Rage, MobAttributeHelper.GetAttributeValue(Destiny2Manager.MainUnits[LocalCache.Gamer.GamerID].MobModel, AttributeType.MaxRage));
                }
            }

            ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
        }

    }
}
