/*
 * Tints the zone sprite white when the zone requirement check passes and black otherwise. It
 * reports clicks with ZoneID, and adds the player head marker when the player is in this zone.
 */
using UnityEngine;
using Destiny.Framework;
using Destiny.Core;
using Destiny.Game;

public class MapZone : MonoBehaviour {
	//zone info
	public int ZoneID;
	//event
	public System.Action<int> ZoneClickEvent;
	//function
	private void Start () {
		GetComponent<UISprite>().color = MapHelper.ValidateZoneRequirement(ZoneID) ? Color.white : Color.black;
		
		renewGamer();
	}
	private void OnClick() {
		if(ZoneClickEvent!=null) ZoneClickEvent(ZoneID);
	}
	
	private void renewGamer() {
		if(LocalCache.Gamer.ZoneID!=ZoneID) return;
		
		// The head is parented to this zone and placed 90 units above its origin.
		WorldMapGamerHead gh = UnityHelper.CreateContent<WorldMapGamerHead>(this,"UI/Components/Map/Components/WorldMapGamerHead",transform);
		gh.transform.localPosition = new Vector3(0,90,0);
	}
}
