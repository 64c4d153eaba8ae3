/*
 * Root of a mini map made of room, path, door and member markers found among its children. Awake
 * gathers these markers and makes rooms and paths drag the parent scroll view. Clicking an active
 * room other than the local gamer's current room asks for confirmation, then calls Transport and
 * Minimize on the window. SetController must be called before such a confirmation runs. Member
 * markers are obtained by index, and the local gamer's marker is kept in MeMemberObj, which the
 * boards center on.
 */
using UnityEngine;
using System.Collections.Generic;
using Destiny.Mijing;
using Destiny.Game;
using System.Linq;
using Destiny.Framework;
using Destiny;

/// <summary>
/// 秘境路线图（小地图）基类
/// </summary>
public class MJMiniMap : MonoBehaviour {

	public int MijingID;
	public Destiny.Game.MiJing MiJing;
	public GameObject MeMemberObj;
	private MJMiniMapWindow controller;

	public List<MJMiniRoom> RoomList = new List<MJMiniRoom>();
	public List<MJMiniDoor> DoorList = new List<MJMiniDoor>();
	public List<MJMiniPath> PathList = new List<MJMiniPath>();
	public List<MJMiniMember> MemberList = new List<MJMiniMember>();
	private List<int> UnlockRoomList = new List<int>();
	private List<string> OpenedDoorList = new List<string>();
	
	public void SetController (MJMiniMapWindow _controller)
	{
		controller = _controller;
	}
	
	private void Awake ()
	{
		// The lists are rebuilt from the children at Awake, replacing any values set on the
		// serialized fields.
		RoomList = GetComponentsInChildren<MJMiniRoom>().ToList();
		for (int i = 0, count = RoomList.Count; i < count; i++) {
			MJMiniRoom room = RoomList[i];
			
			// Each room gets press feedback and a UIDragScrollView, so dragging that starts on a
			// room still scrolls the map.
			ButtonBase bl = room.gameObject.AddComponent<ButtonBase>();
			bl.scaleRate = 0.99f;
			
			room.gameObject.AddComponent<UIDragScrollView>();
			
			UIEventListener.Get(room.gameObject).onClick = this.OnRoomClick;
		}
		
		PathList = GetComponentsInChildren<MJMiniPath>().ToList();
		for (int i = 0, count = PathList.Count; i < count; i++) {
			MJMiniPath path = PathList[i];
			
			// Paths get a BoxCollider sized to their sprite, so drags that start on a path also
			// scroll the view.
			BoxCollider bc = path.gameObject.AddComponent<BoxCollider>();
			
			UISprite sp = path.GetComponent<UISprite>();
			bc.size = new Vector3(sp.width, sp.height);
			
			path.gameObject.AddComponent<UIDragScrollView>();
		}
		
		DoorList = GetComponentsInChildren<MJMiniDoor>().ToList();
	}
	
	public void SetData(MiJing mj)
	{
	}
	
	private MJMiniMember getMemberCpn (int index, string gamerID)
	{
		// The factory builds a new marker from the prefab. Only a marker built for the local gamer
		// gets UICenterOnChild and is stored as MeMemberObj.
		MJMiniMember mem = MemberList.GetOrCreateNewComponent (index, () =>
		                                                       { 
			GameObject go = AssetBundleLoader.getInstance().CreateGameObject("MiJing/MJMiniMember",0,0,0);
			
			MJMiniMember cs = go.GetComponent<MJMiniMember>();
			
			if (gamerID == LocalCache.Gamer.GamerID) {
				go.AddComponent<UICenterOnChild>();
				MeMemberObj = go;
			}
			
			return cs;
		});
		
		mem.GamerID = gamerID;
		mem.SetIndex(index);
		
		return mem;
	}
	
	private void OnRoomClick (GameObject go)
	{
		MJMiniRoom room = go.GetComponent<MJMiniRoom>();
		
		// Inactive rooms ignore clicks, and so does a local gamer with no member record.
		if (!room.HasActive)
			return;

		MiJingGamer member = MijingHelper.GetMember (MiJing, LocalCache.Gamer.GamerID);
		if (member == null)
			return;
		
		if (member.RoomID == room.RoomID) {
			UIManager.ShowTransMessage (this, "Msg_AlreadyInRoom", false);
			return;
		}
		
		Confirm.Show(TranslationHelper.Translate("Msg_Transport"),
		             TranslationHelper.Translate("Msg_ConfirmTransToLoacation"),
		             (() =>
		 {
			controller.Transport(room.RoomID);
			controller.Minimize();
		}), null);
	}
	
	public void UnlockRoom (int roomID)
	{
	}
	
	public void MemberEnterRoom (string memberID, int roomID)
	{
	}
	
	public void MemberRemove (string memberID)
	{
		MJMiniMember mem = MemberList.Find(m => m.GamerID == memberID);
		if(mem != null)
		{
			// The marker is hidden by zero scale rather than destroyed, so it stays in MemberList
			// at its index.
			mem.transform.localScale = Vector3.zero;
		}
	}
	
	public void RemoveEvent (int roomID, MiJingEventType evtType, string evtTag)
	{
	}
	
	public void AddEvent (int roomID, List<string> tagList)
	{
		
	}
	
	public void DoorOpen (int roomID, string evtTag)
	{
		
	}
}
