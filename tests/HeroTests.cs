using System.Linq;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;
using Xunit;

// Heroes, hero groups, gods and MoJing crystals, from the HUD's hero, god and MoJing buttons, each with the tester's heroes and items on a player
// of its own (the actions change the player state).
[Collection("Engine")]
public class HeroTests
{
    // A created gamer holding what the tester holds (in the town when it logs in).
    static GameServer.Account PlayerLikeTester(string userName)
    {
        GameServer.Account account = GameSession.NewGamer(userName);
        GameServer.Account tester = GameSession.Server.State.Find("tester");
        account.Level = tester.Level;
        // Without the Archer, whose fragments the tester holds.
        account.Heroes = tester.Heroes.FindAll(hero => hero.HeroID != 2).ConvertAll(hero => hero.NewClone());
        account.Items = tester.Items.ConvertAll(item => new Item(item.ItemID, item.Number));
        account.HeroData = SerializationHelper.Deserialize<GamerHeroData>(SerializationHelper.Serialize(tester.HeroData));
        return account;
    }

    // The hero list offers the hero whose fragments are all there; forging it uses them up and lists it as owned;
    // the window's return button closes it.
    [Fact]
    public void ForgingAHeroFromItsFragmentsListsItAsOwned()
    {
        GameServer.Account account = PlayerLikeTester("hero");
        GameSession.EnterTown(account.UserName, "secret");
        Assert.True(Player.PressWired(UnityEngine.Object.FindObjectOfType<SystemButtonContent>().BtnHero.gameObject));
        HeroList list = null;
        HeroItem archer = null;
        Assert.True(Player.RunUntil(() => (archer = (list = UnityEngine.Object.FindObjectOfType<HeroWindowController>()?.listHeroContent.HeroListComponent)?
            .GridOuter.GetItemList<HeroItem>().FirstOrDefault(item => item.HeroID == 2)) != null));
        Assert.Equal("10/10", archer.FragmentTxt.text);

        Player.Press(archer);
        Assert.True(Player.PressWired(UnityEngine.Object.FindObjectOfType<ConfirmPanel>().BtnConfirm));
        Assert.True(Player.RunUntil(() => list.GridOuter.GetItemList<HeroItem>().Any(item => item.HeroID == 2 && item.HeroData.UIType == HeroUIType.Normal)));
        Assert.Contains(account.Heroes, hero => hero.HeroID == 2 && hero.Level == 1);
        Assert.DoesNotContain(account.Items, item => item.ItemID == 2002);

        // The window opened (its opening animation ran Initialize): its return button closes it.
        Assert.True(Player.RunUntil(() => UnityEngine.Object.FindObjectOfType<HeroWindowController>().IsOpened));
        Assert.True(Player.PressWired(WindowManager.ReturnButton));
        Assert.True(Player.RunUntil(() => UnityEngine.Object.FindObjectOfType<HeroWindowController>() == null));
        GameSession.LogOut();
    }

    // The hero's detail feeds it exp food: a press eats the one potion and the hero rises a level there, the release
    // sends what was eaten, and the server keeps the hero's new level and takes the food.
    [Fact]
    public void FeedingAHeroExpFoodRaisesItsLevel()
    {
        GameServer.Account account = PlayerLikeTester("feed");
        Hero knight = account.Heroes.Single(hero => hero.HeroID == 1);
        knight.Level = 10;
        knight.Exp = 225;
        account.Items.Add(new Item(601, 1));
        GameSession.EnterTown(account.UserName, "secret");
        HeroDetailContent detail = OpenHeroDetail(1);
        Assert.Equal("10", detail.DetailInfo.TxtLevel.text);
        Assert.True(Player.PressWired(detail.FoodBtn));
        HeroEatFoodItem potion = detail.HeroUseFoodContent.GetComponentsInChildren<HeroEatFoodItem>().Single();
        Assert.Equal("50", potion.ExpLabel.text);

        UICamera.Notify(potion.gameObject, "OnPress", true);
        Assert.Equal("11", detail.DetailInfo.TxtLevel.text);
        UICamera.Notify(potion.gameObject, "OnPress", false);
        // The paid food, then the gain, come back in one answer: the list, rebuilt on the gain, offers no potion.
        Assert.True(Player.RunUntil(() => ItemHelper.GetItemNumber(LocalCache.Gamer.ItemList, 601) == 0));
        Assert.Empty(detail.HeroUseFoodContent.GetComponentsInChildren<HeroEatFoodItem>());
        Assert.Equal(new[] { 11, 275 }, new[] { HeroHelper.GetHero(LocalCache.Gamer, 1).Level, HeroHelper.GetHero(LocalCache.Gamer, 1).Exp });
        Assert.Equal(new[] { 11, 275 }, new[] { knight.Level, knight.Exp });
        Assert.DoesNotContain(account.Items, each => each.ItemID == 601);
        GameSession.LogOut();
    }

