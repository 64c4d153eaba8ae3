/*
 * Plays a voice through the dialogue factory with no owner unit, passing the step's raw second
 * value as is, then finishes the step.
 */
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
	class Global_Voice
    {
        public static void Do(StoryControl story)
		{
			var list = story.curStep.ListData;
			var volume = LinqHelper.GetFloat(list, 0);
			var pitch = LinqHelper.GetInt(list, 2);
            var waitTime = LinqHelper.GetBool(list, 3,false);

            DialogueFactory.CreateDialogue(4, null, list[1], pitch, Vector3.zero, volume, waitTime);

			story.StepFinish(story.curIndex);
		}
	}
}
