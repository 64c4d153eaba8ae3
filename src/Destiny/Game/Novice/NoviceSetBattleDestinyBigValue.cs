/*
 * Sets the final-ability energy to the value in param1, then posts a NoviceEvent. The same value
 * goes to the UI's maxRage and the local gamer's main unit MaxRage, each only where that object
 * exists.
 */
using UnityEngine;

namespace Destiny.Game.Novice
{
    public class NoviceSetBattleDestinyBigValue
    {
        public static void Execute(string param1, string param2, string param3, string param4)
        {
            int value = int.Parse(param1);

            BattleFinalAbilityUI f = GameObject.FindObjectOfType<BattleFinalAbilityUI>();
            // The energy is set without conditions. Unlike the enable step, this one null-checks
            // the UI and leaves current Rage untouched.
            BattleCache.GetInstance().FinalAbilityEnergy = value;

            if (f != null)
            {
                f.maxRage = value;
            }

            if (Destiny2Manager.MainUnits != null && Destiny2Manager.MainUnits.ContainsKey(LocalCache.Gamer.GamerID))
            {
                MobAttributeHelper.SetAttributeValue(Destiny2Manager.MainUnits[LocalCache.Gamer.GamerID].MobModel, AttributeType.MaxRage, value);
            }

            ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
        }
    }
}
