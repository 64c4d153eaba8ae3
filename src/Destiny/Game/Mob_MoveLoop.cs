/*
 * Starts a looping path move on units matching a tag, or a mob ID when no tag is given, then
 * finishes the step.
 */
using System.Collections.Generic;

using Destiny.Framework;

namespace Destiny.Game
{
	class Mob_MoveLoop
	{
		public static void Do(StoryControl story)
		{
			var list = story.curStep.ListData;
			var mobID = LinqHelper.GetInt(list, 0);
			var mobTag = LinqHelper.GetString(list, 1, string.Empty);
			var path = LinqHelper.GetString(list, 2, string.Empty);
			var speed = LinqHelper.GetFloat(list, 3, 5);
			var loopNum = LinqHelper.GetInt(list, 4);
			var delay = LinqHelper.GetFloat(list, 5);

			List<MobController> controllerList = null;
			if (mobTag != string.Empty)
			{
				controllerList = UnitContainer.Instance.GetControllerByTag(mobTag);
			}
			else if (mobID > 0)
			{
				controllerList = UnitContainer.Instance.GetControllerByMobID(mobID);
			}

			// Nothing moves without a path or matching units; an ID of 0 or less with no tag
			// matches nothing.
			if (path != string.Empty && controllerList != null)
			{
				var count = controllerList.Count;
				for (var i = 0; i < count; i++)
				{
					// The delay in seconds is converted to whole turns by truncation: 1.5 seconds
					// becomes 1.5 times TurnPerSeconds, cut to int.
					controllerList[i].SetMoveLoop(path, speed, loopNum, (int)(delay * TurnManager.TurnPerSeconds));
				}
			}
			story.StepFinish(story.curIndex);
		}
	}
}