    // Held on the potions, the hero eats until its level meets the gamer's; what it ate is sent once, and the
    // release sends nothing more.
    [Fact]
    public void HoldingFoodUpToTheLevelCapFeedsItOnce()
    {
        GameServer.Account account = PlayerLikeTester("feedcap");
        Hero knight = account.Heroes.Single(hero => hero.HeroID == 1);
        knight.Level = 10;
        knight.Exp = 225;
        account.Items.Add(new Item(601, 5));
        GameSession.EnterTown(account.UserName, "secret");
        HeroDetailContent detail = OpenHeroDetail(1);
        Assert.True(Player.PressWired(detail.FoodBtn));
        HeroEatFoodItem potion = detail.HeroUseFoodContent.GetComponentsInChildren<HeroEatFoodItem>().Single();

        UICamera.Notify(potion.gameObject, "OnPress", true);
        Assert.True(Player.RunUntil(() => knight.Level == 12));
        UICamera.Notify(potion.gameObject, "OnPress", false);
        Player.RunUntil(() => ItemHelper.GetItemNumber(LocalCache.Gamer.ItemList, 601) < 2, 2f);
        Assert.Equal(2, ItemHelper.GetItemNumber(LocalCache.Gamer.ItemList, 601));
        Assert.Equal(new[] { 12, 375 }, new[] { knight.Level, knight.Exp });
        GameSession.LogOut();
    }

    // Equipping: the detail's weapon opens its equipment detail, whose change tab offers the bag's better blade;
    // confirmed, the hero wears it and the sword it replaces goes to the bag.
    [Fact]
    public void ChangingAHerosWeaponForTheBagsPutsItOn()
    {
        GameServer.Account account = PlayerLikeTester("equip");
        account.Heroes.Single(hero => hero.HeroID == 1).EquipList.Add(new Equip(911, EquipPosition.Weapon));
        account.Items.Add(new Item(2200, 1));
        GameSession.EnterTown(account.UserName, "secret");
        HeroDetailContent detail = OpenHeroDetail(1);
        HeroDetailEquip weapon = detail.DetailInfo.EquipList.Single(slot => slot.Position == EquipPosition.Weapon);
        Assert.True(Player.RunUntil(() => weapon.HeroEquipItem.OnItemClick != null));
        Player.Press(weapon.HeroEquipItem);
        HeroEquipDetailContent equipDetail = UnityEngine.Object.FindObjectOfType<HeroWindowController>().EquipDetailContent;
        Assert.Equal("Iron sword", equipDetail.TxtName.text);
        EquipChangeListItem blade = equipDetail.ChangeDetail.GetComponentsInChildren<EquipChangeListItem>().Single(item => item.ItemID == 2200);

        Assert.True(Player.PressWired(blade.gameObject));
        Assert.True(Player.PressWired(UnityEngine.Object.FindObjectOfType<EquipChangePanel>().btnConfirm));
        Assert.True(Player.RunUntil(() => equipDetail.TxtName.text == "Knight's blade"));
        Assert.Equal(2200, HeroHelper.GetHero(LocalCache.Gamer, 1).EquipList.Single().ItemID);
        Assert.Equal(2200, account.Heroes.Single(hero => hero.HeroID == 1).EquipList.Single().ItemID);
        Assert.Contains(account.Items, item => item.ItemID == 911);
        Assert.DoesNotContain(account.Items, item => item.ItemID == 2200);
        GameSession.LogOut();
    }

    // The HUD's hero button, then, once the window has opened, the owned hero's item in the list: its detail, filled.
    static HeroDetailContent OpenHeroDetail(int heroID)
    {
        Assert.True(Player.PressWired(UnityEngine.Object.FindObjectOfType<SystemButtonContent>().BtnHero.gameObject));
        HeroWindowController window = null;
        HeroItem item = null;
        Assert.True(Player.RunUntil(() => (item = (window = UnityEngine.Object.FindObjectOfType<HeroWindowController>())?.listHeroContent.HeroListComponent
            .GridOuter.GetItemList<HeroItem>().FirstOrDefault(each => each.HeroID == heroID)) != null && window.IsOpened));
        Player.Press(item);
        HeroDetailContent detail = window.HeroDetailContent;
        Assert.True(Player.RunUntil(() => detail.DetailInfo.TxtLevel.text != string.Empty && detail.listResetTabs.Any(tab => tab.Checked)));
        return detail;
    }

