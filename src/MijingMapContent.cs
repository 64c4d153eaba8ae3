/*
 * Builds and refreshes a mini-map of a Mijing. There is one room widget per room id in the Mijing
 * data and one path widget per non-transport path, all centered on the midpoint of the room
 * coordinates. SetData builds the widgets only on its first call, guarded by HasInitialized, and
 * every call then runs RefreshMapInfo. RefreshMapInfo reads the cached MijingInfo, records open
 * door tags, sets each room's locked, cleared and current state, and shows a path as open when
 * either end's door tag is recorded. The close button goes through the controller, so
 * SetController must be called first.
 */
using UnityEngine;
using System.Collections.Generic;
using Destiny.Game;
using System.Linq;
using Destiny.Mijing;
using Destiny.Framework;

public class MijingMapContent : EffectAnimator
{
	public List<MJMiniRoom> RoomList = new List<MJMiniRoom>();
	public List<MJMiniPath> PathList = new List<MJMiniPath>();
	/// <summary>
	/// Transport paths are kept here but get no widget on the map.
	/// </summary>
	public List<MiJingPath> TransportList = new List<MiJingPath>();
	/// <summary>
	/// RefreshMapInfo only adds tags, so a door once seen open keeps its path shown open.
	/// </summary>
	public List<string> OpenedDoorList = new List<string>();
	public UISprite MijingIcon;
	public UILabel MijingName;
	public Transform RoomRoot;
	public Transform PathRoot;
	public GameObject CloseBtn;
	public bool HasInitialized;
	
	private MijingController _controller;

	void Awake()
	{
		UIEventListener.Get(CloseBtn.gameObject).onClick = OnCloseClick;
	}

	public void SetController(MijingController controller)
	{
		_controller = controller;
	}

	public void SetData(MiJing mj)
	{
		if(!HasInitialized)
		{
			var roomIds = mj.Data.RoomList;
			int i,max;
			for(i = 0,max = roomIds.Count;i < max;i++)
			{
				var roomID = roomIds[i];

				MiJingRoomSource room = SourceCache<MiJingRoomSource>.GetSource(roomID);
				var miniRoom = getRoomCpn();
				miniRoom.SetSource(room);
				RoomList.Add(miniRoom);
			}
		
			var paths = MijingHelper.GetRoomPathList(mj.Data.RoomList);
			for (int a = 0,count = paths.Count; a < count; a++)
			{
				var path = paths[a];
				if(path.IsTransport)
				{
					TransportList.Add(path);
				}
				else
				{
					var pathCpn = getPathCpn();
					pathCpn.SetSource(path);
					PathList.Add(pathCpn);
				}
			}
			redraw();
			HasInitialized = true;
		}
		RefreshMapInfo();
	}

	public void RefreshMapInfo()
	{
		MiJing mij = MijingCache.Instance.MijingInfo;
		MiJingGamer gamer = MijingHelper.GetMember(MijingCache.Instance.MijingInfo, LocalCache.Gamer.GamerID);
		// If the gamer is not found, no room is marked current unless a room id is 0.
		int curRoomID = gamer != null ?  gamer.RoomID : 0;
		int len;
		int doorLen;
		int i,j;
		for (i = 0,len = mij.RoomList.Count; i < len; i++)
		{
			MiJingRoom room = mij.RoomList[i];
			// Rooms without a widget still contribute their open door tags below.
			var miniRoom = this.RoomList.Find(r => r.RoomID == room.RoomID);
			
			for (j = 0, doorLen = room.DoorList.Count; j < doorLen; j++)
			{
				var door = room.DoorList[j];
				if (door.IsOpen && !OpenedDoorList.Has(d => d == door.Tag))
				{
					OpenedDoorList.Add(door.Tag);
				}
			}
			
			if (miniRoom != null)
			{
				if(!room.IsUnlock)
				{
					// Locked rooms are never shown as cleared; an unlocked room counts as cleared
					// once its remaining score is 0 or less.
					miniRoom.SetStatus(true,false,room.RoomID == curRoomID);
				}
				else{
					bool isClear = MijingHelper.GetRoomRemainScore(room) <= 0;
					miniRoom.SetStatus(false,isClear,room.RoomID == curRoomID);
				}
			}
		}
	
		int pLen;
		for (i = 0, pLen = this.PathList.Count; i < pLen; i++)
		{
			var pathCpn = PathList[i];
			// A path shows open when the door at either of its ends has been opened.
			var Opened = OpenedDoorList.Has(d => d == pathCpn.Path.FromDoorTag || d == pathCpn.Path.ToDoorTag);
			pathCpn.SetStatus(Opened);
		}
	}

	public int MaxX
	{
		// With no rooms, all four bounds are 0.
		get{return RoomList.Count <= 0 ? 0 : RoomList.Max(r => r.X);}
	}
	public int MaxY
	{
		get{return RoomList.Count <= 0 ? 0 : RoomList.Max(r => r.Y);}
	}
	public int MinX
	{
		get{return RoomList.Count <= 0 ? 0 : RoomList.Min(r => r.X);}
	}
	public int MinY
	{
		get{return RoomList.Count <= 0 ? 0 : RoomList.Min(r => r.Y);}
	}

	private void redraw()
	{
		// The bounds are averaged with integer division before becoming a Vector2: X from -3 to 4
		// gives (4 + -3) / 2 = 0, not 0.5.
		var offVt = new Vector2((MaxX + MinX)/2,(MaxY + MinY)/2);
		for(int i= 0, count = RoomList.Count;i < count; ++ i)
		{
			var room = RoomList[i];
			room.RewnewPosByCenter(offVt);
		}
		for(int i= 0, count = PathList.Count;i < count; ++ i)
		{
			var path = PathList[i];
			path.RenewPosByCenter(offVt);
		}
	}

	#region CpnPool

	private MJMiniRoom getRoomCpn()
	{
		// Each call creates a new instance under the room root at unit scale and zero position;
		// redraw positions it later.
		var obj = AssetBundleLoader.getInstance().CreateGameObject("MiJing/MJMiniRoom", 0, 0, 0);
		obj.transform.parent = RoomRoot;
		obj.transform.localScale = Vector3.one;
		obj.transform.localPosition = Vector3.zero;
		return obj.GetComponent<MJMiniRoom>();
	}

	private MJMiniPath getPathCpn()
	{
		var obj = AssetBundleLoader.getInstance().CreateGameObject("MiJing/MJMiniPath", 0, 0, 0);
		obj.transform.parent = PathRoot;
		obj.transform.localScale = Vector3.one;
		obj.transform.localPosition = Vector3.zero;
		return obj.GetComponent<MJMiniPath>();
	}

	#endregion
	private void OnCloseClick(GameObject go)
	{
		// Throws a NullReferenceException if SetController was never called.
		_controller.UIContent.OpenMap(false);
	}
}
