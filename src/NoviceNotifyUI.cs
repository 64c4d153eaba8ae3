/*
 * Closes the NotifyPanel on this object whenever the left mouse button is released.
 */
using UnityEngine;

public class NoviceNotifyUI : MonoBehaviour
{
	private NotifyPanel _panel;

	void Start ()
	{
		_panel = GetComponent<NotifyPanel> ();
	}

	void Update ()
	{
		if (Input.GetMouseButtonUp (0)) {
			_panel.Close (null);
		}
	}

	void OnDestroy ()
	{
	}
}