    // Fashion: the hero detail's fashion button opens the hero's fashions, its own look in the middle; the list dragged
    // to the fashion held shows the fashion's model, and its wear button pressed, the hero wears it: its detail, opened
    // again, shows its level and weapon on the fashion's model.
    [Fact]
    public void WearingAFashionDraggedToChangesTheHerosLook()
    {
        GameServer.Account account = PlayerLikeTester("fashion");
        account.HeroData.FashionList.Add(new Fashion { HeroID = 1, FashionID = 1 });
        Hero held = account.Heroes.Single(hero => hero.HeroID == 1);
        // A list of its own (the clone shares the tester's).
        held.EquipList = new System.Collections.Generic.List<Equip> { new Equip(911, EquipPosition.Weapon) };
        GameSession.EnterTown(account.UserName, "secret");
        HeroDetailContent detail = OpenHeroDetail(1);
        Assert.True(Player.PressWired(detail.btnFashion.gameObject));
        HeroFashionContent fashions = UnityEngine.Object.FindObjectOfType<HeroFashionContent>();
        HeroFashionItem own = null;
        Assert.True(Player.RunUntil(() => (own = fashions.listCacheItems.FirstOrDefault(item => item.FashionID == 0)) != null && fashions.itemCenter.centeredObject == own.gameObject));
        // The list has settled (centred again on the worn look a tenth of a second after it opened).
        float settled = Time.realtimeSinceStartup + 0.5f;
        Player.RunUntil(() => Time.realtimeSinceStartup > settled);

        Player.DragList(own, new Vector2(-fashions.gridOuter.cellWidth, 0));
        HeroFashionItem knight = fashions.listCacheItems.Single(item => item.FashionID == 1);
        Assert.Equal(knight.gameObject, fashions.itemCenter.centeredObject);
        Assert.StartsWith(KnightFashionModel, fashions.HeroModelParent.GetChild(0).name);
        Assert.True(Player.PressWired(knight.btnWear.gameObject));
        Assert.True(Player.RunUntil(() => HeroHelper.GetHero(LocalCache.Gamer, 1).FashionID == 1));
        Assert.Equal(1, held.FashionID);
        Assert.StartsWith(KnightFashionModel, detail.BaseInfo.HeroModelParent.GetChild(0).name);

        // Once the window has opened (its list shown again if it opened late), back to the list and out to the town;
        // the hero's detail opened again.
        HeroWindowController window = UnityEngine.Object.FindObjectOfType<HeroWindowController>();
        Assert.True(Player.RunUntil(() => window.IsOpened));
        for (int press = 0; press < 2 && window.ShowType != 1; press++)
            Assert.True(Player.PressWired(WindowManager.ReturnButton));
        Assert.True(Player.PressWired(WindowManager.ReturnButton));
        Assert.True(Player.RunUntil(() => UnityEngine.Object.FindObjectOfType<HeroWindowController>() == null));
        detail = OpenHeroDetail(1);
        Assert.Equal(held.Level.ToString(), detail.DetailInfo.TxtLevel.text);
        Assert.Equal(911, detail.DetailInfo.EquipList.Single(slot => slot.Position == EquipPosition.Weapon).equipData.ItemID);
        Assert.StartsWith(KnightFashionModel, detail.BaseInfo.HeroModelParent.GetChild(0).name);
        GameSession.LogOut();
    }

    // The name of fashion 1's model as the preview builds it from its model row's path (its copies named after it).
    const string KnightFashionModel = "Knight_Model";

    // Skills: the hero detail's skills tab opens an ability's detail, whose advance tab advances it to the next
    // rarity's ability for the money and the book it shows.
    [Fact]
    public void AdvancingAHerosAbilityTakesTheMoneyAndBookShown()
    {
        GameServer.Account account = PlayerLikeTester("skill");
        account.Heroes.Single(hero => hero.HeroID == 1).AbilityList = new System.Collections.Generic.List<Ability>
            { new Ability { AbilityID = 7200, Level = 1, Order = 1, LearnType = AbilityLearnType.Book } };
        account.Items.Add(new Item(7202, 1));
        int money = account.Money = 500;
        GameSession.EnterTown(account.UserName, "secret");
        HeroDetailContent detail = OpenHeroDetail(1);
        Player.Press(detail.listTabs[1]);
        HeroAbilityItem bash = null;
        Assert.True(Player.RunUntil(() => (bash = detail.GetComponentsInChildren<HeroAbilityItem>().FirstOrDefault()) != null));
        Assert.True(Player.PressWired(bash.gameObject));
        HeroSkillDetailContent skill = UnityEngine.Object.FindObjectOfType<HeroSkillDetailContent>();
        Assert.Equal("200", skill.tabAdvanced.btnConfirm.txtCost.text);
        Assert.Equal(7202, skill.tabAdvanced.listCostItem[0].matItem.ItemID);

        Assert.True(Player.PressWired(skill.tabAdvanced.btnConfirm.gameObject));
        Assert.True(Player.RunUntil(() => HeroHelper.GetHero(LocalCache.Gamer, 1).AbilityList.Single().AbilityID == 7201));
        Assert.Equal(money - 200, account.Money);
        Assert.DoesNotContain(account.Items, item => item.ItemID == 7202);
        GameSession.LogOut();
    }

