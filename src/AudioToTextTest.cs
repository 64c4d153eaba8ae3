/*
 * A test harness that ties a press button to AudioToText: holding the button starts speech
 * recognition and releasing it stops it. The data callback and the chat-sound observer do nothing.
 */
using UnityEngine;

public class AudioToTextTest : MonoBehaviour {

	ButtonBase buttonBase;
	AudioToText audioToText;

	public UILabel lbl;
	public AudioSource audioSource;


	void Awake() {
		// The object is bound here and unbound in OnDestroy, so its Observer method receives
		// events only while it exists.
		ClientNotifier.GetInstance().Bind(this);
		audioToText = GetComponent<AudioToText>();
		audioToText.OnGetTextDataCallback = GetTextDataCallback;

		buttonBase = GetComponent<ButtonBase>();
		buttonBase.PressFunc = ButtonPress;
	}

	void ButtonPress(bool isDown) {
		if (isDown) {
			audioToText.StartSoundToTextVoice();
		} else {
			audioToText.StopSoundToTextVoice();
		}
	}

	public void GetTextDataCallback(string txt, byte[] data, int samplingRage) {
	}

	[Observer(GameLogType.ChatSoundMessage)]
	public void GetVoiceData(GameEvent evt) {
	}

	void OnDestroy() {
		ClientNotifier.GetInstance().Unbind(this);
	}
}
