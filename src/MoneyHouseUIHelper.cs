/*
 * Static helpers for money house screens built on SourceCache and LocalCache data:
 * unlock-condition text, houses not yet owned, lookup by house ID, and heroes free of any house.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Destiny.Game;
using Destiny.Framework;
using UnityEngine;

public static class MoneyHouseUIHelper
{
    /// <summary>
    /// Appends one translated line per condition that is set (gamer level, then required technology
    /// name), each ending in a newline; with neither set, the result is empty.
    /// </summary>
    public static string GetReleaseText(this MoneyHouseSource houseSource)
    {
        StringBuilder str = new StringBuilder();
        if (houseSource.RequireGamerLevel > 0)
        {
            str.Append(string.Empty + TranslationHelper.Translate("Msg_WJ") + string.Empty + houseSource.RequireGamerLevel + string.Empty + TranslationHelper.Translate("Msg_JKQ") + "\n");
        }
        if (houseSource.RequireTechnologyID > 0)
        {
            str.Append(string.Empty+TranslationHelper.Translate("Msg_JTKJ") + string.Empty + SourceCache<TechnologySource>.GetSource(houseSource.RequireTechnologyID).Name + string.Empty +TranslationHelper.Translate("Msg_KQ")+"\n");
        }
        return str.ToString();
    }
    public static List<MoneyHouseSource> GetLockedHouseList(List<MoneyHouseData> houseList)
    {
        List<MoneyHouseSource> locked = new List<MoneyHouseSource>();
        List<MoneyHouseSource> sourceList = SourceCache<MoneyHouseSource>.GetSourceList().ToList();
        for (int i = 0, count = sourceList.Count; i < count; i++)
        {
            var source = sourceList[i];
            // A source counts as locked when no entry in houseList has its HouseID.
            if (houseList.Has(h => h.HouseID == source.HouseID))
                continue;

            locked.Add(source);
        }
        return locked;
    }
    
    public static MoneyHouseData GetHouse(this LocalGamer gamer,int houseID)
    {
        return gamer.MoneyHouseList.Find(h => h.HouseID == houseID);
    }
    /// <summary>
    /// 获取当前未使用的英雄列表
    /// </summary>
    /// <param name="gamer"></param>
    /// <returns></returns>
    public static List<Hero> GetHouseUnusedHeroList(LocalGamer gamer)
    {
        List<Hero> list = LocalCache.Gamer.HeroList;
        // Reads LocalCache.Gamer for both heroes and houses; a hero is unused when its ID appears
        // in no house's HeroList.
        var usedList = LocalCache.Gamer.MoneyHouseList.SelectMany(h => h.HeroList).ToList();
        var unusedList = list.Where(h => !usedList.Has(hid => hid ==h.HeroID)).ToList();
        return unusedList;
    }
}
