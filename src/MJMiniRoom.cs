/*
 * Mini map room cell. SetSource reads the room id, safe-house flag, label and grid coordinates
 * parsed from RoomMapTag. RewnewPosByCenter places the cell 113 units per grid step from a center.
 * SetStatus picks the room sprite and shows or hides the current-position marker.
 */
using UnityEngine;
using Destiny;
using Destiny.Game;
using Destiny.Framework;

/// <summary>
/// 小地图上的房间
/// </summary>
public class MJMiniRoom : MonoBehaviour
{
	public int RoomID;
	public bool HasActive = false;
	public UISprite RoomSprite;
	public UISprite CurSprite;
	public UILabel TagLabel;
	public bool IsSafeHouse;
	public int X;
	public int Y;
	
	private void Awake ()
	{
	}
	
	public void SetStatus (bool isLocked, bool isEmpty, bool isCurrent)
	{
		if (IsSafeHouse)  // 安全屋只显示当前位置小伊
		{
			// Safe houses keep the sprite set in SetSource, and the locked and empty flags are
			// ignored for them.
			CurSprite.transform.localScale = !isCurrent ? Vector3.zero : Vector3.one;
		}
		else 
		{
			if (isLocked)
			{
				// A locked room hides the current marker even when isCurrent is true.
				RoomSprite.spriteName = "room_lock";
				CurSprite.transform.localScale = Vector3.zero;
			}
			else
			{
				RoomSprite.spriteName = !isEmpty ? "room_unlock" : "room_empty";
				CurSprite.transform.localScale = !isCurrent ? Vector3.zero : Vector3.one;
			}
		}
	}

	public void RewnewPosByCenter (Vector2 centerPoint)
	{
		float transX = X - centerPoint.x;
		float transY = Y - centerPoint.y;

		// Grid Y becomes local x and grid X becomes local y; X 3, Y 5 with center (1, 1) gives
		// (452, 226).
		transform.localPosition = new Vector3 (transY * 113, transX * 113, 0);
	}
	
	public void SetSource (MiJingRoomSource roomSource)
	{
		IsSafeHouse = roomSource.IsSafeHouse;
		if(IsSafeHouse)
		{
			RoomSprite.spriteName = "safe_house";
		}

		RoomID = roomSource.MiJingRoomID;
		string tags = roomSource.RoomMapTag;
		// A tag such as "3_5" gives X 3 and Y 5, with 0 passed as the default for each part.
		string[] sp = tags.SplitTrim ("_");
		X = sp.GetInt(0, 0);
		Y = sp.GetInt(1, 0);
	
		TagLabel.text = roomSource.RoomMark;
	}

}
