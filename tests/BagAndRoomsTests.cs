/*
 * Drives the running game from town through the player's own presses, against an in-process game
 * server whose account records each test seeds beforehand and reads back afterwards. Each test
 * starts a session, makes a level-30 account with six tower rooms unlocked, fills in its items or
 * room data, enters town and opens a room or HUD window. It then presses wired controls and polls
 * with Player.RunUntil until the screen and LocalCache show the outcome, and finally checks that
 * the server's account changed the same way. The helpers at the end share the steps for entering,
 * opening and closing rooms, and pressing in the bag. The xUnit "Engine" collection keeps these
 * tests from running in parallel with others in that collection.
 */
using System;
using System.Linq;
using Destiny.Game;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

// The bag, the tower's rooms and the wiki, each from the town the player's way.
[Collection("Engine")]
public class BagAndRoomsTests
{
    // The HUD bag button lists the gamer's items; a token's use panel uses them up on the server; a material shows its sources.
    [Fact]
    public void TheBagButtonListsTheItemsAndUsingOneReachesTheServer()
    {
        // The session starts before the account is made. All seeding happens before entering town,
        // so the client already has the seeded items when it arrives.
        GameSession.Start();
        // The account is the server's own record. Edits made to it before entering town are what
        // the client is given, and reading it after a press shows whether the server itself
        // changed, not just the screen.
        GameServer.Account account = NewGamer("bagger");
        // Three of item 701, which the use panel below names "Bread", and two of 501, the material
        // whose source panel reads "Iron".
        account.Items.Add(new Item(701, 3));
        account.Items.Add(new Item(501, 2));
        GameSession.EnterTown("bagger");

        // The press's result is asserted, so the test stops at the press itself when PressWired
        // reports false, rather than timing out later on a window that never appears.
        Assert.True(Player.PressWired(WindowManager.BottomButtonContent.BtnPackage.gameObject));
        PackageWindowController window = null;
        PackageItem bread = null;
        // The lambda assigns the outer locals while it polls. When RunUntil returns true, both
        // window and bread are set and non-null. On a timeout the assertion fails before either
        // null local is used. Items whose ItemData is null are skipped.
        Assert.True(Player.RunUntil(() => (window = Object.FindObjectOfType<PackageWindowController>()) != null
            && (bread = window.GetComponentsInChildren<PackageItem>().FirstOrDefault(each => each.ItemData != null && each.ItemData.ItemID == 701)) != null));
        Assert.Contains(window.GetComponentsInChildren<PackageItem>(), each => each.ItemData != null && each.ItemData.ItemID == 501);
        // A plain Press, not PressWired. The panel's name and count are read straight afterwards
        // without polling, so the use panel must fill in during the press.
        Player.Press(bread);
        Assert.Equal("Bread", window.UseFoodContent.TxtName.text);
        // "3" is the seeded count of 701, shown as text.
        Assert.Equal("3", window.UseFoodContent.TxtUseNumber.text);
        Assert.True(Player.PressWired(window.UseFoodContent.BtnUse));
        // Both conditions must hold at once: the client's count of 701 reaches 0 and the use panel
        // has hidden itself. The next check then requires that the server's list has no 701 entry
        // at all, not one with a zero count.
        Assert.True(Player.RunUntil(() => ItemHelper.GetItemNumber(LocalCache.Gamer.ItemList, 701) == 0 && !window.UseFoodContent.gameObject.activeSelf));
        Assert.DoesNotContain(account.Items, each => each.ItemID == 701);

        // A material shows where it is found.
        Player.Press(window.GetComponentsInChildren<PackageItem>().First(each => each.ItemData != null && each.ItemData.ItemID == 501));
        MaterialFromListContent from = null;
        // The same assign-while-polling pattern, this time waiting until the source panel both
        // exists and names 501's source "Iron".
        Assert.True(Player.RunUntil(() => (from = Object.FindObjectOfType<MaterialFromListContent>()) != null && from.SourceName.text == "Iron"));
        // The source panel and then the bag window are closed so that no window stays open into
        // the next test.
        from.Close(null);
        // Closing by WindowType closes the bag whichever of its inner panels was last shown.
        WindowManager.CloseWindow(WindowType.Package);
    }

    // A material's source, from the bag, leads to the copy that drops it.
    [Fact]
    public void AMaterialsSourceLeadsToTheCopyThatDropsIt()
    {
        GameSession.Start();
        GameServer.Account account = NewGamer("forager");
        account.Items.Add(new Item(502, 1));
        GameSession.EnterTown("forager");

        // Uses the shared helper to open the bag and press the single 502 seeded above.
        PressInTheBag(502);
        MaterialFromItem camp = null;
        // Waits for a source row whose battle place reads "Goblin Camp", the copy the material
        // comes from.
        Assert.True(Player.RunUntil(() => (camp = Object.FindObjectOfType<MaterialFromItem>()) != null && camp.PlaceBattle.text == "Goblin Camp"));
        Assert.True(Player.PressWired(camp.BtnGo.gameObject));
        // The copy detail is taken from UIManager.CopyDetailCtx and checked without polling, so
        // the Go press must show it at once.
        CopyDetailContent detail = UIManager.CopyDetailCtx;
        Assert.True(detail.gameObject.activeInHierarchy);
        Assert.Equal("Goblin Camp", detail.CopyNameLabel.text);
        // The copy detail is closed first and the bag after it, the reverse of the order in which
        // they opened.
        detail.Close();
        WindowManager.CloseWindow(WindowType.Package);
    }

    // The tower's smithy room shows the melting queues from the server; a finished queue's product goes to the bag.
    [Fact]
    public void TheSmithyRoomShowsTheMeltingQueuesAndAFinishedOneGivesItsProduct()
    {
        GameSession.Start();
        GameServer.Account account = NewGamer("smith");
        // Reserve 1 holds item 502 and finished a minute ago, so it should show as complete.
        // Reserve 2 has no item and no time, so it should show as idle.
        account.SmithyData.ReserveList.Add(new SmithyReserve { Index = 1, ItemID = 502, CompleteTime = DateTime.Now.AddMinutes(-1) });
        account.SmithyData.ReserveList.Add(new SmithyReserve { Index = 2 });
        // Rooms read data that plain EnterTown may not have yet, so the helper also asserts that
        // the query data arrived.
        EnterTownWithRoomData("smith");

        SmithyBuildingController smithy = OpenRoom<SmithyBuildingController>(TowerRoomType.Smithy);
        // The test expects list position 0 to show the reserve with Index 1 and position 1 to show
        // Index 2.
        SmithyForgingItem queue = smithy.MeltingContent.ListForgingItem[0];
        Assert.True(Player.RunUntil(() => queue.CompleteObj.activeSelf));
        Assert.True(smithy.MeltingContent.ListForgingItem[1].IdleObj.activeSelf);
        Assert.True(Player.PressWired(queue.gameObject));
        // Collecting must do two things together: the client holds one 502 and the same queue slot
        // is idle again. Then the server's items must contain 502 as well.
        Assert.True(Player.RunUntil(() => ItemHelper.GetItemNumber(LocalCache.Gamer.ItemList, 502) == 1 && queue.IdleObj.activeSelf));
        Assert.Contains(account.Items, each => each.ItemID == 502);
        CloseRoom();
    }

