/*
 * Opens or closes a window for a tutorial step and reports when that is done. SetData must run
 * before Start, which parses the name into WindowType and closes the window when p1 is "1", else
 * opens it with both parameters. Update polls the opened-window list until it matches, then
 * finishes once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Destiny.Framework;

public class NoviceOpenWindow : MonoBehaviour
{
	float _CheckDelay = 0.3f;
	float _LastCheckTime = 0;
	string _WindowType;
	string _Param1;
	string _Param2;
	bool _Opend = false;

	public void SetData (string windowType, string p1, string p2)
	{
		_WindowType = windowType;
		_Param1 = p1;
		_Param2 = p2;
	}

	void Start ()
	{
		DontDestroyOnLoad (gameObject);
		if (_Param1 == "1") {
			WindowManager.CloseWindow ((WindowType)(int)System.Enum.Parse (typeof(WindowType), _WindowType));
		} else {
			WindowManager.OpenWindow ((WindowType)(int)System.Enum.Parse (typeof(WindowType), _WindowType), true, _Param1, _Param2);
		}
	}

	void Update ()
	{
		_LastCheckTime += Time.deltaTime;
		if (!_Opend && _LastCheckTime > _CheckDelay) {
			_LastCheckTime = 0;
			if (_Param1 != "1" && WindowManager.listOpenedWindows.Has (a => UnityHelper.EnumToString (a.windowType) == _WindowType)) {
				_Opend = true;
				// The coroutine runs on the NoviceManager controller, so destroying this object
				// inside it does not stop it before the event is sent.
				NoviceManager.Controller.StartCoroutine (WaitSeconds (0.3f));
			} else if (_Param1 == "1" && !WindowManager.listOpenedWindows.Has (a => UnityHelper.EnumToString (a.windowType) == _WindowType)) {
				_Opend = true;
				NoviceManager.Controller.StartCoroutine (WaitSeconds (0.3f));
			}
		}
	}

	IEnumerator WaitSeconds (float sec)
	{
		yield return new WaitForSeconds (sec);
		Destroy (gameObject);
		ClientNotifier.GetInstance ().NotifyAll (GameLogType.NoviceEvent, new GameEvent ());
	}
}
