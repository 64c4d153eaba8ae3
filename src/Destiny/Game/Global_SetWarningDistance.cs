/*
 * Sets the minimum warning distance attribute on every unit of one facade category, default 0,
 * then finishes the step.
 */
using Destiny.Framework;
namespace Destiny.Game
{
	class Global_SetWarningDistance
	{
		public static void Do(StoryControl story)
		{
			var list = story.curStep.ListData;
			var facadeType = LinqHelper.GetEnum<FacadeCategoryEnum>(list, 0);
			var warningDistance = LinqHelper.GetInt(list, 1, 0);

			//设置怪物新的的预警距离
			var controllers = UnitContainer.Instance.GetControllerFromCategory(facadeType);
			var count = controllers.Count;
			for (var i = 0; i < count; i++)
			{
				// Each controller is cast to MobController before its model is written.
				MobAttributeHelper.SetAttributeValue((controllers[i] as MobController).MobModel, AttributeType.MinWarnDistance, warningDistance);
			}

			story.StepFinish(story.curIndex);
		}
	}
}
