/*
 * Either sets the battle time limit or shows a quest progress UI, chosen by the type value, then
 * finishes the step.
 */
using UnityEngine;
using Destiny.Framework;

namespace Destiny.Game
{
	class Global_UIProgress
	{
		public static void Do(StoryControl story)
		{
			var list = story.curStep.ListData;

			var text = LinqHelper.GetString(list, 0, string.Empty);
			var type = LinqHelper.GetInt(list, 1);
			var time = LinqHelper.GetInt(list, 2);
			var kill = LinqHelper.GetInt(list, 4);

			// Type 2 only converts seconds to turns and shows no UI; for example, 10 seconds
			// becomes 10 times TurnPerSeconds.
			if (type == 2)
			{
				BattleCache.GetInstance().TimeTurn = time * TurnManager.TurnPerSeconds;
			}
			else
			{
                if (!UIContainer.Instance.UIQuestBG.gameObject.activeSelf)
                {
                    UIContainer.Instance.UIQuestBG.gameObject.SetActive(true);
                }

				var trsUI = BattleUIFactory.CreateBattleUI(BattleUIEnum.UIQuest, Vector3.zero);
				trsUI.GetComponent<BattleTextProgress>().SetData(text, type, time, kill);
			}

			story.StepFinish(story.curIndex);
		}
	}
}
