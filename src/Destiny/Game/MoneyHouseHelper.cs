/*
 * Extension helpers for money-tree houses: finding a house by ID in a list, listing a gamer's
 * heroes that no house has taken, and pricing position unlocks in RMB.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Game;

namespace Destiny.Game
{
    /// <summary>
    /// 摇钱树房间工具函数
    /// </summary>
    public static class MoneyHouseHelper
    {
        /// <summary>
        /// 获得MoneyHouse
        /// </summary>
        /// <param name="houseID"></param>
        /// <returns></returns>
        public static MoneyHouseData GetHouse(this List<MoneyHouseData> list, int houseID)
        {
            // Linear search that returns the first house with the ID, or null when none matches.
            int i = 0;
            int j = list.Count;
            MoneyHouseData house = null;

            //寻找指定ID的摇钱树房间
            for (i = 0; i < j; i++)
            {
                if (list[i].HouseID == houseID)
                {
                    house = list[i];
                    break;
                }
            }
            return house;

        }

        /// <summary>
        /// 获得未安排的英雄列表
        /// </summary>
        /// <returns></returns>
        public static List<Hero> GetUnworkHeroList(this LocalGamer gamer)
        {
            List<Hero> result = new List<Hero>();
            //获得当前英雄
            List<MoneyHouseData> houseList = gamer.MoneyHouseList;
            int i = 0;
            int j = 0;
            int heroLength = gamer.HeroList.Count;
            int houseLength = houseList.Count;
            // A hero counts as unassigned only if its HeroID appears in no house's HeroList;
            // results keep the order of gamer.HeroList, and with no houses every hero is returned.
            for (i = 0; i < heroLength; i++)
            {
                Hero hero = gamer.HeroList[i];
                bool flag = false;
                for (j = 0; j < houseLength; j++)
                {
                    MoneyHouseData house = gamer.MoneyHouseList[j];
                    if(house.HeroList.Contains(hero.HeroID))
                    {
                        
                        flag = true;
                        break;
                    }
                }
                if(flag == false)
                {
                    result.Add(hero);
                }
            }

            return result;
        }

        /// <summary>
        /// 计算解锁num个位置需要的元宝
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        public static GameValue GetUnlockPositionCost(int num)
        {
            // Cost grows by 50 per position: num 0 costs 50 and num 2 costs 150, always as
            // GameValueType.RMB.
            int data = (num + 1) * 50;
            GameValue gv = new GameValue();
            gv.Type = GameValueType.RMB;
            gv.Value = data;
            return gv;
        }
    }
}
