using System.Linq;
using Destiny.Game;
using UnityEngine;
using Xunit;

// The red points the server's QueryRedPoint answer lights: the reputation reward lights the HUD's head; and the
// pop-ups a level-up brings.
[Collection("Engine")]
public class RedPointTests
{
    [Fact]
    public void TheServersRedPointLightsTheHudsHead()
    {
        GameSession.EnterTown("herald");
        Assert.True(BubbleManager.Instance.CheckNotify(NotifyType.Prestige_Reward));
        Assert.True(WindowManager.GamerInfoContent.headEffectObj.activeSelf);

        // A new player has nothing to collect.
        GameSession.EnterTown("plainhead");
        Assert.False(WindowManager.GamerInfoContent.headEffectObj.activeSelf);
    }

    // A guide quest's experience takes the gamer from level 12 to 13: the hero food prompt offers the formation's hero
    // the food that fills it for the new level, its upgrade feeds the hero at the server, then the level-up shows and
    // what the level unlocks, with a hand on its button.
    [Fact]
    public void ALevelUpOffersTheHeroesFoodAndShowsTheNewLevelAndWhatItUnlocks()
    {
        GameServer.Account account = null;
        QuestTests.EnterTownAs("climber", gamer =>
        {
            account = gamer;
            gamer.Exp = 340;
            gamer.Heroes.Add(new Hero { HeroID = 1, Level = 12, Exp = 330 });
            gamer.FormationList.Add(new Formation { Type = FormationType.Normal, HeroList = { 1 } });
            gamer.Items.Add(new Item(601, 3));
            gamer.AdventureGuideData.ProgressList.Add(QuestTests.Progress(201));
        });
        Assert.True(Player.PressWired(WindowManager.GamerInfoContent.leftBtnContent.btnAdventureGuide.gameObject));
        AdventureWindow window = null;
        Assert.True(Player.RunUntil(() => (window = Object.FindObjectOfType<AdventureWindow>()) != null && window.listQuestButton[0].GetEnable));
        Assert.True(Player.PressWired(window.listQuestButton[0].gameObject));

        HeroUpgradePrompt prompt = null;
        Assert.True(Player.RunUntil(() => (prompt = Object.FindObjectOfType<HeroUpgradePrompt>()) != null));
        Assert.Equal("13", WindowManager.GamerInfoContent.LevelTxt.text);
        Assert.Equal(1, prompt.ListHeroUI[0].heroContent.HeroData.HeroID);
        Assert.False(prompt.ListHeroUI[1].gameObject.activeSelf);
        Assert.Equal(new[] { 601, 3 }, new[] { prompt.ListItems[0].ItemID, prompt.ListItems[0].Item.Number });
        Assert.Null(Object.FindObjectOfType<GamerUpContent>());

        Assert.True(Player.PressWired(prompt.BtnUpgrade));
        Assert.True(Player.RunUntil(() => prompt.ListHeroUI[0].LblExp.text == "+125"));
        Hero hero = account.Heroes.Single(each => each.HeroID == 1);
        Assert.Equal(new[] { 13, 455 }, new[] { hero.Level, hero.Exp });
        Assert.DoesNotContain(account.Items, item => item.ItemID == 601);

        Player.Press(prompt.BtnConfirm.transform);
        GamerUpContent levelUp = null;
        Assert.True(Player.RunUntil(() => (levelUp = Object.FindObjectOfType<GamerUpContent>()) != null));
        Assert.Equal(new[] { "12", "13" }, new[] { levelUp.TxtLastLevel.text, levelUp.TxtLevel.text });

        // Level 13 unlocks the god's destiny order (the novice guide's level-up node): its pop-up, then a hand on the
        // god button until the button is pressed.
        SystemOpenContent unlocked = null;
        Assert.True(Player.RunUntil(() => (unlocked = Object.FindObjectOfType<SystemOpenContent>()) != null));
        Assert.Equal(new[] { "Destiny order", "Your god can change its destiny order." }, new[] { unlocked.txtName.text, unlocked.txtDesc.text });
        Assert.True(Player.RunUntil(() => !LocalCache.IsMsgContentDisplay && NoviceManager.Controller.CurrentNode == null));
        Transform god = WindowManager.BottomButtonContent.BtnGod.transform;
        Assert.True(Player.RunUntil(() => god.Find("UnlockGuide") != null && god.Find("UnlockGuide").gameObject.activeSelf));
        Assert.Equal(501, god.Find("UnlockGuide").GetComponent<UIPanel>().depth);
        WindowManager.CloseWindow(WindowType.AdventureGuide);
        Assert.True(Player.PressWired(god.gameObject));
        Assert.True(Player.RunUntil(() => god.Find("UnlockGuide") == null && WindowManager.IsWindowOpened(WindowType.Pet)));
        WindowManager.CloseAllWindow();
    }

    // Experience short of the next level raises no level-up.
    [Fact]
    public void ExperienceShortOfALevelShowsNoLevelUp()
    {
        QuestTests.EnterTownAs("stroller", gamer => gamer.AdventureGuideData.ProgressList.Add(QuestTests.Progress(201)));
        Assert.True(Player.PressWired(WindowManager.GamerInfoContent.leftBtnContent.btnAdventureGuide.gameObject));
        AdventureWindow window = null;
        Assert.True(Player.RunUntil(() => (window = Object.FindObjectOfType<AdventureWindow>()) != null && window.listQuestButton[0].GetEnable));
        Assert.True(Player.PressWired(window.listQuestButton[0].gameObject));
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.Exp == 60));
        Assert.Equal(12, LocalCache.Gamer.Level);
        Assert.DoesNotContain(UIManager.msgListener.listEffects, effect => effect != null && effect.Type == EffectAnimatorType.LevelUp);
        Assert.Null(Object.FindObjectOfType<GamerUpContent>());
        WindowManager.CloseWindow(WindowType.AdventureGuide);
    }
}
