/*
 * Mini map path between two rooms. SetSource stores the path and classifies its orientation by
 * which grid axis it keeps constant. RenewPosByCenter places it on the same 113-unit grid as the
 * rooms, half a cell past the lower endpoint. SetStatus switches between light and dark sprites.
 */
using System;
using UnityEngine;
using Destiny.Game;
using Destiny;

/// <summary>
/// 小地图上的路径
/// </summary>
public class MJMiniPath : MonoBehaviour
{
	public UISprite PathSprite;
	public int FromRoom;
	public int ToRoom;
	public MiJingPath Path;
	public bool IsHorizonal;
	public bool IsVertical;

	public void RenewPosByCenter (Vector2 centerPoint)
	{
		if (IsHorizonal)
		{
			// Grid y maps to local x and grid x to local y, as for rooms. For a path from (2,3) to
			// (2,4) with center (0,0), the result is (395.5, 226), midway between rooms at local x
			// 339 and 452.
			float x = Math.Min (Path.FromAxis.x, Path.ToAxis.x);
			float y = Math.Min (Path.FromAxis.y, Path.ToAxis.y);
 
			float transX = x - centerPoint.x;
			float transY = y - centerPoint.y;
			
			transform.localEulerAngles = Vector3.zero;
			transform.localPosition = new Vector3 (transY * 113 + 56.5f, transX * 113);
		}
		else if (IsVertical)
		{
			float x = Math.Min (Path.FromAxis.x, Path.ToAxis.x);
			float y = Math.Min (Path.FromAxis.y, Path.ToAxis.y);

			float transX = x - centerPoint.x;
			float transY = y - centerPoint.y;

			// Vertical paths are rotated 90 degrees and offset along local y instead.
			transform.localEulerAngles = new Vector3(0f, 0f, 90f);
			transform.localPosition = new Vector3 (transY * 113, transX * 113 + 56.5f);
		}
	}

	public void SetSource (MiJingPath path)
	{
		Path = path;
		FromRoom = path.FromRoom;
		ToRoom = path.ToRoom;
		
		// If both ends are equal, both flags are true and the horizontal branch wins; if neither
		// holds, RenewPosByCenter leaves the transform untouched.
		IsHorizonal = Math.Abs(path.FromAxis.x - path.ToAxis.x) < 0.001f;
		IsVertical = Math.Abs(path.FromAxis.y - path.ToAxis.y) < 0.001f;
	}
	
	public void SetStatus (bool isUnlock)
	{
		if (isUnlock)
		{
			PathSprite.spriteName = "path_light";
		}
		else
		{
			PathSprite.spriteName = "path_dark";
		}
	}
}
