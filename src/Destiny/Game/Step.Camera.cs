/*
 * Story step that reads centering, edge, follow time and a resource name from the step's data list
 * and applies them to the camera follow. It then finishes the step at once.
 */
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
	// 相机
	internal class Camera_Follow {
		
		public static void Do(StoryControl story) {
            var listData = story.curStep.ListData;

            var isCenter = LinqHelper.GetBool(listData, 0 );
            // Edge defaults to true when the entry is absent.
            var isEdge = LinqHelper.GetBool(listData, 1 ,true);
            var followTime = LinqHelper.GetInt(listData,2);
            string resourceName = LinqHelper.GetString(listData,3);

			GameControl.Instance.cameraFollow.SetCameraFollow(isCenter, isEdge, followTime, resourceName);			
		    story.StepFinish(story.curIndex);
		}
	}
}
