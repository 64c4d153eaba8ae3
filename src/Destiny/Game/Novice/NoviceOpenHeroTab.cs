/*
 * Opens the hero window on a given hero and clicks one of its tabs, running as a coroutine on
 * NoviceManager.Controller. Execute parses the hero ID and tab index and starts the coroutine,
 * which raises NoviceEvent only after the click and a 0.1 second wait.
 */
using System.Collections.Generic;
using Destiny.Framework;
using System.Collections;
using Destiny.Core;
using UnityEngine;
namespace Destiny.Game.Novice {
    public class NoviceOpenHeroTab {
        private static IEnumerator OpenHero(int heroID, int tab) {
            WindowManager.OpenWindow(WindowType.Hero);
            // The one-frame yield comes between opening the window and reading
            // HeroWindowController.Instance.
            yield return null;
            HeroWindowController controller = HeroWindowController.Instance;
            // Find returns null when the player lacks heroID, and that null is passed on as is.
            Hero hero = LocalCache.Gamer.HeroList.Find(a => a.HeroID == heroID);
            controller.OpenDetailContent(hero, 0);

            HeroDetailContent heroContent = controller.HeroDetailContent;


            yield return null;
            string name = "BaseTabButton";
            // Tab 1 maps to AbilityTabButton and tab 2 to MojingTabButton; 0 or any other value
            // keeps BaseTabButton.
            if (tab == 1) {
                name = "AbilityTabButton";

            }
            if (tab == 2) {
                name = "MojingTabButton";

            }
            Transform t = ModelHelper.FindChindTransformByName(heroContent.transform, name);
            // SendMessage calls OnClick on every component of the button object.
            t.gameObject.SendMessage("OnClick");

            yield return new WaitForSeconds(0.1f);
            ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
        }

        public static void Execute(string param1, string param2, string param3, string param4) {
            // int.Parse throws on an empty or non-numeric value, so the coroutine never starts and
            // no NoviceEvent fires.
            int heroID = int.Parse(param1);
            int tab = int.Parse(param2);

            NoviceManager.Controller.StartCoroutine(OpenHero(heroID, tab));
        }
    }
}
