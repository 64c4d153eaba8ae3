using System.Linq;
using Destiny.Game;
using UnityEngine;
using Xunit;

// The walking town: the zone map's town mark loads the town as a battle map, where the player's hero walks to the NPC
// the player presses; the harbour master's quest board opens the town's drama quests (J24). Home leaves the town for
// the tower, whose town button goes back to the town the player left.
[Collection("Engine")]
public class TownTests
{
    [Fact]
    public void TheTownMarkOpensTheWalkingTownWhoseNPCOpensItsDramaQuests()
    {
        GameServer.Account account = null;
        QuestTests.EnterTownAs("walker", gamer => { account = gamer; if (gamer.Heroes.Count == 0) gamer.Heroes.Add(new Hero { HeroID = 1, Level = 12 }); });
        Player.Press(WindowManager.BottomButtonContent.BtnExplore);
        MapMark mark = null;
        Assert.True(Player.RunUntil(() => Player.InScene("Zone") && !LoadManager.HasLoadingProgress
            && (mark = Object.FindObjectsOfType<MapMark>().FirstOrDefault(each => each.LablMapName.text == "First town")) != null));
        Assert.True(Player.PressWired(mark.gameObject));
        float entered = Time.realtimeSinceStartup;
        NPCDialogueController harbour = EnteredTown(account);

        // The player presses the harbour master: the hero walks up to him and he offers his quests and his quest board.
        HeroController hero = (HeroController)UnitContainer.Instance.GetControllerFromCategory(FacadeCategoryEnum.Hero).Single();
        Vector3 start = hero.transform.position;
        Player.PressPointer(Camera.main.WorldToScreenPoint(harbour.transform.position + Vector3.up));
        Player.ReleasePointer();
        BattleTalkItemUI board = null;
        Assert.True(Player.RunUntil(() => (board = Object.FindObjectsOfType<BattleTalkItemUI>().FirstOrDefault(item => item.SpriteIcon.spriteName == "window")) != null));
        Assert.True(Vector3.Distance(hero.transform.position, harbour.transform.position) < Vector3.Distance(start, harbour.transform.position));
        Assert.Contains(Object.FindObjectsOfType<BattleTalkItemUI>(), item => item.LblDesc.text == "The harbour" && item.SpriteIcon.spriteName == "exclamation_yellow");
        Player.Press(board);
        Assert.True(Player.RunUntil(() => WindowManager.IsWindowOpened(WindowType.DramaQuest)));
        DramaQuestListContent dramas = Object.FindObjectOfType<DramaQuestListContent>();
        Assert.Equal("First town", dramas.TownName.text);
        WindowManager.CloseAllWindow();

        // Home to the tower; its town button goes back to the town.
        Player.Press(WindowManager.BottomButtonContent.BtnHome);
        Assert.True(Player.RunUntil(Player.InTown));
        Assert.Equal(0, account.TownID);
        Assert.True(Player.RunUntil(() => WindowManager.BottomButtonContent.BtnPub.gameObject.activeInHierarchy));
        // A town is entered at most once in three seconds (BattleMessageControl.SendEnterTown).
        Assert.True(Player.RunUntil(() => Time.realtimeSinceStartup > entered + 3));
        Player.Press(WindowManager.BottomButtonContent.BtnPub);
        EnteredTown(account);
        Player.Press(WindowManager.BottomButtonContent.BtnHome);
        Assert.True(Player.RunUntil(Player.InTown));
    }

    // The town loaded as its battle map: the player's hero and the town's NPC in it, the server holding the gamer there.
    static NPCDialogueController EnteredTown(GameServer.Account account)
    {
        Assert.True(Player.RunUntil(() => Player.InScene("Battle") && GameControl.Instance != null && GameControl.Instance.LoadFinished, 30));
        Assert.Equal(BattleType.Town, BattleCache.GetInstance().BattleInfo.Type);
        Assert.Equal(1, account.TownID);
        Assert.Single(UnitContainer.Instance.GetControllerFromCategory(FacadeCategoryEnum.Hero));
        NPCDialogueController harbour = null;
        Assert.True(Player.RunUntil(() => (harbour = Object.FindObjectOfType<NPCDialogueController>()) != null && GameControl.Instance.state == GameState.Normal));
        Assert.Equal(1, harbour.NpcID);
        return harbour;
    }
}
