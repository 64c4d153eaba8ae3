/*
 * Picks the first FormationHeroItem whose HeroData ID text matches param1, gives it a
 * NoviceClickTag with a fresh GUID, and requests a MaskUI action on that tag. When no item
 * matches, a NoviceEvent is posted instead, so the step still reports back.
 */
using System.Linq;
using UnityEngine;

namespace Destiny.Game.Novice
{
    public class NoviceMaskHeroInFormation
    {
        public static void Execute(string param1, string param2, string param3, string param4)
        {
            FormationHeroItem[] heros = GameObject.FindObjectsOfType<FormationHeroItem>();
            if (heros == null)
            {
                ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
                return;
            }

            // Items without HeroData are skipped before their ID is read.
            FormationHeroItem hero = heros.FirstOrDefault(a => { return a.HeroData != null && a.HeroData.HeroID.ToString() == param1; });
            if (hero == null)
            {
                ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
                return;
            }

            NoviceClickTag c = hero.gameObject.AddComponent<NoviceClickTag>();
            c.Tag = System.Guid.NewGuid().ToString();


            // The action carries Param2 "0" and Param3 "1", the same values used by the other
            // masking steps here.
            NoviceAction act = new NoviceAction();
            act.Type = NoviceActionType.MaskUI;
            act.Param1 = c.Tag;
            act.Param2 = "0";
            act.Param3 = "1";
            NoviceHelper.Action_MaskUI(act);
        }
    }
}
