/*
 * Static lookups for the canteen screens that combine the static source tables read through
 * SourceCache with the player's own canteen state in LocalCache.Gamer.CanteenData: owned meals,
 * hearths and unlock queue configs. SelectMealContent uses IsMealCanActive and GetRecipeItem to
 * decide what its meal panel shows. IsShowMake and IsShowGetMaterial split each meal between a
 * make action and a get-material action. The helpers keep no state of their own.
 */
using System;
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;
using System.Linq;

public static class CanteenUIHelper
{
    /// <summary>
    /// 料理菜单列表
    /// </summary>
    /// <returns></returns>
    public static List<Meal_UI> GetMealUIList()
    {
        // Only meals with SourceVersion of zero or more are listed. Meal stays null for a meal the
        // player has not obtained, and callers can test for that.
        List<MealSource> sourceList = SourceCache<MealSource>.GetSourceList().Where(t => t.SourceVersion >= 0).ToList();
        List<Meal_UI> list = new List<Meal_UI>();
        int count = sourceList.Count;
        for (int i = 0; i < sourceList.Count; i++)
        {
            MealSource mData = sourceList.Get(i);
            list.Add(new Meal_UI()
            {
                Data = mData,
                Meal = LocalCache.Gamer.CanteenData.MealList.Find(t => t.MealID == mData.MealID)
            });
        }
        return list;
    }

    public static RecipeSource GetRecipe(int recipeID)
    {
        return SourceCache<RecipeSource>.GetSource(recipeID);
    }

    public static ItemSource GetRecipeItem(int recipeID)
    {
        // Linear scan that returns the first item whose MealID equals the given ID, or null if
        // none does. SelectMealContent passes a meal ID here.
        List<ItemSource> sourceList = SourceCache<ItemSource>.GetSourceList().ToList();
        for (int i = 0; i < sourceList.Count; i++)
        {
            if (sourceList.Get(i).MealID == recipeID)
            {
                return sourceList.Get(i);
            }
        }
        return null;
    }

    public static bool IsMealCanActive(int mealID)
    {
        return LocalCache.Gamer.CanteenData.MealList.Has(t => t.MealID == mealID);
    }

    public static List<FavouriteFood_UI> GetHobbyHeroList(int itemID)
    {
        // Unlike the meal list, heroes are kept only when SourceVersion is exactly zero. Each hero
        // adds at most one entry: its first favourite food whose ItemID matches.
        List<HeroSource> sourceList = SourceCache<HeroSource>.GetSourceList().Where(s => s.SourceVersion == 0).ToList();
        List<FavouriteFood_UI> list = new List<FavouriteFood_UI>();
        for (int i = 0; i < sourceList.Count; i++)
        {
            FavouriteFood food = sourceList.Get(i).FavouriteFoodList.Find(t => t.ItemID == itemID);
            if (food != null)
            {
                FavouriteFood_UI f = new FavouriteFood_UI()
                {
                    food = food,
                    heroData = sourceList.Get(i)
                };
                list.Add(f);
            }
        }
        return list;
    }

    public static List<MealSource> GetRelationMeal(ItemSource item)
    {
        List<MealSource> list = new List<MealSource>();
        return list;
    }

    public static CanteenHearth GetHearth(int index)
    {
        return LocalCache.Gamer.CanteenData.HearthList.Find(t => t.Index == index);
    }

    public static Meal GetMeal(int mealID)
    {
        return LocalCache.Gamer.CanteenData.MealList.Find(t => t.MealID == mealID);
    }

    public static int GetFastCompleteCost()
    {
        return 50;
    }

    public static int GetUnlockKitchenCost(int index)
    {
        List<SystemQueueConfig> list = LocalCache.Gamer.CanteenData.Data.QueueList;
        // Queue configs are matched by Order, and an index with no config costs 0.
        SystemQueueConfig config = list.Find(t => t.Order == index);
        return config == null ? 0 : config.RMB;
    }

    public static bool IsShowMake(MealSource mealData)
    {
        if (mealData.ForbidMake)
            return false;
        // Shown when the meal has no entry in DicItemFoodTable or the player already owns it.
        // IsShowGetMaterial returns exactly the negation of this, so one of the two actions always
        // applies.
        return !LocalCache.DicItemFoodTable.ContainsKey(mealData.MealID) || CanteenUIHelper.IsMealCanActive(mealData.MealID);
    }

    public static bool IsShowGetMaterial(MealSource mealData)
    {
        if (mealData.ForbidMake)
            return true;
        return LocalCache.DicItemFoodTable.ContainsKey(mealData.MealID) && !CanteenUIHelper.IsMealCanActive(mealData.MealID);
    }
}
