using System.Collections.Generic;
using System.Linq;
using Destiny.Game;
using UnityEngine;
using Xunit;

// A copy's battle from the town: the formation shows the gamer's god, the battle scene loads, the heroes and the
// goblins fight it out on the frame loop, the result reaches the server (the copy's win counted, its energy taken) and
// the game goes back to the town.
[Collection("Engine")]
public class BattleTests
{
    [Fact]
    public void ACopyBattleIsFoughtToItsResultAndBackToTheTown()
    {
        // The HUD's Fight button, the hub's copy item, the chapter map's first copy, its detail's enter button.
        FightWindow hub = GameModeTests.OpenFightHub();
        GameServer.Account account = GameSession.Server.State.Find("tester");
        int results = account.BattleResults.Count;
        int energy = account.Energy;
        int wins = account.CopyHistoryList.Find(history => history.CopyID == 101)?.DailyWinTimes ?? 0;
        Assert.True(Player.PressWired(GameModeTests.Item(hub, FightActivityType.Copy).gameObject));
        Assert.True(Player.RunUntil(() => WindowManager.IsWindowOpened(WindowType.Copy)));
        Assert.True(Player.PressWired(Object.FindObjectOfType<CopyWinController>().MapItemOuter.GetComponentInChildren<CopyEnemyItem>().gameObject));
        Assert.True(Player.PressWired(Object.FindObjectOfType<CopyDetailContent>().EnterBtn));
        FormationWindow formation = null;
        Assert.True(Player.RunUntil(() => (formation = Object.FindObjectOfType<FormationWindow>()) != null && formation.GetComponentsInChildren<FormationHeroItem>().Length == 2
            && formation.heroListCtx.HeroItemClickEvent != null));
        // The team has no god: the gamer's first god is shown, with its stone configuration in use.
        Assert.True(Player.RunUntil(() => formation.formationCtx.txtPetConfigName.text.StartsWith("Thunder God")));
        // No hero placed: the start is refused and says why.
        Assert.True(Player.PressWired(formation.BtnStart.gameObject));
        FixedMessage message = Object.FindObjectOfType<FixedMessage>();
        Assert.Equal(TranslationHelper.GetClientText("FormationNoPeople"), message.transform.Find("UIRoot/Content").GetComponent<UILabel>().text);
        Assert.Null(account.Battle);
        foreach (FormationHeroItem hero in formation.GetComponentsInChildren<FormationHeroItem>())
            Assert.True(Player.PressWired(hero.gameObject));
        Assert.True(Player.PressWired(formation.BtnStart.gameObject));
        Assert.True(Player.RunUntil(() => Player.InScene("Battle") && GameControl.Instance != null && GameControl.Instance.LoadFinished));
        Assert.Equal(2, UnitContainer.Instance.GetControllerFromCategory(FacadeCategoryEnum.Hero).Count);
        MobController knight = UnitContainer.Instance.GetControllerFromCategory(FacadeCategoryEnum.Hero).Cast<MobController>().First(hero => hero.MobModel.mobID == 1);
        float start = knight.transform.position.z;
        // The goblins come on; the archer casts her skill on one.
        MobController archer = UnitContainer.Instance.GetControllerFromCategory(FacadeCategoryEnum.Hero).Cast<MobController>().First(hero => hero.MobModel.mobID == 2);
        Assert.True(Player.RunUntil(() => archer.GetSkill().HistoryTargets.Count > 0));
        Assert.Equal(FacadeCategoryEnum.Enemy, archer.GetSkill().HistoryTargets[0].Category);
        // The knight walks up to a goblin by himself and strikes it.
        Assert.True(Player.RunUntil(() => knight.State == MobActionState.Atk));
        Assert.True(knight.transform.position.z > start + 1);
        Assert.Equal(FacadeCategoryEnum.Enemy, knight.targetController[0].Category);
        Assert.True(Player.RunUntil(() => account.BattleResults.Count > results, 60));
        Assert.Equal(BattleResultStatus.Win, account.BattleResults.Last().Status);
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.Energy == energy - 6));
        Assert.Equal(wins + 1, CopyHelper.GetCopyHistory(101).DailyWinTimes);
        BattleExitUI exit = null;
        Assert.True(Player.RunUntil(() => (exit = Object.FindObjectOfType<BattleExitUI>()) != null && exit.GetComponent<ButtonBase>().PressFunc != null));
        Assert.NotNull(exit.GetComponentInParent<BattleRewardBoardUI>());
        UICamera.Notify(exit.gameObject, "OnPress", false);
        Assert.True(Player.RunUntil(Player.InTown));
    }

    // The goblins cut down both heroes: the battle is lost, the server takes the loss, and the lose screen leads back to the town.
    [Fact]
    public void ACopyBattleWhoseHeroesAllDieIsLost()
    {
        BattleHudTests.EnterCopyBattle();
        GameServer.Account account = GameSession.Server.State.Find("battlehud");
        int results = account.BattleResults.Count;
        foreach (MobController hero in UnitContainer.Instance.GetControllerFromCategory(FacadeCategoryEnum.Hero).Cast<MobController>().ToList())
            hero.AddjustHp(new BattleDamage { Damage = -hero.MobModel.GetAttribute(AttributeType.HitPoint) }, null);
        BattleLoseResultUI lose = null;
        Assert.True(Player.RunUntil(() => (lose = Object.FindObjectOfType<BattleLoseResultUI>()) != null));
        Assert.True(Player.RunUntil(() => account.BattleResults.Count > results));
        Assert.Equal(BattleResultStatus.Lose, account.BattleResults.Last().Status);
        Player.Press(lose.transform.Find("BtnExit"));
        Assert.True(Player.RunUntil(Player.InTown));
    }

    // A neutral unit that has run to the top and stays there counts once as escaped, however many turns the rule runs.
    [Fact]
    public void ANeutralUnitStayingAtTheTopCountsOnceAsEscaped()
    {
        MobController villager = new GameObject("Villager").AddComponent<MobController>();
        villager.transform.position = new Vector3(0, 0, 10);
        UnitContainer.Instance.AddControllerToCategory(villager, FacadeCategoryEnum.Neutral);
        RunTopRule rule = new RunTopRule { UnitType = FacadeCategoryEnum.Neutral };
        rule.Init(new BattleRuleCondition { CounterID = BattleRuleEnum.NPCRunTopCount, Number = 3, Parameter = 5 });
        BattleCache.GetInstance().CurrentRunMonsterAmount = 0;
        for (int turn = 0; turn < 3; turn++)
            rule.RunTurn();
        UnitContainer.Instance.DicController[(int)FacadeCategoryEnum.Neutral].Remove(villager);
        Object.Destroy(villager.gameObject);
        Assert.Equal(1, BattleCache.GetInstance().CurrentRunMonsterAmount);
    }

    // The magic circle takes a drag on itself as its one click: a release of the pointer elsewhere is no click.
    [Fact]
    public void TheMagicCircleCountsOnlyADragOnItselfAsItsClick()
    {
        BattleRuleMagicController circle = new GameObject("MagicCircle").AddComponent<BattleRuleMagicController>();
        BattleCache.GetInstance().RuleCorrectCount = 0;
        circle.OnEvent(BattleFacade.GetInstance(), new BattleEvent(BattleEventEnum.RELEASE));
        int afterRelease = BattleCache.GetInstance().RuleCorrectCount;
        circle.OnEvent(BattleFacade.GetInstance(), new BattleEvent(BattleEventEnum.DRAG, Vector3.zero, Vector3.zero, "MagicCircle"));
        Object.DestroyImmediate(circle.gameObject);
        Assert.Equal(0, afterRelease);
        Assert.Equal(1, BattleCache.GetInstance().RuleCorrectCount);
    }

    // A hit's reaction tints the unit and shakes it to and fro, and leaves it where it stood, its colour white again.
    [Fact]
    public void AHitsShakeLeavesTheUnitWhereItStood()
    {
        GameObject unit = new GameObject("Struck");
        unit.transform.position = new Vector3(1, 0, 2);
        GameObject skin = new GameObject("Skin");
        skin.transform.parent = unit.transform;
        Material material = skin.AddComponent<SkinnedMeshRenderer>().material;
        unit.AddComponent<OnHit>();
        Assert.True(Player.RunUntil(() => unit.GetComponent<OnHit>() == null, 5));
        Vector3 end = unit.transform.position;
        Object.DestroyImmediate(unit);
        Assert.Equal(0f, Vector3.Distance(new Vector3(1, 0, 2), end), 3);
        Assert.Equal(1f, material.GetColor("_Color").g, 3);
    }

    // The rule's turn as the battle's executor runs it once the battle has loaded.
    class RunTopRule : BattleRuleRunTopUnit
    {
        public void RunTurn()
        {
            DoRule();
        }
    }

    // A toxic mist cast with no target starts at its caster and ends after its eight seconds, the battle going on.
    [Fact]
    public void AMistCastWithNoTargetStartsAtItsCasterAndEnds()
    {
        BattleHudTests.EnterCopyBattle();
        MobController knight = UnitContainer.Instance.GetControllerFromCategory(FacadeCategoryEnum.Hero).Cast<MobController>().First(hero => hero.MobModel.mobID == 1);
        // Effects are run by their handler's name, as the battle's effect table names them.
        typeof(FeiCuiMiWu).Assembly.GetType("Destiny.Game.AddMono").GetMethod("ApplyBattleEffect")
            .Invoke(null, new object[] { new BattleActionInstance { CasterUnit = knight }, null, new List<string> { "FeiCuiMiWu", "9001", "1" } });
        FeiCuiMiWu mist = Object.FindObjectOfType<FeiCuiMiWu>();
        Assert.Equal(knight.transform.position, mist.transform.position);
        Assert.True(Player.RunUntil(() => mist == null));
        // The heroes win the fight by themselves; the win board's exit leads back to the town.
        Assert.True(Player.RunUntil(() => GameSession.Server.State.Find("battlehud").Battle == null, 60));
        BattleExitUI exit = null;
        Assert.True(Player.RunUntil(() => (exit = Object.FindObjectOfType<BattleExitUI>()) != null && exit.GetComponent<ButtonBase>().PressFunc != null));
        UICamera.Notify(exit.gameObject, "OnPress", false);
        Assert.True(Player.RunUntil(Player.InTown));
    }

    // A unit grown by one status goes back to its size on a scale of 1 from another status, the grown one being the only one left.
    [Fact]
    public void AScaleOfOneBringsAUnitGrownByItsOnlyStatusBackToItsSize()
    {
        BattleHudTests.EnterCopyBattle();
        MobController knight = UnitContainer.Instance.GetControllerFromCategory(FacadeCategoryEnum.Hero).Cast<MobController>().First(hero => hero.MobModel.mobID == 1);
        float size = knight.transform.localScale.x;
        MobScaleController scale = knight.gameObject.AddComponent<MobScaleController>();
        scale.SetData(2f, 9001);
        Assert.True(Player.RunUntil(() => knight.transform.localScale.x == size * 2));
        scale.SetData(1f, 9002);
        Assert.True(Player.RunUntil(() => scale == null));
        Assert.Equal(size, knight.transform.localScale.x);
        WinAndLeave(GameSession.Server.State.Find("battlehud"));
        Assert.True(Player.RunUntil(Player.InTown));
    }

    // Units around a centre unit are taken by their gap to the centre's edge: a big caster six away from the knight is
    // out of a two-wide range around him (6 - 3 - 0.5), whatever the caster's own size.
    [Fact]
    public void AnAreaAroundAUnitIsMeasuredFromThatUnitsEdge()
    {
        BattleHudTests.EnterCopyBattle();
        MobController knight = UnitContainer.Instance.GetControllerFromCategory(FacadeCategoryEnum.Hero).Cast<MobController>().First(hero => hero.MobModel.mobID == 1);
        MobController archer = UnitContainer.Instance.GetControllerFromCategory(FacadeCategoryEnum.Hero).Cast<MobController>().First(hero => hero.MobModel.mobID == 2);
        archer.MobModel.radius = 3f;
        archer.transform.position = knight.transform.position + new Vector3(0, 0, 6);
        List<MobController> targets = new List<MobController> { knight };
        SelectTargetsByTargetInRange.ApplyBattleEffect(new BattleActionInstance { CasterUnit = archer }, targets, new List<string> { "4" });
        Assert.Equal(new[] { knight }, targets);
        WinAndLeave(GameSession.Server.State.Find("battlehud"));
        Assert.True(Player.RunUntil(Player.InTown));
    }

    // The battle's enemies cut down: the win reaches the server, and the win board's exit is pressed.
    internal static void WinAndLeave(GameServer.Account account)
    {
        int results = account.BattleResults.Count;
        foreach (MobController enemy in UnitContainer.Instance.GetControllerFromCategory(FacadeCategoryEnum.Enemy).Cast<MobController>().ToList())
            enemy.AddjustHp(new BattleDamage { Damage = -enemy.MobModel.GetAttribute(AttributeType.HitPoint) }, null);
        Assert.True(Player.RunUntil(() => account.BattleResults.Count > results));
        Assert.Equal(BattleResultStatus.Win, account.BattleResults.Last().Status);
        BattleExitUI exit = null;
        Assert.True(Player.RunUntil(() => (exit = Object.FindObjectOfType<BattleExitUI>()) != null && exit.GetComponent<ButtonBase>().PressFunc != null));
        UICamera.Notify(exit.gameObject, "OnPress", false);
    }

    // The formation window, once it lists the gamer's two heroes, with both of them placed.
    public static FormationWindow PlaceBothHeroes()
    {
        FormationWindow formation = null;
        Assert.True(Player.RunUntil(() => (formation = Object.FindObjectOfType<FormationWindow>()) != null && formation.GetComponentsInChildren<FormationHeroItem>().Length == 2
            && formation.heroListCtx.HeroItemClickEvent != null));
        foreach (FormationHeroItem hero in formation.GetComponentsInChildren<FormationHeroItem>())
            Assert.True(Player.PressWired(hero.gameObject));
        return formation;
    }
}
