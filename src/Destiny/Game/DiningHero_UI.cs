/*
 * Shows a hero's current level progress and the level the hero would reach with AfterExp, both as
 * fractional levels.
 */
using System;
using System.Collections.Generic;
using Destiny.Framework;

namespace Destiny.Game
{
    public class DiningHero_UI
    {
        public DiningHero_UI(Hero hero)
        {
            Hero = hero;
            OwnRecipeList = new List<int>();
        }

        public Hero Hero { get; set; }
          /// <summary>
        /// 当前经验加成后完成
        /// </summary>
        public int AfterExp{get;set;}

        /// <summary>
        /// 拥有多少配方
        /// </summary>
        public List<int> OwnRecipeList { get; set; }

        public bool IsSelected { get; set; }

        /// <summary>
        /// 当前剩余级比例
        /// </summary>
        public double NowLevelRate
        {
            get
            {
                LevelExpData data = new LevelExpData(Hero.Level, ExpType.Hero, Hero.Exp, 0);
                // Level plus progress, e.g. level 10 with 300 of 1000 exp gives 10.3.
                return Hero.Level + data.LevelExp * 1.0 / data.LevelExpMax;
            }
        }

        /// <summary>
        /// 经验加成后的级比例
        /// </summary>
        public double AfterLevelRate
        {
            get
            {
                int level = Hero.Level;
                LevelExpData data = new LevelExpData(level, ExpType.Hero, AfterExp, 0);
                // Moves up one level at a time, rebuilding the data with the same AfterExp, until
                // the level's experience fits under its maximum.
                while (data.LevelExp >= data.LevelExpMax)
                {
                    // A negative LevelExp ends the climb early.
                    if (data.LevelExp < 0)
                    {
                        break;
                    }
                    level++;
                    data = new LevelExpData(level, ExpType.Hero, AfterExp, 0);
                }
                // A negative maximum adds a fixed 0.99 instead of a fraction.
                return level + (data.LevelExpMax >= 0 ? (data.LevelExp * 1.0 / data.LevelExpMax) : 0.99);
            }
        }

        /// <summary>
        /// 提升带多少级
        /// </summary>
        public double LevelChange
        {
            get
            {
                // Truncates the gain to one decimal, e.g. 10.3 to 11.76 gives 1.46, shown as 1.4.
                return Math.Floor((AfterLevelRate - NowLevelRate)*10) / 10;
            }
        }
    }
}
