using System;
using System.Linq;
using Destiny.Game;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

// Chat, friends, mail, guild, ranks and profile, each from the town the player's way, against the other players in the server's state.
[Collection("Engine")]
public class SocialTests
{
    // The HUD chat bar opens the chat on the world channel, its hall with the gamer's own earlier line (a gamer in no
    // guild); a line the player says reaches the server and comes back; the chat closed, the HUD is back.
    [Fact]
    public void TheChatBarOpensTheWorldChatAndASaidLineComesBack()
    {
        GameSession.Start();
        var account = NewGamer("chatter");
        lock (GameSession.Server.State.WorldChat)
            GameSession.Server.State.WorldChat.Add(new ChatMessage { GamerID = Guid.Parse(account.GamerID), GamerName = "chatter", Content = "Back again",
                CreateTime = DateTime.Now, Mode = ChatMode.Text });
        GameSession.EnterTown("chatter");

        Assert.True(Player.PressWired(WindowManager.GamerChatCtx.btnChat));
        ChatWindowController chat = null;
        Assert.True(Player.RunUntil(() => (chat = Object.FindObjectOfType<ChatWindowController>()) != null
            && UIEventListener.Get(chat.ChatContent.BtnMsg.gameObject).onClick != null));
        // An empty line is not sent.
        Player.Press(chat.ChatContent.BtnMsg);
        chat.ChatContent.txtMsg.value = "Hello, world";
        Player.Press(chat.ChatContent.BtnMsg);
        Assert.True(Player.RunUntil(() => chat.ChatContent.TabGlobal.listMsgItem.Exists(each => each.txtMsgLabel.text == "Hello, world")));
        Assert.Contains(GameSession.Server.State.WorldChat, said => said.GamerName == "chatter" && said.Content == "Hello, world");
        // The chat's hall shows both of the gamer's own lines.
        ChatHall hall = chat.GetComponent<Chat>().hall;
        Assert.True(Player.RunUntil(() => new[] { "Back again", "Hello, world" }.All(line => hall.dailogTable.GetComponentsInChildren<ChatDailog>()
            .Any(each => each.GetChatMsg().GamerName == "chatter" && each.GetChatMsg().Content == line))));
        // Its return button closes it, and the HUD's head and chat bar (with its chat and mail buttons) come back.
        Player.Press(WindowManager.ReturnButton.transform);
        Assert.True(Player.RunUntil(() => !WindowManager.IsWindowOpened(WindowType.Association)));
        Assert.True(WindowManager.GamerChatCtx.gameObject.activeInHierarchy && WindowManager.GamerInfoContent.transHead.gameObject.activeSelf);
    }

    // A friend's detail, with the friend's slogan and heroes, opens the private chat with that friend, where a whispered
    // line comes back from the server (for a gamer in no guild, its line without a guild title); the friend reported from
    // there, the report goes in.
    [Fact]
    public void AFriendsDetailOpensThePrivateChatWhereAWhisperComesBack()
    {
        GameSession.Start();
        var account = NewGamer("whisperer");
        GameServer.OtherGamer aria = GameSession.Server.State.OtherGamers.Find(g => g.Name == "Aria");
        account.Friends.Add(aria.GamerID);
        aria.Slogan = "Tower first";
        aria.Heroes = new System.Collections.Generic.List<Hero> { new Hero { HeroID = 2, Level = 30 } };
        GameSession.EnterTown("whisperer");

        Assert.True(Player.PressWired(WindowManager.BottomButtonContent.BtnSocial.gameObject));
        SocialWindowController window = null;
        FriendItem item = null;
        Assert.True(Player.RunUntil(() => (window = Object.FindObjectOfType<SocialWindowController>()) != null
            && (item = window.FriendListContent.GridOuter.GetItemList<FriendItem>().FirstOrDefault(each => each.gameObject.activeSelf)) != null));
        Assert.True(Player.PressWired(item.HeadBtn.gameObject));
        Assert.True(Player.RunUntil(() => window.SocialGamerDetailContent.gameObject.activeSelf && window.SocialGamerDetailContent.SloganLabel.text == "Tower first"));
        Assert.Equal(2, Assert.Single(LocalCache.SocialGamerHeroTable[aria.GamerID.ToString()]).HeroID);
        // Its hero's slot opens the hero's detail.
        Assert.True(Player.PressWired(window.SocialGamerDetailContent.HeroRootList[0].gameObject));
        Assert.True(Player.RunUntil(() => Object.FindObjectsOfType<GamerHeroDetailContent>().Any(each => each.gameObject.activeInHierarchy && each.txtName.text == "Archer")));
        Assert.True(Player.PressWired(window.SocialGamerDetailContent.ChatBtn.gameObject));
        Chat chat = null;
        Assert.True(Player.RunUntil(() => (chat = Object.FindObjectOfType<Chat>()) != null && chat.privateChat.gameObject.activeSelf
            && chat.privateChat.currentChatWith.text == "Aria"));
        chat.txtMsg.value = "Hello, Aria";
        Assert.True(Player.PressWired(chat.BtnSend));
        ChatDailog said = null;
        Assert.True(Player.RunUntil(() => (said = chat.privateChat.dailogTable.GetComponentsInChildren<ChatDailog>().FirstOrDefault(each => each.GetChatMsg().Content == "Hello, Aria")) != null));
        Assert.Equal(Title.Unknown, GuildCache.Instance.MyGuildGamer.Title);
        Assert.Contains(ChatCache.Instance.GetWhisperChatMessage(aria.GamerID.ToString()), said => said.Content == "Hello, Aria");

        // Hold to talk: a voice message let go of too soon is refused; one held long enough goes to the friend as a voice line.
        GameObject talk = chat.privateChat.voiceBtn.gameObject;
        UICamera.Notify(talk, "OnPress", true);
        Assert.True(Player.RunUntil(() => ChatVoiceHelper.Recording));
        UICamera.Notify(talk, "OnPress", false);
        Assert.True(Player.RunUntil(() => Shown(TranslationHelper.Translate("Msg_Voice_Too_Short"))));
        UICamera.Notify(talk, "OnPress", true);
        Assert.True(Player.RunUntil(() => ChatVoiceHelper.Recording));
        DateTime held = DateTime.Now.AddSeconds(1.5);
        Player.RunUntil(() => DateTime.Now > held);
        UICamera.Notify(talk, "OnPress", false);
        Assert.True(Player.RunUntil(() => chat.privateChat.dailogTable.GetComponentsInChildren<ChatDailog>().Any(each => each.GetChatMsg().Mode == ChatMode.OnlySound)));
        Assert.Single(ChatCache.Instance.GetWhisperChatMessage(aria.GamerID.ToString()), each => each.Mode == ChatMode.OnlySound && each.Time >= 1.2);
        // A tap on the voice line plays it.
        ChatDailog voice = chat.privateChat.dailogTable.GetComponentsInChildren<ChatDailog>().First(each => each.GetChatMsg().Mode == ChatMode.OnlySound);
        Assert.True(Player.PressWired(voice.voiceBar.gameObject));
        Assert.True(ChatCache.Instance.IsSoundPlayed(voice.GetChatMsg().SoundUniqueID));
        // Aria reported for advertising: the report goes in, kept by the server, and the player is told so.
        Assert.True(Player.PressWired(chat.privateChat.ReportBtn.gameObject));
        ReportWindow report = chat.privateChat.reportWindow;
        Assert.True(Player.RunUntil(() => report.chooseWindow.activeInHierarchy));
        Player.Press(report.toggle1);
        Assert.True(Player.PressWired(report.submitBtn1));
        Assert.True(Player.RunUntil(() => Shown(TranslationHelper.Translate("Msg_Report_Success"))));
        Assert.Equal(new[] { aria.GamerID.ToString(), ReportType.Advertisement.ToString() }, account.Reports.Single().Skip(1).Take(2));
        WindowManager.CloseWindow(WindowType.Association);
        WindowManager.CloseWindow(WindowType.Social);
    }

    // A friend's detail opened from the detail panel itself offers the friend a message and a challenge, not a friend request.
    [Fact]
    public void AFriendsDetailOffersAMessageAndAChallenge()
    {
        GameSession.Start();
        var account = NewGamer("detailer");
        GameServer.OtherGamer aria = GameSession.Server.State.OtherGamers.Find(g => g.Name == "Aria");
        account.Friends.Add(aria.GamerID);
        GameSession.EnterTown("detailer");

        Assert.True(Player.PressWired(WindowManager.BottomButtonContent.BtnSocial.gameObject));
        SocialWindowController window = null;
        Assert.True(Player.RunUntil(() => (window = Object.FindObjectOfType<SocialWindowController>()) != null
            && LocalCache.Gamer.SocialData.FriendList.Exists(each => each.GamerID == aria.GamerID)));
        SocialGamerDetailContent detail = window.SocialGamerDetailContent;
        detail.OpenFriendDetailContent(LocalCache.Gamer.SocialData.FriendList.Single(each => each.GamerID == aria.GamerID));
        Assert.True(detail.SendMessageBtn.gameObject.activeSelf);
        Assert.Equal(TranslationHelper.Translate("Msg_FriendChallenge"), detail.AddFriendBtn.Text);
        WindowManager.CloseWindow(WindowType.Social);
    }

    // A suggested friend taken from the social window's suggestions is shown in the suggestion list.
    [Fact]
    public void ASuggestedFriendIsShown()
    {
        GameSession.Start();
        NewGamer("suggested");
        GameSession.EnterTown("suggested");

        Assert.True(Player.PressWired(WindowManager.BottomButtonContent.BtnSocial.gameObject));
        SocialWindowController window = null;
        Assert.True(Player.RunUntil(() => (window = Object.FindObjectOfType<SocialWindowController>()) != null));
        // The suggestions as the window's Initialize asks for them.
        window.QueryAdvanceFriend();
        Assert.True(Player.RunUntil(() => LocalCache.AdvanceFriendList.Count > 0));
        string suggestedID = LocalCache.AdvanceFriendList[0].GamerID.ToString();
        var advance = Destiny.Framework.AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Social/AdvanceFriendContent").GetComponent<AdvanceFriendContent>();
        advance.SetController(window);
        advance.RenewList();
        Assert.Contains(advance.FriendListRoot.GetComponentsInChildren<FriendItem>(), each => each.gameObject.activeSelf && each.GamerID == suggestedID);
        Object.Destroy(advance.gameObject);
        WindowManager.CloseWindow(WindowType.Social);
    }

