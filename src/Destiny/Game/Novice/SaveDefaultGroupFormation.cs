/*
 * Saves a fixed group formation, group 1 with heroes 1, 6, 2, 3 and 32 and pet 1, by sending a
 * RenewGroup request. The request goes out only when the player has the pet and passes the hero
 * check. NoviceEvent is sent either way.
 */
using Destiny.Framework;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
namespace Destiny.Game.Novice
{
    public class SaveDefaultGroupFormation
    {
        public static void Execute(string param1, string param2, string param3, string param4)
        {
            int groupID = 1;
            int petID = 1;
            List<int> heroList = new List<int>() { 1, 6, 2, 3, 32 };
            // heroCheck is the negation of Has applied to the missing-hero test over the listed
            // IDs.
            var heroCheck = !CollectionHelper.Has(heroList, h => HeroHelper.GetHero(LocalCache.Gamer, h) == null);
            var petCheck = PetHelper.GetPet(LocalCache.Gamer, petID) != null;
            // heros becomes "1,6,2,3,32", keeping the list's order.
            string heros = string.Join(",", heroList.Select(i => i.ToString()).ToArray());
            if (petCheck)
            {
                if (heroCheck)
                {
                    ClientHelper.SendRequest(ClientListener.getInstance(), GameRequestType.RenewGroup, groupID, heros, petID, false, false);
                }
            }
            ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
        }
    }
}
