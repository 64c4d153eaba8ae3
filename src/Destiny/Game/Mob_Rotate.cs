/*
 * Turns mobs to face a named position and records the mob count for this step in the story
 * manager. Targets come from the mob ID and tag, or from a facade category when both are empty,
 * and other players' controllers are removed. Each mob gets the story's StepFinish as its callback
 * along with the step index. WithNext steps start the next step right away.
 */
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
	public class Mob_Rotate
	{
		public static void Do(StoryControl story)
		{
			//首先读取数据
			var list = story.curStep.ListData;
			var mobID = LinqHelper.GetInt(list, 0, 0);				//怪物MobID
			var mobTag = LinqHelper.GetString(list, 1, string.Empty);//怪物的标签
			//Look取面向的坐标，可以是实时位置，例如hWaitHere1，也可以是机关配置位置FixedPlay1
			//可以根据Look获取坐标，获取的坐标类型为Vector3
			var look = LinqHelper.GetString(list, 2, string.Empty);
			//输出所有的怪物列表
			List<MobController> listMobs = null;
			if (mobID == 0 && mobTag == string.Empty)
			{
				var facadeType = LinqHelper.GetEnum<FacadeCategoryEnum>(list, 3);
				var tList = UnitContainer.Instance.GetControllerFromCategory(facadeType);
				if (tList == null || tList.Count == 0)
				{
					story.StepFinish(story.curIndex);
					return;
				}
				listMobs = new List<MobController>();
				tList.ForEach(a =>
				{
					listMobs.Add(a as MobController);
				});
			}
			else
			{
				listMobs = UnitContainer.Instance.GetControllerByMobIDTag(mobID, mobTag);
			}

			//如果人物列表不为空
			if (listMobs != null)
			{
				// ToList copies the list, so RemoveAll leaves the container's own list untouched.
				listMobs = listMobs.ToList();
				listMobs.RemoveAll(a =>
				{
					return a is OtherPlayerController;
				});
			}
			
			if (listMobs != null && listMobs.Count > 0)
			{
				//拿到位置的数据，数据类型为TransformData
				var posType = UnitContainer.Instance.GetPosition(look);
				//拿到具体坐标数据
				var pos = posType.Position;
				//取得怪物的数量
				var count = listMobs.Count;
				//如果存在节点，那么先重置
				if (StoryManager.Instance.DicWithNextCount.ContainsKey(story.curIndex))
				{
					// The counter is zeroed before adding, so a rerun of this step counts only the
					// current mobs; for example, three mobs give 3.
					StoryManager.Instance.DicWithNextCount[story.curIndex] = 0;
				}

				CollectionHelper.Increase(StoryManager.Instance.DicWithNextCount, story.curIndex, count);
				for (int i = 0; i < count; i++)
				{
					listMobs[i].OnStepCallback = story.StepFinish;
					listMobs[i].DoStoryInit_Rotate(story.curStep, pos, story.curIndex);
				}
				//如果该节点存在下一个子节点
				if (story.curStep.WithNext)
				{
					story.Next();
                }
            }
			else
			{
				//如果存在下一个节点
				if (story.curStep.WithNext)
				{
					// Next runs first, so this step is finished through curIndex - 1.
					story.Next();
					//完成当前节点
					story.StepFinish(story.curIndex - 1);
				}
				else
				{
					//不存在后续节点，那么把当前节点也完结掉
					story.StepFinish(story.curIndex);
				}
			}
		}
	}
}
