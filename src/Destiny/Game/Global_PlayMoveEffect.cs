/*
 * Spawns a visual effect at a start point and attaches a MoveToControl that carries it to an end
 * point, then finishes the story step at once without waiting for the motion. Each end is resolved
 * in order of priority: an explicit position key first, then a unit tag, then a mob ID. If nothing
 * is found, that end stays at Vector3.zero.
 */
using UnityEngine;
using Destiny.Framework;

namespace Destiny.Game
{
	public class Global_PlayMoveEffect
	{
		public static void Do(StoryControl story)
		{
			var list = story.curStep.ListData;
			var effectUITag = LinqHelper.GetString(list, 0, string.Empty);
			var lifeTime = LinqHelper.GetFloat(list, 1);
			var startMobId = LinqHelper.GetInt(list, 2);
			var endMobId = LinqHelper.GetInt(list, 3);
			var startMobTag = LinqHelper.GetString(list, 4, string.Empty);
			var endMobTag = LinqHelper.GetString(list, 5, string.Empty);
			var tStartPos = LinqHelper.GetString(list, 6, string.Empty);
			var tEndPos = LinqHelper.GetString(list, 7, string.Empty);
			var duration = LinqHelper.GetFloat(list, 8, 5);
			var startYValue = LinqHelper.GetFloat(list, 9, 1);
			var endYValue = LinqHelper.GetFloat(list, 10, 1);
			var startPos = Vector3.zero;
			var endPos = Vector3.zero;
			// When several units share the tag or ID, only the first matched controller's position
			// is used.
			if (tStartPos == string.Empty)
			{
				if (startMobTag != string.Empty)
				{
					var controllers = UnitContainer.Instance.GetControllerByTag(startMobTag);
					if (controllers != null && controllers.Count > 0)
					{
						startPos = controllers[0].transform.position;
					}
				}
				else
				{
					//没有配置效果起点位置，那么表示效果出现在该怪物身上
					var controllers = UnitContainer.Instance.GetControllerByMobID(startMobId);
					if (controllers != null && controllers.Count > 0)
					{
						startPos = controllers[0].transform.position;
					}
				}
			}
			else
			{
				var data = UnitContainer.Instance.GetPosition(tStartPos);
				startPos = data.Position;
			}
			if (tEndPos == string.Empty)
			{
				if (endMobTag != string.Empty)
				{
					var controllers = UnitContainer.Instance.GetControllerByTag(endMobTag);
					if (controllers != null && controllers.Count > 0)
					{
						endPos = controllers[0].transform.position;
					}
				}
				else
				{
					var controllers = UnitContainer.Instance.GetControllerByMobID(endMobId);
					if (controllers != null && controllers.Count > 0)
					{
						endPos = controllers[0].transform.position;
					}
				}
			}
			else
			{
				var data = UnitContainer.Instance.GetPosition(tEndPos);
				endPos = data.Position;
			}
			// Heights are overwritten after the lookup, so found positions keep only their x and
			// z; both heights default to 1.
			startPos.y = startYValue;
			endPos.y = endYValue;
			// The effect's lifetime in turns covers the delay plus the travel time. With lifeTime
			// 1 and the default duration 5, it lasts 6 seconds times TurnPerSeconds, truncated to
			// int.
			var effect = EffectFactory.CreateEffect(BattleEffectShowType.Effect, startPos, effectUITag, 0, (int)((duration + lifeTime) * TurnManager.TurnPerSeconds));
			if (effect != null)
			{
				var moveTo = effect.gameObject.AddComponent<MoveToControl>();
				moveTo.SetData(lifeTime, duration, endPos);
			}

			story.StepFinish(story.curIndex);
		}
	}
}
