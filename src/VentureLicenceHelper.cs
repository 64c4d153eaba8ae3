/*
 * Extension method that checks whether a gamer meets a venture licence's requirements. Each
 * requirement is skipped when its value is zero or its list is empty, and the first unmet one
 * returns false. The checks cover gamer level, total hero count, the number of heroes at a
 * fighting threshold, and materials.
 */
using System;
using System.Linq;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public static class VentureLicenceHelper
{
    /// <summary>
    /// 判断这个冒险许可证是否满足当前玩家的升级需求
    /// </summary>
    public static bool ValidateLicenceRequire(this LocalGamer gamer, VentureLicenceSource source)
    {
        if (source.RequireGamerLevel > 0)
        {
            if (gamer.Level < source.RequireGamerLevel) return false;
        }
        if (source.RequireTotalHeroNumber > 0)
        {
            if (gamer.HeroList.Count < source.RequireTotalHeroNumber) return false;
        }
        if (source.HeroRequire.RequireNumber > 0)
        {
            // With RequireNumber 2 and RequireFighting 5000, heroes at 6000, 4800 and 5000 count
            // as 2, so the check passes.
            var count = gamer.HeroList.Count(h => h.Fighting >= source.HeroRequire.RequireFighting);
            if (source.HeroRequire.RequireNumber > count) return false;

        }
        if (source.RequireMaterialList.Count > 0)
        {
            // The material list must pass both as an item list and as a cost-value list.
            var counsumeitems = source.RequireMaterialList.ToItemList();
            if (!ItemHelper.ValidateItemList(gamer.ItemList, counsumeitems)) return false;
            var costVals = source.RequireMaterialList.ToGameValueList();
            if (!GamerValidateHelper.ValidateCost(gamer, costVals)) return false;
        }

        return true;
    }
}
