using System.Linq;
using Destiny.Game;
using UnityEngine;
using Xunit;

// The walking town: the zone map's town mark loads the town as a battle map, where the player's hero walks to the NPC
// the player presses and the NPC offers what he has (a word with him, or a casting at his side, ends a quest's objective,
// a riddle answered right a hidden quest). Home leaves the town for the tower, whose town button goes back
// to the town the player left; a logout there ends the town, and the next login comes to the tower.
[Collection("Engine")]
public class TownTests
{
    [Fact]
    public void TheTownMarkOpensTheWalkingTownWhereTheHeroWalksToTheNPCPressed()
    {
        GameServer.Account account = null;
        QuestTests.EnterTownAs("walker", gamer =>
        {
            account = gamer;
            if (gamer.Heroes.Count == 0) gamer.Heroes.Add(new Hero { HeroID = 1, Level = 12 });
            gamer.QuestData.ProgressList.Add(QuestTests.Progress(7100, new ProgressObjective { Code = "150:1", MaxStatus = 1 }));
            gamer.QuestData.ProgressList.Add(QuestTests.Progress(7101, new ProgressObjective { Code = "152:1", MaxStatus = 1 }));
        });
        NPCDialogueController harbour = EnterFirstTown(account);
        float entered = Time.realtimeSinceStartup;

        // The player presses the harbour master: the hero walks up to him and he offers his quests and his quest board.
        HeroController hero = (HeroController)UnitContainer.Instance.GetControllerFromCategory(FacadeCategoryEnum.Hero).Single();
        Vector3 start = hero.transform.position;
        Talk(harbour, "exclamation_yellow", "The harbour");
        Assert.True(Vector3.Distance(hero.transform.position, harbour.transform.position) < Vector3.Distance(start, harbour.transform.position));
        Assert.Contains(Object.FindObjectsOfType<BattleTalkItemUI>(), item => item.SpriteIcon.spriteName == "window");
        // A word with him is what a quest asked: its objective is done.
        BattleTalkItemUI word = Talk(harbour, "talk");
        Player.Press(word);
        Assert.True(Player.RunUntil(() => QuestHelper.IsQuestComplete(7100)));
        Assert.True(account.QuestData.ProgressList.Find(quest => quest.SourceID == 7100).HasComplete);
        // The lamp lit at his side (its bar run out) is what another quest asked: its objective is done. (Pressed once the
        // panel the word was chosen on has faded, as a fading panel's offers are those of before the word.)
        Assert.True(Player.RunUntil(() => word == null));
        Player.Press(Talk(harbour, "gear"));
        Assert.True(Player.RunUntil(() => QuestHelper.IsQuestComplete(7101)));
        Assert.True(account.QuestData.ProgressList.Find(quest => quest.SourceID == 7101).HasComplete);

        // Pip, met in the town, pressed, says his line (his story, started in story state), and once it is pressed comes
        // along: the gamer's follower, with its HUD button, walking behind the hero.
        PressNPC(UnitContainer.Instance.GetControllerByMobIDTag(21, "pip").Single());
        BubbleDialogueControl line = null;
        Assert.True(Player.RunUntil(() => (line = Object.FindObjectsOfType<BubbleDialogueControl>().FirstOrDefault(each => each.lblContent.text == "Take me along!")) != null));
        Player.Press(line);
        Assert.True(Player.RunUntil(() => account.FollowerData.FollowerList.Contains(1) && WindowManager.GamerInfoContent.btnFollow.Text == "Pip"));
        Assert.Single(UnitContainer.Instance.GetControllerFromCategory(FacadeCategoryEnum.Neutral).OfType<NPCFollowerController>());

        // The stranger's riddle (the town's choose dialogue), answered right, ends his hidden quest: its money is the gamer's.
        int money = LocalCache.Gamer.Money;
        Player.Press(Talk(NPC(14), "talk", "The harbour master"));
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.Money == money + 100));
        Assert.Contains(7111, account.QuestData.QuestHistory);

        // Home to the tower; its town button goes back to the town.
        Player.Press(WindowManager.BottomButtonContent.BtnHome);
        Assert.True(Player.RunUntil(Player.InTown));
        Assert.Equal(0, account.TownID);
        Assert.True(Player.RunUntil(() => WindowManager.BottomButtonContent.BtnPub.gameObject.activeInHierarchy));
        // A town is entered at most once in three seconds (BattleMessageControl.SendEnterTown).
        Assert.True(Player.RunUntil(() => Time.realtimeSinceStartup > entered + 3));
        Player.Press(WindowManager.BottomButtonContent.BtnPub);
        EnteredTown(account);

        // The setting window's logout there, and the next login reaches the tower with its HUD; the town's battle ran
        // on to its scene's end without being judged lost.
        Assert.True(Player.PressWired(WindowManager.BottomButtonContent.BtnSetting.gameObject));
        var window = Object.FindObjectOfType<SettingWindow>();
        Assert.True(Player.PressWired(window.transform.Find("InformationContent").GetComponent<InformationContent>().BtnLogOut.gameObject));
        Assert.True(Player.RunUntil(() => Player.InScene("FirstLoad")));
        GameSession.EnterTown("walker");
        Assert.Equal(0, BattleRuleManager.Instance.isWin);
    }

    // The quest board lists the town's drama quests; the one the player picks is guided to, and the harbour master
    // gives it. A box of the board, as many branch chains done as it asks, gives its reward.
    [Fact]
    public void ADramaQuestOfTheBoardIsTakenFromItsNPC()
    {
        GameServer.Account account = null;
        QuestTests.EnterTownAs("dramatist", gamer =>
        {
            account = gamer;
            if (gamer.Heroes.Count == 0) gamer.Heroes.Add(new Hero { HeroID = 1, Level = 12 });
            if (!gamer.QuestData.QuestHistory.Contains(104)) gamer.QuestData.QuestHistory.Add(104);
        });
        NPCDialogueController harbour = EnterFirstTown(account);
        int money = account.Money;
        BattleTalkItemUI window = Talk(harbour, "window");
        Player.Press(window);
        Assert.True(Player.RunUntil(() => WindowManager.IsWindowOpened(WindowType.DramaQuest)));
        DramaQuestListContent board = Object.FindObjectOfType<DramaQuestListContent>();
        Assert.Equal("First town", board.TownName.text);
        // One branch chain of the town done (the harbour cat's): the board's first box opens and gives its money.
        Assert.True(Player.PressWired(board.BoxList[0].gameObject));
        Assert.True(Player.RunUntil(() => DramaQuestHelper.IsDramaQuestRewardGetted(1, 1) && LocalCache.Gamer.Money == money + 200));
        Assert.Equal(money + 200, account.Money);
        Assert.Equal("box_on", board.BoxList[0].BoxSprite.spriteName);
        DramaQuestItem thief = null;
        Assert.True(Player.RunUntil(() => (thief = Object.FindObjectsOfType<DramaQuestItem>().FirstOrDefault(item => item.QuestNameLabel.text == "The harbour thief")) != null));
        Assert.Equal(QuestStatus.UnGet, thief.Status);
        Player.Press(thief);
        Assert.False(WindowManager.IsWindowOpened(WindowType.DramaQuest));
        Assert.True(DirectionManager.IsNPCGuiding(1));

        // Pressed once the panel the board was chosen on has faded.
        Assert.True(Player.RunUntil(() => window == null));
        Player.Press(Talk(harbour, "exclamation_yellow", "The harbour thief"));
        Assert.True(Player.RunUntil(() => account.QuestData.ProgressList.Exists(quest => quest.SourceID == 103) && QuestHelper.HasQuest(103)));
        Player.Press(WindowManager.BottomButtonContent.BtnHome);
        Assert.True(Player.RunUntil(Player.InTown));
    }

    // The gamers standing in the town walk in it: Aria walks where the server says she went; the player's own walk
    // reaches the server.
    [Fact]
    public void AGamerOfTheTownWalksWhereTheServerSaysSheWent()
    {
        GameServer.Account account = null;
        QuestTests.EnterTownAs("townsman", gamer => { account = gamer; if (gamer.Heroes.Count == 0) gamer.Heroes.Add(new Hero { HeroID = 1, Level = 12 }); });
        NPCDialogueController harbour = EnterFirstTown(account);
        OtherPlayerController aria = Object.FindObjectsOfType<OtherPlayerController>().Single();
        Assert.Equal("Aria", aria.GetGamerName());
        Assert.True(aria.gameObject.activeSelf);
        Vector3 start = aria.transform.position;
        GameSession.Server.Push(account, GameServer.Server.TownGamerMove("Aria", 0, start.x + 4, start.z));
        Assert.True(Player.RunUntil(() => aria.transform.position.x > start.x + 3.9f));

        // Pressed, Aria shows her panel, whose add-friend button asks her to be the player's friend.
        PressNPC(aria);
        OtherPlayerUI panel = null;
        Assert.True(Player.RunUntil(() => (panel = Object.FindObjectOfType<OtherPlayerUI>()) != null));
        Assert.Equal("Aria", panel.LabelName.text);
        Assert.True(Player.PressWired(panel.GoAddFriend));
        Assert.True(Player.RunUntil(() => account.FriendApplications.Contains(System.Guid.Parse(aria.GamerID))));

        PressNPC(harbour);
        Assert.True(Player.RunUntil(() => account.TownZ != 0));
        Player.Press(WindowManager.BottomButtonContent.BtnHome);
        Assert.True(Player.RunUntil(Player.InTown));
    }

    // From the tower, the zone map's mark of the first town.
    internal static NPCDialogueController EnterFirstTown(GameServer.Account account)
    {
        if (!WindowManager.BottomButtonContent.BtnExplore.gameObject.activeInHierarchy)
        {
            // Back from a town, the tower offers only its way back to where the hero stood: a new login has the zone map.
            string userName = LocalCache.Gamer.UserName;
            GameSession.LogOut();
            GameSession.EnterTown(userName);
        }
        Player.Press(WindowManager.BottomButtonContent.BtnExplore);
        MapMark mark = null;
        Assert.True(Player.RunUntil(() => Player.InScene("Zone") && !LoadManager.HasLoadingProgress
            && (mark = Object.FindObjectsOfType<MapMark>().FirstOrDefault(each => each.LablMapName.text == "First town")) != null));
        Assert.True(Player.PressWired(mark.gameObject));
        return EnteredTown(account);
    }

    // Presses the NPC on the map: the hero walks up to him, and he offers his talks (or does his one thing).
    internal static void PressNPC(Component npc)
    {
        Player.PressPointer(Camera.main.WorldToScreenPoint(npc.transform.position + Vector3.up));
        Player.ReleasePointer();
    }

    // The town's NPC of the NPC ID given.
    internal static NPCDialogueController NPC(int npcID)
    {
        NPCDialogueController npc = null;
        Assert.True(Player.RunUntil(() => (npc = Object.FindObjectsOfType<NPCDialogueController>().FirstOrDefault(each => each.NpcID == npcID)) != null));
        return npc;
    }

    // Presses the NPC on the map and waits for his offer with the icon (and text) given.
    internal static BattleTalkItemUI Talk(NPCDialogueController npc, string icon, string text = null)
    {
        PressNPC(npc);
        BattleTalkItemUI offer = null;
        Assert.True(Player.RunUntil(() => (offer = Object.FindObjectsOfType<BattleTalkItemUI>().FirstOrDefault(item => item.gameObject.activeInHierarchy
            && item.SpriteIcon.spriteName == icon && (text == null || item.LblDesc.text == text))) != null));
        return offer;
    }

    // The town loaded as its battle map: the player's hero and the town's NPC in it, the server holding the gamer there.
    internal static NPCDialogueController EnteredTown(GameServer.Account account)
    {
        Assert.True(Player.RunUntil(() => Player.InScene("Battle") && GameControl.Instance != null && GameControl.Instance.LoadFinished, 30));
        Assert.Equal(BattleType.Town, BattleCache.GetInstance().BattleInfo.Type);
        Assert.Equal(1, account.TownID);
        Assert.Single(UnitContainer.Instance.GetControllerFromCategory(FacadeCategoryEnum.Hero));
        NPCDialogueController harbour = NPC(1);
        Assert.True(Player.RunUntil(() => GameControl.Instance.state == GameState.Normal));
        return harbour;
    }
}
