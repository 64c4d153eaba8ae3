using System.Collections.Generic;
using UnityEngine;
using Destiny.Framework;
namespace Destiny.Game
{
    /// <summary>
    /// Story step that creates a neutral unit of the battle's monster spawns (a town's NPCs) at a
    /// named map marker. Columns: 0 spawn alias, 1 unit tag, 4 marker, 5 AI, 14 map index, 16 NPC ID.
    /// </summary>
    internal class Global_CreateUnit
    {
        public static void Do(StoryControl story)
        {
            List<string> listString = story.curStep.ListData;

            MonsterSpawn spawn = BattleCache.GetInstance().CurrentBattleSource.GetMonsterSpawn(listString.GetString(0));
            int monsterID = spawn == null ? 0 : spawn.MobID;
            string monsterName = listString.GetString(1);
            int mapIndex = listString.GetInt(14);
            // A map index of -1 is placed on map 0, as the story's preload does.
            if (mapIndex == -1) mapIndex = 0;

            // A unit of another map is made only when the main story needs it on the current one.
            if (mapIndex != BattleCache.GetInstance().curMapIndex && !StoryPreManager.NeedCreateUnitInMainStory(BattleCache.GetInstance().curMapIndex, monsterID + "|" + monsterName))
            {
                story.StepFinish(story.curIndex);
                return;
            }

            TransformData trans = UnitContainer.Instance.GetPosition(listString.GetString(4), mapIndex, true);
            MobFactory.CreateUnit(monsterID, monsterName, trans.Position, trans.EulerAngles, 1, 1, listString.GetEnum<AIEnum>(5),
                FacadeCategoryEnum.Neutral, trans.Scale, mapIndex, listString.GetInt(16), 0);

            story.StepFinish(story.curIndex);
        }
    }
}
