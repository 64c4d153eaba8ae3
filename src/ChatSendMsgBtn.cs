/*
 * Turns presses on this button into voice messages for the channel named in channelTag. Awake
 * picks one of two press handlers by ChatManager.Mode. In SoundAndText mode, a press starts
 * speech-to-text on the shared AudioToText component, and its callback sendSoundAndTextMessage
 * sends the audio with the recognised text. Otherwise a press starts plain recording, and the
 * release stops it, checks the data and sends it with empty text. Both paths refuse to start
 * during the voice cooldown and swap the input field's placeholder while recording.
 */
using UnityEngine;
using Destiny.Framework;

public class ChatSendMsgBtn : MonoBehaviour
{
	public UIInput input;
	/// <summary>
	/// Both press and release check this flag, so setting it blocks both halves of a gesture.
	/// </summary>
	[HideInInspector]
	public bool IsLocked = false;
    public string channelTag;
	/// <summary>
	/// Set only when a SoundAndText press actually started, so a release after a press refused by
	/// the cooldown stops nothing.
	/// </summary>
	private bool isRecording = false;

	/// <summary>
	/// The plain recording path passes this rate to GetDataToClip and SendSoundMessage; the
	/// speech-to-text path uses the rate given to its callback.
	/// </summary>
	const int hz = 8000; // 采样频率

	void Awake()
	{
		if (ChatManager.Mode == ChatMode.SoundAndText)
		{
			UIEventListener.Get(gameObject).onPress = onSoundAndTextPress_Android;
		}
		else
		{
			UIEventListener.Get(gameObject).onPress = onSoundPress;
		}
	}


    void onSoundPress(GameObject go, bool isPress)
    {
		if (IsLocked) { return; }

		if (isPress)
		{
			if (ChatManager.IsSoundChatInCD())
            {
                UIManager.ShowTransMessage(this, "Msg_VoiceInCD", false);
                return;
            }

			if (input != null)
			{
				input.defaultText = TranslationHelper.Translate("Msg_ReleaseFingerSendVoice");
			}
			AudioToText gar = ChatManager.GetComponent_AudioToText();
			gar.StartRecordVoice();
		}
		else
		{
			AudioToText gar = ChatManager.GetComponent_AudioToText();
			// A null result counts as a recording too short to send.
			byte[] data = gar.StopRecordVoice();
			if (input != null)
			{
				input.defaultText = TranslationHelper.Translate("Msg_EnterText");
			}

			//声音过短
            if (data == null)
            {
                UIManager.ShowTransMessage(this, "Msg_TimeTooShort", false);
				return;
            }

			// The clip is built only to check the data and to measure its length in seconds, which
			// is sent as the duration.
			AudioClip clipData = gar.GetDataToClip(data, hz);
			if (clipData == null)
            {
                UIManager.ShowTransMessage(this, "Msg_SoundFileBroken", false);
				return;
            }

			float second = clipData.length;
            ChatManager.SendSoundMessage(this.channelTag, data, string.Empty, second, hz, ChatManager.Mode);
        }
    }

    private void onSoundAndTextClick_IOS(GameObject go)
    {
		if (IsLocked) { return; }

		if (ChatManager.IsSoundChatInCD())
		{
            UIManager.ShowTransMessage(this, "Msg_VoiceInCD", false);
            return;
		}

		if (input != null)
		{
			input.defaultText = TranslationHelper.Translate("Msg_ClickMacSendVoice");
		}

		AudioToText gar = ChatManager.GetComponent_AudioToText();
		gar.OnGetTextDataCallback = sendSoundAndTextMessage;
		gar.StartSoundToTextVoice();
	}

	void onSoundAndTextPress_Android(GameObject go, bool isPress)
    {
		if (IsLocked) { return; }

		if (isPress)
        {
			//CD
			if (ChatManager.IsSoundChatInCD())
			{
                UIManager.ShowTransMessage(this, "Msg_VoiceInCD", false);
                return;
			}

			AudioToText gar = ChatManager.GetComponent_AudioToText();
			// The callback is set before recognition starts, so the result reaches
			// sendSoundAndTextMessage.
			gar.OnGetTextDataCallback = sendSoundAndTextMessage;
			gar.StartSoundToTextVoice();
			if (input != null)
			{
				input.defaultText = TranslationHelper.Translate("Msg_ReleaseFingerSendVoice");
			}
			isRecording = true;
		}
		else
		{
			// Stops only a recognition that this press started.
			if (isRecording)
            {
				AudioToText gar = ChatManager.GetComponent_AudioToText();
				gar.StopSoundToTextVoice();
            }
			if (input != null)
			{
				input.defaultText = "" + TranslationHelper.Translate("Msg_QSRWZ") + "";
			}
			isRecording = false;
		}
	}

	/// <summary>
	/// 获得语音的文本，并发送带语音的消息
	/// </summary>
	/// <param name="txt">语音转换出来的文本｜传递语音数据</param>
	private void sendSoundAndTextMessage(string txt, byte[] soundData, int samplingRage)
	{
		AudioToText gar = ChatManager.GetComponent_AudioToText();
		AudioClip clipData = gar.GetDataToClip(soundData, samplingRage);
		if (clipData == null)
		{
            UIManager.ShowTransMessage(this, "Msg_SoundFileBroken", false);
			return;
		}

		// The decoded clip is also placed on the AudioToText object's AudioSource.
		AudioSource audioSource = gar.GetComponent<AudioSource>(); audioSource.clip = clipData;
		float second = clipData.length;
		Logger.Log(string.Format("sendSoundAndTextMessage, {0}, {1}, {2}, {3}", soundData != null ? soundData.Length : 0, txt, second, samplingRage));
		ChatManager.SendSoundMessage(this.channelTag, soundData, txt, second, samplingRage, ChatManager.Mode);

		UIManager.ShowTransMessage(this, "Msg_SendSuccess", false);
		if (input != null)
		{
			input.defaultText = TranslationHelper.Translate("Msg_EnterText");
		}

		// The callback is cleared and recognition cancelled after sending, so one recognition
		// result sends one message.
		gar.OnGetTextDataCallback = null;
		gar.CancelSoundToTextVoice();
	}
}