    // A voice message given to a voice bubble the way every chat item is filled sets the bubble's width and seconds.
    [Fact]
    public void AVoiceBubbleTakesTheMessagesLength()
    {
        GameSession.Start();
        NewGamer("voicer");
        GameSession.EnterTown("voicer");

        var bubble = Destiny.Framework.AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Chat/ChatSoundMsgItem").GetComponent<ChatSoundMsgItem>();
        ((IDataFill)bubble).SetData(new ChatMessage { GamerName = "Aria", Time = 10, CreateTime = DateTime.Now, Mode = ChatMode.OnlySound });
        Assert.Equal(325, bubble.soundItem.width);
        Assert.Equal("10''", bubble.txtVoiceTime.text);
        Object.Destroy(bubble.gameObject);
    }

    // The friends who sent a gift, saved on an earlier day, are not read back by a later start.
    [Fact]
    public void GiftSendersSavedOnAnEarlierDayAreNotKept()
    {
        GameSession.Start();
        int yesterday = (int)(DateTime.Today.AddDays(-1).Ticks / TimeSpan.TicksPerDay);
        LocalStorage.Save<string>(LocalStorageType.FriendWithGift, "Aria", LocalCache.Gamer.GamerID);
        LocalStorage.Save<int>(LocalStorageType.FriendWithGift, yesterday, LocalCache.Gamer.GamerID + "Day");
        // A later start has read nothing yet.
        var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static;
        typeof(SocialHelper).GetField("friendHasGiveToMe", flags).SetValue(null, null);
        typeof(SocialHelper).GetField("clearDay", flags).SetValue(null, -1);
        Assert.False(SocialHelper.HasGiveToMe("Aria"));
    }

    // The HUD rank button opens the ladders on the fighting ladder, the server's players in order; its guild tab turns to the guild ladder;
    // the void, stone and ranking match tabs rank the server's gamers by their floors, stones and scores.
    [Fact]
    public void TheRankButtonShowsTheFightingLadder()
    {
        GameServer.Account account = NewGamer("ranker");
        account.VoidTestData.Floor = 41;
        account.VoidTestData.CompleteFloor = 40;
        account.VoidTestData.TotalStar = 99;
        account.RankingMatchData.Score = 5000;
        for (int stone = 1; stone <= 5; stone++)
            account.PetData.StoneFragmentList.Add(new StoneFragment { StoneID = stone, Number = 1 });
        // The ranking match's tab opens only with cross-server play on (setting 40), which the login brings, with the
        // match's open times (text 1, all day) as the ranking match's tests set them: the client reads those once a run.
        GameSession.Server.State.GlobalVar[40] = 1;
        GameSession.Server.State.GlobalVarText.Add("0_1440");
        try { GameSession.EnterTown("ranker"); }
        finally { GameSession.Server.State.GlobalVar[40] = 0; GameSession.Server.State.GlobalVarText.RemoveAt(1); }
        // The ladders are asked for once in five minutes: an earlier login of this run may have used the turn.
        RankCache.Instance.NeedQuery = true;
        Assert.True(Player.PressWired(WindowManager.BottomButtonContent.BtnRank.gameObject));
        RankWindowController window = null;
        Assert.True(Player.RunUntil(() => (window = Object.FindObjectOfType<RankWindowController>()) != null
            && window.RankContent.transOuter.GetComponentsInChildren<RankPlayerItem>().Length == 3));
        var names = window.RankContent.transOuter.GetComponentsInChildren<RankPlayerItem>().Select(item => item.TxtName.text).ToList();
        Assert.Equal(new[] { "Aria", "Bram", LocalCache.Gamer.GamerName }, names);
        Assert.Equal(LocalCache.Gamer.GamerName, window.RankContent.SelfPlayerItem.TxtName.text);
        // The guild tab, pressed, turns to the guild ladder, whose handler checks the first sub tab again.
        TabButtonBase guildTab = window.listTab.Find(tab => tab.Value == 3);
        Player.Press(guildTab);
        Assert.True(guildTab.Checked && window.RankContent.listTab[0].Checked);
        Player.Press(window.listTab.Find(tab => tab.Value == 4));
        RankVoidItem climber = null;
        Assert.True(Player.RunUntil(() => (climber = window.RankContent.transOuter.GetComponentsInChildren<RankVoidItem>().FirstOrDefault()) != null && climber.TxtName.text == "ranker"));
        Assert.Equal("41", climber.TxtMaxFloor.text);
        Assert.Equal("99", climber.txtStar.text);
        // The other gamers are ranked below.
        Player.Press(window.listTab.Find(tab => tab.Value == 5));
        Assert.True(Player.RunUntil(() => window.RankContent.transOuter.GetComponentsInChildren<RankStoneItem>() is var stones && stones.Length > 1 && stones[0].TxtName.text == "ranker"));
        Player.Press(window.listTab.Find(tab => tab.Value == 6));
        Assert.True(Player.RunUntil(() => window.RankContent.transOuter.GetComponentsInChildren<RankRankingMatchItem>() is var scores && scores.Length > 1 && scores[0].TxtName.text == "ranker"));
        WindowManager.CloseWindow(WindowType.Rank);
    }

    // The ladders' guild tab lists the server's guilds by their level.
    [Fact]
    public void TheLaddersGuildTabListsTheGuilds()
    {
        GameSession.Start();
        var lords = new GuildDetailDisplay { GuildID = Guid.NewGuid(), GuildName = "Ladder Lords", Icon = "1", Level = 99, MemberNumber = 7, MaxMemberNumber = 30 };
        lock (GameSession.Server.State.Guilds) GameSession.Server.State.Guilds.Add(lords);
        NewGamer("guildranker");
        GameSession.EnterTown("guildranker");
        RankCache.Instance.NeedQuery = true;
        Assert.True(Player.PressWired(WindowManager.BottomButtonContent.BtnRank.gameObject));
        RankWindowController window = null;
        Assert.True(Player.RunUntil(() => (window = Object.FindObjectOfType<RankWindowController>()) != null
            && window.RankContent.transOuter.GetComponentsInChildren<RankPlayerItem>().Length > 0));
        Player.Press(window.listTab.Find(tab => tab.Value == (int)LadderType.Guild));
        RankGuildItem first = null;
        Assert.True(Player.RunUntil(() => (first = window.RankContent.transOuter.GetComponentsInChildren<RankGuildItem>().FirstOrDefault()) != null));
        Assert.Equal("Ladder Lords", first.txtName.text);
        WindowManager.CloseWindow(WindowType.Rank);
    }

    // The chat bar's mail button opens the mail window on the gamer's mail; opening a mail reads it on the server.
    [Fact]
    public void TheMailButtonListsTheMailAndOpeningOneReadsIt()
    {
        GameSession.Start();
        var template = new GameMailTemplate { TemplateID = Guid.NewGuid(), Title = "Welcome", SenderName = "Clerk", Body = "Hello there" };
        GameSession.Server.State.MailTemplates.Add(template);
        var mail = new MailRecord { UniqueID = Guid.NewGuid(), MailTemplateID = template.TemplateID, LastUpdateTime = DateTime.Now };
        var account = NewGamer("mailreader");
        account.MailRecords.Add(mail);
        account.Mails.Add(mail.UniqueID);
        GameSession.EnterTown("mailreader");

        Assert.True(Player.PressWired(WindowManager.GamerChatCtx.btnMail.gameObject));
        MailWindow window = null;
        HallMailItem item = null;
        Assert.True(Player.RunUntil(() => (window = Object.FindObjectOfType<MailWindow>()) != null
            && (item = window.mailListContent.GridLoopOuter.GetItemList<HallMailItem>().FirstOrDefault(each => each.gameObject.activeSelf && each.record != null)) != null));
        Assert.Equal("Welcome", item.TitleLabel.text);
        // Read mail alone is deleted: with this one unread the delete button refuses.
        Player.Press(window.mailListContent.BtnDeleteReaded.transform);
        Assert.True(Player.RunUntil(() => Shown("Msg_YJZYWLQJL")));
        Player.Press(item);
        Assert.True(Player.RunUntil(() => mail.HasRead && MailHelper.GetMail(mail.UniqueID.ToString()).HasRead));
        Assert.Equal("Hello there", window.MessageContent.DescLabel.text);
        Assert.Single(account.MailRecords);
        Player.Press(window.mailListContent.BtnDeleteReaded.transform);
        Assert.True(Player.RunUntil(() => account.MailRecords.Count == 0 && MailHelper.GetMail(mail.UniqueID.ToString()) == null));
        WindowManager.CloseWindow(WindowType.MailWindow);
    }

