// The social requests: chat, friends, mail, guild, ranks, profile.
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using Destiny.Game;

namespace GameServer
{
    public partial class Server
    {
        partial void HandleSocial(Session session, RequestData request, List<Message> replies)
        {
            // A gamer not yet created has no place among the others.
            if (session.Account == null || session.Account.GamerID == string.Empty)
                return;
            switch (request.Type)
            {
                case (int)GameRequestType.QueryLadder:
                    replies.Add(Ladder(session.Account, (LadderType)int.Parse(Var(request, 1))));
                    break;
                case (int)GameRequestType.ChatQueryMessage:
                    // The gamer's own guild display first, which its own lines in the history show.
                    replies.Add(SpeakerDisplay(session.Account));
                    Message history = Reply(GameLogType.ChatMessageQuery);
                    history.AddString(Var(request, 1));
                    lock (State.WorldChat)
                        history.Obj.Add(SerializationHelper.Serialize(Var(request, 1) == GlobalVar.ChannelWorld ? State.WorldChat : new List<ChatMessage>()));
                    replies.Add(history);
                    break;
                case (int)GameRequestType.ChatSend:
                    var said = new ChatMessage {
                        GamerID = Guid.Parse(session.Account.GamerID), GamerName = session.Account.GamerName, GamerLevel = session.Account.Level,
                        Avatar = session.Account.Avatar, Content = Var(request, 2), CreateTime = DateTime.Now,
                        Mode = Var(request, 3) == bool.TrueString ? ChatMode.Emoji : ChatMode.Text };
                    if (Var(request, 1) == GlobalVar.ChannelWorld)
                        lock (State.WorldChat) State.WorldChat.Add(said);
                    replies.Add(SpeakerDisplay(session.Account));
                    Message chat = Reply(GameLogType.ChatMessage);
                    chat.AddString(Var(request, 1));
                    chat.Obj.Add(SerializationHelper.Serialize(said));
                    replies.Add(chat);
                    break;
                case (int)GameRequestType.ChatToFriend:
                    // The whisper comes back to its sender, filed under the gamer it went to, after the sender's guild display.
                    replies.Add(SpeakerDisplay(session.Account));
                    Message whisper = Reply(GameLogType.ChatWhisper);
                    whisper.AddString(Var(request, 1));
                    whisper.Obj.Add(SerializationHelper.Serialize(new ChatMessage {
                        GamerID = Guid.Parse(session.Account.GamerID), GamerName = session.Account.GamerName, GamerLevel = session.Account.Level,
                        Avatar = session.Account.Avatar, Content = Var(request, 2), CreateTime = DateTime.Now,
                        Mode = Var(request, 3) == bool.TrueString ? ChatMode.Emoji : ChatMode.Text }));
                    replies.Add(whisper);
                    break;
                case (int)GameRequestType.ChatSendSoundMessage:
                    // A voice message (its file on the voice service) said on a channel or whispered ("w:" and the gamer's id).
                    ChatSoundMessage sound = SerializationHelper.Deserialize<ChatSoundMessage>(request.ObjectTable[1]);
                    var spoken = new ChatMessage {
                        GamerID = Guid.Parse(session.Account.GamerID), GamerName = session.Account.GamerName, GamerLevel = session.Account.Level,
                        Avatar = session.Account.Avatar, CreateTime = DateTime.Now, Mode = ChatMode.OnlySound, HasSound = true,
                        SoundUniqueID = sound.SoundUniqueID, Time = sound.Time };
                    replies.Add(SpeakerDisplay(session.Account));
                    Message soundSent = Reply(GameLogType.ChatSoundMessage);
                    soundSent.AddDateTime(DateTime.Now);
                    soundSent.Obj.Add(SerializationHelper.Serialize(sound));
                    replies.Add(soundSent);
                    bool whispered = Var(request, 1).StartsWith("w:");
                    if (Var(request, 1) == GlobalVar.ChannelWorld)
                        lock (State.WorldChat) State.WorldChat.Add(spoken);
                    Message heard = Reply(whispered ? GameLogType.ChatWhisper : GameLogType.ChatMessage);
                    heard.AddString(whispered ? Var(request, 1).Substring(2) : Var(request, 1));
                    heard.Obj.Add(SerializationHelper.Serialize(spoken));
                    replies.Add(heard);
                    break;
                case (int)GameRequestType.SocialFriendQuery:
                    Message friends = Reply(GameLogType.SocialFriendListQuery);
                    friends.Obj.Add(SerializationHelper.Serialize(State.OtherGamers.FindAll(g => session.Account.Friends.Contains(g.GamerID)).Select(SocialGamer).ToList()));
                    friends.Obj.Add(SerializationHelper.Serialize(session.Account.FriendPointsSent));
                    friends.Obj.Add(SerializationHelper.Serialize(State.OtherGamers.FindAll(g => session.Account.FriendApplicants.Contains(g.GamerID)).Select(SocialGamer).ToList()));
                    friends.Obj.Add(SerializationHelper.Serialize(session.Account.FriendPointsReceived));
                    friends.Obj.Add(SerializationHelper.Serialize(session.Account.FriendPointsAccepted));
                    friends.AddInt(50);
                    friends.AddString(InviteCode(session.Account));
                    friends.AddInt(session.Account.RewardFriendPoint);
                    friends.AddInt(session.Account.RewardFriendPointChestTimes);
                    replies.Add(friends);
                    break;
                case (int)GameRequestType.SocialFriendSearch:
                    // By the code the friend list shows each gamer (its id's first eight letters).
                    Message found = Reply(GameLogType.SocialFriendSearch);
                    found.Obj.Add(SerializationHelper.Serialize(State.OtherGamers.FindAll(g => Var(request, 1).Length > 0 && g.GamerID.ToString().StartsWith(Var(request, 1)))
                        .Select(SocialGamer).ToList()));
                    replies.Add(found);
                    break;
                case (int)GameRequestType.SocialFriendAdd:
                    Guid applied = Guid.Parse(Var(request, 1));
                    if (!session.Account.FriendApplications.Contains(applied))
                        session.Account.FriendApplications.Add(applied);
                    Message apply = Reply(GameLogType.SocialFriendAdd);
                    apply.AddBool(true);
                    apply.AddString(Var(request, 1));
                    apply.AddBool(false);
                    replies.Add(apply);
                    break;
                case (int)GameRequestType.SendFriendPoint:
                case (int)GameRequestType.SendAllFriendPoint:
                    // To one friend, or to every friend not yet sent to today.
                    List<Guid> sentTo = request.Type == (int)GameRequestType.SendFriendPoint ? new List<Guid> { Guid.Parse(Var(request, 1)) }
                        : session.Account.Friends.FindAll(id => !session.Account.FriendPointsSent.Contains(id));
                    session.Account.FriendPointsSent.AddRange(sentTo.Except(session.Account.FriendPointsSent).ToList());
                    Message sent = Reply(GameLogType.SocialFriendPointSend);
                    sent.AddBool(true);
                    sent.Obj.Add(SerializationHelper.Serialize(sentTo));
                    replies.Add(sent);
                    break;
                case (int)GameRequestType.SocialFriendAccept:
                case (int)GameRequestType.SocialAcceptAllFriend:
                    // One player who asked, or all of them, become friends.
                    List<OtherGamer> accepted = State.OtherGamers.FindAll(g => session.Account.FriendApplicants.Contains(g.GamerID)
                        && (request.Type == (int)GameRequestType.SocialAcceptAllFriend || g.GamerID.ToString() == Var(request, 1)));
                    if (accepted.Count == 0 && request.Type == (int)GameRequestType.SocialFriendAccept)
                    {
                        replies.Add(Fail(GameExceptionType.SocialApplyIsNotExist));
                        break;
                    }
                    session.Account.FriendApplicants.RemoveAll(id => accepted.Exists(g => g.GamerID == id));
                    session.Account.Friends.AddRange(accepted.Select(g => g.GamerID));
                    Message friendAccepted = Reply(request.Type == (int)GameRequestType.SocialFriendAccept ? GameLogType.SocialFriendAccept : GameLogType.SocialFriendAcceptAll);
                    if (request.Type == (int)GameRequestType.SocialFriendAccept)
                        friendAccepted.AddBool(true);
                    friendAccepted.Obj.Add(request.Type == (int)GameRequestType.SocialFriendAccept ? SerializationHelper.Serialize(SocialGamer(accepted[0]))
                        : SerializationHelper.Serialize(accepted.Select(SocialGamer).ToList()));
                    replies.Add(friendAccepted);
                    break;
                case (int)GameRequestType.SocialFriendDecline:
                    session.Account.FriendApplicants.RemoveAll(id => id.ToString() == Var(request, 1));
                    Message declined = Reply(GameLogType.SocialFriendDecline);
                    declined.AddBool(true);
                    declined.AddString(Var(request, 1));
                    replies.Add(declined);
                    break;
                case (int)GameRequestType.SocialRemoveAllApply:
                    session.Account.FriendApplicants.Clear();
                    replies.Add(Reply(GameLogType.SocialApplyClear));
                    break;
                case (int)GameRequestType.SocialFriendRemove:
                    session.Account.Friends.RemoveAll(id => id.ToString() == Var(request, 1));
                    Message removed = Reply(GameLogType.SocialFriendRemove);
                    removed.AddString(Var(request, 1));
                    replies.Add(removed);
                    break;
                case (int)GameRequestType.AcceptFriendPoint:
                case (int)GameRequestType.AcceptAllFriendPoint:
                    // The friend points one friend, or every friend, sent and not yet taken, each worth the settings' single point (93).
                    List<Guid> taken = session.Account.FriendPointsReceived.FindAll(id => !session.Account.FriendPointsAccepted.Contains(id)
                        && (request.Type == (int)GameRequestType.AcceptAllFriendPoint || id.ToString() == Var(request, 1)));
                    session.Account.FriendPointsAccepted.AddRange(taken);
                    session.Account.RewardFriendPoint += taken.Count * State.GlobalVar.ElementAtOrDefault(93);
                    Message pointsTaken = Reply(GameLogType.SocialAcceptFriendPoint);
                    pointsTaken.Obj.Add(SerializationHelper.Serialize(taken));
                    pointsTaken.AddInt(session.Account.RewardFriendPoint);
                    replies.Add(pointsTaken);
                    break;
                case (int)GameRequestType.OpenFriendPointChest:
                    // The full bar of friend points (94) opens the chest of the settings' drop group (95).
                    if (session.Account.RewardFriendPoint < State.GlobalVar.ElementAtOrDefault(94))
                    {
                        replies.Add(Fail(GameExceptionType.SocialGiftIsNull));
                        break;
                    }
                    session.Account.RewardFriendPoint -= State.GlobalVar.ElementAtOrDefault(94);
                    session.Account.RewardFriendPointChestTimes++;
                    replies.Add(DepositGain(session.Account, DepositType.SocialFriendPointChest, GameValueType.Unknown, 0,
                        State.ItemDropGroups.GetValueOrDefault(State.GlobalVar.ElementAtOrDefault(95), new List<Item>())));
                    Message chest = Reply(GameLogType.SocialFriendPointChestReward);
                    chest.AddInt(session.Account.RewardFriendPointChestTimes);
                    replies.Add(chest);
                    break;
                case (int)GameRequestType.SocialQueryFriendHero:
                case (int)GameRequestType.QueryHeroDetail:
                    // Another gamer's heroes and slogan, or one of its heroes in full.
                    Account other = State.FindGamer(Var(request, 1));
                    OtherGamer otherGamer = State.OtherGamers.Find(g => g.GamerID.ToString() == Var(request, 1));
                    List<Hero> otherHeroes = other != null ? other.Heroes : otherGamer != null ? otherGamer.Heroes : new List<Hero>();
                    if (request.Type == (int)GameRequestType.QueryHeroDetail)
                    {
                        Hero shown = otherHeroes.Find(h => h.HeroID.ToString() == Var(request, 2));
                        if (shown == null)
                        {
                            replies.Add(Fail(GameExceptionType.HeroNotFound));
                            break;
                        }
                        Message heroDetail = Reply(GameLogType.HeroDetailQuery);
                        heroDetail.AddString(Var(request, 1));
                        heroDetail.AddString(Var(request, 2));
                        heroDetail.Obj.Add(SerializationHelper.Serialize(shown));
                        replies.Add(heroDetail);
                        break;
                    }
                    Message friendHeroes = Reply(GameLogType.SocialFriendHeroQuery);
                    friendHeroes.AddString(Var(request, 1));
                    friendHeroes.AddString(other != null ? other.Slogan : otherGamer != null ? otherGamer.Slogan : string.Empty);
                    friendHeroes.Obj.Add(SerializationHelper.Serialize(otherHeroes.Select(h => new HeroDisplay { HeroID = h.HeroID, Level = h.Level, StarLevel = h.StarLevel }).ToList()));
                    replies.Add(friendHeroes);
                    break;
                case (int)GameRequestType.SocialAdvanceFriendQuery:
                    // The players recommended as friends: the others not yet friends nor asked.
                    Message advance = Reply(GameLogType.SocialAdvanceFriendQuery);
                    advance.Obj.Add(SerializationHelper.Serialize(State.OtherGamers.FindAll(g => !session.Account.Friends.Contains(g.GamerID) && !session.Account.FriendApplications.Contains(g.GamerID))
                        .Select(SocialGamer).ToList()));
                    replies.Add(advance);
                    break;
                case (int)GameRequestType.QueryGamerSimpleDisplayList:
                    // The gamers asked for (their ids joined with ";"), as the chat shows them.
                    string[] askedIDs = Var(request, 1).Split(';');
                    List<GamerSimpleDisplay> simple = State.OtherGamers.FindAll(g => askedIDs.Contains(g.GamerID.ToString())).Select(g => new GamerSimpleDisplay {
                        GamerID = g.GamerID, GUIDStr = g.GamerID.ToString(), Name = g.Name, Avatar = g.Avatar.ToString(), Level = g.Level, Fighting = g.Fighting }).ToList();
                    lock (State.Accounts)
                        simple.AddRange(State.Accounts.FindAll(a => a.GamerID != string.Empty && askedIDs.Contains(a.GamerID)).Select(a => new GamerSimpleDisplay {
                            GamerID = Guid.Parse(a.GamerID), GUIDStr = a.GamerID, Name = a.GamerName, Avatar = a.Avatar.ToString(), AvatarAura = a.AvatarAura, Level = a.Level,
                            Fighting = a.Fighting, GuildID = a.GuildData.GuildID.ToString() }));
                    ReplyWith(replies, GameLogType.GamerSimpleDisplayQuery, simple);
                    break;
                case (int)GameRequestType.SocialFriendCancelFight:
                    // The gamer takes its challenge back.
                    Message cancelled = Reply(GameLogType.SocialFightCancel);
                    cancelled.AddBool(true);
                    cancelled.AddString(session.Account.GamerName);
                    replies.Add(cancelled);
                    break;
                case (int)GameRequestType.SocialFriendFight:
                    // The challenge goes out to the friend, who has this long to answer.
                    Message challenge = Reply(GameLogType.SocialFightFriendSend);
                    challenge.AddString(Var(request, 1));
                    challenge.AddDateTime(DateTime.Now.AddSeconds(30));
                    replies.Add(challenge);
                    // A friend who is a gamer of this server is asked (SocialDispatcher.SocialFightReceive).
                    Account challenged = State.FindGamer(Var(request, 1));
                    if (challenged == null)
                        break;
                    Message received = Reply(GameLogType.SocialFightReceive);
                    foreach (string text in new[] { session.Account.GamerID, session.Account.GamerName, session.Account.Avatar.ToString() })
                        received.AddString(text);
                    foreach (int number in new[] { session.Account.Level, session.Account.Avatar, 0, session.Account.AvatarAura })
                        received.AddInt(number);
                    received.AddDateTime(DateTime.Now.AddSeconds(30));
                    Push(challenged, received);
                    break;
                case (int)GameRequestType.SocialFriendResponseFight:
                    // The friend challenged takes the challenge up (both go to the fight's formation) or refuses it.
                    Account challenger = State.FindGamer(Var(request, 1));
                    if (challenger == null)
                    {
                        replies.Add(Fail(GameExceptionType.SocialFightExpired));
                        break;
                    }
                    if (Var(request, 2) != bool.TrueString)
                    {
                        Message refusedFight = Reply(GameLogType.SocialFightRefused);
                        refusedFight.AddString(session.Account.GamerID);
                        refusedFight.AddString(session.Account.GamerName);
                        refusedFight.AddBool(Var(request, 3) == bool.TrueString);
                        // A fight taken up and left from its formation is over for both.
                        challenger.FriendFight = session.Account.FriendFight = string.Empty;
                        Push(challenger, refusedFight);
                        break;
                    }
                    // Each side is told the fight's id and the other side.
                    string friendBattle = Guid.NewGuid().ToString();
                    Message challengerTold = Reply(GameLogType.SocialFightAccept), challengedTold = Reply(GameLogType.SocialFightAccept);
                    challengerTold.AddString(friendBattle);
                    challengerTold.AddString(session.Account.GamerID);
                    challengedTold.AddString(friendBattle);
                    challengedTold.AddString(challenger.GamerID);
                    challenger.FriendFight = session.Account.FriendFight = friendBattle;
                    challenger.FriendFightGroup = session.Account.FriendFightGroup = null;
                    Push(challenger, challengerTold);
                    replies.Add(challengedTold);
                    break;
                case (int)GameRequestType.SocialFriendEnterFight:
                    // Vars: gamer ID, the chosen heroes' IDs, pet, attack and defence index, the fight's id, groups. The first
                    // side in waits for the other (both told its name); the second starts the fight for both, the first side's
                    // group first (PVPBattleDispatch.JoinPVPBattle: whether the gamer is that side's opponent).
                    Account fightFriend = null;
                    if (session.Account.FriendFight != string.Empty && session.Account.FriendFight == Var(request, 5))
                        lock (State.Accounts) fightFriend = State.Accounts.Find(a => a != session.Account && a.FriendFight == Var(request, 5));
                    if (fightFriend == null)
                    {
                        replies.Add(Fail(GameExceptionType.SocialFightExpired));
                        break;
                    }
                    session.Account.FriendFightGroup = BattleGroup(session.Account, fightFriend.FriendFightGroup == null ? 1 : 2, Var(request, 1));
                    if (fightFriend.FriendFightGroup == null)
                    {
                        Message ready = Reply(GameLogType.SocialFightReady);
                        ready.AddString(session.Account.GamerName);
                        Push(fightFriend, ready);
                        replies.Add(ready);
                        break;
                    }
                    var friendFight = new BattleInfo { UniqueID = Guid.Parse(Var(request, 5)), Type = BattleType.FriendPVP, BattleID = DuelBattleID,
                        GroupList = { fightFriend.FriendFightGroup, session.Account.FriendFightGroup } };
                    var friendEntered = new List<Message>();
                    EnterBattle(fightFriend, friendFight, GameLogType.PVPBattleEnter, friendEntered).AddBool(false);
                    Push(fightFriend, friendEntered.ToArray());
                    EnterBattle(session.Account, friendFight, GameLogType.PVPBattleEnter, replies).AddBool(true);
                    fightFriend.FriendFight = session.Account.FriendFight = string.Empty;
                    break;
                case (int)GameRequestType.GetMailReward:
                case (int)GameRequestType.ReceiveAll:
                    // One mail's attachment, or every one not yet collected: its values and items gained, the mail marked collected.
                    List<MailRecord> collected = session.Account.MailRecords.FindAll(m => m.HasReward && !m.HasRewarded
                        && (request.Type == (int)GameRequestType.ReceiveAll || m.UniqueID.ToString() == Var(request, 1)));
                    DepositType mailDeposit = request.Type == (int)GameRequestType.ReceiveAll ? DepositType.GetMailRewardAll : DepositType.GetMailReward;
                    foreach (MailRecord each in collected)
                    {
                        each.HasRead = each.HasRewarded = true;
                        foreach (GameValue value in each.Reward.RewardValueList)
                            replies.Add(DepositGain(session.Account, mailDeposit, value.Type, value.Value, new List<Item>()));
                        if (each.Reward.RewardItemList.Count > 0)
                            replies.Add(DepositGain(session.Account, mailDeposit, GameValueType.Unknown, 0, each.Reward.RewardItemList));
                    }
                    if (request.Type == (int)GameRequestType.GetMailReward)
                    {
                        if (collected.Count == 0)
                        {
                            replies.Add(Fail(GameExceptionType.MailHasRewarded));
                            break;
                        }
                        Message mailReward = Reply(GameLogType.MailGetReward);
                        mailReward.AddString(Var(request, 1));
                        replies.Add(mailReward);
                        break;
                    }
                    Message allReceived = Reply(GameLogType.MailReceiveAll);
                    allReceived.Obj.Add(SerializationHelper.Serialize(collected.Select(m => m.UniqueID).ToList()));
                    allReceived.AddBool(session.Account.MailRecords.Exists(m => !m.HasRead));
                    replies.Add(allReceived);
                    break;
                case (int)GameRequestType.GetAllRewardByUniqueID:
                    // The mail window's rewards or presents waiting for the gamer, each by its unique ID, all collected.
                    foreach (string uniqueID in Var(request, 1).Split(','))
                    {
                        Reward present = session.Account.RewardList.Find(r => r.UniqueID.ToString() == uniqueID);
                        if (present != null)
                            GiveReward(session.Account, present, uniqueID, replies);
                    }
                    if (replies.Count == 0)
                        replies.Add(Fail(GameExceptionType.RewardNotFound));
                    break;
                case (int)GameRequestType.GetShareReward:
                case (int)GameRequestType.GetBindShareReward:
                    // The week's share reward once a share is owed one, or the reward for as many gamers bound to the invite code
                    // as its row asks (RelatedValue), once.
                    int boundCount;
                    lock (State.Accounts) boundCount = State.Accounts.Count(a => a.BoundShareCode == InviteCode(session.Account));
                    Reward shareReward = request.Type == (int)GameRequestType.GetShareReward ? (session.Account.ShareRewardID > 0 ? State.WeeklyShareReward : null)
                        : State.ShareBuddyRewards.Find(r => r.RewardID.ToString() == Var(request, 1) && r.RelatedValue <= boundCount
                            && !session.Account.RewardHistoryList.Exists(h => h.RewardID == r.RewardID));
                    if (shareReward == null)
                    {
                        replies.Add(Fail(GameExceptionType.ShareRewardNotFound));
                        break;
                    }
                    GainRewardOnce(session.Account, DepositType.Unknown, shareReward, replies);
                    if (request.Type == (int)GameRequestType.GetBindShareReward)
                        break;
                    // The next share is owed a reward a week on.
                    session.Account.ShareRewardID = 0;
                    session.Account.NextShareRewardTime = DateTime.Today.AddDays(7);
                    Message shareRenew = Reply(GameLogType.ShareDataRenew);
                    shareRenew.AddInt(0);
                    shareRenew.AddDateTime(session.Account.NextShareRewardTime);
                    replies.Add(shareRenew);
                    break;
                case (int)GameRequestType.GuildCreate:
                    // The founder's new guild, at level 1 with the founder as its one member, for the founding price.
                    if (!PayValue(session.Account, GameValueType.RMB, State.GuildCreateRMB, replies)) break;
                    var guild = new GuildDetailDisplay { GuildID = Guid.NewGuid(), GuildName = Var(request, 1), Icon = Var(request, 2), Level = 1, MemberNumber = 1, MaxMemberNumber = 30 };
                    lock (State.Guilds) { guild.GuildNo = State.Guilds.Count + 1; State.Guilds.Add(guild); }
                    session.Account.GuildData = new GamerGuildData { GuildID = guild.GuildID };
                    session.Account.GuildTitle = Title.Leader;
                    Message created = Reply(GameLogType.GuildCreate);
                    created.Obj.Add(SerializationHelper.Serialize(session.Account.GuildData));
                    created.Obj.Add(SerializationHelper.Serialize(guild));
                    replies.Add(created);
                    break;
                case (int)GameRequestType.GuildQueryList:
                    // A page of ten guilds from the last index, those whose name holds the keyword.
                    Message guildList = Reply(GameLogType.GuildListQuery);
                    lock (State.Guilds)
                        guildList.Obj.Add(SerializationHelper.Serialize(State.Guilds.FindAll(g => g.GuildName.Contains(Var(request, 1))).Skip(int.Parse(Var(request, 2))).Take(10)
                            .Select(g => new GuildDisplay { GuildID = g.GuildID, GuildName = g.GuildName, Icon = int.TryParse(g.Icon, out int icon) ? icon : 1, Level = g.Level,
                                MemberNumber = g.MemberNumber, MaxMemberNumber = g.MaxMemberNumber, Announcement = g.Announcement, ApplyStatus = g.ApplyStatus }).ToList()));
                    replies.Add(guildList);
                    break;
                case (int)GameRequestType.GuildJoin:
                    // A guild open to all takes the gamer in at once; any other is only asked.
                    GuildDetailDisplay joined;
                    lock (State.Guilds) joined = State.Guilds.Find(g => g.GuildID.ToString() == Var(request, 1));
                    if (joined == null || session.Account.GuildData.HasGuild)
                        break;
                    if (joined.ApplyStatus != GuildApplyStatus.DirectlyJoin)
                    {
                        if (!session.Account.GuildApplications.Contains(joined.GuildID))
                            session.Account.GuildApplications.Add(joined.GuildID);
                        Message asked = Reply(GameLogType.GuildJoinRequest);
                        asked.AddString(Var(request, 1));
                        replies.Add(asked);
                        break;
                    }
                    joined.MemberNumber++;
                    session.Account.GuildData = new GamerGuildData { GuildID = joined.GuildID };
                    session.Account.GuildTitle = Title.Normal;
                    Message member = Reply(GameLogType.GamerGuildDataUpdate);
                    member.Obj.Add(SerializationHelper.Serialize(session.Account.GuildData));
                    replies.Add(member);
                    break;
                case (int)GameRequestType.GuildQuery:
                    GuildDetailDisplay queried;
                    lock (State.Guilds) queried = State.Guilds.Find(g => g.GuildID.ToString() == Var(request, 1));
                    if (queried == null)
                        break;
                    Message detail = Reply(GameLogType.GuildQuery);
                    detail.Obj.Add(SerializationHelper.Serialize(queried));
                    replies.Add(detail);
                    break;
                case (int)GameRequestType.GuildQueryApplyList:
                    // The gamers asking to join the gamer's guild.
                    Message applyList = Reply(GameLogType.GuildApplyListQuery);
                    lock (State.Accounts)
                        applyList.Obj.Add(SerializationHelper.Serialize(State.Accounts.FindAll(a => a.GuildApplications.Contains(session.Account.GuildData.GuildID)).Select(a => new ApplyGamer {
                            GamerID = Guid.Parse(a.GamerID), Name = a.GamerName, Avatar = a.Avatar.ToString(), AvatarAura = a.AvatarAura.ToString(), Level = a.Level,
                            Fighting = a.Fighting, RequestTime = DateTime.Now }).ToList()));
                    replies.Add(applyList);
                    break;
                case (int)GameRequestType.GuildKick:
                case (int)GameRequestType.GuildChangeTitle:
                    // A leader or governor puts a member of its guild out, or gives it a title.
                    Account target;
                    lock (State.Accounts) target = State.Accounts.Find(a => a.GamerID == Var(request, 1) && a.GuildData.GuildID == session.Account.GuildData.GuildID);
                    if (target == null || session.Account.GuildTitle != Title.Leader && session.Account.GuildTitle != Title.Governor)
                    {
                        replies.Add(Fail(target == null ? GameExceptionType.TargetIsNotInYourGuild : GameExceptionType.GuildGamerHasNoPermission));
                        break;
                    }
                    Message managed = Reply(request.Type == (int)GameRequestType.GuildKick ? GameLogType.GuildKick : GameLogType.GuildTitleChange);
                    managed.AddString(Var(request, 1));
                    if (request.Type == (int)GameRequestType.GuildChangeTitle)
                    {
                        // The guild is told of the member's new title with its display.
                        target.GuildTitle = (Title)int.Parse(Var(request, 2));
                        managed.AddInt((int)target.GuildTitle);
                        replies.Add(managed);
                        Message titled = Reply(GameLogType.Guild_MemberTitleChange);
                        titled.Obj.Add(SerializationHelper.Serialize(GuildGamer(target)));
                        replies.Add(titled);
                        break;
                    }
                    lock (State.Guilds) State.Guilds.FindAll(g => g.GuildID == target.GuildData.GuildID).ForEach(g => g.MemberNumber--);
                    target.GuildData = new GamerGuildData();
                    target.GuildTitle = Title.Unknown;
                    Message kicked = Reply(GameLogType.GamerGuildDataUpdate);
                    kicked.Obj.Add(SerializationHelper.Serialize(target.GuildData));
                    Push(target, kicked);
                    replies.Add(managed);
                    break;
                case (int)GameRequestType.GuildDonate:
                    // A donation of its kind, once a day: its price paid, its guild coins gained.
                    int donation = int.Parse(Var(request, 1));
                    GameValue donationCost = State.GuildDonateCosts.ElementAtOrDefault(donation);
                    if (donationCost == null || session.Account.GuildData.DonateDate >= DateTime.Now)
                    {
                        replies.Add(Fail(donationCost == null ? GameExceptionType.InvalidParameter : GameExceptionType.GuildAlreadyDonateToday));
                        break;
                    }
                    if (!PayValue(session.Account, donationCost.Type, donationCost.Value, replies)) break;
                    replies.Add(DepositGain(session.Account, DepositType.Unknown, GameValueType.GuildCoin, State.GuildDonateGains[donation], new List<Item>()));
                    session.Account.GuildData.DonateDate = DateTime.Today.AddDays(1);
                    session.Account.GuildDailyDonation += State.GuildDonateGains[donation];
                    session.Account.GuildTotalDonation += State.GuildDonateGains[donation];
                    Message donated = Reply(GameLogType.GuildGamerDonate);
                    donated.AddString(session.Account.GamerID);
                    donated.AddInt(session.Account.GuildTotalDonation);
                    donated.AddInt(session.Account.GuildDailyDonation);
                    donated.Obj.Add(SerializationHelper.Serialize(session.Account.GuildData));
                    replies.Add(donated);
                    break;
                case (int)GameRequestType.GuildIWant:
                    // The gamer's wish for an item, told to its guild and kept among its events.
                    session.Account.GuildData.DailyWantTimes++;
                    Message wish = Reply(GameLogType.GuildWant);
                    var wanted = new GuildTreasuremapDonateMessage { Type = GuildMessageType.Want, Date = DateTime.Now, UniqueID = Guid.NewGuid(),
                        GamerID = Guid.Parse(session.Account.GamerID), GamerName = session.Account.GamerName, GamerLevel = session.Account.Level, Avatar = session.Account.Avatar,
                        AvatarAura = session.Account.AvatarAura, Title = session.Account.GuildTitle, ItemID = int.Parse(Var(request, 1)),
                        DonateList = new List<TreasuremapDonate>(), ExpritedDate = DateTime.Now.AddDays(1) };
                    lock (State.GuildWishes) State.GuildWishes.Add(wanted);
                    wish.Obj.Add(SerializationHelper.Serialize(wanted));
                    wish.Obj.Add(SerializationHelper.Serialize(session.Account.GuildData));
                    replies.Add(wish);
                    break;
                case (int)GameRequestType.GuildIGive:
                    // One of the gamer's items given to another member's wish, once an item.
                    GuildTreasuremapDonateMessage helped;
                    lock (State.GuildWishes) helped = State.GuildWishes.Find(w => w.UniqueID.ToString() == Var(request, 1));
                    if (helped == null || helped.DonateList.Exists(d => d.ItemID.ToString() == Var(request, 2)))
                    {
                        replies.Add(Fail(helped == null ? GameExceptionType.GuildWantNotFound : GameExceptionType.GuildWantAlreadyHelped));
                        break;
                    }
                    if (!Pay(session.Account, new Item(int.Parse(Var(request, 2)), 1), replies)) break;
                    helped.DonateList.Add(new TreasuremapDonate { GamerID = Guid.Parse(session.Account.GamerID), ItemID = int.Parse(Var(request, 2)) });
                    Message given = Reply(GameLogType.GuildGive);
                    given.AddBool(true);
                    given.Obj.Add(SerializationHelper.Serialize(helped));
                    replies.Add(given);
                    break;
                case (int)GameRequestType.GuildQueryEventList:
                    // The guild's events: its members' wishes and the replays they shared (the client drops those it has).
                    Message events = Reply(GameLogType.GuildEventQuery);
                    events.Obj.Add(SerializationHelper.Serialize(new List<GuildOperateMessage>()));
                    lock (State.GuildWishes)
                        events.Obj.Add(SerializationHelper.Serialize(State.GuildWishes.FindAll(w => GuildOf(w.GamerID) == session.Account.GuildData.GuildID)));
                    lock (State.GuildReplays)
                        events.Obj.Add(SerializationHelper.Serialize(State.GuildReplays.FindAll(r => GuildOf(r.GamerID) == session.Account.GuildData.GuildID)));
                    replies.Add(events);
                    break;
                case (int)GameRequestType.GuildApproval:
                case (int)GameRequestType.GuildRefuseApply:
                    // A leader or governor takes a gamer asking to join into its guild, or refuses it.
                    Account applicant;
                    lock (State.Accounts) applicant = State.Accounts.Find(a => a.GamerID == Var(request, 1) && a.GuildApplications.Contains(session.Account.GuildData.GuildID));
                    if (applicant == null || session.Account.GuildTitle != Title.Leader && session.Account.GuildTitle != Title.Governor)
                    {
                        replies.Add(Fail(applicant == null ? GameExceptionType.GuildGamerApplyExpired : GameExceptionType.GuildGamerHasNoPermission));
                        break;
                    }
                    applicant.GuildApplications.Remove(session.Account.GuildData.GuildID);
                    Message applyRemoved = Reply(GameLogType.GuildApplyRemove);
                    applyRemoved.AddString(Var(request, 1));
                    if (request.Type == (int)GameRequestType.GuildRefuseApply)
                    {
                        Message refused = Reply(GameLogType.GuildRefuseMyApply);
                        refused.AddString(session.Account.GuildData.GuildID.ToString());
                        Push(applicant, refused);
                        replies.Add(applyRemoved);
                        break;
                    }
                    lock (State.Guilds) State.Guilds.FindAll(g => g.GuildID == session.Account.GuildData.GuildID).ForEach(g => g.MemberNumber++);
                    applicant.GuildApplications.Clear();
                    applicant.GuildData = new GamerGuildData { GuildID = session.Account.GuildData.GuildID };
                    applicant.GuildTitle = Title.Normal;
                    Message joinedGuild = Reply(GameLogType.GamerGuildDataUpdate);
                    joinedGuild.Obj.Add(SerializationHelper.Serialize(applicant.GuildData));
                    Push(applicant, joinedGuild);
                    Message approved = Reply(GameLogType.GuildApprovalJoin);
                    approved.AddString(Var(request, 1));
                    approved.Obj.Add(SerializationHelper.Serialize(GuildGamer(applicant)));
                    replies.Add(approved);
                    replies.Add(applyRemoved);
                    break;
                case (int)GameRequestType.GuildTransferLeader:
                    // The leader hands its guild to another member and becomes a plain member.
                    Account heir;
                    lock (State.Accounts) heir = State.Accounts.Find(a => a.GamerID == Var(request, 1) && a.GuildData.GuildID == session.Account.GuildData.GuildID);
                    if (heir == null || session.Account.GuildTitle != Title.Leader)
                    {
                        replies.Add(Fail(heir == null ? GameExceptionType.TargetIsNotInYourGuild : GameExceptionType.GuildGamerHasNoPermission));
                        break;
                    }
                    session.Account.GuildTitle = Title.Normal;
                    heir.GuildTitle = Title.Leader;
                    Message transferred = Reply(GameLogType.GuildLeaderTransfer);
                    transferred.AddString(session.Account.GamerID);
                    transferred.AddString(heir.GamerID);
                    replies.Add(transferred);
                    // The guild is told of both members' new titles with their displays.
                    foreach (Account retitled in new[] { session.Account, heir })
                    {
                        Message titleChanged = Reply(GameLogType.Guild_MemberTitleChange);
                        titleChanged.Obj.Add(SerializationHelper.Serialize(GuildGamer(retitled)));
                        replies.Add(titleChanged);
                    }
                    break;
                case (int)GameRequestType.ChangeBaseData:
                    // A leader or governor sets its guild's badge, its way in and (where flagged) its announcement.
                    GuildDetailDisplay changedGuild;
                    lock (State.Guilds) changedGuild = State.Guilds.Find(g => g.GuildID == session.Account.GuildData.GuildID);
                    if (changedGuild == null || session.Account.GuildTitle != Title.Leader && session.Account.GuildTitle != Title.Governor)
                    {
                        replies.Add(Fail(changedGuild == null ? GameExceptionType.GuildNotFound : GameExceptionType.GuildGamerHasNoPermission));
                        break;
                    }
                    changedGuild.Icon = Var(request, 2);
                    changedGuild.ApplyStatus = (GuildApplyStatus)int.Parse(Var(request, 3));
                    if (Var(request, 4) == bool.TrueString)
                        changedGuild.Announcement = Var(request, 1);
                    ReplyWith(replies, GameLogType.GuildDataChange, changedGuild);
                    break;
                case (int)GameRequestType.QueryGuildPointsOwnedByMyGuild:
                case (int)GameRequestType.QueryMyGuildPointOverview:
                    // The guild points the gamer's guild holds, or (its overview) those it fights for.
                    Message points = Reply(GameLogType.GuildPointQuerySelf);
                    Guid myGuild = session.Account.GuildData.GuildID;
                    lock (State.GuildPoints)
                        points.Obj.Add(SerializationHelper.Serialize(State.GuildPoints.FindAll(p => request.Type == (int)GameRequestType.QueryGuildPointsOwnedByMyGuild
                            ? p.OwnGuildID == myGuild : p.GuildDisplayList.Exists(g => g.GuildID == myGuild))));
                    replies.Add(points);
                    break;
                case (int)GameRequestType.GuildPointQuery:
                    GuildPointDisplay point;
                    lock (State.GuildPoints) point = State.GuildPoints.Find(p => p.PointID.ToString() == Var(request, 1));
                    if (point == null)
                        break;
                    Message pointReply = Reply(GameLogType.GuildPointQuery);
                    pointReply.Obj.Add(SerializationHelper.Serialize(point));
                    replies.Add(pointReply);
                    // A won attack's reputation change, shown once the attacker is back at the point's window.
                    if (session.Account.GuildPointRepChange != null)
                        replies.Add(session.Account.GuildPointRepChange);
                    session.Account.GuildPointRepChange = null;
                    break;
                case (int)GameRequestType.QueryPointDisplayList:
                    // The zone map's guild points (their IDs comma-separated) with their holders' badges.
                    string[] zonePoints = Var(request, 1).Split(',');
                    lock (State.GuildPoints)
                        ReplyWith(replies, GameLogType.GuildPointDisplayQuery, State.GuildPoints.FindAll(p => zonePoints.Contains(p.PointID.ToString())).Select(p => new GuildPointSimpleDisplay {
                            GuildPointID = p.PointID, Icon = string.IsNullOrEmpty(p.Icon) ? 0 : int.Parse(p.Icon) }).ToList());
                    break;
                case (int)GameRequestType.GuildPointBuild:
                    // A build of the stronghold paid with its material (or its diamonds where the gamer lacks it): the point's
                    // prosperity grows, the build's reward is gained, the day's builds counted.
                    GuildPointBuildSource build = State.GuildPointBuilds.Find(b => b.GuildPointBuildID.ToString() == Var(request, 2));
                    GuildPointDisplay built;
                    lock (State.GuildPoints) built = State.GuildPoints.Find(p => p.PointID.ToString() == Var(request, 1));
                    MaterialItem material = build == null ? null : build.MaterialList.Find(m => m.ItemID.ToString() == Var(request, 3));
                    if (built == null || material == null)
                    {
                        replies.Add(Fail(GameExceptionType.InvalidParameter));
                        break;
                    }
                    replies.Add(Var(request, 4) == bool.TrueString ? DepositPay(session.Account, DepositType.GuildPointBuild, GameValueType.RMB, build.RMB, new List<Item>())
                        : DepositPay(session.Account, DepositType.GuildPointBuild, material.ValueType, material.ItemID > 0 ? 0 : material.Number,
                            material.ItemID > 0 ? new List<Item> { new Item(material.ItemID, material.Number) } : new List<Item>()));
                    replies.Add(DepositGain(session.Account, DepositType.GuildPointBuild, GameValueType.Unknown, 0,
                        build.RewardValueList.FindAll(r => r.ItemID > 0).Select(r => new Item(r.ItemID, r.Number)).ToList()));
                    built.Prosperity += build.Prosperity;
                    session.Account.GuildData.DailyPointBuildNumber++;
                    Message buildCount = Reply(GameLogType.GuildPointBuild);
                    buildCount.AddInt(session.Account.GuildData.DailyPointBuildNumber);
                    replies.Add(buildCount);
                    break;
                case (int)GameRequestType.GuildPointAttack:
                    // The defenders of the stronghold to attack: the members of the guild holding it.
                    GuildPointDisplay attacked;
                    lock (State.GuildPoints) attacked = State.GuildPoints.Find(p => p.PointID.ToString() == Var(request, 1));
                    if (attacked == null)
                    {
                        replies.Add(Fail(GameExceptionType.InvalidParameter));
                        break;
                    }
                    Message defenders = Reply(GameLogType.GuildPointAttack);
                    defenders.AddInt(attacked.PointID);
                    lock (State.Accounts)
                        defenders.Obj.Add(SerializationHelper.Serialize(State.Accounts.FindAll(a => a.GuildData.GuildID == attacked.OwnGuildID).Select(a => new GuildPointDefenderDisplay {
                            GamerID = Guid.Parse(a.GamerID), Name = a.GamerName, Avatar = a.Avatar, Level = a.Level }).ToList()));
                    replies.Add(defenders);
                    break;
                case (int)GameRequestType.GuildPointBuyAttackTimes:
                    // One more attack on the day's guild points, for the diamonds the confirm shows (BuyAttackGuildPointRMB of
                    // the buys done), up to the day's buys.
                    if (session.Account.GuildData.DailyPointAttackBuyNumber >= State.GlobalVar[70])
                    {
                        replies.Add(Fail(GameExceptionType.GuildPointAttackBuyTimesOverMax));
                        break;
                    }
                    if (!PayValue(session.Account, GameValueType.RMB, State.GuildPointAttackBuyRMB, replies)) break;
                    session.Account.GuildData.DailyPointAttackBuyNumber++;
                    replies.Add(GuildPointTimes(session.Account));
                    break;
                case (int)GameRequestType.SetGuildPointAutoChange:
                    // Whether the gamer's guild changes its guild point by itself.
                    GuildDetailDisplay autoGuild;
                    lock (State.Guilds) autoGuild = State.Guilds.Find(g => g.GuildID == session.Account.GuildData.GuildID);
                    if (autoGuild == null)
                    {
                        replies.Add(Fail(GameExceptionType.GuildNotFound));
                        break;
                    }
                    autoGuild.GuildPointAutoChange = Var(request, 1) == bool.TrueString;
                    Message autoChange = Reply(GameLogType.GuildPointAutoRenew);
                    autoChange.AddBool(autoGuild.GuildPointAutoChange);
                    replies.Add(autoChange);
                    break;
                case (int)GameRequestType.GuildPointSetDefenderFormation:
                    // The heroes that defend the gamer's guild point when another guild attacks it.
                    session.Account.GuildPointDefenceHeroes = Var(request, 1);
                    replies.Add(Reply(GameLogType.GuildPointDefenderSet));
                    break;
                case (int)GameRequestType.ShareGuildPointBattleReplay:
                    // One of the gamer's guild point battles shared among its guild's events.
                    GuildPointBattleRecord record = session.Account.GuildPointHistory.Find(r => r.BattleReplayID.ToString() == Var(request, 1));
                    if (record == null)
                    {
                        replies.Add(Fail(GameExceptionType.BattleReplayNotFound));
                        break;
                    }
                    var sharedReplay = new GuildReplayMessage { Type = GuildMessageType.Chat, Date = DateTime.Now, UniqueID = Guid.NewGuid(), GamerID = Guid.Parse(session.Account.GamerID),
                        BattleType = BattleType.GuildPoint, Gamer1 = session.Account.GamerName, Gamer2 = record.Name, GuildPointBattleRecord = record };
                    lock (State.GuildReplays) State.GuildReplays.Add(sharedReplay);
                    replies.Add(Reply(GameLogType.ReplayShareSuccess));
                    ReplyWith(replies, GameLogType.Guild_ReplayShare, sharedReplay);
                    break;
                case (int)GameRequestType.GuildPointAttackEnterBattle:
                    // Vars: gamer ID, the point, the defender, the chosen heroes' IDs, pet, positions, groups. The heroes fight the
                    // defender's defence formation on the duel's battle, one of the day's attacks taken.
                    GuildPointDisplay attackedPoint;
                    lock (State.GuildPoints) attackedPoint = State.GuildPoints.Find(p => p.PointID.ToString() == Var(request, 1));
                    Account defender = State.FindGamer(Var(request, 2));
                    if (attackedPoint == null || defender == null || defender.GuildData.GuildID != attackedPoint.OwnGuildID || attackedPoint.OwnGuildID == session.Account.GuildData.GuildID)
                    {
                        replies.Add(Fail(attackedPoint != null && attackedPoint.OwnGuildID == session.Account.GuildData.GuildID ? GameExceptionType.GuildPointCannotAttackOwnGuild
                            : GameExceptionType.GuildPointDefenderIsNull));
                        break;
                    }
                    if (session.Account.GuildData.DailyPointAttackNumber >= State.GlobalVar[69] + session.Account.GuildData.DailyPointAttackBuyNumber)
                    {
                        replies.Add(Fail(GameExceptionType.GuildPointCannotAttackDailyMaxNumber));
                        break;
                    }
                    var pointBattle = new BattleInfo { UniqueID = Guid.NewGuid(), Type = BattleType.GuildPoint, BattleID = DuelBattleID, GroupList = { BattleGroup(session.Account, 1, Var(request, 3)),
                        OpponentGroup(Guid.Parse(defender.GamerID), defender.GamerName, defender.Level, BattleGroup(defender, 2, defender.GuildPointDefenceHeroes).HeroInfoList) } };
                    pointBattle.Var.GuildPointID = attackedPoint.PointID;
                    pointBattle.Var.TargetID = Guid.Parse(defender.GamerID);
                    session.Account.GuildPointBattle = pointBattle;
                    session.Account.GuildData.DailyPointAttackNumber++;
                    replies.Add(GuildPointTimes(session.Account));
                    EnterBattle(session.Account, pointBattle, GameLogType.GuildPointEnterBattle, replies);
                    break;
                case (int)GameRequestType.FinishBattle:
                    // A guild point attack's end (its battle result answered in Server.Battle.cs): the battle in both gamers' histories; a win
                    // takes reputation at the point from the holding guild to the attacker's.
                    BattleResult pointResult = request.ObjectTable[1].Deserialize<BattleResult>();
                    BattleInfo attack = session.Account.GuildPointBattle;
                    if (attack == null || pointResult.BattleID != attack.UniqueID)
                        break;
                    session.Account.GuildPointBattle = null;
                    bool attackWon = pointResult.Status == BattleResultStatus.Win;
                    Account held = State.FindGamer(attack.Var.TargetID.ToString());
                    GuildPointDisplay contested;
                    lock (State.GuildPoints) contested = State.GuildPoints.Find(p => p.PointID == attack.Var.GuildPointID);
                    session.Account.GuildPointHistory.Add(new GuildPointBattleRecord { Name = held.GamerName, Level = held.Level, Avatar = held.Avatar.ToString(), HasWin = attackWon,
                        Date = DateTime.Now, BattleReplayID = attack.UniqueID, Reputation = attackWon ? State.GuildPointWinReputation : 0 });
                    held.GuildPointHistory.Add(new GuildPointBattleRecord { Name = session.Account.GamerName, Level = session.Account.Level, Avatar = session.Account.Avatar.ToString(),
                        HasWin = !attackWon, Date = DateTime.Now, BattleReplayID = attack.UniqueID });
                    if (!attackWon || contested == null)
                        break;
                    GuildPointGuildDisplay attackerGuild = PointGuild(contested, session.Account.GuildData.GuildID), holderGuild = PointGuild(contested, contested.OwnGuildID);
                    attackerGuild.Reputation += State.GuildPointWinReputation;
                    holderGuild.Reputation -= State.GuildPointWinReputation;
                    Message reputation = Reply(GameLogType.GuildPointBattleRepChange);
                    reputation.Obj.Add(SerializationHelper.Serialize(attackerGuild));
                    reputation.Obj.Add(SerializationHelper.Serialize(holderGuild));
                    reputation.AddDouble(State.GuildPointWinReputation);
                    session.Account.GuildPointRepChange = reputation;
                    break;
                case (int)GameRequestType.QueryRedPacketList:
                    Message packets = Reply(GameLogType.RedPacketListQuery);
                    packets.Obj.Add(SerializationHelper.Serialize(session.Account.RedPackets));
                    replies.Add(packets);
                    break;
                case (int)GameRequestType.QueryRedPacket:
                case (int)GameRequestType.GetRedPacketReward:
                    RedPacketDisplay packet = session.Account.RedPackets.Find(p => p.UniqueID.ToString() == Var(request, 1));
                    if (packet == null)
                    {
                        replies.Add(Fail(GameExceptionType.RedPacketNotFound));
                        break;
                    }
                    if (request.Type == (int)GameRequestType.QueryRedPacket)
                    {
                        Message query = Reply(GameLogType.RedPacketQuery);
                        query.Obj.Add(SerializationHelper.Serialize(packet));
                        replies.Add(query);
                        break;
                    }
                    if (!packet.HasOpened || packet.HasRewarded || packet.RemainNumber <= 0)
                    {
                        replies.Add(Fail(!packet.HasOpened ? GameExceptionType.RedPacketNotOpen : packet.HasRewarded ? GameExceptionType.RedPacketOverRewardTimes : GameExceptionType.RedPacketIsOver));
                        break;
                    }
                    // An even share of what is left goes to the gamer.
                    int share = packet.RemainValue / packet.RemainNumber;
                    packet.RemainValue -= share;
                    packet.RemainNumber--;
                    packet.RewardNumber++;
                    packet.RewardValue = share;
                    packet.HasRewarded = true;
                    packet.HistoryList.Add(new RedPacketHistory { GamerID = Guid.Parse(session.Account.GamerID), GamerName = session.Account.GamerName, ValueType = GameValueType.RMB, Value = share });
                    replies.Add(DepositGain(session.Account, DepositType.RedPacketReward, GameValueType.RMB, share, new List<Item>()));
                    Message reward = Reply(GameLogType.RedPacketReward);
                    reward.Obj.Add(SerializationHelper.Serialize(packet));
                    reward.Obj.Add(SerializationHelper.Serialize(new RedPacketRewardHistory { UniqueID = Guid.NewGuid(), ValueType = GameValueType.RMB, Value = share, RewardTime = DateTime.Now, RedPacketID = packet.UniqueID }));
                    replies.Add(reward);
                    break;
                case (int)GameRequestType.GuildQueryGamerDisplay:
                    // The members of the guild among the gamers asked for, by their ids joined with ";".
                    List<Account> members;
                    lock (State.Accounts) members = State.Accounts.FindAll(a => a.GuildData.GuildID.ToString() == Var(request, 1) && Var(request, 2).Split(';').Contains(a.GamerID));
                    Message memberDisplays = Reply(GameLogType.GuildGamerDisplayQuery);
                    memberDisplays.Obj.Add(SerializationHelper.Serialize(members.Select(GuildGamer).ToList()));
                    replies.Add(memberDisplays);
                    break;
                case (int)GameRequestType.GuildQueryGamerList:
                    // A page of twenty of the guild's members from the last index.
                    List<Account> guildMembers;
                    lock (State.Accounts) guildMembers = State.Accounts.FindAll(a => a.GuildData.GuildID.ToString() == Var(request, 1)).Skip(int.Parse(Var(request, 2))).Take(20).ToList();
                    Message memberList = Reply(GameLogType.GuildGamerList);
                    memberList.AddString(Var(request, 1));
                    memberList.Obj.Add(SerializationHelper.Serialize(guildMembers.Select(GuildGamer).ToList()));
                    memberList.AddInt(int.Parse(Var(request, 2)) + guildMembers.Count);
                    replies.Add(memberList);
                    break;
                case (int)GameRequestType.QueryComment:
                    // The comments on a subject: on the first tab the most liked first, on the other the newest first.
                    CommentType commented = (CommentType)int.Parse(Var(request, 1));
                    int subject = int.Parse(Var(request, 2));
                    List<Comment> comments;
                    lock (State.Comments) comments = State.Comments.FindAll(c => c.Type == commented && c.SourceID == subject);
                    comments = (Var(request, 3) == "0" ? comments.OrderByDescending(c => c.Up) : comments.OrderByDescending(c => c.CreateTime)).ToList();
                    Message commentList = Reply(GameLogType.CommentListQuery);
                    commentList.Obj.Add(SerializationHelper.Serialize(comments));
                    commentList.AddInt(0);
                    commentList.AddInt(subject);
                    commentList.AddInt(int.Parse(Var(request, 4)));
                    replies.Add(commentList);
                    break;
                case (int)GameRequestType.SubmitComment:
                    // The gamer's comment on a subject replaces its earlier one.
                    var comment = new Comment { UniqueID = Guid.NewGuid(), Type = Enum.Parse<CommentType>(Var(request, 1)), SourceID = int.Parse(Var(request, 2)),
                        CreateGamerID = Guid.Parse(session.Account.GamerID), CreateGamerName = session.Account.GamerName, CreateTime = DateTime.Now, Content = Var(request, 3) };
                    lock (State.Comments)
                    {
                        State.Comments.RemoveAll(c => c.CreateGamerID == comment.CreateGamerID && c.Type == comment.Type && c.SourceID == comment.SourceID);
                        State.Comments.Add(comment);
                    }
                    Message submitted = Reply(GameLogType.CommentSubmit);
                    submitted.Obj.Add(SerializationHelper.Serialize(comment));
                    replies.Add(submitted);
                    break;
                case (int)GameRequestType.QueryCommentNumber:
                    Message commentNumber = Reply(GameLogType.CommentNumberQuery);
                    commentNumber.AddInt(int.Parse(Var(request, 1)));
                    commentNumber.AddInt(int.Parse(Var(request, 2)));
                    lock (State.Comments) commentNumber.AddInt(State.Comments.Count(c => (int)c.Type == int.Parse(Var(request, 1)) && c.SourceID == int.Parse(Var(request, 2))));
                    replies.Add(commentNumber);
                    break;
                case (int)GameRequestType.UpComment:
                case (int)GameRequestType.DownComment:
                    Comment voted;
                    lock (State.Comments) voted = State.Comments.Find(c => c.UniqueID.ToString() == Var(request, 1));
                    if (voted == null)
                        break;
                    // A like given again is taken back, one given to a disliked comment turns the dislike; a dislike stands once given.
                    bool up = request.Type == (int)GameRequestType.UpComment;
                    Guid votedID = voted.UniqueID;
                    bool hadUp = session.Account.CommentData.UpCommentList.Contains(votedID), hadDown = session.Account.CommentData.DownCommentList.Contains(votedID);
                    if (up && hadUp)
                        voted.Up--;
                    else if (up || !hadDown)
                    {
                        voted.Up += up ? 1 : hadUp ? -1 : 0;
                        voted.Down += up ? (hadDown ? -1 : 0) : 1;
                    }
                    session.Account.CommentData.UpCommentList.Remove(votedID);
                    session.Account.CommentData.DownCommentList.Remove(votedID);
                    if (up && !hadUp)
                        session.Account.CommentData.UpCommentList.Add(votedID);
                    if (!up)
                        session.Account.CommentData.DownCommentList.Add(votedID);
                    Message vote = Reply(up ? GameLogType.CommentUp : GameLogType.CommentDown);
                    vote.AddString(Var(request, 1));
                    vote.AddInt(voted.Up);
                    vote.AddInt(voted.Down);
                    vote.AddBool(up ? hadDown : hadUp);
                    vote.AddBool(up ? hadUp : hadDown);
                    replies.Add(vote);
                    break;
                case (int)GameRequestType.QueryMyCommentData:
                    Message myComments = Reply(GameLogType.CommentMyDataQuery);
                    myComments.Obj.Add(SerializationHelper.Serialize(session.Account.CommentData));
                    replies.Add(myComments);
                    break;
                case (int)GameRequestType.QueryMyShadowHero:
                    // The basic roles whose heroes may be lent, the gamer's hire data, its lent heroes, none in hire.
                    session.Account.ShadowHeroData.HireList = new List<ShadowHeroHireTable> { WorldHireTable(session.Account) };
                    Message shadows = Reply(GameLogType.ShadowHeroQuery);
                    shadows.Obj.Add(SerializationHelper.Serialize(State.LendableBasicRoles));
                    shadows.Obj.Add(SerializationHelper.Serialize(session.Account.ShadowHeroData));
                    shadows.Obj.Add(SerializationHelper.Serialize(session.Account.ShadowHeroes));
                    shadows.Obj.Add(SerializationHelper.Serialize(new List<ShadowHero>()));
                    replies.Add(shadows);
                    break;
                case (int)GameRequestType.SetMyShadowHero:
                    // The gamer's hero lent in the slot of its role type.
                    Hero lent = session.Account.Heroes.Find(h => h.HeroID.ToString() == Var(request, 2));
                    if (lent == null)
                        break;
                    var shadow = new ShadowHero { Hero = lent, RoleType = (BasicRoleType)int.Parse(Var(request, 1)) };
                    session.Account.ShadowHeroes.Add(shadow);
                    session.Account.ShadowHeroData.HasSetList.Add(new ShadowHeroSetData());
                    Message set = Reply(GameLogType.ShadowHeroSet);
                    set.Obj.Add(SerializationHelper.Serialize(session.Account.ShadowHeroData.HasSetList));
                    set.Obj.Add(SerializationHelper.Serialize(shadow));
                    replies.Add(set);
                    break;
                case (int)GameRequestType.RefreshHireHeroList:
                    // The world's table drawn again for the gold the button shows.
                    if (!PayValue(session.Account, GameValueType.Money, State.HireRefreshMoney, replies)) break;
                    session.Account.ShadowHeroData.HireList = new List<ShadowHeroHireTable> { WorldHireTable(session.Account) };
                    ReplyWith(replies, GameLogType.ShadowHeroHireTableRenew, session.Account.ShadowHeroData.HireList);
                    break;
                case (int)GameRequestType.HireShadowHero:
                    // A lent hero of the table the gamer hires from, hired for the day.
                    ShadowHeroHireTable table = session.Account.ShadowHeroData.HireList.Find(t => ((int)t.Type).ToString() == Var(request, 1));
                    ShadowHeroHire hired = table == null ? null : table.HireList.Find(h => h.GamerID.ToString() == Var(request, 2) && h.Hero.HeroID.ToString() == Var(request, 3));
                    if (hired == null)
                        break;
                    session.Account.ShadowHeroData.HireHero = hired;
                    session.Account.ShadowHeroData.HireTimes++;
                    Message hire = Reply(GameLogType.ShadowHeroHire);
                    hire.Obj.Add(SerializationHelper.Serialize(hired));
                    replies.Add(hire);
                    break;
                case (int)GameRequestType.QueryFollower:
                    // The gamer's followers, and the followers the server offers.
                    Message followers = Reply(GameLogType.FollowerQuery);
                    followers.Obj.Add(SerializationHelper.Serialize(session.Account.FollowerData));
                    followers.Obj.Add(SerializationHelper.Serialize(session.Account.FollowerData.FollowerList));
                    replies.Add(followers);
                    break;
                case (int)GameRequestType.GamerChangeSlogan:
                    session.Account.Slogan = Var(request, 1);
                    Message slogan = Reply(GameLogType.GamerSloganChange);
                    slogan.AddString(session.Account.Slogan);
                    replies.Add(slogan);
                    break;
                case (int)GameRequestType.VentureQuery:
                    // The licence's record (slogan, totals this server does not count) and the heads and auras the gamer owns.
                    Message licence = Reply(GameLogType.VentureLicenceQuery);
                    licence.AddString(session.Account.Slogan);
                    for (int total = 0; total < 13; total++)
                        licence.AddInt(0);
                    licence.AddDouble(0);
                    licence.Obj.Add(SerializationHelper.Serialize(session.Account.AvatarList));
                    licence.Obj.Add(SerializationHelper.Serialize(session.Account.AvatarAuraList));
                    replies.Add(licence);
                    break;
                case (int)GameRequestType.ChangeAvtar:
                case (int)GameRequestType.ChangeAvtarAura:
                    // One of the gamer's own heads or auras becomes its avatar or aura.
                    bool aura = request.Type == (int)GameRequestType.ChangeAvtarAura;
                    int picked = int.Parse(Var(request, 1));
                    if (!(aura ? session.Account.AvatarAuraList : session.Account.AvatarList).Contains(picked))
                    {
                        replies.Add(Fail(aura ? GameExceptionType.GamerAuraNotFound : GameExceptionType.GamerAvatarNotFound));
                        break;
                    }
                    if (aura)
                        session.Account.AvatarAura = picked;
                    else
                        session.Account.Avatar = picked;
                    Message changed = Reply(aura ? GameLogType.GamerChangeAvtarAura : GameLogType.GamerChangeAvtar);
                    changed.AddInt(picked);
                    replies.Add(changed);
                    break;
                case (int)GameRequestType.UnlockAvatar:
                    // The head an avatar item stands for (its item row) joins the gamer's heads, once the gamer has fought the item's
                    // wanted target the times the row asks (RelatedValue, once where empty), as the licence's unlock board shows.
                    ItemSource head = State.ItemRows.GetValueOrDefault(int.Parse(Var(request, 1)));
                    if (head == null || head.AvatarID == 0 || session.Account.AvatarList.Contains(head.AvatarID))
                    {
                        replies.Add(Fail(head == null || head.AvatarID == 0 ? GameExceptionType.GamerAvatarNotFound : GameExceptionType.GamerAvatarAlreadyHad));
                        break;
                    }
                    WantedHistory fought = session.Account.WantedData.HistoryList.Find(h => h.WantedID == head.WantedID);
                    if ((fought == null ? 0 : fought.Times) < (string.IsNullOrEmpty(head.RelatedValue) ? 1 : int.Parse(head.RelatedValue)))
                    {
                        replies.Add(Fail(GameExceptionType.WantedFinishTimesNotEnough));
                        break;
                    }
                    session.Account.AvatarList.Add(head.AvatarID);
                    Message added = Reply(GameLogType.GamerAddAvatar);
                    added.AddInt(head.AvatarID);
                    replies.Add(added);
                    break;
                case (int)GameRequestType.RenewFormation:
                    // Vars: gamer ID, the heroes' IDs, pet, attack and defence index, the formation's type: the licence's shown heroes kept.
                    var formationType = (FormationType)int.Parse(Var(request, 5));
                    Formation renewed = session.Account.FormationList.Find(f => f.Type == formationType);
                    if (renewed == null)
                        session.Account.FormationList.Add(renewed = new Formation { Type = formationType });
                    renewed.HeroList = Var(request, 1).Split(',', StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList();
                    renewed.PetID = int.Parse(Var(request, 2));
                    renewed.AttackIndex = int.Parse(Var(request, 3));
                    renewed.DefenceIndex = int.Parse(Var(request, 4));
                    ReplyWith(replies, GameLogType.GamerFormationRenew, renewed);
                    break;
                case (int)GameRequestType.QueryMyShareData:
                    // The gamer's invite code (its friend code) and the gamers who bound it.
                    Message shareCode = Reply(GameLogType.SocialShareCodeQuery);
                    shareCode.AddString(InviteCode(session.Account));
                    lock (State.Accounts) shareCode.AddInt(State.Accounts.Count(a => a.BoundShareCode == InviteCode(session.Account)));
                    replies.Add(shareCode);
                    break;
                case (int)GameRequestType.BindShareCode:
                    // Another gamer's invite code, bound once, gives the binding reward.
                    Account inviter;
                    lock (State.Accounts) inviter = State.Accounts.Find(a => a.GamerID != string.Empty && InviteCode(a) == Var(request, 1));
                    if (inviter == null || inviter == session.Account || session.Account.BoundShareCode != string.Empty)
                    {
                        replies.Add(Fail(inviter == null ? GameExceptionType.ShareCodeInvalid : inviter == session.Account
                            ? GameExceptionType.ShareCodeCannotBindSelf : GameExceptionType.ShareCodeGamerAlreadyBind));
                        break;
                    }
                    session.Account.BoundShareCode = Var(request, 1);
                    GainRewardOnce(session.Account, DepositType.ShareCodeBind, State.ShareCodeBindReward, replies);
                    replies.Add(Reply(GameLogType.SocialShareCodeBindResult));
                    break;
                case (int)GameRequestType.QueryMailList:
                    List<MailRecord> mails = session.Account.MailRecords.FindAll(m => Var(request, 1).Split(';').Contains(m.UniqueID.ToString()));
                    Message mailList = Reply(GameLogType.MailListQuery);
                    mailList.Obj.Add(SerializationHelper.Serialize(mails));
                    mailList.Obj.Add(SerializationHelper.Serialize(State.MailTemplates.FindAll(t => mails.Exists(m => m.MailTemplateID == t.TemplateID)
                        && !Var(request, 2).Split(',').Contains(t.TemplateID.ToString()))));
                    replies.Add(mailList);
                    break;
                case (int)GameRequestType.ReadMail:
                    MailRecord read = session.Account.MailRecords.Find(m => m.UniqueID.ToString() == Var(request, 1));
                    if (read == null)
                        break;
                    read.HasRead = true;
                    Message readReply = Reply(GameLogType.MailRead);
                    readReply.AddString(Var(request, 1));
                    readReply.AddBool(session.Account.MailRecords.Exists(m => !m.HasRead));
                    replies.Add(readReply);
                    break;
                case (int)GameRequestType.DeleteMail:
                    // One mail, or with the flag every read mail without a reward left.
                    List<MailRecord> deleted = session.Account.MailRecords.FindAll(m => Var(request, 2) == bool.TrueString
                        ? m.HasRead && !m.HasReward : m.UniqueID.ToString() == Var(request, 1));
                    session.Account.MailRecords.RemoveAll(deleted.Contains);
                    session.Account.Mails.RemoveAll(id => deleted.Exists(m => m.UniqueID == id));
                    Message deleteReply = Reply(GameLogType.MailListDelete);
                    deleteReply.Obj.Add(SerializationHelper.Serialize(deleted.Select(m => m.UniqueID).ToList()));
                    replies.Add(deleteReply);
                    break;
            }
        }

        // The void, ranking match and stone ladders of the server's gamers, from their own data as the client renews its own
        // row (RankClientCache): the void's floor and stars, the ranking match's score, the stones held.
        Message GamersLadder(LadderType type)
        {
            List<Account> gamers;
            lock (State.Accounts) gamers = State.Accounts.FindAll(a => a.GamerID != string.Empty);
            Func<Account, GamerLadderDisplay> display = a => new GamerLadderDisplay { GamerName = a.GamerName, HeadIndex = a.Avatar, Level = a.Level, Fighting = a.Fighting };
            Message message;
            if (type == LadderType.VoidTest)
            {
                message = Reply(GameLogType.LadderQuery_VoidTest);
                message.AddInt(type);
                message.Obj.Add(SerializationHelper.Serialize(gamers.OrderByDescending(a => a.VoidTestData.GetRankScore()).Select((a, i) => new VoidTestLadder {
                    Key = Guid.Parse(a.GamerID), Rank = i + 1, CompareValue = a.VoidTestData.GetRankScore(), Floor = a.VoidTestData.Floor,
                    TotalStar = a.VoidTestData.TotalStar, Display = display(a) }).ToList()));
                return message;
            }
            if (type == LadderType.RankingMatch)
            {
                // The ladder asked for by its type, the type first as the ladders' window reads it, no cost.
                message = Reply(GameLogType.LadderQuery_RankingLadder);
                message.AddInt(type);
                message.AddInt(0);
                message.Obj.Add(SerializationHelper.Serialize(gamers.OrderByDescending(a => a.RankingMatchData.Score).Select((a, i) => new RankingMatchLadder {
                    Key = Guid.Parse(a.GamerID), Rank = i + 1, CompareValue = a.RankingMatchData.Score, Score = a.RankingMatchData.Score, Display = display(a) }).ToList()));
                return message;
            }
            // The stones the gamer holds (PetUIHelper.GetDifferentStoneNumber; no god's stone place gives one).
            Func<Account, int> stones = a => a.PetData.StoneList.Count;
            message = Reply(GameLogType.LadderQuery_StoneNumber);
            message.AddInt(type);
            message.Obj.Add(SerializationHelper.Serialize(gamers.OrderByDescending(stones).Select((a, i) => new StoneNumberLadder {
                Key = Guid.Parse(a.GamerID), Rank = i + 1, CompareValue = stones(a), Number = stones(a), Display = display(a) }).ToList()));
            return message;
        }

        // The world's hire table: the heroes the other gamers lent.
        ShadowHeroHireTable WorldHireTable(Account account)
        {
            lock (State.Accounts)
                return new ShadowHeroHireTable { Type = ShadowHireType.World, HireList = State.Accounts.Where(a => a != account).SelectMany(a => a.ShadowHeroes.Select(s => new ShadowHeroHire {
                    GamerID = Guid.Parse(a.GamerID), GamerName = a.GamerName, Hero = s.Hero })).ToList() };
        }

        // The gamer's guild point attacks and buys of the day (GuildPointDispatcher.GuildPointTimesRenew).
        static Message GuildPointTimes(Account account)
        {
            Message message = Reply(GameLogType.GuildPointTimesRenew);
            message.AddInt(account.GuildData.DailyPointAttackNumber);
            message.AddInt(account.GuildData.DailyPointAttackBuyNumber);
            return message;
        }

        // A guild's standing at a guild point, added there where it has none yet.
        GuildPointGuildDisplay PointGuild(GuildPointDisplay point, Guid guildID)
        {
            GuildPointGuildDisplay standing = point.GuildDisplayList.Find(g => g.GuildID == guildID);
            if (standing != null)
                return standing;
            GuildDetailDisplay guild;
            lock (State.Guilds) guild = State.Guilds.Find(g => g.GuildID == guildID);
            point.GuildDisplayList.Add(standing = new GuildPointGuildDisplay { GuildID = guildID, GuildName = guild == null ? string.Empty : guild.GuildName,
                Icon = guild == null ? string.Empty : guild.Icon, GuildLevel = guild == null ? 0 : guild.Level });
            return standing;
        }

        // A reward the gamer takes once: its values and items gained, its history kept.
        void GainRewardOnce(Account account, DepositType deposit, Reward reward, List<Message> replies)
        {
            GainReward(account, deposit, reward.RewardValueList, reward.RewardItemList, replies);
            account.RewardHistoryList.Add(new RewardHistory { RewardID = reward.RewardID, DailyNumber = 1, TotalNumber = 1 });
            Message history = Reply(GameLogType.RewardHistoryAdd);
            history.AddInt(reward.RewardID);
            replies.Add(history);
        }

        // The guild of a gamer of this server (none for another).
        Guid GuildOf(Guid gamerID)
        {
            Account account = State.FindGamer(gamerID.ToString());
            return account == null ? Guid.Empty : account.GuildData.GuildID;
        }

        static GuildGamerDisplay GuildGamer(Account account)
        {
            return new GuildGamerDisplay { GamerID = Guid.Parse(account.GamerID), GamerName = account.GamerName, Avatar = account.Avatar.ToString(), Level = account.Level,
                GuildID = account.GuildData.GuildID, Title = account.GuildTitle, DailyDonation = account.GuildDailyDonation, TotalDonation = account.GuildTotalDonation,
                HistoryList = account.GuildPointHistory };
        }

        // A gamer's invite code: its friend code, the first eight letters of its id.
        static string InviteCode(Account account)
        {
            return account.GamerID.Substring(0, 8);
        }

        // The speaker's guild display (its title there, none outside a guild), which its own chat line shows.
        static Message SpeakerDisplay(Account account)
        {
            Message message = Reply(GameLogType.GuildGamerDisplayQuery);
            message.Obj.Add(SerializationHelper.Serialize(new List<GuildGamerDisplay> { GuildGamer(account) }));
            return message;
        }

        // Online while a gamer of this server by that id is connected (a friend offline cannot be challenged).
        SocialGamer SocialGamer(OtherGamer gamer)
        {
            bool online;
            lock (sessions) online = sessions.Exists(s => s.Account != null && s.Account.GamerID == gamer.GamerID.ToString());
            return new SocialGamer { GamerID = gamer.GamerID, GamerName = gamer.Name, Avatar = gamer.Avatar.ToString(), Level = gamer.Level, Fighting = gamer.Fighting, IsOnline = online };
        }

        // The level and fighting ladders of the other players and this gamer, in the order of their value; the guilds' ladder.
        Message Ladder(Account account, LadderType type)
        {
            var gamers = State.OtherGamers.Select(g => new { Key = g.GamerID, g.Name, g.Level, g.Fighting, g.Avatar }).ToList();
            gamers.Add(new { Key = Guid.Parse(account.GamerID), Name = account.GamerName, account.Level, Fighting = 0, account.Avatar });
            Message message;
            if (type == LadderType.Level)
            {
                message = Reply(GameLogType.LadderQuery_Level);
                message.AddInt(type);
                message.Obj.Add(SerializationHelper.Serialize(gamers.OrderByDescending(g => g.Level).Select((g, i) => new LevelLadder {
                    Key = g.Key, Rank = i + 1, CompareValue = g.Level, Level = g.Level,
                    Display = new GamerLadderDisplay { GamerName = g.Name, HeadIndex = g.Avatar, Level = g.Level, Fighting = g.Fighting } }).ToList()));
                return message;
            }
            if (type == LadderType.Guild)
            {
                // The guilds by their level.
                message = Reply(GameLogType.LadderQuery_Guild);
                message.AddInt(type);
                lock (State.Guilds)
                    message.Obj.Add(SerializationHelper.Serialize(State.Guilds.OrderByDescending(g => g.Level).Select((g, i) => new GuildLevelLadder {
                        Key = g.GuildID, Rank = i + 1, CompareValue = g.Level,
                        Display = new GuildLadderDisplay { GuildName = g.GuildName, Icon = g.Icon, Level = g.Level, MemberNumber = g.MemberNumber, MaxMemberNumber = g.MaxMemberNumber } }).ToList()));
                return message;
            }
            if (type == LadderType.VoidTest || type == LadderType.RankingMatch || type == LadderType.StoneNumber)
                return GamersLadder(type);
            if (type != LadderType.Fighting)
                return Reply(GameLogType.Success);
            message = Reply(GameLogType.LadderQuery_Strength);
            message.AddInt(type);
            message.Obj.Add(SerializationHelper.Serialize(gamers.OrderByDescending(g => g.Fighting).Select((g, i) => new FightingLadder {
                Key = g.Key, Rank = i + 1, CompareValue = g.Fighting, Fighting = g.Fighting,
                Display = new GamerLadderDisplay { GamerName = g.Name, HeadIndex = g.Avatar, Level = g.Level, Fighting = g.Fighting } }).ToList()));
            return message;
        }
    }
}
