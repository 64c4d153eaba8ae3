/*
 * Saves a story string value to local storage under the key prefixed by the gamer ID, so each
 * player keeps separate values.
 */
using Destiny.Framework;

namespace Destiny.Game
{
	class Global_SetKeyValue
	{
		public static void Do(StoryControl story)
		{
			var list = story.curStep.ListData;
			var key = LinqHelper.GetString(list, 0, string.Empty);
			var value = LinqHelper.GetString(list, 1, string.Empty);
			//保存到本地文件
			LocalStorage.Save<string>(LocalStorageType.StoryKeyValue, value, LocalCache.Gamer.GamerID + key);
			story.StepFinish(story.curIndex);
		}
	}
}
