/*
 * Keeps its GameObject hidden while the tutorial runs, a Notify entry is pending or UIManager has
 * a message, and shows it again otherwise. The state is checked at Start, on each NoviceFinish or
 * NoviceEvent, and by a recurring timer task.
 */
using UnityEngine;

public class NoviceHideInNovice : MonoBehaviour
{
	private bool Judge ()
	{
		if (NoviceManager.InNovice ()) {
			return true;
		}

		if (Notify.HasContent) {
			return true;
		}


		if (UIManager.HasMsgToNotify ()) {
			return true;
		}

		return false;
	}

	void Start ()
	{
		ClientNotifier.GetInstance ().Bind<NoviceHideInNovice> (this);
		if (Judge () && gameObject.activeSelf) {
			gameObject.SetActive (false);
		} else if (!Judge () && !gameObject.activeSelf) {
			gameObject.SetActive (true);
		}
		TimerManager.AddTask (1, OnTimer);
	}

	void OnDestroy ()
	{
		ClientNotifier.GetInstance ().Unbind<NoviceHideInNovice> (this);
		TimerManager.RemoveTask (OnTimer);
	}

	void Update ()
	{
	}

	/// <summary>
	/// The timer only shows the object again; hiding happens only in Start and ReceiveEvent.
	/// </summary>
	void OnTimer ()
	{
		if (gameObject.activeSelf) {
			return;
		}

		if (!Judge () && !gameObject.activeSelf) {
			gameObject.SetActive (true);
		}
	}

	[Observer (GameLogType.NoviceFinish)]
    [Observer (GameLogType.NoviceEvent)]
    public void ReceiveEvent (GameEvent evt)
	{
		if (Judge () && gameObject.activeSelf) {
			gameObject.SetActive (false);
		} else if (!Judge () && !gameObject.activeSelf) {
			gameObject.SetActive (true);
		}
	}
}
