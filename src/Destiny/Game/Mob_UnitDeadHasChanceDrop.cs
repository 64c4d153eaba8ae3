/*
 * Story step that makes the targeted units carry drop settings for when they die. It first marks
 * enemies as able to die. If the mob ID at index 0 is 0, it targets every enemy; otherwise it
 * targets units matching that ID and the tag at index 1. Each target gets a new BattleDropItemData
 * built from the step's fields, and then the step finishes at once.
 */
using System.Collections.Generic;
using Destiny.Framework;

namespace Destiny.Game
{
    /// <summary>
    /// 怪物死亡时根据掉落概率掉落物品
    /// </summary>
    class Mob_UnitDeadHasChanceDrop
    { 
        public static void Do(StoryControl story)
        {
            List<string> data = story.curStep.ListData;
            int mobID = LinqHelper.GetInt(data, 0, 0);
            string tag = LinqHelper.GetString(data, 1, string.Empty);
            // The drop chance defaults to 100 and the fly camp to "Hero" when those entries are
            // absent.
            float percent = LinqHelper.GetFloat(data, 2, 100f);
            string storyPath = LinqHelper.GetString(data, 3, string.Empty);
            int addSpecialRule = LinqHelper.GetInt(data, 4, 0);
            string flyDisplayname = LinqHelper.GetString(data, 5, string.Empty);
            int flyMobId = LinqHelper.GetInt(data, 6, 0);
            string flyCamp = LinqHelper.GetString(data, 7, "Hero");
            float flyWaitTime = LinqHelper.GetFloat(data, 8, 0);
            

            MobControllerHelper.SetMobControlCanDie(FacadeCategoryEnum.Enemy);
            List<MobController> listMobs = null;
            // mobID为0时，作用对象是所有敌对单位
            if (mobID == 0)
            {
                List<BaseController> listEnemy = UnitContainer.Instance.GetControllerFromCategory(FacadeCategoryEnum.Enemy, false);
                listMobs = new List<MobController>();
                // Each enemy controller is cast to MobController so both branches yield the same
                // list type.
                listEnemy.ForEach(a => listMobs.Add(a as MobController)); ;
            }
            else
            {
                listMobs = UnitContainer.Instance.GetControllerByMobIDTag(mobID, tag);
            }

            int length = listMobs.Count;
            for (int i = 0; i < length; i++)
            {
                // A new object per unit replaces any drop settings an earlier step gave that unit.
                listMobs[i].battleDropItemData = new BattleDropItemData();
                // The data's Tag is always empty here, whatever tag was used to select the unit.
                listMobs[i].battleDropItemData.Tag = string.Empty;
                //延迟收取
                listMobs[i].battleDropItemData.FlyDisplayname = flyDisplayname;
                listMobs[i].battleDropItemData.FlyMobId = flyMobId;
                // Enum.Parse throws if flyCamp is not exactly a FacadeCategoryEnum member name,
                // and it is parsed again for every unit.
                listMobs[i].battleDropItemData.FlyCamp = (FacadeCategoryEnum)System.Enum.Parse(typeof(FacadeCategoryEnum), flyCamp);
                listMobs[i].battleDropItemData.FlyWaitTime = flyWaitTime;

                listMobs[i].battleDropItemData.AddSpecailRule = addSpecialRule;
                listMobs[i].battleDropItemData.Path = storyPath;
                listMobs[i].battleDropItemData.Percent = percent;

            }

            story.StepFinish(story.curIndex);
        }
    }
}
