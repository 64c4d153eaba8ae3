/*
 * Switches to the zone map given by SetData and reports arrival. Start loads the map unless a Zone
 * level with that ZoneID is already loaded. Update rechecks every 0.1 s. Once both match, it
 * destroys itself, sends NoviceEvent and fires the EnterZone trigger.
 */
using UnityEngine;

using Destiny.Framework;

public class NoviceSwitchMap : MonoBehaviour
{
	float _LastCheckTime = 0;
	float _CheckDelay = 0.1f;
	string _MapID;

	public void SetData (string mapID)
	{
		_MapID = mapID;
	}

	void Start ()
	{
		DontDestroyOnLoad (gameObject);
		if (LoadManager.loadedLevelName.IndexOf ("Zone") == -1 || LocalCache.Gamer.ZoneID != int.Parse (_MapID)) {
			LoadManager.LoadZoneMap (int.Parse (_MapID));
		}
	}

	void Update ()
	{
		_LastCheckTime += Time.deltaTime;
		if (_LastCheckTime > _CheckDelay) {
			_LastCheckTime = 0;
			if (LoadManager.loadedLevelName.IndexOf ("Zone") >= 0 && LocalCache.Gamer.ZoneID == int.Parse (_MapID)) {
				Destroy (gameObject);
				GameEvent ge = new GameEvent ();
				ClientNotifier.GetInstance ().NotifyAll (GameLogType.NoviceEvent, ge);
				NoviceManager.Controller.NoviceTrigger (NoviceTriggerType.EnterZone, string.Empty);
			}
		}
	}
}
