/*
 * Static chat helpers that check the voice-message cooldown, find the AudioToText component
 * lazily, and send text chat as a ChatSend request on the guild chat tag. Mode defaults to
 * OnlySound.
 */
using System;
using UnityEngine;

public static class ChatManager
{

    #region Property

    private static AudioToText _component;

    public static ChatMode Mode = ChatMode.OnlySound;

    #endregion

    #region Option
    public static bool IsSoundChatInCD()
    {
        DateTime cdTime = LocalCache.Gamer.NextSoundChatTime;
        // The player is in cooldown while the time remaining until NextSoundChatTime is positive;
        // zero or a negative value means a voice message may be sent.
        double cd = TimeHelper.GetRemainTime(cdTime);
        return cd > 0;
    }

    public static void SendSoundMessage(string channelTag, byte[] soundData, string txt, float duration, int samplingRage, ChatMode mode)
    {
       
    }
    #endregion

    #region Access
    public static AudioToText GetComponent_AudioToText()
    {
	    // The component is looked up once and cached; if the object is not found, the field stays
	    // null and the lookup repeats on the next call.
	    if (_component == null)
	    {
	        //AudioToText
	        GameObject go = ClientListener.GetAudioToTextObj();
            if (go != null)
            {
                _component = go.GetComponent<AudioToText>();
            }
	    }

        return _component;
    }
    #endregion

    #region Client Request

    internal static void SendTextMessage(string p, string msg)
    {
        ClientHelper.SendRequest(ClientListener.getInstance(), GameRequestType.ChatSend, GuildCache.Instance.ChatTag, msg);
    }
    #endregion
}