    // The hero detail's star board raises the hero's stars; its notice switch turns the hero's notices off; the
    // server keeps it and the client says so.
    [Fact]
    public void TurningAHerosNoticesOffIsKept()
    {
        GameServer.Account account = PlayerLikeTester("notice");
        // The Knight's life chart a rank short of its last, and 8 of its fragments.
        Hero knight = account.Heroes.Single(hero => hero.HeroID == 1);
        knight.LifeChartLevel = 1;
        account.Items.Add(new Item(2003, 8));
        int money = account.Money = 1500;
        GameSession.EnterTown(account.UserName, "secret");
        HeroDetailContent detail = OpenHeroDetail(1);
        Assert.True(detail.listResetTabs[0].Checked);

        // The star board's button: the last rank, a star more, for 5 fragments and 1000 money; the star-up panel shows
        // and the summary, at the last rank, offers the 3 fragments left for 5 omens fragments each.
        HeroStarBoard stars = detail.SummaryContent.StarBoard;
        Assert.Equal(Vector3.one, detail.RedPointSummary.transform.localScale);
        Player.Press(stars.BtnUpgrade);
        HeroExchangerBoard exchange = detail.SummaryContent.exchangeBoard;
        Assert.True(Player.RunUntil(() => exchange.gameObject.activeInHierarchy));
        Assert.True(Player.RunUntil(() => detail.RedPointSummary.transform.localScale == Vector3.zero));
        Assert.Equal("1", stars.TxtStar.text);
        // The star-up panel lights his one star and goes, letting later notices show.
        HeroStarUpContent starUp = UnityEngine.Object.FindObjectOfType<HeroStarUpContent>();
        Assert.Equal(1, starUp.listStars.Count(star => star.gameObject.activeSelf));
        Assert.True(Player.RunUntil(() => !starUp.gameObject.activeSelf && !LocalCache.IsMsgContentDisplay));
        Assert.Equal(new[] { 2, 1, money - 1000 }, new[] { knight.LifeChartLevel, knight.StarLevel, account.Money });

        // All exchanged, they are gone for 15.
        Assert.True(Player.PressWired(exchange.btnExchangeAll.gameObject));
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.OmnesFragment == 15 && exchange.txtNumber.text == "0"));
        Assert.Equal(15, account.OmnesFragment);
        Assert.DoesNotContain(account.Items, item => item.ItemID == 2003);

        Player.Press(detail.listResetTabs[1]);
        Assert.True(Player.RunUntil(() => HeroHelper.GetHero(LocalCache.Gamer, 1).IgnoreNotice));
        Assert.True(account.Heroes.Single(hero => hero.HeroID == 1).IgnoreNotice);
        Assert.Contains(UnityEngine.Object.FindObjectsOfType<FixedMessage>(),
            message => message.transform.Find("UIRoot/Content").GetComponent<UILabel>().text == TranslationHelper.Translate("Msg_YGBYXTS"));

        // Back at the window's list, his item shows the new star.
        Assert.True(Player.PressWired(WindowManager.ReturnButton));
        HeroItem item = UnityEngine.Object.FindObjectOfType<HeroWindowController>().listHeroContent.HeroListComponent.GridOuter.GetItemList<HeroItem>().Single(each => each.HeroID == 1);
        Assert.True(Player.RunUntil(() => item.gameObject.activeInHierarchy));
        Assert.Equal("1", item.heroContentItem.StarTxt.text);
        GameSession.LogOut();
    }

    // The star board's button with fewer fragments than the next rank takes is refused; nothing is taken.
    [Fact]
    public void RaisingAHerosStarsShortOfFragmentsIsRefused()
    {
        GameServer.Account account = PlayerLikeTester("star-short");
        account.Items.Add(new Item(2003, 1));
        GameSession.EnterTown(account.UserName, "secret");
        Player.Press(OpenHeroDetail(1).SummaryContent.StarBoard.BtnUpgrade);
        Assert.True(Player.RunUntil(() => SocialTests.Shown(TranslationHelper.Translate("GameExceptionType_HeroPieceNotEnough"))));
        Assert.Equal(new[] { 0, 1 }, new[] { account.Heroes.Single(hero => hero.HeroID == 1).LifeChartLevel, account.Items.Single(item => item.ItemID == 2003).Number });
        GameSession.LogOut();
    }

    // A hero short of fragments is not offered for forging; its item shows how many there are and a
    // press opens its detail instead.
    [Fact]
    public void AHeroShortOfFragmentsOpensItsDetailInstead()
    {
        GameServer.Account account = PlayerLikeTester("hero-short");
        account.Items.Find(item => item.ItemID == 2002).Number = 5;
        GameSession.EnterTown(account.UserName, "secret");
        Assert.True(Player.PressWired(UnityEngine.Object.FindObjectOfType<SystemButtonContent>().BtnHero.gameObject));
        HeroWindowController window = null;
        HeroItem archer = null;
        Assert.True(Player.RunUntil(() => (archer = (window = UnityEngine.Object.FindObjectOfType<HeroWindowController>())?.listHeroContent.HeroListComponent
            .GridOuter.GetItemList<HeroItem>().FirstOrDefault(item => item.HeroID == 2)) != null));
        Assert.Equal("5/10", archer.FragmentTxt.text);
        Assert.True(archer.BtnUnGetObj.activeSelf);

        Player.Press(archer);
        Assert.True(window.HeroDetailContent.gameObject.activeSelf);
        Assert.Null(UnityEngine.Object.FindObjectOfType<ConfirmPanel>());
        Assert.DoesNotContain(account.Heroes, hero => hero.HeroID == 2);
        GameSession.LogOut();
    }

    // The hero window's group list; the hero chosen for a group's slot in its editor stays in the group when
    // the editor closes.
    [Fact]
    public void AHeroSetInAGroupStaysInIt()
    {
        GameServer.Account account = PlayerLikeTester("group");
        GameSession.EnterTown(account.UserName, "secret");
        Assert.True(Player.PressWired(UnityEngine.Object.FindObjectOfType<SystemButtonContent>().BtnHero.gameObject));
        HeroGroupItem group = null;
        Assert.True(Player.RunUntil(() => (group = UnityEngine.Object.FindObjectOfType<HeroWindowController>()?.listGroupContent
            .GetComponentsInChildren<HeroGroupItem>().FirstOrDefault(each => each.txtName.text == "Vanguard")) != null));
        Assert.True(Player.PressWired(group.listPositions[0].gameObject));
        HeroGroupSetContent editor = UnityEngine.Object.FindObjectOfType<HeroGroupSetContent>();
        FormationHeroItem knight = editor.gridHeroOuter.GetComponentsInChildren<FormationHeroItem>().First(hero => hero.HeroID == 1);

        Assert.True(Player.PressWired(knight.gameObject));
        Player.Press(editor.transform.Find("Close"));
        Assert.True(Player.RunUntil(() => group.listPositions[0].HeroID == 1));
        Assert.Equal(new[] { 1, 0, 0, 0, 0 }, account.GroupList.Single(each => each.GroupID == 1).HeroList);
        GameSession.LogOut();
    }

    // The god window shows the god whose unlock items are all there; unlocking it uses them up and shows it at
    // level 1, feeding it god food raises it a level, and choosing its second stone configuration puts that in use.
    [Fact]
    public void AGodUnlockedWithItsItemsRisesALevelOnGodFood()
    {
        GameServer.Account account = PlayerLikeTester("god");
        account.PetData.StoneFragmentList.Add(new StoneFragment { StoneID = 1300, Number = 1 });
        account.Money = 25000;
        account.RMB = 200;
        GameSession.EnterTown(account.UserName, "secret");
        Assert.True(Player.PressWired(UnityEngine.Object.FindObjectOfType<SystemButtonContent>().BtnGod.gameObject));
        GodDetailContent detail = null;
        Assert.True(Player.RunUntil(() => (detail = UnityEngine.Object.FindObjectOfType<GodWindowController>()?.GodDetailContent)?.GodNameLabel.text == "Frost God"));
        Assert.True(detail.boardLocked.btnUnlock.gameObject.activeSelf);
        // The locked god's page shows its comment count on its comment button.
        Assert.True(Player.RunUntil(() => detail.LockedTabContent.btnComment.txtNum.text == "0"));

        Assert.True(Player.PressWired(detail.boardLocked.btnUnlock.gameObject));
        Assert.True(Player.RunUntil(() => detail.LevelLabel.text == "1"));
        Assert.False(detail.boardLocked.gameObject.activeSelf);
        Assert.Contains(account.PetData.PetList, pet => pet.PetID == 2);
        Assert.DoesNotContain(account.Items, item => item.ItemID == 3002);
        // The unlocked god's stone page (tab 0) shows again.
        Assert.True(Player.RunUntil(() => detail.SkillTabContent.gameObject.activeInHierarchy));

        Assert.True(Player.PressWired(detail.levelUpAnm.gameObject));
        GodLevelDetailContent levelUp = UnityEngine.Object.FindObjectOfType<GodLevelDetailContent>();
        Assert.Equal("5", levelUp.txtGodFood.text);
        Assert.True(Player.PressWired(levelUp.btnLevelUP.gameObject));
        Assert.True(Player.RunUntil(() => detail.LevelLabel.text == "2"));
        Assert.Equal(2, account.PetData.PetList.Single(pet => pet.PetID == 2).Level);
        Assert.DoesNotContain(account.Items, item => item.ItemID == 778);

        // The god came with two stone configurations: the second, chosen, is the one in use.
        GodSkillSetItem second = detail.setBoard.listSetItem[1];
        Assert.False(second.spLocked.gameObject.activeSelf);
        Assert.Equal("50", detail.setBoard.listSetItem[2].txtCost.text);
        Assert.True(Player.PressWired(second.btnChoose.gameObject));
        Assert.True(Player.RunUntil(() => second.spChecked.transform.localScale == Vector3.one));
        Assert.Equal(1, account.PetData.PetList.Single(pet => pet.PetID == 2).CurrentConfig);

        // The stone page's empty slot offers the stone held: pressed, it goes on that slot of the configuration in use.
        Assert.True(Player.PressWired(detail.SkillTabContent.ListSkillItem1.Single().GodSkillItem.gameObject));
        GodSkillDetailContent stones = UnityEngine.Object.FindObjectOfType<GodSkillDetailContent>();
        Assert.True(Player.PressWired(stones.listOpenItem.Single(item => item.stoneID == 1300).gameObject));
        Assert.True(Player.RunUntil(() => detail.SkillTabContent.ListSkillItem1.Single().StoneID == 1300));
        Assert.Contains(account.PetData.PetList.Single(pet => pet.PetID == 2).ConfigList[1].StoneList, stone => stone.Position == 1 && stone.StoneID == 1300);

        // The rune page (tab 1) lists the suit's rune; made from its panel, it takes the stones and money shown.
        Player.Press(detail.listTabs[1]);
        GodRuneItem runeItem = null;
        Assert.True(Player.RunUntil(() => (runeItem = UnityEngine.Object.FindObjectOfType<GodRuneItem>()) != null));
        Assert.Equal("Frost Rune", runeItem.txtName.text);
        Assert.True(Player.PressWired(runeItem.gameObject));
        GodRuneDetailContent runePanel = UnityEngine.Object.FindObjectOfType<GodRuneDetailContent>();
        Assert.Equal("[00FF00]10[-]/10", runePanel.txtCost.text);
        Assert.True(Player.PressWired(runePanel.BtnUpgrade.gameObject));
        Assert.True(Player.RunUntil(() => runeItem.txtLevel.text.StartsWith("1")));
        Assert.Equal(1, account.PetData.PetList.Single(pet => pet.PetID == 2).RuneSuitList.Single().RuneList.Single().Level);
        Assert.DoesNotContain(account.Items, item => item.ItemID == 3101);
        Assert.Equal(5000, account.Money);

        // Reset from the stone page, confirmed for the 200 diamonds shown, the god is back at level 1 and the food of
        // the level it showed (50 experience) comes back.
        Player.Press(detail.listTabs[0]);
        Assert.True(Player.PressWired(detail.SkillTabContent.btnLevelReset.gameObject));
        GodLevelResetContent reset = UnityEngine.Object.FindObjectOfType<GodLevelResetContent>();
        Assert.Equal("50", reset.txtFetishNum.text);
        Assert.Equal("200", reset.BtnSure.txtCost.text);
        Assert.True(Player.PressWired(reset.BtnSure.gameObject));
        PressConfirm();
        Assert.True(Player.RunUntil(() => detail.LevelLabel.text == "1"));
        Assert.Equal(5, account.Items.Single(item => item.ItemID == 778).Number);
        Assert.Equal(0, account.RMB);
        GameSession.LogOut();
    }

    // A god's stone dragged and let go over nothing leaves no place-holder among its slots.
    [Fact]
    public void AGodStoneLetGoOverNothingLeavesItsGridAsItWas()
    {
        GameServer.Account account = PlayerLikeTester("godstone");
        account.PetData.PetList.Add(GameServer.Server.NewPet(2));
        GameSession.EnterTown(account.UserName, "secret");
        Assert.True(Player.PressWired(UnityEngine.Object.FindObjectOfType<SystemButtonContent>().BtnGod.gameObject));
        GodDetailContent detail = null;
        Assert.True(Player.RunUntil(() => (detail = UnityEngine.Object.FindObjectOfType<GodWindowController>()?.GodDetailContent)?.SkillTabContent.gameObject.activeInHierarchy == true));
        GodStoneItem stone = detail.SkillTabContent.ListSkillItem1.Single();
        // The stone has started (its Start wires its skill icon's click).
        Assert.True(Player.RunUntil(() => stone.GodSkillItem.OnStoneClick != null));
        int slots = stone.transform.parent.childCount;

        UICamera.Notify(stone.gameObject, "OnDragStart", null);
        UICamera.Notify(stone.gameObject, "OnDragEnd", null);
        Assert.Equal(slots, stone.transform.parent.childCount);
        GameSession.LogOut();
    }

    // The MoJing manager opens on the first hero with the bag's crystals; one equipped from its detail view
    // goes on the hero's slot of its kind and leaves the bag; a second one put on that slot sends the first back, and
    // taken off it returns to the bag.
    [Fact]
    public void EquippingACrystalPutsItOnTheHero()
    {
        GameServer.Account account = PlayerLikeTester("mojing");
        var second = new MoJing { UniqueID = System.Guid.NewGuid(), MoJingID = 5001, Level = 1 };
        account.HeroData.MoJingList.Add(second);
        // The Knight's own PvP setup (the clone shares the tester's), and the diamonds for the bag's extend.
        account.Heroes.Single(hero => hero.HeroID == 1).MoJingConfigList = new System.Collections.Generic.List<MoJingConfig> { new MoJingConfig { Type = MoJingConfigType.PvP } };
        account.RMB = 50;
        GameSession.EnterTown(account.UserName, "secret");
        MoJingManageContent manage = OpenMoJingManager();
        MoJingDetailContent detail = OpenMoJingDetail(manage, account.HeroData.MoJingList[0].UniqueID);
        Assert.Equal("Ruby", detail.txtTitle.text);
        Assert.True(Player.PressWired(detail.suitBoard.btnEquip.gameObject));
        Assert.True(Player.RunUntil(() => manage.listHeroMojingItem.First(item => item.Type == MoJingType.One).mMojing?.MoJingID == 5001));
        Assert.Equal(new[] { second }, account.HeroData.MoJingList);
        Assert.Contains(account.WornMoJing["1/" + (int)MoJingConfigType.Normal], moJing => moJing.MoJingID == 5001);

        detail = OpenMoJingDetail(manage, second.UniqueID);
        Assert.True(Player.PressWired(detail.suitBoard.btnExchange.gameObject));
        Assert.True(Player.RunUntil(() => manage.listHeroMojingItem.First(item => item.Type == MoJingType.One).mMojing?.UniqueID == second.UniqueID));
        Assert.Equal(new[] { second }, account.WornMoJing["1/" + (int)MoJingConfigType.Normal]);
        Assert.DoesNotContain(LocalCache.Gamer.HeroData.MoJingList, moJing => moJing.UniqueID == second.UniqueID);
        Assert.Single(LocalCache.Gamer.HeroData.MoJingList);

        // A new login's hero wears it still, and the manager shows it on the slot.
        GameSession.LogOut();
        GameSession.EnterTown(account.UserName, "secret");
        Assert.Equal(new[] { second.UniqueID }, HeroHelper.GetHero(LocalCache.Gamer, 1).MoJingList_PvE.Select(moJing => moJing.UniqueID));
        manage = OpenMoJingManager();
        MojingItem slot = manage.listHeroMojingItem.First(item => item.Type == MoJingType.One);
        Assert.Equal(second.UniqueID, slot.mMojing?.UniqueID);

        // Taken off from the worn crystal's detail, it goes back to the bag.
        Assert.True(Player.PressWired(slot.mojingIcon.gameObject));
        Assert.True(Player.PressWired(slot.btnDetail.gameObject));
        detail = UnityEngine.Object.FindObjectOfType<MoJingDetailContent>();
        Assert.True(Player.PressWired(detail.suitBoard.btnUnEquip.gameObject));
        Assert.True(Player.RunUntil(() => slot.mMojing == null));
        Assert.Equal(2, LocalCache.Gamer.HeroData.MoJingList.Count);
        Assert.Contains(second, account.HeroData.MoJingList);

        // The bag's extend, confirmed for the 50 diamonds shown, gives it 5 more places.
        Assert.True(Player.PressWired(manage.BtnExtend));
        PressConfirm();
        Assert.True(Player.RunUntil(() => manage.txtBagSpace.text == "2/55"));
        Assert.Equal(0, account.RMB);

        // The PvP setup's switch, confirmed, puts the Knight's PvP crystals in effect.
        Assert.True(Player.PressWired(manage.tabPvpSet.gameObject));
        MoJingSetChoosePanel choose = UnityEngine.Object.FindObjectOfType<MoJingSetChoosePanel>();
        Assert.True(Player.PressWired(choose.btnConfirm.gameObject));
        Assert.True(Player.RunUntil(() => HeroHelper.GetHero(LocalCache.Gamer, 1).MoJingConfigList.Single().IsEffect));
        Assert.True(account.Heroes.Single(hero => hero.HeroID == 1).MoJingConfigList.Single().IsEffect);
        GameSession.LogOut();
    }

    // The crystal's detail upgrades it for the money its button shows.
    [Fact]
    public void UpgradingACrystalCostsTheMoneyShown()
    {
        GameServer.Account account = PlayerLikeTester("mojing-up");
        int money = account.Money = 500;
        account.RMB = 30;
        var keen = new MoJing { UniqueID = System.Guid.NewGuid(), MoJingID = 5001, Level = 1, PrefixIDList = { 5101 } };
        // Two ruby shards out of times: one at its time (the panel's countdown ends up to a second early), one with an
        // hour left.
        var passing = new MoJing { UniqueID = System.Guid.NewGuid(), MoJingID = 5002, Level = 1, ExpiredTime = System.DateTime.Now };
        var shard = new MoJing { UniqueID = System.Guid.NewGuid(), MoJingID = 5002, Level = 1, ExpiredTime = System.DateTime.Now.AddHours(1) };
        account.HeroData.MoJingList.AddRange(new[] { keen, passing, shard });
        GameSession.EnterTown(account.UserName, "secret");
        MoJingDetailContent detail = OpenMoJingDetail(OpenMoJingManager(), account.HeroData.MoJingList[0].UniqueID);
        Assert.Equal("100", detail.suitBoard.btnStrength.txtCost.text);

        Assert.True(Player.PressWired(detail.suitBoard.btnStrength.gameObject));
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.HeroData.MoJingList[0].Level == 2));
        Assert.Equal(money - 100, LocalCache.Gamer.Money);
        Assert.Equal(money - 100, account.Money);

        // The change tab: the bag's other ruby, given up after the confirm for the 20 diamonds its button shows, leaves
        // its prefix as a set to choose; the set chosen is the crystal's.
        Player.Press(detail.listTabs[1]);
        MoJingDetailChangeBoard change = detail.changeBoard;

        // A shard out of times, pressed in its list, shows its charge panel: the one past its time is gone once its
        // countdown ends; the other is charged again for the 10 diamonds shown.
        Assert.True(Player.PressWired(ChangeListItem(change, passing).gameObject));
        Assert.True(Player.RunUntil(() => !LocalCache.Gamer.HeroData.MoJingList.Exists(moJing => moJing.UniqueID == passing.UniqueID)
            && UnityEngine.Object.FindObjectOfType<MoJingChargeEnergyContent>() == null));
        Assert.DoesNotContain(account.HeroData.MoJingList, moJing => moJing.UniqueID == passing.UniqueID);
        Assert.True(Player.PressWired(ChangeListItem(change, shard).gameObject));
        MoJingChargeEnergyContent charge = UnityEngine.Object.FindObjectOfType<MoJingChargeEnergyContent>();
        Assert.Equal("10", charge.btnEnergy.txtCost.text);
        Assert.True(Player.PressWired(charge.btnEnergy.gameObject));
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.HeroData.MoJingList.Exists(moJing => moJing.UniqueID == shard.UniqueID && moJing.MaterialTimes == 3)));
        Assert.Equal(20, account.RMB);

        MoJingBreakItem givenUp = ChangeListItem(change, keen);
        Assert.True(Player.PressWired(givenUp.gameObject));
        Assert.Equal("20", change.btnChange.txtCost.text);
        Assert.True(Player.PressWired(change.btnChange.gameObject));
        Assert.True(Player.PressWired(change.BreakConfirmPanel.btnConfirm.gameObject));
        Assert.True(Player.RunUntil(() => change.listAttItem[1].HasPrefixAtt));
        Assert.Equal("Keen", change.listAttItem[1].listPrefixLabel[0].text);
        Assert.Equal(0, account.RMB);
        Assert.DoesNotContain(keen.UniqueID, account.HeroData.MoJingList.Select(moJing => moJing.UniqueID));
        Assert.True(Player.PressWired(change.listAttItem[1].gameObject));
        Assert.True(Player.PressWired(change.btnConfirm.gameObject));
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.HeroData.MoJingList[0].PrefixIDList.SequenceEqual(new[] { 5101 })));
        Assert.Equal(new[] { 5101 }, account.HeroData.MoJingList[0].PrefixIDList);
        GameSession.LogOut();
    }

    // The crystal's detail sells it, after the confirm, for the price it shows.
    [Fact]
    public void SellingACrystalGivesThePriceShown()
    {
        GameServer.Account account = PlayerLikeTester("mojing-sell");
        int money = account.Money;
        GameSession.EnterTown(account.UserName, "secret");
        MoJingDetailContent detail = OpenMoJingDetail(OpenMoJingManager(), account.HeroData.MoJingList[0].UniqueID);
        Assert.Equal("50", detail.suitBoard.txtSellGain.text);

        Assert.True(Player.PressWired(detail.suitBoard.btnSell.gameObject));
        Assert.True(Player.PressWired(detail.suitBoard.DestroyConfirmPanel.btnConfirm.gameObject));
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.HeroData.MoJingList.Count == 0));
        Assert.Equal(money + 50, LocalCache.Gamer.Money);
        Assert.Empty(account.HeroData.MoJingList);
        GameSession.LogOut();
    }

    // Forging: the manager's forge takes the four rubies picked and gives one new ruby for the money it shows.
    [Fact]
    public void ForgingFourCrystalsGivesANewOne()
    {
        GameServer.Account account = PlayerLikeTester("mojing-forge");
        for (int i = 0; i < 3; i++) account.HeroData.MoJingList.Add(new MoJing { UniqueID = System.Guid.NewGuid(), MoJingID = 5001, Level = 1 });
        var rubies = account.HeroData.MoJingList.ToList();
        int money = account.Money = 500;
        GameSession.EnterTown(account.UserName, "secret");
        MoJingManageContent manage = OpenMoJingManager();
        Assert.True(Player.PressWired(manage.btnForge.gameObject));
        MoJingForgeContent forge = UnityEngine.Object.FindObjectOfType<MoJingForgeContent>();
        MoJingForgeListItem[] items = null;
        Assert.True(Player.RunUntil(() => (items = forge.GetComponentsInChildren<MoJingForgeListItem>().Where(item => item.myMojing != null).ToArray()).Length == 4));
        foreach (MoJingForgeListItem item in items) Assert.True(Player.PressWired(item.gameObject));
        Assert.Equal("300", forge.btnForge.txtCost.text);

        Assert.True(Player.PressWired(forge.btnForge.gameObject));
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.HeroData.MoJingList.Count == 1));
        Assert.DoesNotContain(LocalCache.Gamer.HeroData.MoJingList, moJing => rubies.Exists(ruby => ruby.UniqueID == moJing.UniqueID));
        Assert.Equal(5001, account.HeroData.MoJingList.Single().MoJingID);
        Assert.Equal(money - 300, account.Money);
        GameSession.LogOut();
    }

    // The crystal's item in the detail's change list, once it shows.
    static MoJingBreakItem ChangeListItem(MoJingDetailChangeBoard change, MoJing moJing)
    {
        MoJingBreakItem item = null;
        Assert.True(Player.RunUntil(() => (item = change.GetComponentsInChildren<MoJingBreakItem>().FirstOrDefault(each => each.MoJingUniqueID == moJing.UniqueID.ToString())) != null));
        return item;
    }

    // The confirm panel's confirm, once the panel shows.
    static void PressConfirm()
    {
        ConfirmPanel confirm = null;
        Assert.True(Player.RunUntil(() => (confirm = UnityEngine.Object.FindObjectOfType<ConfirmPanel>()) != null && confirm.gameObject.activeInHierarchy));
        Assert.True(Player.PressWired(confirm.BtnConfirm));
    }

    // The HUD's MoJing button: the manager, on the first hero, listing the bag's crystals.
    static MoJingManageContent OpenMoJingManager()
    {
        Assert.True(Player.PressWired(UnityEngine.Object.FindObjectOfType<SystemButtonContent>().btnMoJing.gameObject));
        MoJingManageContent manage = null;
        Assert.True(Player.RunUntil(() => (manage = UnityEngine.Object.FindObjectOfType<MoJingManageContent>()) != null && manage.positionBoard.onClickAction != null
            && manage.positionBoard.gridOuter.GetItemList<MoJingListItem>().Any(item => item.myMojing != null)));
        Assert.Equal("Knight", manage.txtHeroName.text);
        return manage;
    }

    // The bag's crystal pressed in the manager's list: its detail.
    static MoJingDetailContent OpenMoJingDetail(MoJingManageContent manage, System.Guid uniqueID)
    {
        MoJingListItem item = null;
        Assert.True(Player.RunUntil(() => (item = manage.positionBoard.gridOuter.GetItemList<MoJingListItem>().FirstOrDefault(each => each.myMojing?.UniqueID == uniqueID)) != null));
        Player.Press(item);
        return UnityEngine.Object.FindObjectOfType<MoJingDetailContent>();
    }
}
