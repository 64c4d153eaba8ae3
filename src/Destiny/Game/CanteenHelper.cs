/*
 * Reads and updates the local gamer's canteen recipes and meals, and answers dining-time questions
 * against server time. Dining windows are given as start and end minutes of the day. It also finds
 * the canteen shop id and computes the gamer's maximum fullness.
 */
using System;
using System.Collections.Generic;
using Destiny.Framework;
using System.Linq;

namespace Destiny.Game
{
    public static class CanteenHelper
    {
        public static Recipe GetRecipe(this LocalGamer gamer, int recipeID)
        {
            return gamer.CanteenData.RecipeList.Find(r => r.RecipeID == recipeID);
        }

        public static bool IsMealActived(int mealID)
        {
            return LocalCache.Gamer.CanteenData.MealList.Has(t => t.MealID == mealID);
        }

        public static Meal GetMeal(this LocalGamer gamer, int mealID)
        {
            return gamer.CanteenData.MealList.Find(m => m.MealID == mealID);
        }

        public static void RefreshMeal(this LocalGamer gamer, Meal meal)
        {
            // Merges a server meal: a new one is appended, and an existing one takes only Number
            // and NextReadyTime.
            var m = GetMeal(gamer, meal.MealID);

            if (m == null)
                gamer.CanteenData.MealList.Add(meal);
            else
            {
                m.Number = meal.Number;
                m.NextReadyTime = meal.NextReadyTime;
            }
        }

        public static bool IsInDiningTime(List<TimeDurationSpan> diningTime)
        {
            var nowDate = TimeHelper.GetServerTime();
            // True when server time falls in any window today.
            var src = diningTime.Find(t =>
            {
                return DateTimeHelper.IsBetween(nowDate, t.StartMinute, t.EndMinute);
            });

            return src != null;
        }

        public static bool IsInDiningCD(List<TimeDurationSpan> diningTime,DateTime lastDiningTime)
        {
            var nowDate = TimeHelper.GetServerTime();
            var temp = diningTime.Find(t =>
            {
                return DateTimeHelper.IsBetween(nowDate, t.StartMinute, t.EndMinute);
            });

            if (temp == null)
                return false;

            // MinValue marks a gamer who has never eaten, so there is no cooldown.
            if (lastDiningTime == DateTime.MinValue)
                return false;

            // IsBetween places the window on today's date, so a meal eaten in this window
            // yesterday is outside it.
            return DateTimeHelper.IsBetween(lastDiningTime, temp.StartMinute, temp.EndMinute);
        }

        public static DateTime GetNextDiningTime(List<TimeDurationSpan> diningTime,DateTime lastDiningTime)
        {
            var nowDate = TimeHelper.GetServerTime();
            var zero = DateTimeHelper.GetTodayZero(nowDate);
            // Sorted by start so the first start at or after now is the nearest one. With starts
            // at 420, 720 and 1080, 13:00 gives 18:00 today and 19:00 gives 7:00 tomorrow.
            var list = diningTime.OrderBy(li => li.StartMinute).ToList();

            var sbTime = nowDate;
            var index = 0;
            var count = list.Count;

            for (; index < count;index ++ )
            {
                sbTime = zero.AddMinutes(list[index].StartMinute);

                if (sbTime >= nowDate)
                    break;
            } 
         
            // Every start today has passed, so the earliest window moves to the next day.
            if ( index == count )
            {
                sbTime = zero.AddMinutes(list[0].StartMinute).AddDays(1);
            }
            else
            {
                sbTime = zero.AddMinutes(list[index].StartMinute);
            }

            return sbTime;
        }

        /// <summary>
        /// 判断食堂商店是否需要刷新
        /// </summary>
        /// <returns></returns>
        public static bool IsShopNeedRefresh()
        {
            return true;
        }

        public static int GetCanteenShopID()
        {
            var s = SourceCache<ShopSource>.GetSourceList().Find(l => l.Type == ShopType.Canteen);
            // 0 means no canteen shop is defined.
            return s != null ? s.ShopID : 0;
        }

        public static int GetGamerMaxFull()
        {
            var defFullValue = 50;
            var techFullValue = TechnologyHelper.GetTechBuffValue(LocalCache.Gamer, TechnologyBuffType.MealFullValueIncrease);

            // Every level above 20 adds one point. With a technology bonus of 10, level 20 gives
            // 60 and level 25 gives 65.
            return LocalCache.Gamer.Level <= 20 ? defFullValue + techFullValue : defFullValue + techFullValue + LocalCache.Gamer.Level - 20;
        }
    }
}
