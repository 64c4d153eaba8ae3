/*
 * Loads a zone map given as 'mapID|position', storing the position for arrival and clearing the
 * last zone ID, then finishes the step. For example, '12|gate' loads map 12.
 */
using Destiny.Framework;

namespace Destiny.Game
{
	class Global_TransferToZoneMap
	{
		public static void Do(StoryControl story)
		{
			var list = story.curStep.ListData;
			//具体数据是传送到的地图ID和位置
			var strTransfer = LinqHelper.GetString(list, 0, string.Empty);
			var mapTransfer = strTransfer.Split('|');
			var iMapID = int.Parse(mapTransfer[0]);
			var transPos = mapTransfer[1];

			ZoneController.LastZoneID = -1;
			ZoneController.NextTransportPos = transPos;
			LoadManager.LoadZoneMap(iMapID);

			story.StepFinish(story.curIndex);
		}
	}
}
