using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Game;

/// <summary>
/// The chat messages received (world, guild, secret realm and whispers), the displays and
/// licences of the gamers met in chat, and the voice messages already played.
/// </summary>
public class ChatCache
{
    private static ChatCache _instance;

    public static ChatCache Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ChatCache();
            }
            return _instance;
        }
    }

    public void Clear()
    {
        _instance = new ChatCache();
    }

    // The displays of the players met in chat, one a gamer.
    private readonly List<GamerSimpleDisplay> gamerDisplayList = new List<GamerSimpleDisplay>();

    public void AddGamerDisplay(GamerSimpleDisplay display)
    {
        gamerDisplayList.RemoveAll(t => t.GamerID == display.GamerID);
        gamerDisplayList.Add(display);
    }

    public GamerSimpleDisplay GetGamerDisplay(System.Guid gamerID)
    {
        return gamerDisplayList.Find(t => t.GamerID == gamerID);
    }

    // The gamers asked for whose displays have not come yet.
    private readonly List<Guid> queryGamerIDs = new List<Guid>();

    /// <summary>
    /// Asks the server for the displays of the gamers not known yet.
    /// </summary>
    public void QueryGameDisplay(List<Guid> listGamerID)
    {
        List<Guid> list = listGamerID.Distinct().Where(t => GetGamerDisplay(t) == null && !queryGamerIDs.Contains(t)).ToList();
        if (list.Count == 0)
        {
            return;
        }
        queryGamerIDs.AddRange(list);
        ClientHelper.SendRequest(WindowManager.GamerChatCtx, GameRequestType.QueryGamerSimpleDisplayList,
            string.Join(";", list.Select(t => t.ToString()).ToArray()));
    }

    public void RenewGamerDisplay()
    {
        queryGamerIDs.RemoveAll(t => GetGamerDisplay(t) != null);
        ClientNotifier.GetInstance().NotifyAll(GameLogType.GamerSimpleDisplayRenew, null);
    }

    public List<ChatMessage> WorldChatMessageList = new List<ChatMessage>();
    public List<ChatMessage> GuildChatMessageList = new List<ChatMessage>();
    public List<ChatMessage> MijingChatMessageList = new List<ChatMessage>();

    public void AddWorldChatMsg(ChatMessage msg)
    {
        WorldChatMessageList.Add(msg);
    }

    public void AddWorldChatMsgList(List<ChatMessage> list)
    {
        WorldChatMessageList.AddRange(list);
    }

    public void AddGuildChatMsg(ChatMessage msg)
    {
        GuildChatMessageList.Add(msg);
    }

    public void AddGuilddChatMsgList(List<ChatMessage> list)
    {
        GuildChatMessageList.AddRange(list);
    }

    public void AddMijingChatMsg(ChatMessage msg)
    {
        MijingChatMessageList.Add(msg);
    }

    public void CleanMijingChatMsg()
    {
        MijingChatMessageList.Clear();
    }

    // The whisper conversations, one a gamer talked with.
    private List<WhisperMessages> whisperList = new List<WhisperMessages>();

    public List<WhisperMessages> GetWhisperMessageLists()
    {
        return whisperList;
    }

    /// <summary>
    /// Opens a conversation with the gamer unless there is one already.
    /// </summary>
    public WhisperMessages createWhisperMessages(GamerSimpleDisplay display)
    {
        WhisperMessages whisper = whisperList.Find(t => t.gamerId == display.GamerID.ToString());
        if (whisper == null)
        {
            whisper = new WhisperMessages() { gamerId = display.GamerID.ToString(), avatar = display.Avatar, name = display.Name };
            whisperList.Add(whisper);
        }
        return whisper;
    }

    /// <summary>
    /// Files the message under the conversation with gamerID, opening it from the message's sender
    /// or the known display of that gamer.
    /// </summary>
    public void AddWhisperChatMessage(string gamerID, ChatMessage msg)
    {
        GamerSimpleDisplay display = msg.GamerID.ToString() == gamerID
            ? new GamerSimpleDisplay() { GamerID = msg.GamerID, Avatar = msg.Avatar.ToString(), Name = msg.GamerName }
            : GetGamerDisplay(new Guid(gamerID)) ?? new GamerSimpleDisplay() { GamerID = new Guid(gamerID) };
        createWhisperMessages(display).messages.Add(msg);
    }

    /// <summary>
    /// Whispers sent while the gamer was away, each filed under its sender.
    /// </summary>
    public void AddOfflineWhisper(List<ChatMessage> list)
    {
        foreach (ChatMessage msg in list)
        {
            msg.offline = true;
            msg.IsNew = true;
            AddWhisperChatMessage(msg.GamerID.ToString(), msg);
        }
    }

    public List<ChatMessage> GetWhisperChatMessage(string gamerID)
    {
        WhisperMessages whisper = whisperList.Find(t => t.gamerId == gamerID);
        return whisper == null ? new List<ChatMessage>() : whisper.messages;
    }

    public void RemoveWhisperChatMessage(string gamerID)
    {
        whisperList.RemoveAll(t => t.gamerId == gamerID);
    }

    public void CleanWhisperMessage()
    {
        whisperList.Clear();
    }

    // Unread: new whispers from the other side.
    public int GetUnreadWhisperCount()
    {
        return whisperList.Sum(t => GetUnreadWhisperCount(t.gamerId));
    }

    public int GetUnreadWhisperCount(string gamerID)
    {
        return GetWhisperChatMessage(gamerID).Count(t => t.IsNew && !t.IsMine);
    }

    // The voice messages already played, by their sound file id.
    private readonly HashSet<string> playedSoundList = new HashSet<string>();

    public void AddSoundPlay(string soundUniqueID)
    {
        playedSoundList.Add(soundUniqueID);
    }

    public bool IsSoundPlayed(string soundUniqueID)
    {
        return playedSoundList.Contains(soundUniqueID);
    }

    // The licences of other gamers, by gamer id.
    private readonly Dictionary<string, GamerLicenceDisplay> gamerLicenceList = new Dictionary<string, GamerLicenceDisplay>();

    public void AddGamerLicenece(string gamerID, GamerLicenceDisplay display)
    {
        gamerLicenceList[gamerID] = display;
    }

    public GamerLicenceDisplay GetGamerLicence(string gamerID)
    {
        GamerLicenceDisplay display;
        gamerLicenceList.TryGetValue(gamerID, out display);
        return display;
    }
}
