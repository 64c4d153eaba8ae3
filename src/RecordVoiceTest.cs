/*
 * A test harness that ties a press button to RecordVoice: pressing starts a recording and
 * releasing does nothing. EndRecord is never called, and the observer method is empty.
 */
using UnityEngine;

public class RecordVoiceTest : MonoBehaviour {

	ButtonBase buttonBase;
	RecordVoice recordVoice;

	public AudioSource audioSource;

	void Awake() {
		ClientNotifier.GetInstance().Bind(this);
		recordVoice = GetComponent<RecordVoice>();
		buttonBase = GetComponent<ButtonBase>();
		buttonBase.PressFunc = ButtonPress;
	}


	void ButtonPress(bool isDown) {
		if (isDown) {
			recordVoice.Record();
		}
	}

	[Observer(GameLogType.ChatSoundMessage)]
	public void GetVoiceData(GameEvent evt) {
	}

	void OnDestroy() {
		ClientNotifier.GetInstance().Unbind(this);
	}
}
