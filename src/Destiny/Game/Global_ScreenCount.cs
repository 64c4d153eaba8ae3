/*
 * Shows the screen-count battle UI at the origin, first activating the quest background if it is
 * hidden, then finishes the step.
 */
using Destiny.Framework;
namespace Destiny.Game
{
	class Global_ScreenCount
	{
		public static void Do(StoryControl story)
		{
			if (!UIContainer.Instance.UIQuestBG.gameObject.activeSelf)
				UIContainer.Instance.UIQuestBG.gameObject.SetActive(true);

			var tranUI = BattleUIFactory.CreateBattleUI(BattleUIEnum.ScreenCount, UnityEngine.Vector3.zero);
			tranUI.GetComponent<BattleScreenUI>().Init();

			story.StepFinish(story.curIndex);
		}
	}
}