    // An idle melting queue takes the ore picked from the smithy's ore list and melts it, for the time and price the
    // list shows for the mode chosen (ten times the row's minute, five times its 10 money).
    [Fact]
    public void AnIdleMeltingQueueMeltsThePickedOre()
    {
        GameSession.Start();
        GameServer.Account account = NewGamer("founder");
        // Money 100 against the melt's price of 50 (five times the row's 10) leaves 50, which is
        // checked later on both client and server.
        account.Money = 100;
        // A single reserve with no item, so the only queue shown starts idle.
        account.SmithyData.ReserveList.Add(new SmithyReserve { Index = 1 });
        EnterTownWithRoomData("founder");

        SmithyBuildingController smithy = OpenRoom<SmithyBuildingController>(TowerRoomType.Smithy);
        SmithyForgingItem queue = smithy.MeltingContent.ListForgingItem[0];
        Assert.True(Player.RunUntil(() => queue.IdleObj.activeSelf));
        Assert.True(Player.PressWired(queue.gameObject));
        SmithyOreContent ores = smithy.OreContent;
        // Single makes the test fail if the ore list shows more than one row. The one row must be
        // Iron.
        Assert.Equal("Iron", ores.gridOreOuter.GetComponentsInChildren<SmithyOreItem>().Single().TxtName.text);
        // Confirm is pressed without picking a mode, so the expected time and price are those of
        // the mode the list has selected when it opens.
        Assert.True(Player.PressWired(ores.BtnConfirm.gameObject));
        // The queue must turn to working and the ore list must close, together.
        Assert.True(Player.RunUntil(() => queue.WorkingObj.activeSelf && !ores.gameObject.activeSelf));
        Assert.Equal(501, account.SmithyData.ReserveList.Single().ItemID);
        // Ten times the row's one minute puts completion about ten minutes after the press. The
        // lower bound of nine minutes allows for time passing between the press and this check.
        Assert.InRange(account.SmithyData.ReserveList.Single().CompleteTime, DateTime.Now.AddMinutes(9), DateTime.Now.AddMinutes(10));
        // 100 - 50 = 50 in the client cache first, then the same on the server.
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.Money == 50));
        Assert.Equal(50, account.Money);
        CloseRoom();
    }

    // The smithy's forging tab shows the heroes' equipment; a piece is forged into the one it upgrades to, for its 2 iron.
    [Fact]
    public void TheForgingTabForgesAHerosEquipmentIntoTheNext()
    {
        GameSession.Start();
        GameServer.Account account = NewGamer("armourer");
        // Four iron (501) and a spare 911 sword in the bag, alongside the 911 the knight wears.
        // Forging spends 2 iron, leaving 2, and remoulding then takes those 2 together with the
        // bag's 911.
        account.Items.Add(new Item(501, 4));
        account.Items.Add(new Item(911, 1));
        // The helper equips hero 1 with item 911, opens the forging tab and presses the weapon for
        // its detail.
        SmithyBuildingController smithy = PressTheKnightsWeaponInTheForgingTab(account, 911);
        SmithyForgingContent forging = smithy.ForgingContent;
        HeroDetailEquip weapon = forging.ListEquipItem.Single(slot => slot.Position == EquipPosition.Weapon);
        HeroEquipDetailContent detail = forging.EquipDetailContent;
        Assert.Equal("Iron sword", detail.TxtName.text);
        Assert.True(Player.PressWired(detail.EquipDetail.BtnConfirm.gameObject));
        // The detail's name changing from "Iron sword" to "Steel sword" marks the forge's reply.
        // After that the slot and the server's equipment should both hold 912.
        Assert.True(Player.RunUntil(() => detail.TxtName.text == "Steel sword"));
        Assert.Equal(912, weapon.equipData.ItemID);
        Assert.Equal(912, account.Heroes.Single().EquipList.Single().ItemID);
        // 4 - 2 = 2 iron, the forge's price, checked on the client and then on the server.
        Assert.True(Player.RunUntil(() => ItemHelper.GetItemNumber(LocalCache.Gamer.ItemList, 501) == 2));
        Assert.Equal(2, account.Items.Single(each => each.ItemID == 501).Number);

        // The remould tab remakes the bag's iron sword, with its 2 iron, into the rare rune sword.
        Player.Press(smithy.listTab.Single(tab => tab.Value == 5));
        SmithyReformItem runeSword = null;
        // Polls for the remould row named "Rune sword" and captures it, as the rows appear only
        // after the tab fills.
        Assert.True(Player.RunUntil(() => (runeSword = smithy.ReformContent.GetComponentsInChildren<SmithyReformItem>().FirstOrDefault(item => item.TxtName.text == "Rune sword")) != null));
        Assert.True(Player.PressWired(runeSword.BtnReform));
        // 921 is the rune sword the bag receives.
        Assert.True(Player.RunUntil(() => ItemHelper.GetItemNumber(LocalCache.Gamer.ItemList, 921) == 1));
        // Both the remaining 2 iron (2 - 2 = 0) and the bag's 911 are gone from the server's
        // items, not just reduced in count.
        Assert.DoesNotContain(account.Items, each => each.ItemID == 501 || each.ItemID == 911);
        CloseRoom();
    }

    // The equipment's detail, from the smithy's forging tab, refines the piece a level for the level's 5 forge coins.
    [Fact]
    public void TheEquipmentDetailRefinesAHerosEquipmentALevel()
    {
        GameSession.Start();
        GameServer.Account account = NewGamer("refiner");
        // One refine level costs 5 forge coins, so 78 becomes 73. Money 100 pays the
        // breakthrough's 100 exactly, and the single 501 is the breakthrough's iron.
        account.ForgeCoin = 78;
        account.Money = 100;
        account.Items.Add(new Item(501, 1));
        SmithyBuildingController smithy = PressTheKnightsWeaponInTheForgingTab(account, 911);
        EquipRefineTabContent refine = smithy.ForgingContent.EquipDetailContent.RefineDetail;
        // A fresh piece shows level 0 before and level 1 after.
        Assert.Equal(new[] { "0", "1" }, new[] { refine.txtBeforeLevel.text, refine.txtAfterLevel.text });
        Assert.True(Player.PressWired(refine.BtnRefine));
        // The before-level turning to "1" marks the reply, and the after-level moves on to "2".
        Assert.True(Player.RunUntil(() => refine.txtBeforeLevel.text == "1"));
        Assert.Equal("2", refine.txtAfterLevel.text);
        Assert.Equal(1, account.Heroes.Single().EquipList.Single().RefineLevel);
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.ForgeCoin == 73));
        Assert.Equal(73, account.ForgeCoin);

        // Refined to the most (5), the piece breaks through once, for the iron and the 100 money its board shows.
        for (int level = 2; level <= 5; level++)
        {
            // Each pass refines once more, for levels 2 through 5.
            Assert.True(Player.PressWired(refine.BtnRefine));
            // RunUntil finishes within the iteration, so the lambda reads that iteration's level
            // even though it captures the loop variable.
            Assert.True(Player.RunUntil(() => account.Heroes.Single().EquipList.Single().RefineLevel == level));
        }
        // The breakthrough board shows once the piece is at the highest level.
        Assert.True(Player.RunUntil(() => refine.breachBoard.activeSelf));
        // The board's price of 100 and its first cost item, 501, are the values the breakthrough
        // then takes from the server.
        Assert.Equal("100", refine.btnBreach.txtCost.text);
        Assert.Equal(501, refine.listCostItem[0].matItem.ItemID);
        Assert.True(Player.PressWired(refine.btnBreach.gameObject));
        Assert.True(Player.RunUntil(() => HeroHelper.GetHero(LocalCache.Gamer, 1).EquipList.Single().BreakthroughTimes == 1));
        Assert.Equal(1, account.Heroes.Single().EquipList.Single().BreakthroughTimes);
        Assert.DoesNotContain(account.Items, each => each.ItemID == 501);
        // 100 - 100 = 0, and the one 501 is used up.
        Assert.Equal(0, account.Money);
        CloseRoom();
    }

    // The equipment's detail, from the smithy's forging tab, enchants a rare weapon: the enchanting offers the
    // weapon enchants for the price its panel shows, and the one chosen is the weapon's.
    [Fact]
    public void TheEquipmentDetailEnchantsARareWeaponWithTheChosenOffer()
    {
        GameSession.Start();
        GameServer.Account account = NewGamer("enchanter");
        // After one enchanting roll the server should hold 10000 money, 99 forge coins and 50 blue
        // forge coins.
        account.Money = 20000;
        account.ForgeCoin = 200;
        account.ForgeCoinBlue = 100;
        // 2200 is the rare weapon the knight wears.
        SmithyBuildingController smithy = PressTheKnightsWeaponInTheForgingTab(account, 2200);
        Assert.True(Player.PressWired(smithy.ForgingContent.EquipDetailContent.EnchantDetail.btnEnchant.gameObject));
        // Looked up right after the press without polling, so the enchant panel must be open by
        // then.
        EquipEnchantContent enchant = Object.FindObjectOfType<EquipEnchantContent>();
        // This press rolls the offers and charges their price. The next check waits on an offer's
        // text rather than on the price.
        Assert.True(Player.PressWired(enchant.btnEnchant.gameObject));
        // Offer position 1 is the one expected to carry the frost text.
        EquipEnchantItem frost = enchant.listChoostItems[1];
        Assert.True(Player.RunUntil(() => frost.txtDesc.text.Contains("The blade chills its foe.")));
        Assert.Equal(new[] { 10000, 99, 50 }, new[] { account.Money, account.ForgeCoin, account.ForgeCoinBlue });
        // Pressing the offer chooses it, and confirm then applies it to the weapon.
        Assert.True(Player.PressWired(frost.gameObject));
        Assert.True(Player.PressWired(enchant.btnConfirm.gameObject));
        // The current-enchant row showing the frost text marks the reply. After that both server
        // and client should report ability 2201 on the knight's equipment.
        Assert.True(Player.RunUntil(() => enchant.currentItem.txtDesc.text.Contains("The blade chills its foe.")));
        Assert.Equal(2201, account.Heroes.Single().EquipList.Single().Ability.AbilityID);
        Assert.Equal(2201, HeroHelper.GetHero(LocalCache.Gamer, 1).EquipList.Single().Ability.AbilityID);
        CloseRoom();
    }

    // A working melting queue, its price in diamonds confirmed, is done at once for that price.
    [Fact]
    public void AWorkingMeltingQueueIsDoneAtOnceForDiamonds()
    {
        GameSession.Start();
        GameServer.Account account = NewGamer("hastener");
        // 1000 diamonds. Hastening this queue costs 2, leaving 998.
        account.RMB = 1000;
        // A working queue holding 501 with an hour left, so the slot shows as working, not
        // complete.
        account.SmithyData.ReserveList.Add(new SmithyReserve { Index = 1, ItemID = 501, CompleteTime = DateTime.Now.AddHours(1) });
        EnterTownWithRoomData("hastener");

        SmithyBuildingController smithy = OpenRoom<SmithyBuildingController>(TowerRoomType.Smithy);
        SmithyForgingItem queue = smithy.MeltingContent.ListForgingItem[0];
        Assert.True(Player.RunUntil(() => queue.WorkingObj.activeSelf));
        Assert.True(Player.PressWired(queue.gameObject));
        ConfirmPanel confirm = null;
        // Waits until a confirm panel exists and is active in the hierarchy. An existing but
        // hidden panel does not count.
        Assert.True(Player.RunUntil(() => (confirm = Object.FindObjectOfType<ConfirmPanel>()) != null && confirm.gameObject.activeInHierarchy));
        Assert.True(Player.PressWired(confirm.BtnConfirm));
        Assert.True(Player.RunUntil(() => queue.CompleteObj.activeSelf));
        // Hastening moves the server's completion time to now or earlier.
        Assert.True(account.SmithyData.ReserveList.Single().CompleteTime <= DateTime.Now);
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.RMB == 998));
        Assert.Equal(998, account.RMB);
        CloseRoom();
    }

    // The canteen room's kitchen shows the hearths the server holds; a done meal goes to the meal table.
    [Fact]
    public void TheCanteenKitchenShowsADoneMealAndReceivingItServesIt()
    {
        GameSession.Start();
        GameServer.Account account = NewGamer("cook");
        // Hearth 1 cooked meal 1 and finished an hour ago, so it shows as complete. Hearth 2 has
        // no meal.
        account.CanteenData.HearthList.Add(new CanteenHearth { Index = 1, MealID = 1, StartTime = DateTime.Now.AddHours(-2), FinishTime = DateTime.Now.AddHours(-1) });
        account.CanteenData.HearthList.Add(new CanteenHearth { Index = 2 });
        EnterTownWithRoomData("cook");

        CanteenBuildingController canteen = OpenRoom<CanteenBuildingController>(TowerRoomType.Canteen);
        CanteenKitchenItem hearth = canteen.KitchenContent.ListKitchenItem[0];
        Assert.True(Player.RunUntil(() => hearth.CompleteObj.activeSelf));
        // The kitchen marks a hearth's state by its transforms' scale, so an idle hearth is one
        // whose stand-by transform is at scale one.
        Assert.Equal(Vector3.one, canteen.KitchenContent.ListKitchenItem[1].transStandBy.localScale);
        Assert.True(Player.PressWired(hearth.BtnReceive));
        // After receiving, hearth 1's complete marker hides and its stand-by scale returns to one.
        Assert.True(Player.RunUntil(() => !hearth.CompleteObj.activeSelf && hearth.transStandBy.localScale == Vector3.one));
        // The received meal shows on the meal table as one of meal 1, on the client and then on
        // the server.
        Assert.Equal(1, LocalCache.Gamer.CanteenData.MealList.Single(meal => meal.MealID == 1).Number);
        Assert.Equal(1, account.CanteenData.MealList.Single(meal => meal.MealID == 1).Number);
        CloseRoom();
    }

    // An idle hearth cooks the meal chosen from the recipes the gamer holds.
    [Fact]
    public void AnIdleHearthCooksTheChosenMeal()
    {
        GameSession.Start();
        GameServer.Account account = NewGamer("chef");
        account.CanteenData.HearthList.Add(new CanteenHearth { Index = 1 });
        // The gamer holds meal 1, so its recipe "Stew" is offered.
        account.CanteenData.MealList.Add(new Meal { MealID = 1 });
        EnterTownWithRoomData("chef");

        CanteenBuildingController canteen = OpenRoom<CanteenBuildingController>(TowerRoomType.Canteen);
        CanteenKitchenItem hearth = canteen.KitchenContent.ListKitchenItem[0];
        Assert.True(Player.PressWired(hearth.BtnMake));
        // The meal picker is read from a static field of CanteenKitchenContent, not from the
        // canteen instance.
        SelectMealContent recipes = CanteenKitchenContent._selectMeal;
        Assert.Equal("Stew", recipes.txtName.text);
        Assert.True(Player.PressWired(recipes.btnMake.gameObject));
        // Cooking shows as the on-going transform reaching scale one, and the picker closes at the
        // same time.
        Assert.True(Player.RunUntil(() => hearth.transOnGoing.localScale == Vector3.one && !recipes.gameObject.activeSelf));
        Assert.Equal(1, LocalCache.Gamer.CanteenData.HearthList.Single().MealID);
        Assert.Equal(1, account.CanteenData.HearthList.Single().MealID);
        CloseRoom();
    }

    // A cooking hearth, its price in diamonds confirmed, is done at once for that price.
    [Fact]
    public void ACookingHearthIsDoneAtOnceForDiamonds()
    {
        GameSession.Start();
        GameServer.Account account = NewGamer("hurrier");
        account.RMB = 1000;
        // A hearth that is still cooking, with an hour to go.
        account.CanteenData.HearthList.Add(new CanteenHearth { Index = 1, MealID = 1, StartTime = DateTime.Now, FinishTime = DateTime.Now.AddHours(1) });
        EnterTownWithRoomData("hurrier");

        CanteenBuildingController canteen = OpenRoom<CanteenBuildingController>(TowerRoomType.Canteen);
        CanteenKitchenItem hearth = canteen.KitchenContent.ListKitchenItem[0];
        Assert.True(Player.RunUntil(() => hearth.transOnGoing.localScale == Vector3.one));
        Assert.True(Player.PressWired(hearth.BtnSpeedUp));
        ConfirmPanel confirm = null;
        Assert.True(Player.RunUntil(() => (confirm = Object.FindObjectOfType<ConfirmPanel>()) != null && confirm.gameObject.activeInHierarchy));
        Assert.True(Player.PressWired(confirm.BtnConfirm));
        Assert.True(Player.RunUntil(() => hearth.CompleteObj.activeSelf));
        Assert.True(account.CanteenData.HearthList.Single().FinishTime <= DateTime.Now);
        // 1000 - 50 = 950 diamonds for hastening this hearth.
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.RMB == 950));
        Assert.Equal(950, account.RMB);
        CloseRoom();
    }

    // The meal table's tab lists the meals held; eating one fills the gamer by its row's fullness and gives its buff,
    // counted by the HUD's buff button.
    [Fact]
    public void TheMealTableTabEatsAHeldMeal()
    {
        GameSession.Start();
        GameServer.Account account = NewGamer("diner");
        // Two of meal 1 are held. Eating one leaves 1.
        account.CanteenData.MealList.Add(new Meal { MealID = 1, Number = 2 });
        EnterTownWithRoomData("diner");

        CanteenBuildingController canteen = OpenRoom<CanteenBuildingController>(TowerRoomType.Canteen);
        // Tab value 1 is the meal table.
        Player.Press(canteen.listTabs.Single(tab => tab.Value == 1));
        CanteenMealItem stew = null;
        Assert.True(Player.RunUntil(() => (stew = canteen.MealContent.gridFoodOuter.GetComponentsInChildren<CanteenMealItem>().FirstOrDefault()) != null));
        Assert.Equal("Stew", stew.TxtMealName.text);
        Assert.True(stew.BtnEat.gameObject.activeSelf);
        Assert.True(Player.PressWired(stew.BtnEat.gameObject));
        // The client's fullness reaching 10 marks the reply, which is meal 1's fullness added to
        // the starting fullness.
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.CanteenData.FullValue == 10));
        Assert.Equal(1, LocalCache.Gamer.CanteenData.MealList.Single().Number);
        Assert.Equal(1, account.CanteenData.MealList.Single().Number);
        Assert.Equal(1, LocalCache.Gamer.CanteenData.BuffList.Single().MealBuffID);
        // The HUD's buff button counts one buff, meal 1's.
        Assert.Equal("1", WindowManager.GamerInfoContent.BtnBuff.txtNum.text);
        // The buff lasts an hour from eating. The lower bound of 59 minutes allows for time
        // passing before the check.
        Assert.InRange(account.CanteenData.BuffList.Single().ExpiredTime, DateTime.Now.AddMinutes(59), DateTime.Now.AddMinutes(60));
        CloseRoom();
    }

    // The HUD's buff button lists the meal whose buff the gamer has among those eaten.
    [Fact]
    public void TheHudBuffButtonListsTheMealsWhoseBuffIsOn()
    {
        GameSession.Start();
        GameServer.Account account = NewGamer("feaster");
        // One meal buff, 1, set to expire an hour from now.
        account.CanteenData.BuffList.Add(new MealBuff { MealBuffID = 1, ExpiredTime = DateTime.Now.AddHours(1) });
        EnterTownWithRoomData("feaster");

        ButtonBase buffs = WindowManager.GamerInfoContent.BtnBuff;
        // The button must be shown and must count "1" before it is pressed.
        Assert.True(Player.RunUntil(() => buffs.gameObject.activeInHierarchy && buffs.txtNum.text == "1"));
        Assert.True(Player.PressWired(buffs.gameObject));
        CanteenBuffContent list = null;
        CanteenBuffItem stew = null;
        Assert.True(Player.RunUntil(() => (list = Object.FindObjectOfType<CanteenBuffContent>()) != null
            && (stew = list.gridEatOuter.GetComponentsInChildren<CanteenBuffItem>().FirstOrDefault()) != null));
        Assert.Equal("Stew", stew.TxtMealName.text);
        Assert.True(stew.TxtDuration.gameObject.activeSelf);
        // The buff list is closed by its own WindowType, since no room was opened.
        WindowManager.CloseWindow(WindowType.CanteenBuffList);
    }

    // The hotel room lists the quests on offer and those taken (refreshed now); a completed one's rewards, its row's
    // drop and money, go to the gamer.
    [Fact]
    public void TheHotelListsTheQuestsAndACompletedOneGivesItsReward()
    {
        GameSession.Start();
        GameServer.Account account = NewGamer("innkeeper");
        // Position 1 is unlocked. Quest 1 is on offer. Quest 2 is completed, with hero 1, and
        // began two hours ago.
        account.AdventureData.UnlockPositionList.Add(1);
        account.AdventureData.QuestList.Add(new AdventureQuest { AdventureQuestID = 1, State = AdventureQuestState.Prepared });
        account.AdventureData.QuestList.Add(new AdventureQuest { AdventureQuestID = 2, State = AdventureQuestState.Completed, HeroList = { 1 }, StartTime = DateTime.Now.AddHours(-2) });
        EnterTownWithRoomData("innkeeper");

        HotelBuildingController hotel = OpenRoom<HotelBuildingController>(TowerRoomType.Hotel);
        HotelItem offered = null;
        HotelAcceptedItem taken = null;
        Assert.True(Player.RunUntil(() => (offered = hotel.HotelTaskContent.TaskListRoot.GetComponentsInChildren<HotelItem>().FirstOrDefault()) != null
            && (taken = hotel.HotelAcceptedContent.QuestListRoot.GetComponentsInChildren<HotelAcceptedItem>().FirstOrDefault()) != null));
        Assert.Equal("Scout the woods", offered.NameLabel.text);
        // With one of three positions unlocked, the task list shows two locked rows.
        Assert.Equal(2, hotel.HotelTaskContent.TaskListRoot.GetComponentsInChildren<HotelLockedItem>().Length);
        // Entering the hotel refreshed the quests within the last minute.
        Assert.InRange(LocalCache.Gamer.AdventureData.LastRefreshTime, DateTime.Now.AddMinutes(-1), DateTime.Now);
        // Pressing the taken quest fills the detail panel, which is read without polling.
        Player.Press(taken);
        Assert.Equal("Guard the road", hotel.HotelDetailContent.QuestNameLabel.text);
        Assert.True(Player.PressWired(hotel.HotelDetailContent.GetRewardBtn));
        Assert.True(Player.RunUntil(() => hotel.HotelAcceptedContent.QuestListRoot.GetComponentsInChildren<HotelAcceptedItem>().Length == 0));
        // The reward gives 3 of item 501 and brings money to 200.
        Assert.True(Player.RunUntil(() => ItemHelper.GetItemNumber(LocalCache.Gamer.ItemList, 501) == 3 && LocalCache.Gamer.Money == 200));
        Assert.Equal(200, account.Money);
        // The collected quest is removed from the server's list.
        Assert.DoesNotContain(account.AdventureData.QuestList, quest => quest.AdventureQuestID == 2);
        CloseRoom();
    }

    // A quest on offer, accepted with no hero chosen, is refused; it takes the hero chosen for its slot and sets out on the server.
    [Fact]
    public void AnOfferedQuestTakesTheChosenHeroAndSetsOut()
    {
        GameSession.Start();
        GameServer.Account account = NewGamer("adventurer");
        // Hero 1, level 12, is the only hero there is to choose.
        account.Heroes.Add(new Hero { HeroID = 1, Level = 12 });
        account.AdventureData.UnlockPositionList.Add(1);
        account.AdventureData.QuestList.Add(new AdventureQuest { AdventureQuestID = 1, State = AdventureQuestState.Prepared });
        EnterTownWithRoomData("adventurer");

        HotelBuildingController hotel = OpenRoom<HotelBuildingController>(TowerRoomType.Hotel);
        HotelItem offered = null;
        Assert.True(Player.RunUntil(() => (offered = hotel.HotelTaskContent.TaskListRoot.GetComponentsInChildren<HotelItem>().FirstOrDefault()) != null));
        Player.Press(offered);
        HotelDetailContent detail = hotel.HotelDetailContent;
        // The second hero slot is hidden for this quest, so exactly one hero can go.
        Assert.False(detail.HeroList[1].gameObject.activeSelf);
        // Accept is pressed with the slot still empty.
        Assert.True(Player.PressWired(detail.AcceptBtn));
        Assert.True(Player.PressWired(detail.HeroList[0].PosSprite));
        HeroChooseItem knight = null;
        // Rows with null HeroData are skipped, so the first real hero is captured.
        Assert.True(Player.RunUntil(() => (knight = hotel.HeroChooseContent.GetComponentsInChildren<HeroChooseItem>().FirstOrDefault(item => item.HeroData != null)) != null));
        Assert.True(Player.PressWired(knight.gameObject));
        // Choosing the hero fills slot 0 at once, with no polling.
        Assert.Equal(1, detail.HeroList[0].HeroID);
        Assert.True(Player.PressWired(detail.AcceptBtn));
        // The accepted list gaining one row marks the reply. The server's single quest should then
        // be OnGoing with hero 1.
        Assert.True(Player.RunUntil(() => hotel.HotelAcceptedContent.QuestListRoot.GetComponentsInChildren<HotelAcceptedItem>().Length == 1));
        AdventureQuest quest = account.AdventureData.QuestList.Single();
        Assert.Equal(AdventureQuestState.OnGoing, quest.State);
        Assert.Equal(new[] { 1 }, quest.HeroList);
        CloseRoom();
    }

    // A hotel position the gamer's level is below stays locked with no confirm; one within it unlocks on the server.
    [Fact]
    public void AHotelPositionUnlocksOnlyFromItsLevel()
    {
        GameSession.Start();
        // Only position 1 is unlocked, so positions 2 and 3 show as locked.
        GameServer.Account account = NewGamer("traveller2");
        account.AdventureData.UnlockPositionList.Add(1);
        EnterTownWithRoomData("traveller2");

        HotelBuildingController hotel = OpenRoom<HotelBuildingController>(TowerRoomType.Hotel);
        Transform positions = hotel.HotelTaskContent.TaskListRoot;
        HotelLockedItem[] locked = null;
        // Waits for exactly the two locked rows and captures them.
        Assert.True(Player.RunUntil(() => (locked = positions.GetComponentsInChildren<HotelLockedItem>()).Length == 2));
        Player.Press(locked.Single(item => item.PosID == 2).UnlockBtn.transform);
        ConfirmPanel confirm = Object.FindObjectOfType<ConfirmPanel>();
        // Either no confirm panel or a hidden one counts as no confirm, since an earlier test may
        // have left a hidden panel in the scene.
        Assert.True(confirm == null || !confirm.gameObject.activeInHierarchy);

        // Position 3 is within the gamer's level 30 here, so its unlock asks for a confirm.
        Player.Press(locked.Single(item => item.PosID == 3).UnlockBtn.transform);
        Assert.True(Player.RunUntil(() => (confirm = Object.FindObjectOfType<ConfirmPanel>()) != null && confirm.gameObject.activeInHierarchy));
        Assert.True(Player.PressWired(confirm.BtnConfirm));
        // After unlocking, one locked row (2) and two idle rows (1 and 3) remain.
        Assert.True(Player.RunUntil(() => positions.GetComponentsInChildren<HotelLockedItem>().Length == 1 && positions.GetComponentsInChildren<HotelIdleItem>().Length == 2));
        // The server adds 3 after the existing 1, and Equal checks that order.
        Assert.Equal(new[] { 1, 3 }, account.AdventureData.UnlockPositionList);
        CloseRoom();
    }

    // The headquarters room lists the practice battles by kind; a battle's start opens its formation.
    [Fact]
    public void TheHeadquartersListsThePracticeBattlesAndOneOpensItsFormation()
    {
        GameSession.Start();
        // The returned account isn't needed, since the headquarters lists its battles without any
        // seeding.
        NewGamer("drillmaster");
        EnterTownWithRoomData("drillmaster");

        HQBuilding headquarters = OpenRoom<HQBuilding>(TowerRoomType.Headquater);
        VitrualBattleContent battles = headquarters.CtxCitrualBattle;
        // Single checks that the normal grid has exactly one battle, "Drill", and the special grid
        // exactly one, "Champion drill".
        VitrualBattleItem drill = battles.gridNormalOuter.GetComponentsInChildren<VitrualBattleItem>().Single();
        Assert.Equal("Drill", drill.txtName.text);
        Assert.Equal("Champion drill", battles.gridSpecialOuter.GetComponentsInChildren<VitrualBattleItem>().Single().txtName.text);
        Assert.True(Player.PressWired(drill.btnStart.gameObject));
        FormationWindow formation = null;
        // The formation opened for the drill shows "Drill" as its type.
        Assert.True(Player.RunUntil(() => (formation = Object.FindObjectOfType<FormationWindow>()) != null && formation.TxtFormationType.text == "Drill"));
        WindowManager.CloseWindow(WindowType.Formation);
        CloseRoom();
    }

    // A practice battle's formation starts its row's battle with the heroes chosen; once it is over the player is back in the headquarters.
    [Fact]
    public void APracticeBattleIsFoughtAndLeadsBackToTheHeadquarters()
    {
        GameSession.Start();
        GameServer.Account account = NewGamer("cadet");
        // Gives the cadet the heroes of the existing "tester" account, each through NewClone, so
        // there are heroes to place in the formation.
        account.Heroes.AddRange(GameSession.Server.State.Find("tester").Heroes.ConvertAll(hero => hero.NewClone()));
        EnterTownWithRoomData("cadet");

        HQBuilding headquarters = OpenRoom<HQBuilding>(TowerRoomType.Headquater);
        Assert.True(Player.PressWired(headquarters.CtxCitrualBattle.gridNormalOuter.GetComponentsInChildren<VitrualBattleItem>().Single().btnStart.gameObject));
        // Places heroes 1 and 2, the IDs checked on the server's battle group below.
        FormationWindow formation = BattleTests.PlaceBothHeroes();
        Assert.True(Player.PressWired(formation.BtnStart.gameObject));
        // Waits until the Battle scene has loaded, as the battle info can only be read after that.
        Assert.True(Player.RunUntil(() => Player.InScene("Battle") && GameControl.Instance != null && GameControl.Instance.LoadFinished));
        // The drill row starts battle 3 of type Sciamachy.
        Assert.Equal(BattleType.Sciamachy, BattleCache.GetInstance().BattleInfo.Type);
        Assert.Equal(3, BattleCache.GetInstance().BattleInfo.BattleID);
        Assert.Equal(new[] { 1, 2 }, account.Battle.GroupList[0].HeroInfoList.Select(hero => hero.HeroID));
        // The second argument 60 gives this wait more room, as the whole battle must play out
        // before the server has a result.
        Assert.True(Player.RunUntil(() => account.BattleResults.Count > 0, 60));
        BattleExitUI exit = null;
        // Waits until the exit's ButtonBase has a press handler, since notifying it earlier would
        // do nothing.
        Assert.True(Player.RunUntil(() => (exit = Object.FindObjectOfType<BattleExitUI>()) != null && exit.GetComponent<ButtonBase>().PressFunc != null));
        // Sends "OnPress" with false straight to the exit object, the release half of a press.
        UICamera.Notify(exit.gameObject, "OnPress", false);
        // Back in the Tower scene with loading finished, the headquarters must be the open room
        // again.
        Assert.True(Player.RunUntil(() => Player.InScene("Tower") && !LoadManager.HasLoadingProgress && TowerManager.towerController.OpenedUI is HQBuilding));
        CloseRoom();
    }

    // The money house room lists the houses held and those to unlock; a house's stored gold goes to the gamer.
    [Fact]
    public void TheMoneyHouseListsTheHousesAndAHousesGoldIsCollected()
    {
        GameSession.Start();
        GameServer.Account account = NewGamer("banker");
        account.Money = 100;
        // House 1 has 300 stored, so with money 100, collecting gives 400.
        account.MoneyHouseList.Add(new MoneyHouseData { HouseID = 1, Level = 1, TotalReward = 300, MaxSingleValue = 10 });
        EnterTownWithRoomData("banker");

        MoneyHouseBuildingController moneyHouse = OpenRoom<MoneyHouseBuildingController>(TowerRoomType.MoneyHouse);
        Transform houses = moneyHouse.MoneyHouseListContent.HouseListRoot;
        MoneyHouseItem mine = null;
        Assert.True(Player.RunUntil(() => (mine = houses.GetComponentsInChildren<MoneyHouseItem>().FirstOrDefault()) != null));
        Assert.Equal("Gold mine", mine.HouseName.text);
        Assert.Equal("300", mine.RewardTotal.text);
        // House 2 is the one locked row.
        Assert.Equal(2, houses.GetComponentsInChildren<MoneyHouseLockedItem>().Single().HouseID);
        // Pressing the house's building texture collects its gold.
        Assert.True(Player.PressWired(mine.BuildingTexture.gameObject));
        // The stored count shows "0" and the client's money is 100 + 300 = 400.
        Assert.True(Player.RunUntil(() => mine.RewardTotal.text == "0" && LocalCache.Gamer.Money == 400));
        Assert.Equal(400, account.Money);
        CloseRoom();
    }

    // A house with no hero at work (speed 0) shows no time left, not a garbled one.
    [Fact]
    public void AnIdleHouseShowsNoTimeLeft()
    {
        GameSession.Start();
        GameServer.Account account = NewGamer("idler");
        // Speed is not set here, so it stays at its default, which the test expects to show
        // "00:00".
        account.MoneyHouseList.Add(new MoneyHouseData { HouseID = 1, Level = 1, MaxSingleValue = 10 });
        EnterTownWithRoomData("idler");

        MoneyHouseBuildingController moneyHouse = OpenRoom<MoneyHouseBuildingController>(TowerRoomType.MoneyHouse);
        MoneyHouseItem mine = null;
        Assert.True(Player.RunUntil(() => (mine = moneyHouse.MoneyHouseListContent.HouseListRoot.GetComponentsInChildren<MoneyHouseItem>().FirstOrDefault()) != null));
        Assert.Equal("00:00", mine.TimeRemain.text);
        CloseRoom();
    }

    // A house to unlock, once confirmed, is unlocked on the server and listed among those held.
    [Fact]
    public void AHouseToUnlockIsUnlockedOnConfirm()
    {
        GameSession.Start();
        GameServer.Account account = NewGamer("landlord");
        // Only house 1 is held, so house 2 is the one to unlock.
        account.MoneyHouseList.Add(new MoneyHouseData { HouseID = 1, Level = 1, MaxSingleValue = 10 });
        EnterTownWithRoomData("landlord");

        MoneyHouseBuildingController moneyHouse = OpenRoom<MoneyHouseBuildingController>(TowerRoomType.MoneyHouse);
        Transform houses = moneyHouse.MoneyHouseListContent.HouseListRoot;
        MoneyHouseLockedItem bank = null;
        Assert.True(Player.RunUntil(() => (bank = houses.GetComponentsInChildren<MoneyHouseLockedItem>().FirstOrDefault()) != null));
        Assert.True(Player.PressWired(bank.gameObject));
        ConfirmPanel confirm = null;
        Assert.True(Player.RunUntil(() => (confirm = Object.FindObjectOfType<ConfirmPanel>()) != null && confirm.gameObject.activeInHierarchy));
        Assert.True(Player.PressWired(confirm.BtnConfirm));
        // After unlocking, both houses are held and no locked row remains.
        Assert.True(Player.RunUntil(() => houses.GetComponentsInChildren<MoneyHouseItem>().Length == 2 && houses.GetComponentsInChildren<MoneyHouseLockedItem>().Length == 0));
        Assert.Contains(account.MoneyHouseList, house => house.HouseID == 2);
        CloseRoom();
    }

    // A house's detail sends the hero chosen for an empty slot to work there.
    [Fact]
    public void AHousesDetailSendsTheChosenHeroToWork()
    {
        GameSession.Start();
        GameServer.Account account = NewGamer("foreman");
        account.Heroes.Add(new Hero { HeroID = 1, Level = 12 });
        // Speed 1, so the house has a working rate and a hero can be sent to it.
        account.MoneyHouseList.Add(new MoneyHouseData { HouseID = 1, Level = 1, Speed = 1, MaxSingleValue = 10 });
        EnterTownWithRoomData("foreman");

        MoneyHouseBuildingController moneyHouse = OpenRoom<MoneyHouseBuildingController>(TowerRoomType.MoneyHouse);
        MoneyHouseItem mine = null;
        Assert.True(Player.RunUntil(() => (mine = moneyHouse.MoneyHouseListContent.HouseListRoot.GetComponentsInChildren<MoneyHouseItem>().FirstOrDefault()) != null));
        Assert.True(Player.PressWired(mine.DetailBtn.gameObject));
        MoneyHouseDetailContent detail = moneyHouse.MoneyHouseDetailContent;
        Assert.Equal("Gold mine", detail.HouseNameLabel.text);
        // Slot 0 starts empty, so pressing it opens the hero chooser rather than a removal
        // confirm.
        Assert.True(detail.HeroList[0].IsEmpty);
        Assert.True(Player.PressWired(detail.HeroList[0].PosSprite));
        HeroChooseItem knight = null;
        Assert.True(Player.RunUntil(() => (knight = moneyHouse.HeroChooseContent.GetComponentsInChildren<HeroChooseItem>().FirstOrDefault(item => item.HeroData != null)) != null));
        Assert.True(Player.PressWired(knight.gameObject));
        // The slot shows hero 1 and is no longer empty once the server replies.
        Assert.True(Player.RunUntil(() => detail.HeroList[0].HeroID == 1 && !detail.HeroList[0].IsEmpty));
        Assert.Equal(new[] { 1 }, account.MoneyHouseList.Single().HeroList);
        CloseRoom();
    }

    // An occupied slot of a house, once its removal is confirmed, sends the house's heroes without that one.
    [Fact]
    public void AHeroTakenOffAHouseLeavesItsSlotEmpty()
    {
        GameSession.Start();
        GameServer.Account account = NewGamer("foreman2");
        account.Heroes.Add(new Hero { HeroID = 1, Level = 12 });
        // Hero 1 already works here, so slot 0 starts occupied.
        account.MoneyHouseList.Add(new MoneyHouseData { HouseID = 1, Level = 1, Speed = 1, MaxSingleValue = 10, HeroList = { 1 } });
        EnterTownWithRoomData("foreman2");

        MoneyHouseBuildingController moneyHouse = OpenRoom<MoneyHouseBuildingController>(TowerRoomType.MoneyHouse);
        MoneyHouseItem mine = null;
        Assert.True(Player.RunUntil(() => (mine = moneyHouse.MoneyHouseListContent.HouseListRoot.GetComponentsInChildren<MoneyHouseItem>().FirstOrDefault()) != null));
        Assert.True(Player.PressWired(mine.DetailBtn.gameObject));
        MoneyHouseHeroPos slot = moneyHouse.MoneyHouseDetailContent.HeroList[0];
        Assert.Equal(1, slot.HeroID);
        // Pressing an occupied slot asks to confirm the removal.
        Assert.True(Player.PressWired(slot.PosSprite));
        ConfirmPanel confirm = null;
        Assert.True(Player.RunUntil(() => (confirm = Object.FindObjectOfType<ConfirmPanel>()) != null && confirm.gameObject.activeInHierarchy));
        Assert.True(Player.PressWired(confirm.BtnConfirm));
        Assert.True(Player.RunUntil(() => slot.IsEmpty));
        // The server's hero list for the house ends up empty.
        Assert.Empty(account.MoneyHouseList.Single().HeroList);
        CloseRoom();
    }

    // The academy room shows the module production lines the server holds; a done line's modules go to the gamer, toasted.
    [Fact]
    public void TheAcademyShowsTheProductionLinesAndADoneLinesModulesAreTaken()
    {
        GameSession.Start();
        GameServer.Account account = NewGamer("scholar");
        // The normal line finished a minute ago with 5 modules. The higher line is idle, with no
        // time and no reward.
        account.TechData.ProductLineList.Add(new TechnologyProductLine { Order = 1, Type = TechnologyProductLineType.Normal, RewardValue = 5, CompleteTime = DateTime.Now.AddMinutes(-1) });
        account.TechData.ProductLineList.Add(new TechnologyProductLine { Order = 2, Type = TechnologyProductLineType.Higher });
        EnterTownWithRoomData("scholar");

        AcademyBuildingController academy = OpenRoom<AcademyBuildingController>(TowerRoomType.Academy);
        TechnologyModuleBoard normal = academy.moduleContent.leftBoard;
        // The left board is the normal line. The wait ends when its product line is set and its
        // reward reads 5.
        Assert.True(Player.RunUntil(() => normal.mProductLine != null && normal.rewardItem.TxtNumber.text == "5"));
        // A finished line shows "-" instead of a time left.
        Assert.Equal("-", normal.txtTime.text);
        // The idle higher line's progress bar is empty.
        Assert.Equal(0f, academy.moduleContent.rightBoard.spProgress.fillAmount);
        Assert.True(Player.PressWired(normal.btnProcess.gameObject));
        // Taking the line sets TechModule to 5 and resets the board's reward to "0".
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.TechModule == 5 && normal.rewardItem.TxtNumber.text == "0"));
        Assert.Equal(5, account.TechModule);
        // The modules gained are toasted.
        GainReward toast = null;
        Assert.True(Player.RunUntil(() => (toast = Object.FindObjectOfType<GainReward>()) != null && toast.TxtNum.text == "x5"));
        CloseRoom();
    }

    // An idle production line, given the time chosen, produces modules on the server.
    [Fact]
    public void AnIdleProductionLineProducesForTheTimeChosen()
    {
        GameSession.Start();
        GameServer.Account account = NewGamer("artificer");
        // An idle normal line, with no reward and no time.
        account.TechData.ProductLineList.Add(new TechnologyProductLine { Order = 1, Type = TechnologyProductLineType.Normal });
        EnterTownWithRoomData("artificer");

        AcademyBuildingController academy = OpenRoom<AcademyBuildingController>(TowerRoomType.Academy);
        TechnologyModuleBoard normal = academy.moduleContent.leftBoard;
        // Waits for the board's line to be set and not busy before pressing, so the press opens
        // the time chooser.
        Assert.True(Player.RunUntil(() => normal.mProductLine != null && !normal.mProductLine.IsBusy));
        Assert.True(Player.PressWired(normal.btnProcess.gameObject));
        TechnologyTimeChooseContent times = normal.TimeChooseContent;
        Assert.True(times.gameObject.activeSelf);
        // Waits until the time option has a click action before pressing, since an unwired option
        // would ignore the press.
        Assert.True(Player.RunUntil(() => times.timeList[1].OnClickAction != null));
        Player.Press(times.timeList[1]);
        // Option 1 sets the line busy for a reward of 10, on the board and on the server.
        Assert.True(Player.RunUntil(() => normal.mProductLine.IsBusy && normal.rewardItem.TxtNumber.text == "10"));
        Assert.Equal(10, account.TechData.ProductLineList.Single().RewardValue);
        CloseRoom();
    }

    // The academy's study tab lists the rank's technologies; one not learned yet is researched on the server, which
    // raises the technology level (so there is something to reset).
    [Fact]
    public void TheStudyTabResearchesATechnology()
    {
        GameSession.Start();
        GameServer.Account account = NewGamer("researcher");
        EnterTownWithRoomData("researcher");

        AcademyBuildingController academy = OpenRoom<AcademyBuildingController>(TowerRoomType.Academy);
        // Tab value 1 is the study tab.
        Player.Press(academy.ListTabs.Single(tab => tab.Value == 1));
        TechnologyIcon lore = academy.studyContent.tableCurOuter.GetComponentsInChildren<TechnologyIcon>().Single();
        Assert.Equal("Forging lore", lore.TxtName.text);
        // A technology not yet learned is drawn gray.
        Assert.True(lore.GetComponent<GrayPower>().IsGray);
        Player.Press(lore);
        TechnologyActiveContent research = academy.studyContent.ActiveContent;
        Assert.True(research.gameObject.activeSelf);
        Assert.Equal("Forging lore", research.TxtName.text);
        Assert.True(Player.PressWired(research.BtnConfirm));
        // Research must be on the client, the active panel must close and the icon must stop being
        // gray, all at once.
        Assert.True(Player.RunUntil(() => TechnologyHelper.HasBaseTechnology(LocalCache.Gamer.TechData, 1) && !research.gameObject.activeSelf
            && !lore.GetComponent<GrayPower>().IsGray));
        Assert.Contains(account.TechData.TechList, tech => tech.TechnologyID == 1);
        // The learned technology raises the level to 1, which enables reset.
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.TechData.TechLevel == 1 && academy.studyContent.btnReset.GetEnable));
        CloseRoom();
    }

    // The study tab's reset, confirmed, forgets the technologies learned.
    [Fact]
    public void TheStudyTabsResetForgetsTheTechnologiesLearned()
    {
        GameSession.Start();
        GameServer.Account account = NewGamer("forgetter");
        // Level 1 with technology 1 learned, so reset is enabled.
        account.TechData.TechLevel = 1;
        account.TechData.TechList.Add(new Technology { TechnologyID = 1 });
        EnterTownWithRoomData("forgetter");

        AcademyBuildingController academy = OpenRoom<AcademyBuildingController>(TowerRoomType.Academy);
        Player.Press(academy.ListTabs.Single(tab => tab.Value == 1));
        Assert.True(Player.PressWired(academy.studyContent.btnReset.gameObject));
        // The reset confirm is looked up without polling, so it must be open right after the
        // press.
        TechnologyResetPanel confirm = Object.FindObjectOfType<TechnologyResetPanel>();
        Assert.True(confirm.gameObject.activeSelf);
        Assert.True(Player.PressWired(confirm.btnConfirm.gameObject));
        // The client marks HasReset and empties its list. Reset then shows as disabled.
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.TechData.HasReset && LocalCache.Gamer.TechData.TechList.Count == 0));
        Assert.False(academy.studyContent.btnReset.GetEnable);
        Assert.Empty(account.TechData.TechList);
        CloseRoom();
    }

    // The study tab's breakthrough reaches the next rank on the server; at its animation's end the tab shows that rank.
    [Fact]
    public void TheStudyTabsBreakthroughShowsTheNextRank()
    {
        GameSession.Start();
        GameServer.Account account = NewGamer("pioneer");
        EnterTownWithRoomData("pioneer");

        AcademyBuildingController academy = OpenRoom<AcademyBuildingController>(TowerRoomType.Academy);
        Player.Press(academy.ListTabs.Single(tab => tab.Value == 1));
        TechnologyStudyContent study = academy.studyContent;
        // The breakthrough is pressed from the study tab's breach board.
        Assert.True(Player.PressWired(study.breachBoard.BtnBreach));
        Assert.True(Player.RunUntil(() => study.breachBoard.HasEffect));
        // While the effect plays, the tab still shows the old rank's "Forging lore".
        Assert.Equal("Forging lore", study.tableCurOuter.GetComponentsInChildren<TechnologyIcon>().Single().TxtName.text);
        Assert.True(Player.RunUntil(() => !study.breachBoard.HasEffect));
        // After the effect ends, the next rank's "Smelting lore" is shown, and the server's rank
        // is 1.
        Assert.Equal("Smelting lore", study.tableCurOuter.GetComponentsInChildren<TechnologyIcon>().Single().TxtName.text);
        Assert.Equal(1, account.TechData.Rank);
        CloseRoom();
    }

    // The HUD wiki button opens the wiki on its stone page, its collection tab shown as the game's switch says; its
    // hero and food tabs show their pages instead; the stone page's tabs fill its grid with the table's stones in their
    // order, all of them or those of one gear.
    [Fact]
    public void TheWikiButtonOpensTheWiki()
    {
        // This test makes no new session or account and uses the existing "tester" account.
        GameSession.EnterTown("tester");
        Assert.True(Player.PressWired(WindowManager.BottomButtonContent.BtnWiki.gameObject));
        WikiWindowController wiki = null;
        Assert.True(Player.RunUntil(() => (wiki = Object.FindObjectOfType<WikiWindowController>()) != null && wiki.IsOpened));
        // The collection tab's visibility is expected to equal GlobalVar.CollectionWikiSwitch,
        // whichever way it is set.
        Assert.Equal(GlobalVar.CollectionWikiSwitch, wiki.tabButton.activeSelf);
        Assert.True(wiki.stoneWikiContent.gameObject.activeSelf);
        Player.Press(WikiTab(wiki, "HeroTab"));
        // The hero and food contents are found with includeInactive true, so they can be found and
        // checked while hidden.
        Assert.True(wiki.GetComponentInChildren<WikiHeroContent>(true).gameObject.activeSelf);
        Assert.False(wiki.stoneWikiContent.gameObject.activeSelf);
        Player.Press(WikiTab(wiki, "FoodTab"));
        Assert.True(wiki.GetComponentInChildren<WikiFoodContent>(true).gameObject.activeSelf);
        Assert.False(wiki.GetComponentInChildren<WikiHeroContent>(true).gameObject.activeSelf);
        Player.Press(WikiTab(wiki, "StoneTab"));
        Assert.True(wiki.stoneWikiContent.gameObject.activeSelf);
        // Tab0 shows every stone in table order, 1301 before 1300, and the first icon is labelled
        // "No.001".
        Player.Press(wiki.stoneWikiContent.transform.Find("Tab0").GetComponent<TabButtonBase>());
        Assert.Equal(new[] { 1301, 1300 }, ShownStones(wiki));
        Assert.Equal("No.001", wiki.stoneWikiContent.GridOuter.GetItemList<WikiGodStoneIcon>()[0].NoLabel.text);
        // Tab1 keeps only 1300, the stone of that one gear.
        Player.Press(wiki.stoneWikiContent.transform.Find("Tab1").GetComponent<TabButtonBase>());
        Assert.Equal(new[] { 1300 }, ShownStones(wiki));
        WindowManager.CloseWindow(WindowType.Wiki);
    }

    /// <summary>
    /// Finds the named tab under the wiki's tab grid. An unknown name makes Transform.Find return
    /// null and the GetComponent call then throws.
    /// </summary>
    static TabButtonBase WikiTab(WikiWindowController wiki, string name)
    {
        return wiki.gridTabs.transform.Find(name).GetComponent<TabButtonBase>();
    }

    /// <summary>
    /// Icons hidden by a filter stay in the grid, so only active ones are counted, in grid order.
    /// </summary>
    static int[] ShownStones(WikiWindowController wiki)
    {
        return wiki.stoneWikiContent.GridOuter.GetItemList<WikiGodStoneIcon>().Where(icon => icon.gameObject.activeSelf).Select(icon => icon.stoneID).ToArray();
    }

    // The town with the gamer's knight holding the weapon; the smithy's forging tab, the weapon pressed for its detail.
    static SmithyBuildingController PressTheKnightsWeaponInTheForgingTab(GameServer.Account account, int weaponID)
    {
        // Hero 1 at level 12 wears the given weapon in the Weapon slot.
        Hero knight = new Hero { HeroID = 1, Level = 12 };
        knight.EquipList.Add(new Equip(weaponID, EquipPosition.Weapon));
        account.Heroes.Add(knight);
        // The account's own name is used, so the helper needs no separate user name.
        EnterTownWithRoomData(account.UserName);

        SmithyBuildingController smithy = OpenRoom<SmithyBuildingController>(TowerRoomType.Smithy);
        // Tab value 2 is the forging tab.
        Player.Press(smithy.listTab.Single(tab => tab.Value == 2));
        HeroDetailEquip weapon = smithy.ForgingContent.ListEquipItem.Single(slot => slot.Position == EquipPosition.Weapon);
        // The slot must show the weapon given before it is pressed.
        Assert.Equal(weaponID, weapon.equipData.ItemID);
        // Waits until the item has a click handler, since pressing it earlier opens no detail.
        Assert.True(Player.RunUntil(() => weapon.HeroEquipItem.OnItemClick != null));
        Player.Press(weapon.HeroEquipItem);
        return smithy;
    }

    // The town, once the rooms' data came (DataListener.DelayToQuery).
    static void EnterTownWithRoomData(string userName)
    {
        GameSession.EnterTown(userName);
        // Asserted right after EnterTown, so entering must already have brought the rooms' query
        // data.
        Assert.True(LocalCache.HasQueryData);
    }

    // The smithy's decompose tab lists the ores; the chosen ones, confirmed, are sold on the server for their row's 2 forge coins each.
    [Fact]
    public void TheSmithySellsTheChosenOresForForgeCoins()
    {
        GameSession.Start();
        GameServer.Account account = NewGamer("smelter");
        // Three of ore 801 and two of 501. Only the ore is offered for sale.
        account.Items.Add(new Item(801, 3));
        account.Items.Add(new Item(501, 2));
        EnterTownWithRoomData("smelter");

        SmithyBuildingController smithy = OpenRoom<SmithyBuildingController>(TowerRoomType.Smithy);
        Player.Press(smithy.listTab.Single(tab => tab.Value == 3));
        SmithyDecomposeContent decompose = smithy.ReagentContent;
        // Single makes the test fail if anything other than the one ore row is listed.
        SmithyDecomposeItem ore = decompose.EquipGrid.GetComponentsInChildren<SmithyDecomposeItem>().Single();
        Assert.Equal(801, ore.itemData.ItemID);
        Player.Press(ore);
        // Sell-all is pressed after choosing the ore, and its confirm is pressed next.
        Assert.True(Player.PressWired(decompose.BtnSellAllReagent));
        Assert.True(Player.PressWired(decompose.DecomposeConfirm.BtnConfirm));
        // 3 ores at 2 forge coins each give 6, and no 801 remains.
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.ForgeCoin == 6 && ItemHelper.GetItemNumber(LocalCache.Gamer.ItemList, 801) == 0));
        Assert.Empty(decompose.EquipGrid.GetComponentsInChildren<SmithyDecomposeItem>());
        Assert.Equal(6, account.ForgeCoin);
        // The iron is untouched at 2.
        Assert.Contains(account.Items, each => each.ItemID == 501 && each.Number == 2);
        CloseRoom();
    }

    // A room of the tower opened by its press, once its building has opened.
    static T OpenRoom<T>(TowerRoomType type) where T : BuildUIBase
    {
        // First throws when the scene has no room of this type.
        TowerRoom room = Object.FindObjectsOfType<TowerRoom>().First(each => each.Type == type);
        Assert.True(Player.PressWired(room.gameObject));
        // Waits until the tower's open UI is of the requested type, so the cast below cannot fail
        // at that point.
        Assert.True(Player.RunUntil(() => TowerManager.towerController.OpenedUI is T));
        return (T)TowerManager.towerController.OpenedUI;
    }

    static void CloseRoom()
    {
        // The HUD's return button closes the open room.
        Player.Press(WindowManager.ReturnButton.transform);
        // Checked straight after the press, so closing must happen during the press itself.
        Assert.False(TowerManager.HasRoomOpen);
    }

    static GameServer.Account NewGamer(string userName)
    {
        // Makes the server account through GameSession. Each test then seeds it before entering
        // town.
        GameServer.Account account = GameSession.NewGamer(userName);
        // Level 30, and unlocking these six rooms, lets OpenRoom find and open each of them.
        account.Level = 30;
        foreach (TowerRoomType room in new[] { TowerRoomType.Smithy, TowerRoomType.Canteen, TowerRoomType.Hotel, TowerRoomType.Headquater,
            TowerRoomType.MoneyHouse, TowerRoomType.Academy })
            account.UnlockRoomList.Add((int)room);
        return account;
    }

    // The HUD's bag button opens the bag, whose item of this ID is pressed.
    internal static void PressInTheBag(int itemID)
    {
        Assert.True(Player.PressWired(WindowManager.BottomButtonContent.BtnPackage.gameObject));
        PackageItem item = null;
        // Searches every PackageItem in the scene, not just those under the bag window, and skips
        // items whose ItemData is null.
        Assert.True(Player.RunUntil(() => (item = Object.FindObjectsOfType<PackageItem>().FirstOrDefault(each => each.ItemData != null && each.ItemData.ItemID == itemID)) != null));
        Player.Press(item);
    }
}