    // A mail's attachment, collected from its detail, gives its 300 gold to the state and the HUD; the mail is marked collected.
    // The window's collect-all takes the other mail's 200 gold; its delete-all deletes the read mail without a reward. The
    // rewards tab shows the reward waiting there, and its collect-all takes it.
    [Fact]
    public void AMailsAttachmentIsCollected()
    {
        GameSession.Start();
        var template = new GameMailTemplate { TemplateID = Guid.NewGuid(), Title = "Gift", SenderName = "Clerk", Body = "For you" };
        GameSession.Server.State.MailTemplates.Add(template);
        var mail = new MailRecord { UniqueID = Guid.NewGuid(), MailTemplateID = template.TemplateID, LastUpdateTime = DateTime.Now, HasReward = true,
            Reward = new Reward { RewardValueList = new System.Collections.Generic.List<GameValue> { new GameValue(GameValueType.Money, 300) } } };
        var other = new MailRecord { UniqueID = Guid.NewGuid(), MailTemplateID = template.TemplateID, LastUpdateTime = DateTime.Now, HasReward = true,
            Reward = new Reward { RewardValueList = new System.Collections.Generic.List<GameValue> { new GameValue(GameValueType.Money, 200) } } };
        var read = new MailRecord { UniqueID = Guid.NewGuid(), MailTemplateID = template.TemplateID, LastUpdateTime = DateTime.Now, HasRead = true };
        var account = NewGamer("mailcollector");
        var waiting = new Reward { RewardID = 7651, UniqueID = Guid.NewGuid(), ExpiredTime = DateTime.Now.AddDays(1),
            RewardValueList = new System.Collections.Generic.List<GameValue> { new GameValue(GameValueType.RMB, 50) } };
        account.RewardList.Add(waiting);
        foreach (MailRecord each in new[] { mail, other, read })
        {
            account.MailRecords.Add(each);
            account.Mails.Add(each.UniqueID);
        }
        GameSession.EnterTown("mailcollector");
        int money = account.Money;

        Assert.True(Player.PressWired(WindowManager.GamerChatCtx.btnMail.gameObject));
        MailWindow window = null;
        HallMailItem item = null;
        Assert.True(Player.RunUntil(() => (window = Object.FindObjectOfType<MailWindow>()) != null
            && (item = window.mailListContent.GridLoopOuter.GetItemList<HallMailItem>().FirstOrDefault(each => each.gameObject.activeSelf && each.record?.UniqueID == mail.UniqueID)) != null));
        Player.Press(item);
        Assert.True(Player.RunUntil(() => window.RewardContent.gameObject.activeSelf && window.RewardContent.BtnGetReward.activeSelf));
        Assert.True(Player.PressWired(window.RewardContent.BtnGetReward));
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.Money == money + 300 && MailHelper.GetMail(mail.UniqueID.ToString()).HasRewarded));
        Assert.Equal(money + 300, account.Money);
        Assert.True(mail.HasRewarded);
        Player.Press(window.transform.Find("BtnReceiveAll"));
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.Money == money + 500 && MailHelper.GetMail(other.UniqueID.ToString()).HasRewarded));
        Assert.True(other.HasRewarded);
        Player.Press(window.transform.Find("BtnDeleteAll"));
        Assert.True(Player.RunUntil(() => MailHelper.GetMail(read.UniqueID.ToString()) == null));
        Assert.Equal(new[] { mail, other }, account.MailRecords);
        int diamonds = account.RMB;
        Player.Press(window.listTabs[1]);
        HallPresentItem row = null;
        Assert.True(Player.RunUntil(() => (row = window.rewardContent.GridLoopOuter.GetItemList<HallPresentItem>().FirstOrDefault(each => each.gameObject.activeSelf)) != null));
        Assert.Equal("Three days' login", row.TitleLable.text);
        Assert.True(Player.PressWired(window.rewardContent.BtnReceiveAll));
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.RMB == diamonds + 50 && !row.gameObject.activeSelf));
        Assert.Empty(account.RewardList);
        WindowManager.CloseWindow(WindowType.MailWindow);
    }

    // A friend's point is taken and the full bar opens the friend-point chest; the apply tab lists the player who asked,
    // whose row's accept takes it in; a friend is removed.
    [Fact]
    public void AFriendRequestIsAcceptedAPointTakenAndAFriendRemoved()
    {
        GameSession.Start();
        var account = NewGamer("acceptor");
        GameServer.OtherGamer aria = GameSession.Server.State.OtherGamers.Find(g => g.Name == "Aria");
        GameServer.OtherGamer bram = GameSession.Server.State.OtherGamers.Find(g => g.Name == "Bram");
        account.Friends.Add(aria.GamerID);
        account.FriendPointsReceived.Add(aria.GamerID);
        account.FriendApplicants.Add(bram.GamerID);
        account.RewardFriendPoint = 90;
        GameSession.EnterTown("acceptor");

        Assert.True(Player.PressWired(WindowManager.BottomButtonContent.BtnSocial.gameObject));
        SocialWindowController window = null;
        FriendItem item = null;
        Assert.True(Player.RunUntil(() => (window = Object.FindObjectOfType<SocialWindowController>()) != null
            && (item = window.FriendListContent.GridOuter.GetItemList<FriendItem>().FirstOrDefault(each => each.gameObject.activeSelf)) != null));
        Assert.True(Player.PressWired(window.FriendListContent.btnReceive.gameObject));
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.SocialData.AcceptGiftList.Contains(aria.GamerID)));
        Assert.Equal(100, LocalCache.Gamer.SocialData.RewardFriendPoint);
        // The full bar opens the friend-point chest.
        Assert.True(Player.PressWired(window.FriendListContent.btnReward.gameObject));
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.SocialData.RewardFriendPointChestTimes == 1));
        Assert.Equal(0, account.RewardFriendPoint);

        Assert.True(Player.PressWired(window.TabOuter.GetChild(2).gameObject));
        FriendItem asked = null;
        Assert.True(Player.RunUntil(() => (asked = window.ApplyListContent.LoopGrid.GetItemList<FriendItem>().FirstOrDefault(each => each.gameObject.activeSelf)) != null));
        Assert.Equal(bram.GamerID.ToString(), asked.GamerID);
        Assert.True(Player.PressWired(asked.btnAccept.gameObject));
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.SocialData.FriendList.Exists(each => each.GamerID == bram.GamerID)));
        Assert.Equal(new[] { aria.GamerID, bram.GamerID }, account.Friends);
        Assert.Empty(account.FriendApplicants);

        // The list's delete mode shows each friend's delete button.
        Player.Press(window.TabOuter.GetChild(0));
        Assert.True(Player.PressWired(window.FriendListContent.DeleteBtn.gameObject));
        Assert.True(Player.RunUntil(() => (item = window.FriendListContent.GridOuter.GetItemList<FriendItem>().FirstOrDefault(each => each.gameObject.activeSelf
            && each.GamerID == aria.GamerID.ToString())) != null && item.DeleteBtn.gameObject.activeInHierarchy));
        Assert.True(Player.PressWired(item.DeleteBtn.gameObject));
        Assert.True(Player.RunUntil(() => !LocalCache.Gamer.SocialData.FriendList.Exists(each => each.GamerID == aria.GamerID)));
        Assert.Equal(new[] { bram.GamerID }, account.Friends);
        WindowManager.CloseWindow(WindowType.Social);
    }

    // The HUD social button lists the gamer's friends from the server; friend points go to them, and a searched player is asked.
    [Fact]
    public void TheSocialButtonListsTheFriendsAndAFriendPointReachesTheServer()
    {
        GameSession.Start();
        var account = NewGamer("befriender");
        GameServer.OtherGamer aria = GameSession.Server.State.OtherGamers.Find(g => g.Name == "Aria");
        account.Friends.Add(aria.GamerID);
        GameSession.EnterTown("befriender");

        Assert.True(Player.PressWired(WindowManager.BottomButtonContent.BtnSocial.gameObject));
        SocialWindowController window = null;
        FriendItem item = null;
        Assert.True(Player.RunUntil(() => (window = Object.FindObjectOfType<SocialWindowController>()) != null
            && (item = window.FriendListContent.GridOuter.GetItemList<FriendItem>().FirstOrDefault(each => each.gameObject.activeSelf)) != null));
        Assert.Equal(aria.GamerID.ToString(), item.GamerID);
        Assert.Equal("1", window.FriendListContent.MyFriendNumLabel.text);
        Assert.True(Player.PressWired(window.FriendListContent.BtnAutoSendGift));
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.SocialData.SendGiftList.Contains(aria.GamerID)));
        Assert.Equal(new[] { aria.GamerID }, account.FriendPointsSent);

        // The search tab finds another player by the code and asks it to be a friend.
        GameServer.OtherGamer bram = GameSession.Server.State.OtherGamers.Find(g => g.Name == "Bram");
        Assert.True(Player.PressWired(window.TabOuter.GetChild(1).gameObject));
        SearchFriendContent search = window.SearchFriendContent;
        search.TargetCodeInput.value = bram.GamerID.ToString().Substring(0, 8);
        Assert.True(Player.PressWired(search.SearchFriendBtn.gameObject));
        FriendItem found = null;
        Assert.True(Player.RunUntil(() => (found = search.gridOuter.GetComponentsInChildren<FriendItem>().FirstOrDefault(each => each.GamerID == bram.GamerID.ToString())) != null));
        Assert.True(Player.PressWired(found.ApplyBtn.gameObject));
        Assert.True(Player.RunUntil(() => LocalCache.SendAddFriendList.Contains(bram.GamerID.ToString())));
        Assert.Equal(new[] { bram.GamerID }, account.FriendApplications);
        WindowManager.CloseWindow(WindowType.Social);
    }

    // Tapping the avatar on the top bar opens the venture licence on the gamer's overview, where the slogan is written
    // and a hero chosen for its shown heroes.
    [Fact]
    public void TheAvatarOpensTheLicenceOnTheGamersOverview()
    {
        GameSession.Start();
        var account = NewGamer("licensee");
        account.Heroes = new System.Collections.Generic.List<Hero> { new Hero { HeroID = 2, Level = 12 } };
        GameSession.EnterTown("licensee");

        Player.Press(WindowManager.GamerInfoContent.AvtarSprite);
        VentureLicenceController licence = null;
        Assert.True(Player.RunUntil(() => (licence = Object.FindObjectOfType<VentureLicenceController>()) != null
            && licence.VentureLicenceTabOverviewContent.TxtName.text == "licensee"));
        Assert.Equal("30", licence.VentureLicenceTabOverviewContent.TxtLevel.text);
        // A tap beside the slogan, once written, keeps it.
        var overview = licence.VentureLicenceTabOverviewContent;
        Assert.True(Player.RunUntil(() => UIEventListener.Get(overview.BtnChange).onClick != null));
        overview.TxtDesc.value = "Up the tower";
        Player.Press(overview);
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.Slogan == "Up the tower"));
        Assert.Equal("Up the tower", account.Slogan);

        Assert.True(Player.PressWired(overview.HeroListRootList[0].gameObject));
        HeroChooseItem archer = null;
        Assert.True(Player.RunUntil(() => (archer = licence.HeroChooseCtx.GridOuter.GetItemList<HeroChooseItem>().FirstOrDefault(each => each.gameObject.activeSelf)) != null));
        Assert.True(Player.PressWired(archer.gameObject));
        Assert.True(Player.RunUntil(() => FormationHelper.GetFormation(LocalCache.Gamer, FormationType.Show)?.HeroList.Contains(2) == true));
        Assert.Equal(new[] { 2 }, account.FormationList.Find(each => each.Type == FormationType.Show).HeroList);
        WindowManager.CloseWindow(WindowType.VentureLicence);
    }

    // The licence's head picker lists the gamer's heads and auras; the archer's head, locked, is unlocked by the two fights
    // with the goblin thief (wanted target 1) its row asks, won from the wanted board, its unlock board counting each; the
    // picked ones become its avatar and aura.
    [Fact]
    public void TheLicencesHeadPickerChangesTheAvatarAndAura()
    {
        GameSession.Start();
        var account = NewGamer("headpicker");
        account.Avatar = 10;
        account.AvatarList.Add(10);
        account.AvatarAuraList.Add(1);
        account.Level = 12;
        account.ZoneID = 1;
        account.AirshipTranportTimes = 2;
        if (account.Heroes.Count == 0) account.Heroes.AddRange(GameSession.Server.State.Find("tester").Heroes);
        account.WantedData.GroupList.Add(new WantedNpcGroup { Rarity = Rarity.Uncommon, NpcList = { new WantedNpc { WantedID = 1, TownID = 1, TownPositionTag = "wanted1" } } });
        GameSession.EnterTown("headpicker");

        VentureChooseHead picker = null;
        LicenceHeadItem archer = null;
        LicenceAvtarFromContent unlock = null;
        for (int fights = 1; fights <= 2; fights++)
        {
            // The wanted board's Go to the goblin thief's town, where it is fought and won, back to the zone map.
            MobController target = GameModeTests.GoToTheTarget(account, out float entered);
            TownTests.PressNPC(target);
            WantedDetailContent detail = null;
            Assert.True(Player.RunUntil(() => (detail = Object.FindObjectOfType<WantedDetailContent>()) != null && detail.gameObject.activeInHierarchy));
            GameModeTests.ChallengeAndWin(account, detail, entered);
            Assert.Equal(fights, account.WantedData.HistoryList.Single(h => h.WantedID == 1).Times);

            // The archer's unlock board counts the fights; the unlock shows once there are two.
            Player.Press(WindowManager.GamerInfoContent.AvtarSprite);
            VentureLicenceController licence = null;
            Assert.True(Player.RunUntil(() => (licence = Object.FindObjectOfType<VentureLicenceController>()) != null
                && UIEventListener.Get(licence.VentureLicenceTabOverviewContent.BtnChange).onClick != null && LocalCache.Gamer.AvatarAuraList.Contains(1)));
            Assert.True(Player.PressWired(licence.VentureLicenceTabOverviewContent.BtnChange));
            picker = licence.VentrueChooseHead;
            Assert.True(Player.RunUntil(() => (archer = picker.UngetListGrid.GetComponentsInChildren<LicenceHeadItem>().FirstOrDefault(each => each.HeadID == 11)) != null));
            Assert.True(Player.PressWired(archer.gameObject));
            Assert.True(Player.RunUntil(() => (unlock = Object.FindObjectOfType<LicenceAvtarFromContent>()) != null && unlock.gameObject.activeInHierarchy));
            Assert.Equal(fights + "/2", unlock.barProgress.Label.text);
            Assert.Equal(fights == 2, unlock.unlockBoard.activeSelf);
            if (fights == 1)
                WindowManager.CloseWindow(WindowType.VentureLicence);
        }
        Assert.True(Player.PressWired(unlock.btnUnlock.gameObject));
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.AvatarList.Contains(11)));
        Assert.Equal(new[] { 10, 11 }, account.AvatarList);
        LicenceHeadFrameItem ring = null;
        Assert.True(Player.RunUntil(() => (archer = picker.HeadListGrid.GetComponentsInChildren<LicenceHeadItem>().FirstOrDefault(each => each.HeadID == 11)) != null
            && (ring = picker.HeadFrameListGrid.GetComponentsInChildren<LicenceHeadFrameItem>().FirstOrDefault(each => each.Frame == 1)) != null));
        Assert.Equal(2, picker.HeadListGrid.GetComponentsInChildren<LicenceHeadItem>().Length);
        Assert.True(Player.PressWired(archer.gameObject));
        Assert.True(Player.PressWired(ring.gameObject));
        Assert.True(Player.PressWired(picker.btnConfirm.gameObject));
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.Avatar == 11 && LocalCache.Gamer.AvatarAura == 1));
        Assert.Equal(11, account.Avatar);
        Assert.Equal(1, account.AvatarAura);
        WindowManager.CloseWindow(WindowType.VentureLicence);
    }

    // The HUD guild button opens the association window, where a gamer without a guild founds one.
    [Fact]
    public void TheGuildButtonLetsAGamerWithoutAGuildFoundOne()
    {
        GameSession.Start();
        var account = NewGamer("founder");
        account.RMB = 300;
        GameSession.EnterTown("founder");

        Assert.True(Player.PressWired(WindowManager.BottomButtonContent.BtnGuild.gameObject));
        AssociationWindow window = null;
        Assert.True(Player.RunUntil(() => (window = Object.FindObjectOfType<AssociationWindow>()) != null && window.btnGuild.gameObject.activeSelf));
        Assert.True(Player.PressWired(window.btnGuild.gameObject));
        var create = Object.FindObjectOfType<GuildCreateContent>();
        create.txtName.value = "Founders";
        Assert.True(Player.PressWired(create.BtnCreate));
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.GuildData.HasGuild && window.objGuild.activeSelf));
        Assert.Equal("1", window.txtGuildLevel.text);
        GuildDetailDisplay guild = GameSession.Server.State.Guilds.Find(each => each.GuildName == "Founders");
        Assert.Equal(guild.GuildID, account.GuildData.GuildID);
        // Founding took the 200 diamonds the panel shows.
        Assert.Equal("200", create.txtCost.text);
        Assert.Equal(100, account.RMB);
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.RMB == 100));
        WindowManager.CloseWindow(WindowType.Association);
        // The next login brings the guild back.
        GameSession.LogOut();
        GameSession.EnterTown("founder");
        Assert.Equal(guild.GuildID, LocalCache.Gamer.GuildData.GuildID);
    }

    // The guild window's donation takes its price and gives its guild coins, once a day; the guild shop lists its goods.
    [Fact]
    public void TheGuildsDonationGivesCoinsAndItsShopListsGoods()
    {
        GameSession.Start();
        var account = NewGamer("donor");
        var guild = new GuildDetailDisplay { GuildID = Guid.NewGuid(), GuildName = "Givers", Icon = "1", Level = 2, MemberNumber = 1, MaxMemberNumber = 30 };
        lock (GameSession.Server.State.Guilds) GameSession.Server.State.Guilds.Add(guild);
        account.GuildData.GuildID = guild.GuildID;
        account.GuildTitle = Title.Leader;
        account.Money = 60000;
        account.ShopList.Add(new Shop { ShopID = 7400, SaleList = new System.Collections.Generic.List<ShopSale> {
            new ShopSale { Index = 1, ItemID = 2002, Number = 1, CostType = GameValueType.GuildCoin, CostValue = 20 } } });
        GameSession.EnterTown("donor");

        Assert.True(Player.PressWired(WindowManager.BottomButtonContent.BtnGuild.gameObject));
        AssociationWindow window = null;
        Assert.True(Player.RunUntil(() => (window = Object.FindObjectOfType<AssociationWindow>()) != null && window.objGuild.activeSelf));
        Assert.True(Player.PressWired(window.btnTribute.gameObject));
        GuildDonateItem gold = null;
        Assert.True(Player.RunUntil(() => (gold = Object.FindObjectOfType<GuildDonateContent>()?.ListDonateItem.Find(each => each.DonateType == 0)) != null
            && gold.txtCost.text == Destiny.Framework.MathHelper.ToDigital(50000)));
        Assert.True(Player.PressWired(gold.btnDonate.gameObject));
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.GuildCoin == 20 && LocalCache.Gamer.Money == 10000));
        Assert.Equal(20, account.GuildCoin);
        Assert.Equal(10000, account.Money);
        // A second donation the same day is refused.
        Player.Press(gold.btnDonate);
        Assert.Equal(20, account.GuildCoin);

        Assert.True(Player.PressWired(window.btnGuildShop.gameObject));
        Assert.True(Player.RunUntil(() => window.ShopContent.listItems.Exists(each => each.gameObject.activeSelf && each.saleData != null && each.saleData.ItemID == 2002)));
        WindowManager.CloseAllWindow();

        // On a later day, with less gold than the donation, the donation is refused: nothing is taken, the day's donation is left.
        account.Money = 15300;
        account.GuildData.DonateDate = DateTime.Today;
        GameSession.LogOut();
        GameSession.EnterTown("donor");
        Assert.True(Player.PressWired(WindowManager.BottomButtonContent.BtnGuild.gameObject));
        Assert.True(Player.RunUntil(() => (window = Object.FindObjectOfType<AssociationWindow>()) != null && window.objGuild.activeSelf));
        Assert.True(Player.PressWired(window.btnTribute.gameObject));
        Assert.True(Player.RunUntil(() => (gold = Object.FindObjectOfType<GuildDonateContent>()?.ListDonateItem.Find(each => each.DonateType == 0)) != null));
        Assert.True(Player.PressWired(gold.btnDonate.gameObject));
        Assert.True(Player.RunUntil(() => Shown(TranslationHelper.Translate("GameExceptionType_GamerMoneyNotEnough"))));
        Assert.Equal(15300, account.Money);
        Assert.Equal(20, account.GuildCoin);
        Assert.Equal(DateTime.Today, account.GuildData.DonateDate);
        WindowManager.CloseAllWindow();
    }

    // A gamer without a guild finds the guilds to join beside founding one; a guild open to all takes it in at once.
    [Fact]
    public void AGamerWithoutAGuildJoinsOneFromTheList()
    {
        GameSession.Start();
        var account = NewGamer("joiner");
        var open = new GuildDetailDisplay { GuildID = Guid.NewGuid(), GuildName = "Open Door", Icon = "2", Level = 3, MemberNumber = 4, MaxMemberNumber = 30 };
        lock (GameSession.Server.State.Guilds) GameSession.Server.State.Guilds.Add(open);
        GameSession.EnterTown("joiner");

        Assert.True(Player.PressWired(WindowManager.BottomButtonContent.BtnGuild.gameObject));
        AssociationWindow window = null;
        Assert.True(Player.RunUntil(() => (window = Object.FindObjectOfType<AssociationWindow>()) != null && window.btnGuild.gameObject.activeSelf));
        Assert.True(Player.PressWired(window.btnGuild.gameObject));
        GuildListItem item = null;
        Assert.True(Player.RunUntil(() => (item = Object.FindObjectOfType<GuildCreateContent>().GuildList.ListTab.listItems.Find(each => each.GuildID == open.GuildID)) != null));
        Assert.Equal("Open Door", item.txtName.text);
        // The search tab finds it by a word of its name; there it is joined.
        GuildContent guilds = Object.FindObjectOfType<GuildCreateContent>().GuildList;
        Assert.True(Player.PressWired(guilds.BtnSearchTab));
        guilds.SearchTab.txtSearch.value = "Door";
        Assert.True(Player.PressWired(guilds.SearchTab.BtnSearch));
        Assert.True(Player.RunUntil(() => (item = guilds.SearchTab.transItemOuter.GetComponentsInChildren<GuildListItem>().FirstOrDefault(each => each.GuildID == open.GuildID)) != null));
        Assert.Equal(Vector3.one, item.BtnJoin.transform.localScale);
        Assert.True(Player.PressWired(item.BtnJoin));
        // Its detail, asked for once the gamer is in, shows the guild's level.
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.GuildData.HasGuild && window.objGuild.activeSelf && window.txtGuildLevel.text == "3"));
        Assert.Equal(open.GuildID, account.GuildData.GuildID);
        Assert.Equal(5, open.MemberNumber);
        WindowManager.CloseWindow(WindowType.Association);
    }

    // Another guild's members, viewed from the guild list, are asked for again when viewed after the member cache's
    // ten-minute prune, and show.
    [Fact]
    public void AnotherGuildsMembersShowAgainAfterTheCachePrune()
    {
        GameSession.Start();
        NewGamer("guildbrowser");
        var watcher = NewGamer("guildwatcher");
        var other = new GuildDetailDisplay { GuildID = Guid.NewGuid(), GuildName = "Watchers", Icon = "1", Level = 2, MemberNumber = 1, MaxMemberNumber = 30 };
        lock (GameSession.Server.State.Guilds) GameSession.Server.State.Guilds.Add(other);
        watcher.GuildData.GuildID = other.GuildID;
        GameSession.EnterTown("guildbrowser");

        Assert.True(Player.PressWired(WindowManager.BottomButtonContent.BtnGuild.gameObject));
        AssociationWindow window = null;
        Assert.True(Player.RunUntil(() => (window = Object.FindObjectOfType<AssociationWindow>()) != null && window.btnGuild.gameObject.activeSelf));
        Assert.True(Player.PressWired(window.btnGuild.gameObject));
        GuildListItem item = null;
        Assert.True(Player.RunUntil(() => (item = Object.FindObjectOfType<GuildCreateContent>().GuildList.ListTab.listItems.Find(each => each.GuildID == other.GuildID)) != null));
        // The guild's row pressed until its info panel lists the member (the panel draws the members cached when pressed).
        GuildInfoContent info = GuildUI.Content.InfoContent;
        Func<bool> viewed = () => Player.RunUntil(() =>
        {
            Player.Press(item);
            return info.transOuter.GetComponentsInChildren<GuildPlayerItem>(true).Any(each => each.gameObject.activeSelf && each.txtName.text == "guildwatcher");
        });
        Assert.True(viewed());
        info.Close();
        // Ten minutes on, the prune drops the member; viewed again, it is asked for and shown.
        EngineHost.RunFrame(600f);
        Assert.Null(GuildCache.Instance.GetGamerDisplay(Guid.Parse(watcher.GamerID)));
        Assert.True(viewed());
        WindowManager.CloseWindow(WindowType.Association);
    }

    // The chat's guild tab keeps the newest 30 guild notices: one more after 30 is added at the bottom, the oldest dropped.
    [Fact]
    public void TheGuildChatAddsANoticePastThirtyAtTheBottom()
    {
        GameSession.Start();
        var account = NewGamer("guildherald");
        var guild = new GuildDetailDisplay { GuildID = Guid.NewGuid(), GuildName = "Heralds", Icon = "1", Level = 2, MemberNumber = 1, MaxMemberNumber = 30 };
        lock (GameSession.Server.State.Guilds) GameSession.Server.State.Guilds.Add(guild);
        account.GuildData.GuildID = guild.GuildID;
        account.GuildTitle = Title.Leader;
        GameSession.EnterTown("guildherald");

        Assert.True(Player.PressWired(WindowManager.GamerChatCtx.btnChat));
        ChatWindowController chat = null;
        Assert.True(Player.RunUntil(() => (chat = Object.FindObjectOfType<ChatWindowController>()) != null
            && UIEventListener.Get(chat.ChatContent.BtnMsg.gameObject).onClick != null && Destiny.Framework.GameClient.Instance().UnResponsedRequestTable.Count == 0));
        Player.Press(chat.ChatContent.listTabs[1]);
        Assert.True(Player.RunUntil(() => chat.ChatContent.listTabs[1].Checked && !GuildCache.Instance.IsQueryGuildEvent));
        // The guild's notices of the last 31 days come as the guild's events do, 30 first, then one more.
        Func<int, GuildOperateMessage> notice = day => new GuildOperateMessage { Type = GuildMessageType.MemberJoin, Date = DateTime.Today.AddDays(day - 31),
            GamerID = Guid.Parse(account.GamerID), OperatorGamerName = "guildherald" };
        GuildCache.Instance.AddGuildEvent(Enumerable.Range(0, 30).Select(notice).ToList(), new System.Collections.Generic.List<GuildTreasuremapDonateMessage>(),
            new System.Collections.Generic.List<GuildReplayMessage>());
        GuildCache.Instance.AddGuildEvent(new System.Collections.Generic.List<GuildOperateMessage> { notice(30) }, new System.Collections.Generic.List<GuildTreasuremapDonateMessage>(),
            new System.Collections.Generic.List<GuildReplayMessage>());
        string oldest = DateTime.Today.AddDays(-31).ToString("yyyy-MM-dd"), newest = DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd");
        GuildSystemMsgItem[] notices = null;
        Assert.True(Player.RunUntil(() => (notices = chat.ChatContent.TabGuild.transOuter.GetComponentsInChildren<GuildSystemMsgItem>()).Length == 30
            && notices.Any(each => each.txtTime.text == newest)));
        // The table lays its items out in their order under it: the newest is the last.
        Assert.DoesNotContain(notices, each => each.txtTime.text == oldest);
        Assert.Equal(newest, notices.Last().txtTime.text);
        WindowManager.CloseWindow(WindowType.Association);
    }

    // A red packet on the server shows its button in the HUD's activity column; its window opens it for the gamer's share.
    [Fact]
    public void TheRedPacketButtonOpensThePacketForTheGamersShare()
    {
        GameSession.Start();
        var account = NewGamer("packetopener");
        var packet = new RedPacketDisplay { UniqueID = Guid.NewGuid(), Text = "Lucky day", StartTime = DateTime.Now.AddHours(-1), EndTime = DateTime.Now.AddHours(1),
            LimitNumber = 10, RemainNumber = 10, RemainValue = 1000, HasOpened = true };
        account.RedPackets.Add(packet);
        GameSession.EnterTown("packetopener");
        int diamonds = account.RMB;

        ButtonBase button = WindowManager.GamerInfoContent.leftBtnContent.btnRedPacket;
        Assert.True(Player.RunUntil(() => button.gameObject.activeInHierarchy));
        Assert.True(Player.PressWired(button.gameObject));
        RedPacketWindow window = null;
        Assert.True(Player.RunUntil(() => (window = Object.FindObjectOfType<RedPacketWindow>()) != null && window.txtTitle.text == "Lucky day"));
        Assert.True(Player.PressWired(window.btnOpen.gameObject));
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.SpecialActivityData.RedPacketHistoryList.Exists(each => each.RedPacketID == packet.UniqueID)));
        Assert.True(Player.RunUntil(() => window.txtCurRmb.text == Destiny.Framework.MathHelper.ToDigital(900)));
        Assert.Equal(diamonds + 100, account.RMB);
        Assert.Equal(diamonds + 100, LocalCache.Gamer.RMB);
        // A packet gives the gamer one share only.
        Player.Press(window.btnOpen);
        Assert.True(Player.RunUntil(() => Shown(TranslationHelper.Translate("GameExceptionType_RedPacketOverRewardTimes"))));
        Assert.Equal(900, packet.RemainValue);
        WindowManager.CloseWindow(WindowType.RedPacket);
    }

    // A copy's detail opens its comments, where the gamer likes another's comment and writes its own.
    [Fact]
    public void ACopysCommentsAreLikedAndWritten()
    {
        GameSession.Start();
        var account = NewGamer("commenter");
        account.CopyHistoryList.Add(new CopyHistory { CopyID = 101, StarLevel = 1 });
        var aria = new Comment { UniqueID = Guid.NewGuid(), Type = CommentType.Copy, SourceID = 101, CreateGamerID = Guid.NewGuid(), CreateGamerName = "Aria",
            CreateTime = DateTime.Now, Content = "Mind the goblins", Up = 2 };
        lock (GameSession.Server.State.Comments) GameSession.Server.State.Comments.Add(aria);
        FightWindow hub = GameModeTests.OpenFightHub("commenter");
        Assert.True(Player.PressWired(GameModeTests.Item(hub, FightActivityType.Copy).gameObject));
        Assert.True(Player.RunUntil(() => WindowManager.IsWindowOpened(WindowType.Copy)));
        Assert.True(Player.PressWired(Object.FindObjectOfType<CopyWinController>().MapItemOuter.GetComponentInChildren<CopyEnemyItem>().gameObject));
        CopyDetailContent detail = null;
        Assert.True(Player.RunUntil(() => (detail = Object.FindObjectOfType<CopyDetailContent>()) != null));
        Assert.True(Player.PressWired(detail.btnComment.gameObject));

        CommentItem item = null;
        Assert.True(Player.RunUntil(() => (item = detail.CommentList.tableOuter.GetComponentsInChildren<CommentItem>().FirstOrDefault(each => each.txtGamer.text == "Aria")) != null));
        Assert.Equal("Mind the goblins", item.txtComment.text);
        Assert.Equal("2", item.txtCommentNum.text);
        Assert.True(Player.PressWired(item.btnUp.gameObject));
        Assert.True(Player.RunUntil(() => item.txtCommentNum.text == "3"));
        Assert.Equal(new[] { aria.UniqueID }, account.CommentData.UpCommentList);

        detail.CommentList.inputComment.value = "Easy with three heroes";
        Assert.True(Player.PressWired(detail.CommentList.btnConfirm.gameObject));
        Assert.True(Player.RunUntil(() => detail.CommentList.tableOuter.GetComponentsInChildren<CommentItem>().Any(each => each.txtComment.text == "Easy with three heroes")));
        Assert.Equal("commenter", GameSession.Server.State.Comments.Find(each => each.Content == "Easy with three heroes").CreateGamerName);
        WindowManager.CloseAllWindow();
    }

    // The guild window's hero lending shows a slot for each role; the gamer lends its archer in the attack slot.
    [Fact]
    public void TheGuildWindowLendsAHeroForOthersToHire()
    {
        GameSession.Start();
        var account = NewGamer("lender");
        account.Heroes = new System.Collections.Generic.List<Hero> { new Hero { HeroID = 1, Level = 12 }, new Hero { HeroID = 2, Level = 12 } };
        GameSession.EnterTown("lender");

        Assert.True(Player.PressWired(WindowManager.BottomButtonContent.BtnGuild.gameObject));
        AssociationWindow window = null;
        Assert.True(Player.RunUntil(() => (window = Object.FindObjectOfType<AssociationWindow>()) != null && window.btnHire.gameObject.activeSelf));
        Assert.True(Player.PressWired(window.btnHire.gameObject));
        LendHeroItem striker = null;
        Assert.True(Player.RunUntil(() => (striker = window.LendHeroCtx.listLendItem.Find(each => each.gameObject.activeSelf && each.txtName.text == "Striker")) != null));
        Assert.True(Player.PressWired(striker.btnAdd.gameObject));
        LendHeroChooseContent choose = null;
        HireHeroContentItem archer = null;
        Assert.True(Player.RunUntil(() => (choose = Object.FindObjectOfType<LendHeroChooseContent>()) != null
            && (archer = choose.listHeroItems.Find(each => each.gameObject.activeSelf)) != null));
        // Only the heroes of the slot's role are offered.
        Assert.Equal(new[] { 2 }, choose.listHeroItems.FindAll(each => each.gameObject.activeSelf).Select(each => each.HeroID));
        Assert.True(Player.PressWired(archer.gameObject));
        Assert.True(Player.PressWired(choose.btnLend.gameObject));
        // The slots are shown again, the filled one first.
        Assert.True(Player.RunUntil(() => window.LendHeroCtx.listLendItem[0].txtName.text == "Archer"));
        Assert.Equal(BasicRoleType.Attack, Assert.Single(account.ShadowHeroes).RoleType);
        Assert.Equal(2, account.ShadowHeroes[0].Hero.HeroID);
        WindowManager.CloseWindow(WindowType.Association);
    }

    // The guild window's activities show the stronghold the guild holds (the guild's points fetched with the window);
    // its stronghold panel gives the guild's rank and dominion there, and builds it; its defence formation is set, its
    // leader has the guild change its guild point by itself, and shares a battle of its own from its members' battlefield.
    [Fact]
    public void TheGuildsActivitiesShowItsStronghold()
    {
        GameSession.Start();
        var account = NewGamer("warlord");
        account.Items.Add(new Item(501, 5));
        account.Heroes = new System.Collections.Generic.List<Hero> { new Hero { HeroID = 1, Level = 12 }, new Hero { HeroID = 2, Level = 12 } };
        var defended = new GuildPointBattleRecord { Name = "Raider", Level = 20, Avatar = "1", HasWin = true, Date = DateTime.Now, BattleReplayID = Guid.NewGuid() };
        account.GuildPointHistory.Add(defended);
        var guild = new GuildDetailDisplay { GuildID = Guid.NewGuid(), GuildName = "Millers", Icon = "1", Level = 2, MemberNumber = 1, MaxMemberNumber = 30 };
        lock (GameSession.Server.State.Guilds) GameSession.Server.State.Guilds.Add(guild);
        account.GuildData.GuildID = guild.GuildID;
        account.GuildTitle = Title.Leader;
        var mill = new GuildPointDisplay { PointID = 2300, OwnGuildID = guild.GuildID, GuildName = "Millers", Prosperity = 120, VisitGuildList = new System.Collections.Generic.List<GuildPointGuildDisplay>(),
            GuildDisplayList = new System.Collections.Generic.List<GuildPointGuildDisplay> {
                new GuildPointGuildDisplay { GuildID = Guid.NewGuid(), GuildName = "Bakers", Reputation = 400 },
                new GuildPointGuildDisplay { GuildID = guild.GuildID, GuildName = "Millers", Reputation = 250 } } };
        // First of the state's points, before a mill another test left.
        lock (GameSession.Server.State.GuildPoints) GameSession.Server.State.GuildPoints.Insert(0, mill);
        GameSession.EnterTown("warlord");

        Assert.True(Player.PressWired(WindowManager.BottomButtonContent.BtnGuild.gameObject));
        AssociationWindow window = null;
        Assert.True(Player.RunUntil(() => (window = Object.FindObjectOfType<AssociationWindow>()) != null && LocalCache.Gamer.GuildPointData != null));
        // The activity button shows once the guild's detail has come.
        Assert.True(Player.RunUntil(() => window.btnActivity.gameObject.activeSelf));
        Assert.True(Player.PressWired(window.btnActivity.gameObject));
        GuildActivityContent activities = window.GuildActivityCtx;
        Assert.True(activities.goGuildPointEnter.activeSelf);
        Assert.EndsWith("Old mill", activities.txtPoint.text);
        Assert.EndsWith("120/500", activities.txtBoom.text);
        Assert.True(Player.PressWired(activities.btnGuildPoint.gameObject));
        GuildPointAssociationContent stronghold = activities.GuildPointContent;
        Assert.True(Player.RunUntil(() => stronghold.gameObject.activeSelf && stronghold.txtDominionRank.text == "No.2"));
        Assert.Equal("Old mill", stronghold.txtGuildPointName.text);
        Assert.Equal("25.00%", stronghold.txtDominionValue.text);
        // Its build panel offers the build; building it takes its material and grows the stronghold.
        Assert.True(Player.PressWired(stronghold.btnGreen.gameObject));
        GuildPointBuildItem palisade = null;
        Assert.True(Player.RunUntil(() => (palisade = Object.FindObjectOfType<GuildPointBuildContent>()?.buildItemList[0]) != null && palisade.txtItemNumber.text.Contains("5")));
        Assert.True(Player.PressWired(palisade.btnBuild.gameObject));
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.GuildData.DailyPointBuildNumber == 1));
        Assert.Equal(3, account.Items.Find(each => each.ItemID == 501).Number);
        Assert.Equal(130, mill.Prosperity);

        // The leader picks the automatic change in its list.
        Assert.True(Player.RunUntil(() => stronghold.attackView.enchange.gameObject.activeInHierarchy));
        stronghold.attackView.enchange.value = TranslationHelper.Translate("Msg_BGZD");
        Assert.True(Player.RunUntil(() => guild.GuildPointAutoChange && GuildCache.Instance.MyGuildDetail.GuildPointAutoChange));

        GuildPointMemberItem warlord = null;
        Assert.True(Player.RunUntil(() => (warlord = stronghold.memberView.contentLoopGrid.GetItemList<GuildPointMemberItem>().FirstOrDefault(each => each.gameObject.activeInHierarchy)) != null));
        Assert.True(Player.PressWired(warlord.btnBattleField.gameObject));
        ArenaBattleFieldItem battle = null;
        Assert.True(Player.RunUntil(() => (battle = Object.FindObjectOfType<GuildPointBattleFieldContent>()?.itemListOuter.GetItemList<ArenaBattleFieldItem>()
            .FirstOrDefault(each => each.gameObject.activeSelf && each.btnShare.gameObject.activeSelf)) != null));
        Assert.True(Player.PressWired(battle.btnShare.gameObject));
        Assert.True(Player.PressWired(Object.FindObjectOfType<ConfirmPanel>().BtnConfirm));
        Assert.True(Player.RunUntil(() => Shown(TranslationHelper.Translate("Msg_Share_Success"))
            && GuildCache.Instance.ListReplayMsg.Exists(each => each.GuildPointBattleRecord.BattleReplayID == defended.BattleReplayID)));
        Assert.Contains(GameSession.Server.State.GuildReplays, each => each.GuildPointBattleRecord.BattleReplayID == defended.BattleReplayID);

        Assert.True(Player.PressWired(stronghold.btnYellow.gameObject));
        FormationWindow formation = BattleTests.PlaceBothHeroes();
        // Its save button sends it (a press within three seconds of the last is dropped: the player presses again until it goes).
        Assert.True(Player.RunUntil(() => LocalCache.CurrentGuildPointDisplay.HasSetDefender || !Player.PressWired(formation.BtnSave.gameObject)));
        Assert.Equal(new[] { "1", "2" }, account.GuildPointDefenceHeroes.Split(',').Where(id => id != "0").OrderBy(id => id));

        WindowManager.CloseAllWindow();
    }

    // Attack: the zone map marks the stronghold another guild holds; its window buys one more attack for diamonds,
    // lists the holders' defenders, and one of them is fought and beaten: the reputation there goes to the attacker's guild.
    [Fact]
    public void AStrongholdOnTheZoneMapIsAttackedAndWon()
    {
        GameSession.Start();
        var holder = NewGamer("millkeeper");
        holder.Heroes = new System.Collections.Generic.List<Hero> { new Hero { HeroID = 1, Level = 1 }, new Hero { HeroID = 2, Level = 1 } };
        holder.GuildPointDefenceHeroes = "1,2";
        var account = NewGamer("raider");
        account.Level = 30;
        account.ZoneID = 1;
        account.RMB = 100;
        account.Heroes = new System.Collections.Generic.List<Hero> { new Hero { HeroID = 1, Level = 30 }, new Hero { HeroID = 2, Level = 30 } };
        holder.GuildData.GuildID = Guid.NewGuid();
        account.GuildData.GuildID = Guid.NewGuid();
        var raiders = new GuildPointGuildDisplay { GuildID = account.GuildData.GuildID, GuildName = "Raiders", Reputation = 100 };
        var millers = new GuildPointGuildDisplay { GuildID = holder.GuildData.GuildID, GuildName = "Millers", Reputation = 300 };
        var mill = new GuildPointDisplay { PointID = 2300, OwnGuildID = holder.GuildData.GuildID, GuildName = "Millers", Icon = "2", Prosperity = 120,
            VisitGuildList = new System.Collections.Generic.List<GuildPointGuildDisplay>(), GuildDisplayList = new System.Collections.Generic.List<GuildPointGuildDisplay> { millers, raiders } };
        // First of the state's points, before a mill another test left.
        lock (GameSession.Server.State.GuildPoints) GameSession.Server.State.GuildPoints.Insert(0, mill);
        GameSession.EnterTown("raider");

        Player.Press(WindowManager.BottomButtonContent.BtnExplore);
        GuildPointItem marker = null;
        Assert.True(Player.RunUntil(() => (marker = Object.FindObjectOfType<GuildPointItem>()) != null && marker.gameObject.activeInHierarchy && !LoadManager.HasLoadingProgress));
        Assert.True(Player.PressWired(marker.gameObject));
        GuildPointWindow window = null;
        Assert.True(Player.RunUntil(() => (window = Object.FindObjectOfType<GuildPointWindow>()) != null && window.goEnattack.activeSelf));
        Assert.EndsWith("5", window.txtAttNum.text);
        // One more attack bought for the diamonds its confirm shows.
        Assert.True(Player.PressWired(window.btnBuyAttNum.gameObject));
        Assert.True(Player.PressWired(Object.FindObjectOfType<ConfirmPanel>().BtnConfirm));
        Assert.True(Player.RunUntil(() => window.txtAttNum.text.EndsWith("6")));
        Assert.Equal(50, account.RMB);

        Assert.True(Player.PressWired(window.btnAttack.gameObject));
        Assert.True(Player.RunUntil(() => window.attackView.defenders[0].txtName.text == "millkeeper"));
        Assert.True(Player.PressWired(window.attackView.defenders[0].btnAttack.gameObject));
        Assert.True(Player.PressWired(BattleTests.PlaceBothHeroes().BtnStart.gameObject));
        Assert.True(Player.RunUntil(() => Player.InScene("Battle") && GameControl.Instance != null && GameControl.Instance.LoadFinished));
        BattleTests.WinAndLeave(account);
        Assert.True(Player.RunUntil(() => Player.InScene("Zone") && WindowManager.IsWindowOpened(WindowType.GuildPointWindow)));
        Assert.Equal(200, raiders.Reputation);
        Assert.Equal(200, millers.Reputation);
        Assert.True(Assert.Single(account.GuildPointHistory).HasWin);
        // The reputation taken shows, the attacker's share up and the holder's down.
        GuildPointAccountContent taken = null;
        Assert.True(Player.RunUntil(() => (taken = Object.FindObjectOfType<GuildPointAccountContent>()) != null && taken.gameObject.activeInHierarchy));
        Assert.Equal("+1.00%", taken.txtSelfUpdate.text);
        Assert.Equal("2.00%", taken.txtOppDominance.text);
        WindowManager.CloseAllWindow();
    }

    // Members: the guild's detail lists its members, asked for from the server a page at a time, and the gamers asking
    // to join (the members hidden meanwhile); the leader manages the others but not itself: it makes a member governor, then
    // puts it out; it takes one gamer asking to join in, its row gone, and refuses another, sets the guild's announcement and
    // hands the guild to the new member, the rows showing both new titles.
    [Fact]
    public void TheGuildsDetailListsItsMembers()
    {
        GameSession.Start();
        var leader = NewGamer("guildleader");
        var member = NewGamer("guildmember");
        var guild = new GuildDetailDisplay { GuildID = Guid.NewGuid(), GuildName = "Tanners", Icon = "1", Level = 2, MemberNumber = 2, MaxMemberNumber = 30 };
        lock (GameSession.Server.State.Guilds) GameSession.Server.State.Guilds.Add(guild);
        leader.GuildData.GuildID = member.GuildData.GuildID = guild.GuildID;
        leader.GuildTitle = Title.Leader;
        member.GuildTitle = Title.Normal;
        var applicant = NewGamer("guildapplicant");
        applicant.GuildApplications.Add(guild.GuildID);
        var refused = NewGamer("guildrefused");
        refused.GuildApplications.Add(guild.GuildID);
        GameSession.EnterTown("guildleader");

        Assert.True(Player.PressWired(WindowManager.BottomButtonContent.BtnGuild.gameObject));
        AssociationWindow window = null;
        Assert.True(Player.RunUntil(() => (window = Object.FindObjectOfType<AssociationWindow>()) != null && GuildCache.Instance.MyGuildDetail != null
            && GuildCache.Instance.MyGuildGamer != null));
        Assert.True(Player.PressWired(window.btnGuildDetail.gameObject));
        GuildDetailContent detail = Object.FindObjectOfType<GuildDetailContent>();
        Assert.Equal("2/30", detail.txtMember.text);
        GuildPlayerItem[] rows = null;
        Assert.True(Player.RunUntil(() => (rows = detail.tabInfo.transOuter.GetItemList<GuildPlayerItem>().Where(each => each.gameObject.activeSelf).ToArray()).Length == 2));
        Assert.Equal(new[] { "guildleader", "guildmember" }, rows.Select(each => each.txtName.text).OrderBy(name => name));
        Assert.Equal(new[] { false, true }, rows.OrderBy(each => each.txtName.text).Select(each => each.BtnManage.activeSelf));
        Assert.True(Player.RunUntil(() => GuildCache.Instance.ListGuildApply.Exists(each => each.Name == "guildapplicant")));

        GuildPlayerItem managed = rows.First(each => each.txtName.text == "guildmember");
        Assert.True(Player.PressWired(managed.BtnManage));
        Assert.True(Player.PressWired(detail.tabInfo.PlayerMgrPanel.BtnGrowGovernor));
        Assert.True(Player.RunUntil(() => GuildCache.Instance.GetGamerDisplay(Guid.Parse(member.GamerID)).Title == Title.Governor));
        Assert.Equal(Title.Governor, member.GuildTitle);
        Assert.True(Player.PressWired(managed.BtnManage));
        Assert.True(Player.PressWired(detail.tabInfo.PlayerMgrPanel.BtnExpel));
        Assert.True(Player.RunUntil(() => GuildCache.Instance.GetGamerDisplay(Guid.Parse(member.GamerID)) == null));
        Assert.Equal(Guid.Empty, member.GuildData.GuildID);
        Assert.Equal(1, guild.MemberNumber);

        // The requests tab: one gamer asking is taken in, the other refused.
        Player.Press(detail.listTabs[1]);
        GuildPlayerApplyItem[] asking = null;
        Assert.True(Player.RunUntil(() => (asking = detail.tabApply.gridOuter.GetItemList<GuildPlayerApplyItem>().Where(each => each.gameObject.activeSelf).ToArray()).Length == 2));
        Assert.False(detail.tabInfo.gameObject.activeSelf);
        Assert.True(Player.PressWired(asking.First(each => each.avtarIcon.NameLabel.text == "guildapplicant").BtnAgree));
        Assert.True(Player.RunUntil(() => GuildCache.Instance.GetGamerDisplay(Guid.Parse(applicant.GamerID)) != null));
        Assert.Single(asking, each => each.gameObject.activeSelf);
        Assert.Equal(guild.GuildID, applicant.GuildData.GuildID);
        Assert.Equal(2, guild.MemberNumber);
        Assert.True(Player.PressWired(asking.First(each => each.avtarIcon.NameLabel.text == "guildrefused").BtnRefuse));
        Assert.True(Player.RunUntil(() => GuildCache.Instance.ListGuildApply.Count == 0));
        Assert.Empty(refused.GuildApplications);
        Assert.Equal(Guid.Empty, refused.GuildData.GuildID);

        // The manage panel's announcement, sent with its update button.
        Assert.True(Player.PressWired(detail.BtnGuildManager));
        detail.ManagerContent.txtAnnouncement.value = "Hides at dawn";
        Assert.True(Player.PressWired(detail.ManagerContent.BtnUpdate));
        Assert.True(Player.RunUntil(() => detail.txtAnnouncement.text == "Hides at dawn"));
        Assert.Equal("Hides at dawn", guild.Announcement);

        // The new member is made leader, once confirmed.
        Player.Press(detail.listTabs[0]);
        Assert.True(Player.RunUntil(() => (managed = detail.tabInfo.transOuter.GetItemList<GuildPlayerItem>().FirstOrDefault(each => each.gameObject.activeSelf && each.txtName.text == "guildapplicant")) != null));
        Assert.True(Player.PressWired(managed.BtnManage));
        Assert.True(Player.PressWired(detail.tabInfo.PlayerMgrPanel.BtnChangeLeader));
        Assert.True(Player.PressWired(Object.FindObjectOfType<ConfirmPanel>().BtnConfirm));
        Assert.True(Player.RunUntil(() => managed.txtTitle.text == GuildUIHelper.GetTitleText(Title.Leader) && detail.tabInfo.transOuter.GetItemList<GuildPlayerItem>()
            .Exists(each => each.txtName.text == "guildleader" && each.txtTitle.text == GuildUIHelper.GetTitleText(Title.Normal))));
        Assert.Equal(Title.Leader, applicant.GuildTitle);
        Assert.Equal(Title.Normal, leader.GuildTitle);
        WindowManager.CloseWindow(WindowType.Association);
    }

    // The activity hall's weekly share shares one of the gamer's heroes: its share card, with the gamer's name, is
    // captured to a picture for the platform, which is not here (off a phone), so no share is done and nothing is owed.
    [Fact]
    public void TheWeeklyShareCapturesAHerosCardForThePlatform()
    {
        GameSession.Start();
        var account = NewGamer("sharer");
        account.Heroes = new System.Collections.Generic.List<Hero> { new Hero { HeroID = 1, Level = 12 } };
        GameSession.EnterTown("sharer");
        string picture = Application.persistentDataPath + "/Screenshot.jpg";
        System.IO.File.Delete(picture);

        Assert.True(Player.PressWired(WindowManager.GamerInfoContent.leftBtnContent.BtnActivity.gameObject));
        ActivityHallContent hall = null;
        Assert.True(Player.RunUntil(() => (hall = Object.FindObjectOfType<ActivityHallContent>()) != null && hall.dicCacheTab.ContainsKey((int)ActivityTabType.InviteShare)));
        Player.Press(hall.dicCacheTab[(int)ActivityTabType.InviteShare].tabButton);
        ShareEveryWeekTab share = hall.shareEveryWeek;
        Assert.True(Player.RunUntil(() => share.shareBtn.gameObject.activeSelf));
        Assert.True(Player.PressWired(share.shareBtn.gameObject));
        Assert.True(Player.RunUntil(() => System.IO.File.Exists(picture) && !ShareManager.Instance.ShareUIRoot.gameObject.activeSelf));
        var card = ShareManager.Instance.ShareUIRoot.GetComponentInChildren<ShareGainHeroOrFashionPanel>(true);
        Assert.Equal("Knight", card.txtName.text);
        Assert.Equal("sharer", card.txtGamerName.text);
        Assert.Equal(0, LocalCache.Gamer.ShareRewardID);
        Assert.True(share.shareBtn.gameObject.activeSelf);
        WindowManager.CloseWindow(WindowType.ActivityHall);
    }

    // The activity hall's invite tab shows the gamer's own code; another gamer's code bound gives the invite reward;
    // a gamer who bound the gamer's own code earns the reward for one friend who came.
    [Fact]
    public void TheInviteTabShowsTheCodeAndBindsAnothers()
    {
        GameSession.Start();
        var inviter = NewGamer("inviter");
        var account = NewGamer("invitee");
        NewGamer("invitedbyinvitee").BoundShareCode = account.GamerID.Substring(0, 8);
        GameSession.EnterTown("invitee");
        int money = account.Money;
        int diamonds = account.RMB;

        Assert.True(Player.PressWired(WindowManager.GamerInfoContent.leftBtnContent.BtnActivity.gameObject));
        ActivityHallContent hall = null;
        Assert.True(Player.RunUntil(() => (hall = Object.FindObjectOfType<ActivityHallContent>()) != null && hall.dicCacheTab.ContainsKey((int)ActivityTabType.InviteFriends)));
        Player.Press(hall.dicCacheTab[(int)ActivityTabType.InviteFriends].tabButton);
        InviteFriendsTab invite = hall.InviteFriendTab;
        Assert.True(Player.RunUntil(() => invite.txtMyCode.text == account.GamerID.Substring(0, 8) && invite.inputCodeItemObj.activeSelf));
        invite.inputCodeLabel.value = inviter.GamerID.Substring(0, 8);
        Assert.True(Player.PressWired(invite.btnGetInviteReward.gameObject));
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.RMB == diamonds + 50 && !invite.inputCodeItemObj.activeSelf));
        Assert.Equal(inviter.GamerID.Substring(0, 8), account.BoundShareCode);
        Assert.Equal(diamonds + 50, account.RMB);

        InviteFriendsItem came = null;
        Assert.True(Player.RunUntil(() => (came = invite.GetComponentsInChildren<InviteFriendsItem>().FirstOrDefault(each => each.btnReward.gameObject.activeSelf)) != null));
        Assert.True(Player.PressWired(came.btnReward.gameObject));
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.Money == money + 1000 && came.spGetted.gameObject.activeSelf));
        Assert.Equal(money + 1000, account.Money);
        WindowManager.CloseWindow(WindowType.ActivityHall);
    }

    // Hiring: a copy's formation hires, from the world's list, a hero another gamer lent; the list drawn again for its
    // gold shows a hero lent since.
    [Fact]
    public void ACopysFormationHiresAHeroAnotherGamerLent()
    {
        GameSession.Start();
        NewGamer("worldlender").ShadowHeroes.Add(new ShadowHero { Hero = new Hero { HeroID = 2, Level = 20 }, RoleType = BasicRoleType.Attack });
        var account = NewGamer("hirer");
        account.Heroes = new System.Collections.Generic.List<Hero> { new Hero { HeroID = 1, Level = 12 } };
        account.Energy = 80;
        account.Money = 3000;
        FightWindow hub = GameModeTests.OpenFightHub("hirer");
        Assert.True(Player.PressWired(GameModeTests.Item(hub, FightActivityType.Copy).gameObject));
        Assert.True(Player.RunUntil(() => WindowManager.IsWindowOpened(WindowType.Copy)));
        Assert.True(Player.PressWired(Object.FindObjectOfType<CopyWinController>().MapItemOuter.GetComponentInChildren<CopyEnemyItem>().gameObject));
        Assert.True(Player.PressWired(Object.FindObjectOfType<CopyDetailContent>().EnterBtn));
        FormationWindow formation = null;
        Assert.True(Player.RunUntil(() => (formation = Object.FindObjectOfType<FormationWindow>()) != null && formation.btnHire.gameObject.activeSelf));

        Assert.True(Player.PressWired(formation.btnHire.gameObject));
        HireListItem item = null;
        Assert.True(Player.RunUntil(() => (item = formation.HireListCtx.gridOuter.GetItemList<HireListItem>().FirstOrDefault(each => each.gameObject.activeSelf
            && each.txtName.text == "worldlender")) != null));
        NewGamer("laterlender").ShadowHeroes.Add(new ShadowHero { Hero = new Hero { HeroID = 1, Level = 20 }, RoleType = BasicRoleType.Defense });
        Assert.True(Player.PressWired(formation.HireListCtx.btnConfirm.gameObject));
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.Money == 1000 && formation.HireListCtx.gridOuter.GetItemList<HireListItem>().Exists(each => each.gameObject.activeSelf
            && each.txtName.text == "laterlender")));
        Assert.Equal(1000, account.Money);
        Assert.True(Player.PressWired(item.btnHire.gameObject));
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.ShadowHeroData.HireHero != null));
        Assert.Equal(2, LocalCache.Gamer.ShadowHeroData.HireHero.Hero.HeroID);
        Assert.Equal(1, account.ShadowHeroData.HireTimes);
        WindowManager.CloseAllWindow();
    }

    // A gamer's follower has its button on the HUD, named from the follower table; a tap on it has the follower talk.
    [Fact]
    public void TheFollowersButtonShowsItAndItTalks()
    {
        GameSession.Start();
        var account = NewGamer("followed");
        account.FollowerData.FollowerList.Add(1);
        GameSession.EnterTown("followed");

        GamerInfoContent hud = WindowManager.GamerInfoContent;
        Assert.True(Player.RunUntil(() => hud.btnFollow.gameObject.activeSelf && hud.btnFollow.Text == "Pip"));
        // A tap closes an open bubble (the placeholder HUD shows its own until a window opens or closes); a tap with it
        // closed has the follower talk, its line written out a letter at a time in the bubble's colour.
        if (hud.bubbleObj.gameObject.activeSelf)
        {
            Assert.True(Player.PressWired(hud.btnFollow.gameObject));
            Assert.False(hud.bubbleObj.gameObject.activeSelf);
        }
        Assert.True(Player.RunUntil(() =>
        {
            if (!hud.bubbleObj.gameObject.activeSelf)
                Player.Press(hud.btnFollow);
            return hud.bubbleObj.gameObject.activeSelf && hud.txtBubble.text.Contains("Onward, to the tower!");
        }));
    }

    // A friend's challenge, sent from the friend's own client, is taken up: the fight's formation opens, the player's
    // start waits for the friend's, whose start begins the fight; the fight is won and the win taken, back in the town.
    [Fact]
    public void AFriendsChallengeIsTakenUpAndTheFightWon()
    {
        var account = NewGamer("challenged");
        var friend = NewGamer("dueller");
        foreach (GameServer.Account gamer in new[] { account, friend })
            if (gamer.Heroes.Count == 0) gamer.Heroes.AddRange(GameSession.Server.State.Find("tester").Heroes);
        GameSession.EnterTown("challenged");
        // The friend's client: a connection of its own, logged in; what the server sends it is read and let go.
        friend.Token = "dueller";
        using var friendClient = new System.Net.Sockets.TcpClient("127.0.0.1", GameSession.Server.TcpPort);
        new System.Threading.Thread(() => { try { friendClient.GetStream().CopyTo(System.IO.Stream.Null); } catch (Exception) { } }) { IsBackground = true }.Start();
        Action<GameRequestType, string[]> friendSends = (type, vars) =>
        {
            byte[] payload = Destiny.Framework.SerializationHelper.Serialize(new Destiny.Framework.RequestData { Type = (int)type, VarTable = vars.ToList() });
            byte[] frame = BitConverter.GetBytes(payload.Length + 8).Concat(new byte[4]).Concat(payload).ToArray();
            friendClient.GetStream().Write(frame, 0, frame.Length);
        };
        friendSends(GameRequestType.Login, new[] { friend.UserName, friend.Token });
        friendSends(GameRequestType.SocialFriendFight, new[] { friend.GamerID, account.GamerID, "Duel?" });

        ConfirmPanel challenge = null;
        Assert.True(Player.RunUntil(() => (challenge = Object.FindObjectOfType<ConfirmPanel>()) != null && challenge.BtnConfirm.activeSelf));
        Assert.True(Player.PressWired(challenge.BtnConfirm));
        FormationWindow formation = BattleTests.PlaceBothHeroes();
        Assert.Equal(account.FriendFight, LocalCache.CurrentFriendBattleUniqueID);
        // The player's start waits for the friend (its button off); the friend's starts the fight for both.
        Assert.True(Player.RunUntil(() => account.FriendFightGroup != null || !Player.PressWired(formation.BtnStart.gameObject)));
        Assert.True(Player.RunUntil(() => !formation.BtnStart.GetComponent<ButtonBase>().enabled));
        friendSends(GameRequestType.SocialFriendEnterFight, new[] { friend.GamerID, "1,2", "1", "0", "0", account.FriendFight, "0", "1" });
        Assert.True(Player.RunUntil(() => Player.InScene("Battle") && GameControl.Instance != null && GameControl.Instance.LoadFinished));
        Assert.Equal(BattleType.FriendPVP, BattleCache.GetInstance().BattleInfo.Type);
        Assert.Equal(friend.Battle, account.Battle);
        BattleTests.WinAndLeave(account);
        Assert.True(Player.RunUntil(Player.InTown));
    }

    internal static bool Shown(string message)
    {
        return Object.FindObjectsOfType<FixedMessage>().Any(each => each.transform.Find("UIRoot/Content").GetComponent<UILabel>().text.Contains(message));
    }

    // A gamer of its own in the server's state, before its first login.
    static GameServer.Account NewGamer(string userName)
    {
        GameServer.Account account = GameSession.NewGamer(userName);
        account.Level = 30;
        return account;
    }
}
