/*
 * Answers wiki screen queries from the local player cache and the static source tables. It either
 * scans a list for the first matching ID or groups and sorts whole tables. The stone split writes
 * into lists the caller supplies instead of returning new ones.
 */
using System;
using Destiny.Framework;
using Destiny.Game;
using System.Collections.Generic;
using System.Linq;

public static class WikiUIHelper
{
    //获取武将图鉴收集次数
    public static int GetHeroWikiNum(int heroID)
    {
        // Returns the WikiNumber of the first entry for the hero, or 0 when there is none.
        var list = LocalCache.Gamer.WikiList;
        var len = list.Count;
        for (int i = 0; i < len; i++)
        {
            if (list[i].HeroID == heroID)
            {
                return list[i].WikiNumber;
            }
        }
        return 0;
    }

    //查询是否拥有某个食谱
    public static bool HasRecipeWiki(int recipeID)
    {
        var list = LocalCache.Gamer.CanteenData.RecipeList;
        var len = list.Count;
        for (int i = 0; i < len; i++)
        {
            if (list[i].RecipeID == recipeID)
            {
                return true;
            }
        }
        return false;
    }

    //按国家归类后的武将列表
    public static Dictionary<int, List<HeroSource>> GetNationHeroList()
    {
        // Heroes are grouped by Nation in source order, then the groups are copied into a new
        // dictionary in ascending nation order. Example: heroes A(2), B(1), C(2) give 1:[B] then
        // 2:[A, C].
        var herolist = SourceCache<HeroSource>.GetSourceList().ToList();
        var dict = new Dictionary<int, List<HeroSource>>();
        int len = herolist.Count;
        for (int i = 0; i < len; i++)
        {
            var hero = herolist[i];
            if (!dict.ContainsKey(hero.Nation))
            {
                dict[hero.Nation] = new List<HeroSource>();
            }
            dict[hero.Nation].Add(hero);
        }

        var newDict =
            dict.OrderBy(entry => entry.Key)
                .ToDictionary(pair => pair.Key, pair => pair.Value);
        return newDict;
    }
    //按国家归类后的菜谱列表
    public static Dictionary<int, List<RecipeSource>> GetNationFoodWikiList()
    {
        var recipelist = SourceCache<RecipeSource>.GetSourceList().ToList();
        var dict = new Dictionary<int, List<RecipeSource>>();
        int len = recipelist.Count;
        for (int i = 0; i < len; i++)
        {
            var recipe = recipelist[i];
            if (!dict.ContainsKey(recipe.Nation))
            {
                dict[recipe.Nation] = new List<RecipeSource>();
            }
            dict[recipe.Nation].Add(recipe);
        }

        // Uses the same grouping and ordering as the hero list, keyed by recipe Nation.
        var newDict =
            dict.OrderBy(entry => entry.Key)
                .ToDictionary(pair => pair.Key, pair => pair.Value);
        return newDict;
    }
    /// <summary>
    /// The three lists are appended to, not cleared, so callers pass empty lists to get a fresh
    /// split.
    /// </summary>
    public static void GetStoneWikiList(List<Stone_UI> getList, List<Stone_UI> collectList, List<Stone_UI> ungetList)
    {

        var petList = LocalCache.Gamer.PetData.PetList;
        int len = petList.Count;
        for (int i = 0; i < len; i++)
        {
            // First, every special-type stone attached to each pet goes into getList, with a Stone
            // that carries only its ID.
            var specialStoneList = from t in petList.Get(i).StoneList
                                   where t.Data.Type == StoneType.Special
                                   select new Stone_UI()
                                   {
                                       Stone = new Stone() { StoneID = t.StoneID },
                                       StoneSource = t.Data
                                   };
            getList.AddRange(specialStoneList);
        }


        // Next, each source stone with a SourceVersion of zero or more and no temp type is placed
        // once. It is skipped if its ID is already in getList. Otherwise it goes into getList when
        // owned, into collectList with its fragment count when fragments exist, and into ungetList
        // in all other cases.
        var stoneList = SourceCache<StoneSource>.GetSourceList()
                .Where(t => t.SourceVersion >= 0 && t.TempType == StoneTempType.None).ToList();
        len = stoneList.Count;
        for (int i = 0; i < len; i++)
        {
            var source = stoneList.Get(i);
            if (getList.Has(t => t.StoneSource.StoneID == source.StoneID)) continue;
            var stone = PetHelper.GetStone(LocalCache.Gamer, source.StoneID);
            if (stone != null)
            {
                getList.Add(new Stone_UI()
                {
                    Stone = stone,
                    StoneSource = source,
                });
            }
            else
            {
                var num = PetHelper.GetStoneFragmentNum(LocalCache.Gamer, source.StoneID);
                if (num > 0)
                {
                    collectList.Add(new Stone_UI()
                    {
                        StoneSource = source,
                        FragmentNum = num,
                    });
                }
                else
                {
                    ungetList.Add(new Stone_UI()
                    {
                        StoneSource = source,
                    });
                }
            }
        }
    }


}
