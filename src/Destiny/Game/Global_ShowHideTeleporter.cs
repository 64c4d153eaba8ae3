/*
 * Shows or hides teleporters on the current map, either all of them or the one with a given index.
 * Do reads the data, and ShowHideTeleporter takes the current map's lists from the battle cache
 * and passes each one to Show or Hide.
 */
using System;
using System.Collections.Generic;
using Destiny.Framework;
namespace Destiny.Game
{
	class Global_ShowHideTeleporter
	{
		public static void Do(StoryControl story)
		{
			var list = story.curStep.ListData;
			// A true first value means show, so hide becomes false; an index of -1 selects every
			// teleporter.
			var hide    = !LinqHelper.GetBool(list, 0);
			var index   = LinqHelper.GetInt(list, 1, -1);

			ShowHideTeleporter(hide, index);
			story.StepFinish(story.curIndex);
		}

		private static void ShowHideTeleporter(bool hideAll = false, int index = -1)
		{
			if (hideAll)
			{
				//DicMapIndexToTeleporterTo为传送门集合字典，Key为传送门的目标地图ID，Value为该地图的传送门集合
				foreach (var pair in BattleCache.GetInstance().DicMapIndexToTeleporterTo)
				{
					// Only dictionary entries whose key equals the current map index are touched.
					if (pair.Key == BattleCache.GetInstance().curMapIndex)
					{
						Hide(index, pair.Value);
					}
				}
			}
			else
			{
				foreach (var pair in BattleCache.GetInstance().DicMapIndexToTeleporterTo)
				{
					if (pair.Key == BattleCache.GetInstance().curMapIndex)
					{		
						Show(index, pair.Value);
					}
				}
			}
		}

		private static void Show(int index, List<TeleporterClickController> list)
		{
			list.ForEach(a =>
			{
				// Null entries and those already in the wanted state are skipped, so repeating the
				// step changes nothing.
				if (a != null && !a.gameObject.activeSelf)
				{
					if (a.Index == index || index == -1)
					{
						a.gameObject.SetActive(true);
					}
				}
			});
		}

		private static void Hide(int index, List<TeleporterClickController> list)
		{
			list.ForEach(a =>
			{
				if (a != null && a.gameObject.activeSelf)
				{
					if (a.Index == index || index == -1)
					{
						a.gameObject.SetActive(false);
					}
				}
			});
		}
	}
}
