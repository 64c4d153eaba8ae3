/*
 * Handles a story step that spawns a neutral follower unit. It reads id, name, marker, AI, spawn
 * map, entry map and index from the step's ListData and creates the unit at the marker's
 * transform. If that unit is an NPCExploreController, it sets its explore data and queues it with
 * NPCFollowerControl. Whether or not a unit is spawned, StepFinish moves the story on.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Destiny.Framework;
namespace Destiny.Game
{
    internal class Global_CreateFollower
    {
        /// <summary>
        /// 全局动作
        /// </summary>
        /// <param name="story"></param>
        public static void Do(StoryControl story)
        {

            List<string> listString = story.curStep.ListData;

            #region 生成怪物参数
            int entryMapIndex = listString.GetInt(5);//传送门到达地图ID

            int monsterID = listString.GetInt(0);
            string monsterName = listString.GetString(1);


            int mapIndex = listString.GetInt(4);

            #region 为了跨地图生成在主线剧情上面的怪物读取，这部分内容主要是先判断以前是否有生成过已存在的怪物了。
            // For a spawn map other than the current one, StoryPreManager is asked with key
            // "id|name" whether the unit still needs creating. If not, the step finishes without
            // spawning.
            if (mapIndex != BattleCache.GetInstance().curMapIndex)
            {//如果生成的怪物不在当前地图里面

                string preloadKey = monsterID + "|" + monsterName;

                if (!StoryPreManager.NeedCreateUnitInMainStory(BattleCache.GetInstance().curMapIndex, preloadKey))
                {
                    //大于0,并且在玩家当前的地图没有该NPC不能加载
                    //进入下一播放流程
                    story.StepFinish(story.curIndex);
                    return;
                }
            }
            #endregion

            string find = listString.GetString(2);//标记点

            AIEnum ai = listString.GetEnum<AIEnum>(3);

            int index = listString.GetInt(6);

            #endregion


            #region 创建并初始化怪物模型
            TransformData trans = UnitContainer.Instance.GetPosition(find, mapIndex, true);
            Vector3 position = trans.Position;
            Vector3 eulerAngle = trans.EulerAngles;
            Vector3 scale = trans.Scale;

            BaseController targetMob = MobFactory.CreateUnit(monsterID, monsterName, position, eulerAngle,
                1,
                1, ai, FacadeCategoryEnum.Neutral, scale, mapIndex, index, 0);

            NPCExploreController tempController = targetMob as NPCExploreController;
            if (tempController != null)
            {
                tempController.SetExplore((int)NPCDropType.Light, entryMapIndex.ToString());
            }
            #endregion

            // The follower key joins entry map and spawn map: entry 5 and map 3 give "5_3".
            string tidyKey = entryMapIndex + "_" + mapIndex;
            if (tempController != null)
            {
                NPCFollowerControl.Instance.AddWaitFollower(tidyKey, tempController.gameObject);
            }

            story.StepFinish(story.curIndex);
        }
    }


}
