/*
 * Handles server replies and pushes for the friend system. Each handler reads positional values
 * from a Message (Obj, Int, Str, Bool and Dat slots, indexed from zero), updates the shared
 * LocalCache social state, shows UI notices, and then rebroadcasts through
 * MessageHelper.NotifyAll, often with a GameEvent carrying the values listeners need. In many
 * handlers Bool slot 0 separates a reply to the local player's own request (true) from a report of
 * another player's action (false). Most list updates rely on SocialFriendListQuery having filled
 * LocalCache.Gamer.SocialData first; some handlers test FriendList for null and others use the
 * lists directly. Friend challenges pass through the SocialFight handlers, which share
 * LocalCache.CurrentFriendID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

/// <summary>
/// Every method is a static handler that takes one Message, so handlers share state only through
/// LocalCache, GlobalVar and the UI managers.
/// </summary>
public static class SocialDispatcher
{
    /// <summary>
    /// Full snapshot of the social state: every cached list is replaced rather than merged, and
    /// HasData is set only after all fields are written.
    /// </summary>
    public static void SocialFriendListQuery(Message msg)
    {
        var friendList = msg.Obj.Get(0).Deserialize<List<SocialGamer>>();
        var sendGiftList = msg.Obj.Get(1).Deserialize<List<Guid>>();
        var friendApplyList = msg.Obj.Get(2).Deserialize<List<SocialGamer>>();
        var giftList = msg.Obj.Get(3).Deserialize<List<Guid>>();
        var acceptGiftList = msg.Obj.Get(4).Deserialize<List<Guid>>();
        var maxFriendNumber = msg.Int.Get(0);
        var guid = msg.Str.Get(0);
        var rewardFriendPoint = msg.Int.Get(1);
        var rewardFriendPointChestTimes = msg.Int.Get(2);
        // Drops received-gift IDs whose sender is not in friendList before caching; for example,
        // giftList [A, B] with only A a friend becomes [A].
        giftList.RemoveAll(i => friendList.Find(t => t.GamerID == i) == null);
        LocalCache.Gamer.SocialData.RewardFriendPoint = rewardFriendPoint;
        LocalCache.Gamer.SocialData.RewardFriendPointChestTimes = rewardFriendPointChestTimes;
        LocalCache.Gamer.SocialData.FriendList = friendList;
        LocalCache.Gamer.SocialData.SendGiftList = sendGiftList;
        LocalCache.Gamer.SocialData.GiftList = giftList;
        LocalCache.Gamer.SocialData.AcceptGiftList = acceptGiftList;
        LocalCache.Gamer.SocialData.FriendApplyList = friendApplyList;
        LocalCache.Gamer.UniqueCode = guid;
        LocalCache.Gamer.SocialData.HasData = true;
        GlobalVar.MaxFriendNumber = maxFriendNumber;
        // Stores a time five minutes after now (12:00 gives 12:05) in the cache; this handler does
        // not read it back.
        LocalCache.NextSocialQueryDate = TimeHelper.Now.AddMinutes(5.0);
        MessageHelper.NotifyAll(msg);
    }

    /// <summary>
    /// A true Bool means our own friend request was acknowledged; false means another player sent
    /// us an application carried in Obj slot 0.
    /// </summary>
    public static void SocialFriendAdd(Message msg)
    {
        var selfResult = msg.Bool.Get(0);
        if (selfResult == true)
        {
            var targetID = msg.Str.Get(0);
            var isReLose = msg.Bool.Get(1);
            // The Has check keeps SendAddFriendList free of duplicates, so repeated requests to
            // the same target leave one string entry.
            if (!LocalCache.SendAddFriendList.Has(gid => gid == targetID))
            {
                LocalCache.SendAddFriendList.Add(targetID);
            }
            var evt = new GameEvent();
            evt.addArgs(selfResult);
            evt.addArgs(targetID);
            evt.addArgs(isReLose);
            MessageHelper.NotifyAll(msg, evt);
        }
        else
        {
            var search = msg.Obj.Get(0).Deserialize<SocialGamer>();
            UIManager.ShowMessage(search.GamerName + TranslationHelper.Translate("Msg_SendNewFrientApply"));
            SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.ReceiveFriendAdd);
            // The notice and sound have already played, so when the friend list was never loaded
            // the player still hears of the application, but it is not cached and no event fires.
            if (LocalCache.Gamer.SocialData.FriendList == null) { return; }
            LocalCache.Gamer.SocialData.FriendApplyList.Add(search);
            var evt = new GameEvent();
            evt.addArgs(selfResult);
            evt.addArgs(search);
            MessageHelper.NotifyAll(msg, evt);
        }
    }

    /// <summary>
    /// A false Bool means another player accepted our application; true means we accepted theirs.
    /// Both branches clear the target from the pending lists, and then the target is added as a
    /// friend.
    /// </summary>
    public static void SocialFriendAccept(Message msg)
    {
        var selfResult = msg.Bool.Get(0);
        var target = msg.Obj.Get(0).Deserialize<SocialGamer>();
        if (selfResult == false)
        {
            UIManager.ShowMessage(target.GamerName + TranslationHelper.Translate("Msg_AgreeWithYourFrientApply"));
            LocalCache.AdvanceFriendList.RemoveAll(
                g => g.GamerID == target.GamerID
                );
            if (LocalCache.Gamer.SocialData.FriendApplyList != null)
            {
                LocalCache.Gamer.SocialData.FriendApplyList.RemoveAll(
                    g => g.GamerID == target.GamerID
                    );
            }
            // SendAddFriendList holds strings, so the Guid is compared through ToString; a match
            // needs the stored ID to have the same text form that Guid.ToString produces.
            LocalCache.SendAddFriendList.RemoveAll(g => g == target.GamerID.ToString());
        }
        else
        {
            LocalCache.Gamer.SocialData.FriendApplyList.RemoveAll(
                g => g.GamerID == target.GamerID
                );
            LocalCache.SendAddFriendList.RemoveAll(
                gid => gid == target.GamerID.ToString());
        }
        // The target is added only if absent, so a repeated acceptance makes no duplicate. It is
        // skipped when the friend list was never loaded, yet the event still fires.
        if (LocalCache.Gamer.SocialData.FriendList != null && !LocalCache.Gamer.SocialData.FriendList.Has(f => f.GamerID == target.GamerID))
        {
            LocalCache.Gamer.SocialData.FriendList.Add(target);
        }
        var evt = new GameEvent();
        evt.addArgs(selfResult);
        evt.addArgs(target);
        MessageHelper.NotifyAll(msg, evt);
    }

    /// <summary>
    /// A true Bool means we declined an application from gamerID, so it leaves our apply list.
    /// False means the other player declined ours, so only the pending-sent list changes and their
    /// name comes from Str slot 1.
    /// </summary>
    public static void SocialFriendDecline(Message msg)
    {
        var selfResult = msg.Bool.Get(0);
        string gamerID;
        if (selfResult == true)
        {
            gamerID = msg.Str.Get(0);
            LocalCache.Gamer.SocialData.FriendApplyList.RemoveAll(sg => sg.GamerID.ToString() == gamerID);
            LocalCache.SendAddFriendList.RemoveAll(gid => gid == gamerID);
        }
        else
        {
            gamerID = msg.Str.Get(0);
            var playerName = msg.Str.Get(1);
            UIManager.ShowMessage(playerName + TranslationHelper.Translate("Msg_RefuseYourFrientApply"));
            LocalCache.SendAddFriendList.RemoveAll(gid => gid == gamerID);
        }
        var evt = new GameEvent();
        evt.addArgs(selfResult);
        evt.addArgs(gamerID);
        MessageHelper.NotifyAll(msg, evt);
    }

    /// <summary>
    /// Removes the friend and any gift from them by string comparison of the Guid, which keeps the
    /// rule from SocialFriendListQuery that gifts come only from friends. The event fires even when
    /// the lists were never loaded.
    /// </summary>
    public static void SocialFriendRemove(Message msg)
    {
        var targetID = msg.Str.Get(0);
        if (LocalCache.Gamer.SocialData.FriendList != null)
        {
            LocalCache.Gamer.SocialData.FriendList.RemoveAll(f => f.GamerID.ToString() == targetID);
            LocalCache.Gamer.SocialData.GiftList.RemoveAll(f => f.ToString() == targetID);
        }
        var evt = new GameEvent();
        evt.addArgs(targetID);
        MessageHelper.NotifyAll(msg, evt);
    }

    /// <summary>
    /// The meaning of Obj slot 0 depends on the Bool. True gives Guid strings of friends we sent
    /// gifts to. False gives a list whose element 0 is a sender name.
    /// </summary>
    public static void SocialGiftSend(Message msg)
    {
        var result = msg.Bool.Get(0);
        var friendIDList = msg.Obj.Get(0).Deserialize<List<string>>();
        if (result == true)
        {
            // Select is lazy, so each string is parsed into a Guid during AddRange and again
            // whenever a listener enumerates the same sequence from the event. A string not in
            // Guid form throws FormatException.
            var sendFriendIDList = friendIDList.Select(t => new Guid(t));
            LocalCache.Gamer.SocialData.FriendGiftSendList.AddRange(sendFriendIDList);
            var evt = new GameEvent();
            evt.addArgs(sendFriendIDList);
            MessageHelper.NotifyAll(msg, evt);
        }
        else
        {
            var gamerName = friendIDList.Get(0);
            // An empty name skips the notice but still reaches AddGiveFriend below; only null
            // skips both.
            if (gamerName != null && gamerName != string.Empty)
            {
                UIManager.ShowMessage(gamerName + TranslationHelper.Translate("Msg_SendYouAGift"));
            }
            if (gamerName != null)
            {
                SocialHelper.AddGiveFriend(gamerName.ToString());
            }
        }
    }

    /// <summary>
    /// Rebuilds the suggested-friend list. Players we already applied to are dropped, and players
    /// found in the old cached list keep their cached object, so data set on it carries over. For
    /// example, a server list [A, B, C] with B pending and A cached becomes [cached A, C].
    /// </summary>
    public static void SocialAdvanceFriendQuery(Message msg)
    {
        var advanceList = msg.Obj.Get(0).Deserialize<List<SocialGamer>>();
        var advanceFriendList = new List<SocialGamer>();
        for (int i = 0, j = advanceList.Count; i < j; i++)
        {
            var gamer = advanceList[i];
            if (LocalCache.SendAddFriendList.Has(s => s == gamer.GamerID.ToString()))
            {
                continue;
            }
            var cachedSocialGamer = LocalCache.AdvanceFriendList.Find(s => s.GamerID == gamer.GamerID);
            advanceFriendList.Add(cachedSocialGamer ?? advanceList[i]);
        }
        LocalCache.AdvanceFriendList = advanceFriendList;
        MessageHelper.NotifyAll(msg);
    }

    /// <summary>
    /// Stores the hero list and slogan in the matching friend object, if there is one, and in two
    /// tables keyed by the string ID, so players who are not friends can also be looked up.
    /// </summary>
    public static void SocialFriendHeroQuery(Message msg)
    {
        var targetID = msg.Str.Get(0);
        var slogan = msg.Str.Get(1);

        var heroList = msg.Obj.Get(0).Deserialize<List<HeroDisplay>>();

        var gamer = LocalCache.Gamer.SocialData.FriendList == null ? null : LocalCache.Gamer.SocialData.FriendList.Find(f => f.GamerID.ToString() == targetID);
        if (gamer != null)
        {
            gamer.Slogan = slogan;
            gamer.HeroList = heroList;
        }

        var dic = LocalCache.SocialGamerHeroTable;
        // Each query overwrites the entry, so both tables hold the latest response per ID.
        if (!dic.ContainsKey(targetID))
        {
            dic.Add(targetID, heroList);
        }
        else
        {
            dic[targetID] = heroList;
        }
        var sloganDic = LocalCache.SocialGamerSloganTable;
        if (!sloganDic.ContainsKey(targetID))
        {
            sloganDic.Add(targetID, slogan);
        }
        else
        {
            sloganDic[targetID] = slogan;
        }
        var evt = new GameEvent();
        evt.addArgs(targetID);
        MessageHelper.NotifyAll(msg, evt);
    }

    public static void SocialFriendSearch(Message msg)
    {
        List<SocialGamer> result;
        // A null Obj slot yields an empty list, so listeners always receive a list, never null.
        if (msg.Obj.Get(0) != null)
        {
            result = msg.Obj.Get(0).Deserialize<List<SocialGamer>>();
        }
        else
        {
            result = new List<SocialGamer>();
        }
        var evt = new GameEvent();
        evt.addArgs(result);
        MessageHelper.NotifyAll(msg, evt);
    }

    /// <summary>
    /// Confirms our outgoing challenge. CurrentFriendID is recorded here, cleared by
    /// SocialFightCancel, and set again by the accept callback in SocialFightReceive.
    /// </summary>
    public static void SocialFightFriendSend(Message msg)
    {
        var friendID = msg.Str.Get(0);
        var friendFightDate = msg.Dat.Get(0);
        LocalCache.CurrentFriendID = friendID;
        var friend = LocalCache.Gamer.SocialData.FriendList.Find(f => f.GamerID.ToString() == friendID);
        if (friend != null)
        {
            // The next-challenge time is set locally to 30 seconds after now.
            friend.NextFightDate = TimeHelper.Now.AddSeconds(30);
        }
        var evt = new GameEvent();
        evt.addArgs(friendID);
        // The event carries "Unknown" as the name when the friend is not in the cached list.
        evt.addArgs(friend != null ? friend.GamerName : "Unknown");
        MessageHelper.NotifyAll(msg, evt);
    }

    /// <summary>
    /// CurrentFriendID is cleared in both cases. Only the other-player case hides the countdown
    /// dialog and raises an event.
    /// </summary>
    public static void SocialFightCancel(Message msg)
    {
        var selfResult = msg.Bool.Get(0);
        var playerName = msg.Str.Get(0);
        LocalCache.CurrentFriendID = string.Empty;
        if (selfResult == true)
        {
            UIManager.ShowTransMessage("Msg_ChallengeCancel");
        }
        else
        {
            UIManager.ShowMessage(playerName + TranslationHelper.Translate("Msg_CancelFrientChallenge"));
            CountdownConfirm.Hide();
            var evt = new GameEvent();
            evt.addArgs(selfResult);
            MessageHelper.NotifyAll(msg, evt);
        }
    }

    /// <summary>
    /// Incoming challenge. It is dropped silently during the novice flow and auto-declined when in
    /// a guild battle or the void scene. Otherwise it shows a countdown confirm dialog whose
    /// buttons send the reply.
    /// </summary>
    public static void SocialFightReceive(Message msg)
    {
        if (NoviceManager.InNovice())
        {
            return;
        }
        var friendID = msg.Str.Get(0);
        // The level test is a substring match, so any loaded level whose name contains "Battle"
        // qualifies, and the battle mode must also be Guild. The trailing true marks the decline
        // as automatic.
        if (LoadManager.loadedLevelName.Contains("Battle") && BattleCache.GetInstance().BattleMode == (int)BattleMode.Guild)
        {
            Logger.Log("在战斗中收到好友挑战邀请");
            ClientHelper.SendRequest(ClientListener.getInstance(), GameRequestType.SocialFriendResponseFight, friendID, false, true);
            return;
        }
        if (LoadManager.loadedLevelName.Contains("VoidScene"))
        {
            Logger.Log("在虚空试炼中收到好友挑战邀请");
            ClientHelper.SendRequest(ClientListener.getInstance(), GameRequestType.SocialFriendResponseFight, friendID, false, true);
            return;
        }
        var playerName = msg.Str.Get(1);
        var avatar = msg.Str.Get(2);
        var playerLevel = msg.Int.Get(0);
        var avatarID = msg.Int.Get(1);
        var vipLevel = msg.Int.Get(2);
        var avatarAuraID = msg.Int.Get(3);
        var countdownTime = msg.Dat.Get(0);
        var friend = new SocialGamer
        {
            GamerID = new Guid(friendID),
            GamerName = playerName,
            Level = playerLevel,
            Avatar = avatarID.ToString(),
            AvatarAura = avatarAuraID,
            VIPLevel = vipLevel
        };
        // Seconds left are the server deadline minus server time, truncated toward zero. A
        // deadline of 12:00:30.8 with the server at 12:00:10 gives 20. An expired deadline gives a
        // negative value.
        var second = (int)(countdownTime - TimeHelper.GetServerTime()).TotalSeconds;
        var sec = second;
        // itv is both the tick interval passed to Show and the amount subtracted per tick, so 20
        // seconds shows "19s" after the first tick. The closures share one sec variable across all
        // ticks.
        var itv = 1;
        var go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Social/ConfirmContent_BeChallenged");
        var cpn = go.GetComponent<ConfirmContent_BeChallenged>();
        cpn.SetData(friend, avatar, second);
        CountdownConfirm.Show(
            "[" + TranslationHelper.Translate("Msg_YYZ") + "]",
            cpn, cpn.Bar,
            second,
            "[" + TranslationHelper.Translate("Msg_JS") + "]",
            () =>
            {
                sec = sec - itv;
                cpn.Bar.Label.text = sec + "s";
            },
            () =>
            {
                // Accepting records the challenger as the current friend before replying true;
                // declining replies false and leaves CurrentFriendID as it is.
                LocalCache.CurrentFriendID = friendID;
                ClientHelper.SendRequest(ClientListener.getInstance(), GameRequestType.SocialFriendResponseFight, friendID, true);
            },
            () =>
            {
                ClientHelper.SendRequest(ClientListener.getInstance(), GameRequestType.SocialFriendResponseFight, friendID, false);
            }, itv
            );
        var evt = new GameEvent();
        MessageHelper.NotifyAll(msg, evt);
    }

    /// <summary>
    /// The notice is chosen by priority: an open Formation window is closed with a cancel notice,
    /// then the busy case, then a plain refusal. The countdown is hidden in every case.
    /// </summary>
    public static void SocialFightRefused(Message msg)
    {
        var friendID = msg.Str.Get(0);
        var playerName = msg.Str.Get(1);
        var isTargetIsBusy = msg.Bool.Get(0);
        if (WindowManager.IsWindowOpened(WindowType.Formation))
        {
            UIManager.ShowMessage(playerName + TranslationHelper.Translate("Msg_CancelFrientChallenge"));
            WindowManager.CloseWindow(WindowType.Formation);
        }
        else if (isTargetIsBusy)
        {
            UIManager.ShowMessage(playerName + TranslationHelper.Translate("GameExceptionType_TargetIsBusy"));
        }
        else
        {
            UIManager.ShowMessage(TranslationHelper.Translate("Msg_RefuseYourApply"));
        }
        CountdownConfirm.Hide();
        var evt = new GameEvent();
        evt.addArgs(friendID);
        MessageHelper.NotifyAll(msg, evt);
    }

    /// <summary>
    /// Ignored in the same guild-battle and void-scene cases as SocialFightReceive. Otherwise it
    /// stores the battle ID and clears the build mode, dialogs, windows and notices before opening
    /// Formation in FriendPVP mode, so CloseAllWindow cannot close the new window.
    /// </summary>
    public static void SocialFightAccept(Message msg)
    {
        var friendBattleUniqueID = msg.Str.Get(0);
        var friendID = msg.Str.Get(1);
        if (LoadManager.loadedLevelName.Contains("Battle") && BattleCache.GetInstance().BattleMode == (int)BattleMode.Guild)
        {
            Logger.Log("在战斗中收到好友挑战接受请求");
            return;
        }
        if (LoadManager.loadedLevelName.Contains("VoidScene"))
        {
            Logger.Log("在虚空试炼中收到好友挑战接受请求");
            return;
        }
        LocalCache.CurrentFriendBattleUniqueID = friendBattleUniqueID;
        TowerManager.CloseBuild();
        CountdownConfirm.Hide();
        WindowManager.CloseAllWindow();
        Notify.Close();
        WindowManager.OpenWindow(WindowType.Formation, false, FormationType.FriendPVP);
        var evt = new GameEvent();
        MessageHelper.NotifyAll(msg, evt);
    }

    public static void SocialFightReady(Message msg)
    {
        var playerName = msg.Str.Get(0);
        // A name equal to our own shows the not-ready notice. Any other name is inserted into the
        // translated format string.
        if (playerName == LocalCache.Gamer.GamerName)
        {
            UIManager.ShowTransMessage("Msg_YourFriendNotReady");
        }
        else
        {
            UIManager.ShowMessage(String.Format(TranslationHelper.Translate("Msg_YourFrientIsReady"), playerName));
        }
        var evt = new GameEvent();
        evt.addArgs(playerName);
        MessageHelper.NotifyAll(msg, evt);
    }

    /// <summary>
    /// Applies the true branch of SocialFriendAccept to each accepted applicant, without the null
    /// checks, then raises one event with no arguments.
    /// </summary>
    public static void SocialFriendAcceptAll(Message msg)
    {
        var agreeFriendList = msg.Obj.Get(0).Deserialize<List<SocialGamer>>();
        for (int i = 0, j = agreeFriendList.Count; i < j; i++)
        {
            var target = agreeFriendList.Get(i);
            LocalCache.Gamer.SocialData.FriendApplyList.RemoveAll(
                g => g.GamerID == target.GamerID
                );
            LocalCache.SendAddFriendList.RemoveAll(
                gid => gid == target.GamerID.ToString());
            if (!LocalCache.Gamer.SocialData.FriendList.Has(f => f.GamerID == target.GamerID))
            {
                LocalCache.Gamer.SocialData.FriendList.Add(target);
            }
        }
        var evt = new GameEvent();
        MessageHelper.NotifyAll(msg, evt);
    }

    public static void SocialApplyClear(Message msg)
    {
        // Clears the list in place, so every holder of this list instance sees it empty.
        LocalCache.Gamer.SocialData.FriendApplyList.Clear();
        MessageHelper.NotifyAll(msg);
    }

    /// <summary>
    /// Caches the invite code and invite count and passes both to listeners in that order.
    /// </summary>
    public static void SocialShareCodeQuery(Message msg)
    {
        var welcomeCode = msg.Str.Get(0);
        var welcomeNumber = msg.Int.Get(0);
        LocalCache.Gamer.InviteCode = welcomeCode;
        LocalCache.Gamer.InviteNumber = welcomeNumber;
        var evt = new GameEvent();
        evt.addArgs(welcomeCode);
        evt.addArgs(welcomeNumber);
        MessageHelper.NotifyAll(msg, evt);
    }

    public static void SocialShareBind(Message msg)
    {
        MessageHelper.NotifyAll(msg);
    }

    public static void SocialShareCodeBindResult(Message msg)
    {
        MessageHelper.NotifyAll(msg);
    }

    /// <summary>
    /// True appends the Guids we sent friend points to. False caches one incoming gift from a
    /// sender. Distinct().ToList() removes duplicates but swaps in a new list instance, so a
    /// reference to the old list taken earlier no longer sees changes.
    /// </summary>
    public static void SocialFriendPointSend(Message msg)
    {
        var result = msg.Bool.Get(0);
        if (result)
        {
            var sendList = msg.Obj.Get(0).Deserialize<List<Guid>>();
            LocalCache.Gamer.SocialData.SendGiftList.AddRange(sendList);
            LocalCache.Gamer.SocialData.SendGiftList = LocalCache.Gamer.SocialData.SendGiftList.Distinct().ToList();
            UIManager.ShowMessage(TranslationHelper.Translate("Msg_SendGiftSuccess"));
        }
        else
        {
            var acceptGiftGuid = msg.Obj.Get(0).Deserialize<Guid>();
            LocalCache.Gamer.SocialData.GiftList.Add(acceptGiftGuid);
            LocalCache.Gamer.SocialData.GiftList = LocalCache.Gamer.SocialData.GiftList.Distinct().ToList();
            // The notice needs the sender in the friend list. The gift is cached either way,
            // unlike the friend-only filter in SocialFriendListQuery.
            var gamer = LocalCache.Gamer.SocialData.FriendList.Find(t => t.GamerID == acceptGiftGuid);
            if (gamer != null)
            {
                UIManager.ShowMessage(gamer.GamerName + TranslationHelper.Translate("Msg_SendYouAGift"));
            }
        }
        MessageHelper.NotifyAll(msg);
    }

    /// <summary>
    /// Moves claimed gift IDs from GiftList to AcceptGiftList, removing duplicates, and overwrites
    /// the friend-point reward with the server total instead of adding to it.
    /// </summary>
    public static void SocialAcceptFriendPoint(Message msg)
    {
        var acceptGiftList = msg.Obj.Get(0).Deserialize<List<Guid>>();
        var rewardFriendPoint = msg.Int.Get(0);
        LocalCache.Gamer.SocialData.AcceptGiftList.AddRange(acceptGiftList);
        LocalCache.Gamer.SocialData.GiftList.RemoveAll(t => acceptGiftList.Contains(t));
        LocalCache.Gamer.SocialData.AcceptGiftList = LocalCache.Gamer.SocialData.AcceptGiftList.Distinct().ToList();
        LocalCache.Gamer.SocialData.RewardFriendPoint = rewardFriendPoint;
        UIManager.ShowMessage(TranslationHelper.Translate("Msg_YLQ"));
        MessageHelper.NotifyAll(msg);
    }

    /// <summary>
    /// Overwrites the chest-claim count with the server value rather than incrementing it.
    /// </summary>
    public static void SocialFriendPointChestReward(Message msg)
    {
        var rewardChestTimes = msg.Int.Get(0);
        LocalCache.Gamer.SocialData.RewardFriendPointChestTimes = rewardChestTimes;
        MessageHelper.NotifyAll(msg);
    }
}
