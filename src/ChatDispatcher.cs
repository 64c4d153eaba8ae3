/*
 * Routes chat server messages into ChatCache and rebroadcasts them with MessageHelper.NotifyAll.
 * Channel-based handlers read a channel string from msg.Str and use it to pick a cache list: a
 * string containing g: selects guild chat, and one equal to GlobalVar.ChannelWorld selects world
 * chat. The t: and m: strings mark the team and m: channels. Live messages and whispers whose
 * sender is in BlackListHelper are dropped before any cache update or event.
 */
using System;
using Destiny.Framework;
using Destiny.Game;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public static class ChatDispatcher
{
    public static void ChatMessageQuery(Message msg)
    {
        string channel = CollectionHelper.Get<string>(msg.Str, 0);
        List<ChatMessage> msgList = CollectionHelper.Get<byte[]>(msg.Obj, 0).Deserialize<List<ChatMessage>>();
        // IndexOf matches the tag anywhere in the string and the tests run in order, so the first
        // match wins; for example, a channel g:5t:1 goes to guild chat.
        if (channel.IndexOf("g:") != -1)
        {//公会聊天
            // A query result is a full snapshot, so the list is cleared before the batch is added
            // instead of being appended to older messages.
            ChatCache.Instance.GuildChatMessageList.Clear();
            ChatCache.Instance.AddGuilddChatMsgList(msgList);
        }
        else if (channel == GlobalVar.ChannelWorld)
        {//世界聊天
            ChatCache.Instance.WorldChatMessageList.Clear();
            ChatCache.Instance.AddWorldChatMsgList(msgList);
        }
        else if (channel.IndexOf("t:") != -1)
        {//队伍聊天
        }
        else if (channel.IndexOf("m:") != -1)
        {//密境聊天
        }
        // The event fires for every channel, including team and m: channels whose messages this
        // handler does not cache.
        GameEvent e = new GameEvent();
        e.addArgs(channel);
        e.addArgs(msgList);
        MessageHelper.NotifyAll(msg, e);
    }
    public static void ChatWhisperQuery(Message msg)
    {
        List<ChatMessage> msgList = CollectionHelper.Get<byte[]>(msg.Obj, 0).Deserialize<List<ChatMessage>>();
        GameEvent e = new GameEvent();
        e.addArgs(msgList);
        MessageHelper.NotifyAll(msg, e);
    }
    public static void ChatDailyTimesUpdate(Message msg)
    {
        int chatTimes = CollectionHelper.Get<int>(msg.Int, 0);
        LocalCache.Gamer.ExtraData.DailyChatTimes = chatTimes;
        MessageHelper.NotifyAll(msg);
    }
    public static void ChatMessage(Message msg)
    {
        string channel = CollectionHelper.Get<string>(msg.Str, 0);
        ChatMessage cMsg = CollectionHelper.Get<byte[]>(msg.Obj, 0).Deserialize<ChatMessage>();
        // A blacklisted sender returns here, so the message is neither cached nor announced.
        cMsg.IsNew = true;
        if (BlackListHelper.Contains(cMsg.GamerID.ToString()))
        {
            Debug.Log("in the black list ");
            return;
        }

        if (channel.IndexOf("g:") != -1)
        {//公会聊天
            ChatCache.Instance.AddGuildChatMsg(cMsg);
        }
        else if (channel == GlobalVar.ChannelWorld)
        {//世界聊天
            ChatCache.Instance.AddWorldChatMsg(cMsg);
        }
        else if (channel.IndexOf("t:") != -1)
        {//队伍聊天
        }
        else if (channel.IndexOf("m:") != -1)
        {//密境聊天
            // Unlike the query handler, this handler caches live m: messages.
            ChatCache.Instance.AddMijingChatMsg(cMsg);
        }

        GameEvent e = new GameEvent();
        e.addArgs(channel);
        e.addArgs(cMsg);
        MessageHelper.NotifyAll(msg, e);
    }
    public static void ChatWhisper(Message msg)
    {
        string gamerID = CollectionHelper.Get<string>(msg.Str, 0);
        ChatMessage cMsg = CollectionHelper.Get<byte[]>(msg.Obj, 0).Deserialize<ChatMessage>();
        // The string ID and numeric timestamp are filled in before the blacklist check, which
        // compares against the string form of the ID.
        cMsg.GamerIdStr = cMsg.GamerID.ToString();
        cMsg.CreateTimeLong = DateTimeHelper.GetTimeStamp(cMsg.CreateTime);
        cMsg.IsNew = true;
        if (BlackListHelper.Contains(cMsg.GamerIdStr))
        {
            return;
        }
        // Chooses the conversation key: if Str 0 is the local gamer's ID, the sender's ID is used,
        // otherwise Str 0 itself. For example, local ID 100 receiving from 200 with Str 0 = 100
        // files the message under 200.
        if (gamerID == LocalCache.Gamer.GamerID)
        {
            ChatCache.Instance.AddWhisperChatMessage(cMsg.GamerID.ToString(), cMsg);
        }
        else
        {
            ChatCache.Instance.AddWhisperChatMessage(gamerID, cMsg);
        }
        GameEvent e = new GameEvent();
        e.addArgs(cMsg);
        MessageHelper.NotifyAll(msg, e);
    }
    public static void ChatSoundMessage(Message msg)
    {
        // Only the next permitted sound-chat time from Dat 0 is stored, and no event is raised.
        DateTime nextSoundTime = CollectionHelper.Get<DateTime>(msg.Dat, 0);
        ChatSoundMessage cMsg = CollectionHelper.Get<byte[]>(msg.Obj, 0).Deserialize<ChatSoundMessage>();
        LocalCache.Gamer.NextSoundChatTime = nextSoundTime;
    }
    public static void ChatOfflineWhisper(Message msg)
    {
        Debug.Log("ChatOfflineWhisper");
        List<ChatMessage> msgList = CollectionHelper.Get<byte[]>(msg.Obj, 0).Deserialize<List<ChatMessage>>();
        ChatCache.Instance.AddOfflineWhisper(msgList);
    }
}
