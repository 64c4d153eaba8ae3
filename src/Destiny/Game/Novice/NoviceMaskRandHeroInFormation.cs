/*
 * Masks the first FormationHeroItem whose hero is not yet in the local gamer's Normal formation,
 * ignoring all four parameters. The chosen item gets a NoviceClickTag with a fresh GUID and a
 * MaskUI action aimed at that tag. When no such hero exists, a NoviceEvent is posted instead.
 */
using System.Linq;
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game.Novice
{
    public class NoviceMaskRandHeroInFormation
    {
        public static void Execute(string param1, string param2, string param3, string param4)
        {
            FormationHeroItem[] heros = GameObject.FindObjectsOfType<FormationHeroItem>();
            if (heros == null)
            {
                ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
                return;
            }

            // formationList is fetched once before the search, and its Contains test is what
            // excludes heroes already placed.
            var formationList = FormationHelper.GetFormationHeroList(LocalCache.Gamer, FormationType.Normal);
            // The pick is the first match in the order FindObjectsOfType returns, which is not a
            // defined order.
            FormationHeroItem hero = heros.FirstOrDefault(a => { return a.HeroData != null && !formationList.Contains(a.HeroData.HeroID); });
            if (hero == null)
            {
                ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
                return;
            }

            NoviceClickTag c = hero.gameObject.AddComponent<NoviceClickTag>();
            c.Tag = System.Guid.NewGuid().ToString();


            NoviceAction act = new NoviceAction();
            act.Type = NoviceActionType.MaskUI;
            act.Param1 = c.Tag;
            act.Param2 = "0";
            act.Param3 = "1";
            NoviceHelper.Action_MaskUI(act);
        }
    }
}
