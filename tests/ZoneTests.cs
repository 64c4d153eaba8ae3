using System.Linq;
using UnityEngine;
using Xunit;

// The HUD's explore button (its click bound by the HUD's prefab) leaves the tower for the zone map, which shows
// its towns; the home button goes back to the tower. The Goblin fort's mark, pressed while its quest is held, walks the
// party there and investigates the town: the quest's objective to investigate it is done. The map's chest, pressed,
// gives what it holds, once. The ferryman, tapped on the map, opens his talk panel: his word heard and his lamp lit there
// complete the quests' objectives to find him and to cast at him; his escort, refused, is offered again, and started, its
// battle won on the way, ends in its reward and its objective done.
[Collection("Engine")]
public class ZoneTests
{
    [Fact]
    public void TheExploreButtonOpensTheZoneMapAndHomeGoesBack()
    {
        GameServer.Account explorer = null;
        QuestTests.EnterTownAs("explorer", account =>
        {
            (explorer = account).QuestData.ProgressList.Add(QuestTests.Progress(301, new Destiny.Game.ProgressObjective { Code = "190:2", MaxStatus = 1 }));
            account.QuestData.ProgressList.Add(QuestTests.Progress(7102, new Destiny.Game.ProgressObjective { Code = "151:21", MaxStatus = 1 }));
            account.QuestData.ProgressList.Add(QuestTests.Progress(7103, new Destiny.Game.ProgressObjective { Code = "152:21", MaxStatus = 1 }));
            account.QuestData.ProgressList.Add(QuestTests.Progress(7104, new Destiny.Game.ProgressObjective { Code = "153:1", MaxStatus = 1 }));
            account.Heroes.AddRange(GameSession.Server.State.Find("tester").Heroes);
        });
        SystemButtonContent hud = WindowManager.BottomButtonContent;
        Assert.True(hud.BtnExplore.gameObject.activeInHierarchy);
        Player.Press(hud.BtnExplore);
        Assert.True(Player.RunUntil(() => Player.InScene("Zone") && ZoneController.Instance != null && !LoadManager.HasLoadingProgress));
        Assert.True(Player.RunUntil(() => Object.FindObjectsOfType<MapMark>().Any(mark => mark.LablMapName.text == "First town")));
        Assert.True(Player.PressWired(Object.FindObjectsOfType<MapMark>().Single(mark => mark.TownSource.TownID == 2).gameObject));
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.QuestList.Single(quest => quest.SourceID == 301).ObjectiveList[0].IsComplete, 15f));
        Assert.True(explorer.QuestData.ProgressList.Single(quest => quest.SourceID == 301).ObjectiveList[0].IsComplete);
        // The drifted chest, pressed on the map, opens and gives its money.
        ZoneMapChest chest = Object.FindObjectOfType<ZoneMapChest>();
        int money = LocalCache.Gamer.Money;
        Player.Press(chest);
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.Money == money + 150 && chest.Effect_Open.activeSelf));
        Assert.Equal(new[] { 1 }, explorer.RewardedMapChestList);
        // Pressed again, the opened chest asks nothing: no refusal is shown.
        Player.Press(chest);
        Assert.False(Player.RunUntil(() => Object.FindObjectsOfType<FixedMessage>().Any(message => message.IsPlaying), 2f));
        MapNPC ferryman = Object.FindObjectsOfType<MapNPC>().Single(npc => npc.NPCID == 21);
        MapTalkItem[] Tap()
        {
            Player.PressPointer(Camera.main.WorldToScreenPoint(ferryman.transform.position));
            Player.ReleasePointer();
            return Object.FindObjectOfType<MapTalkContent>()?.TableContent.GetComponentsInChildren<MapTalkItem>();
        }
        // The escort's rows: refuse, then start with both heroes; tapped at his battle, it is fought, and he walks on.
        Assert.True(Player.PressWired(Tap()[1].gameObject));
        Assert.True(Player.PressWired(Tap()[0].gameObject));
        Assert.True(Player.PressWired(BattleTests.PlaceBothHeroes().BtnStart.gameObject));
        Assert.True(Player.RunUntil(() => ferryman.GuardState == NPCGuardState.WaitBattle, 15f));
        Tap();
        Assert.True(Player.RunUntil(() => Player.InScene("Battle")));
        Assert.True(Player.RunUntil(() => Player.InScene("Zone") && !LoadManager.HasLoadingProgress, 60f));
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.Money == money + 350 && LocalCache.CurrentNPCGuardData == null, 15f));
        Assert.True(LocalCache.Gamer.QuestList.Single(quest => quest.SourceID == 7104).ObjectiveList[0].IsComplete);
        // The ferryman's rows: the lamp's casting first, then his word; each tap opens the panel anew.
        ferryman = Object.FindObjectsOfType<MapNPC>().Single(npc => npc.NPCID == 21);
        foreach (int quest in new[] { 7103, 7102 })
        {
            Assert.True(Player.PressWired(Tap().First().gameObject));
            Assert.True(Player.RunUntil(() => LocalCache.Gamer.QuestList.Single(each => each.SourceID == quest).ObjectiveList[0].IsComplete, 15f));
        }

        Assert.True(Player.RunUntil(() => (hud = WindowManager.BottomButtonContent) != null && hud.BtnHome.gameObject.activeInHierarchy));
        Player.Press(hud.BtnHome);
        Assert.True(Player.RunUntil(Player.InTown));
    }
}
