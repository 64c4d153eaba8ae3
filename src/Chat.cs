using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

/// <summary>
/// The chat window's content: the hall of the world, guild and secret land channels, and the private
/// chat of whispers, with the line to send; param says how the next opening shows it.
/// </summary>
public class Chat : MonoBehaviour
{
    // Set by whoever opens the chat (UIManager.OpenChat, a friend's detail, a chat line's whisper
    // button); the chat takes it up in its next frame and clears it.
    public static OpenParam param;

    public ChatHall hall;
    public chat.ChatPrivate privateChat;
    public UIInput txtMsg;
    public GameObject BtnSend;

    void Start()
    {
        ClientNotifier.GetInstance().Bind(this);
        UIEventListener.Get(BtnSend).onClick = OnSendClick;
    }

    void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind(this);
    }

    void Update()
    {
        if (param == null)
            return;
        OpenParam opened = param;
        param = null;
        // A whisper shows the private chat with its target; any other channel the hall on it.
        bool whisper = opened.channel == GlobalVar.ChannelWhisper;
        UnityHelper.SetGOActive(hall, !whisper);
        UnityHelper.SetGOActive(privateChat, whisper);
        if (whisper)
            privateChat.SetChatTarget(opened.target);
        else if (!string.IsNullOrEmpty(opened.channel))
            hall.currentChannelTag = opened.channel;
    }

    void OnSendClick(GameObject go)
    {
        if (string.IsNullOrEmpty(txtMsg.value))
            return;
        if (privateChat.gameObject.activeSelf)
            privateChat.Send(txtMsg.value);
        else
            hall.Send(txtMsg.value);
        txtMsg.value = string.Empty;
    }

    [Observer(GameLogType.ChatMessage)]
    public void OnChatMessage(GameEvent evt)
    {
        if (hall.gameObject.activeSelf && evt.GetObj<string>(0) == hall.currentChannelTag)
            hall.ReceiveChatMessage(evt.GetObj<ChatMessage>(1));
    }

    [Observer(GameLogType.ChatWhisper)]
    public void OnWhisper(GameEvent evt)
    {
        privateChat.ReceiveChatMessage(evt.GetObj<ChatMessage>(0));
    }
}
