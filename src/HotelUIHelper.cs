/*
 * Static queries over adventure data: the total number of heroes placed on quests, the difficulty
 * sprite name, and the heroes still free to assign.
 */
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using Destiny.Game;

public static class HotelUIHelper
{
    public static int GetInHotelHeroNum(GamerAdventureData adventureData)
    {
        // Sums the HeroList sizes of every quest, whatever its state.
        var inHotelHeroNum = adventureData.QuestList.Sum(q => q.HeroList.Count);
        return inHotelHeroNum;
    }

    public static string GetDifficultySpriteName(int difficulty)
    {
        return "level_S";
    }

    public static List<Hero> GetQuestHeroList(LocalGamer gamer, List<int> tempHeroList)
    {
        //已经准备了的heroIDList不应该出现在heroList中
        var heroList = gamer.HeroList;
        // A hero is dropped if its id is on any quest's list or in tempHeroList. If quests hold 2
        // and 5 and the temporary list holds 9, heroes 2, 5 and 9 are excluded.
        var useHeroList = gamer.AdventureData.QuestList.SelectMany(q => q.HeroList).ToList();
        useHeroList = useHeroList.Concat(tempHeroList).ToList();
        var canChooseHeroList = heroList.Where(h => !useHeroList.Has(hid => hid == h.HeroID)).ToList();
        return canChooseHeroList;
    }
}
