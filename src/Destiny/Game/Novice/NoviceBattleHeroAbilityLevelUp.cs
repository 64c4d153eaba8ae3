/*
 * Sets the level of every ability on each mob whose mobID matches param1 to the level in param2,
 * then posts a NoviceEvent. It scans the controller list stored under key 0 of UnitContainer's
 * DicController.
 */
using System.Collections.Generic;
using Destiny.Framework;

namespace Destiny.Game.Novice
{
    public class NoviceBattleHeroAbilityLevelUp
    {
        public static void Execute(string param1, string param2, string param3, string param4)
        {
            int mobID = int.Parse(param1);
            int level = int.Parse(param2);

            // Every entry under key 0 is treated as a MobController: the as-cast result is
            // dereferenced directly.
            List<BaseController> cs = CollectionHelper.Get<int, List<BaseController>>(UnitContainer.Instance.DicController, 0);
            for (int i = 0; i < cs.Count; i++)
            {
                // Several controllers can share a mobID, and each matching one is updated, not
                // just the first.
                if ((cs[i] as MobController).MobModel.mobID == mobID)
                {
                    (cs[i] as MobController).AbilityList.ForEach(a =>
                        {
                            a.Level = level;
                        });
                }
            }

            ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
        }
    }
}
