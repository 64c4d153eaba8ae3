/*
 * Shows a track UI that follows the first unit matching a mob ID and tag between two z positions.
 * Empty endpoints or no matching unit skip the UI, but the step always finishes.
 */
using UnityEngine;
using Destiny.Framework;

namespace Destiny.Game
{
	class Global_UITrack
	{
		public static void Do(StoryControl story)
		{
			var list = story.curStep.ListData;
			var id = LinqHelper.GetInt(list, 0, 0);
			var tag = LinqHelper.GetString(list, 1, string.Empty);
			var from = LinqHelper.GetString(list, 2, string.Empty);
			var to = LinqHelper.GetString(list, 3, string.Empty);

			if (from == string.Empty || to == string.Empty)
			{
				story.StepFinish(story.curIndex);
				return;
			}

			var fromZPos = 0f;
			var toZPos = 0f;

			// An endpoint containing '|' is a position key, and its z value is used. Otherwise it
			// is a plain number parsed by float.Parse, which throws on other text.
			if (from.IndexOf('|') >= 0)
			{
				fromZPos = UnitContainer.Instance.GetPosition(from).Position.z;
			}
			else
			{
				fromZPos = float.Parse(from);
			}

			if (to.IndexOf('|') >= 0)
			{
				toZPos = UnitContainer.Instance.GetPosition(to).Position.z;
			}
			else
			{
				toZPos = float.Parse(to);
			}

			if (!UIContainer.Instance.UIQuestBG.gameObject.activeSelf)
			{
				UIContainer.Instance.UIQuestBG.gameObject.SetActive(true);
			}

			//拿到第一个目标的控制器
			var controllers = UnitContainer.Instance.GetControllerByMobIDTag(id, tag);
			if (controllers != null && controllers.Count > 0)
			{
				var trackUI = BattleUIFactory.CreateBattleUI(BattleUIEnum.UITrack, Vector3.zero);
				trackUI.GetComponent<BattleTrackUI>().SetData(fromZPos, toZPos, controllers[0].transform);
			}

			story.StepFinish(story.curIndex);
		}
	}
}
