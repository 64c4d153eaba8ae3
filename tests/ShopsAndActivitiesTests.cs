using System.Linq;
using Destiny.Game;
using UnityEngine;
using Xunit;

// From the town: sign-in, recharge and VIP, shops, activities.
[Collection("Engine")]
public class ShopsAndActivitiesTests
{
    const string Name = "shopper";

    static GameServer.Account Account
    {
        get { return GameSession.Server.State.Find(Name); }
    }

    // A gamer of its own that exists before its login, so that the login's answer carries the settings (recharge
    // open, the sign-in windows) whatever server the last test's login met.
    // From its first login on it has the tower's shop room open, money, and a shop with a good of two in stock; a
    // lottery on offer, and two tickets for it; a faction's badge, its coins and standing, and the faction's shop; ore,
    // and a pedlar who takes it; food the faction's repeat quest asks for.
    static void EnterTown()
    {
        GameServer.Account account = GameSession.NewGamer(Name);
        if (account.ShopList.Count == 0)
        {
            account.UnlockRoomList.Add((int)TowerRoomType.Shop);
            account.Money = 150;
            account.ShopList.Add(new Shop { ShopID = 1, SaleList = { new ShopSale { Index = 1, ItemID = 701, Number = 1, CostType = GameValueType.Money, CostValue = 100, Stack = 2, MaxStack = 2 } } });
            account.Items.Add(new Item(901, 2));
            account.RMB = 20;
            account.LotteryData.DisplayList.Add(new LotteryDisplay { LotteryID = 1, Type = LotteryType.Level1, ItemID = 901, CostType = GameValueType.RMB, CostValue = 100, EndTime = System.DateTime.Now.AddDays(1),
                BigRewardScore = 10, BigRewardList = { new MaterialItem { ItemID = 911, Number = 1 } } });
            account.LotteryData.BigLotteryScoreList.Add(new BigLotteryScore { LotteryID = 1, Score = 10 });
            account.LotteryPrizes[1] = new System.Collections.Generic.List<Item> { new Item(501, 1), new Item(504, 1) };
            account.Items.Add(new Item(503, 1));
            account.ReputationCoin = 10;
            account.ReputationData.ReputationList.Add(new Reputation { ReputationID = 1, Level = 1 });
            account.ShopList.Add(new Shop { ShopID = 2, SaleList = {
                new ShopSale { Index = 1, ItemID = 502, Number = 1, CostType = GameValueType.ReputationCoin, CostValue = 10, Stack = 1, MaxStack = 1 },
                new ShopSale { Index = 2, ItemID = 801, Number = 1, CostType = GameValueType.ReputationCoin, CostValue = 10, RequireReputationID = 1, RequireReputationLevel = 2 } } });
            account.Items.Add(new Item(801, 2));
            account.Items.Add(new Item(778, 1));
            // The walking town's pedlar and envoy are met with a hero, from the zone the town is in.
            account.ZoneID = 1;
            account.Heroes.Add(new Hero { HeroID = 1, Level = 12 });
            account.ShopList.Add(new Shop { ShopID = 3, SaleList = { new ShopSale { Index = 1, ItemID = 3001, Number = 1, CostItemID = 801, CostValue = 2, Stack = 1, MaxStack = 1 } } });
        }
        GameSession.EnterTown(Name);
    }

    // The left column's sign button opens the sign window, which queries the week and signs the window of now.
    // The day's windows (the settings at the login, of a gamer of its own) put now in the third: the two before it,
    // missed, are filled for their price in RMB.
    [Fact]
    public void SignsTheWindowOfNow()
    {
        GameServer.Account account = GameSession.NewGamer("signer");
        account.RMB = 50;
        System.Collections.Generic.List<string> settings = GameSession.Server.State.GlobalVarText;
        string windows = settings[0];
        int minute = (int)System.DateTime.Now.TimeOfDay.TotalMinutes;
        settings[0] = (minute - 2) + "_" + (minute - 1) + ";" + (minute - 1) + "_" + minute + ";" + minute + "_1440";
        try
        {
            GameSession.EnterTown("signer");
            Assert.True(Player.PressWired(WindowManager.GamerInfoContent.leftBtnContent.BtnSign.gameObject));
            var window = Object.FindObjectOfType<SignWindowController>();
            Assert.True(Player.RunUntil(() => LocalCache.Gamer.SignRewardList.Count == 7));
            Assert.True(window.BtnSign.GetComponent<ButtonBase>().GetEnable);

            Assert.True(Player.PressWired(window.BtnSign));
            Assert.True(Player.RunUntil(() => !window.BtnSign.GetComponent<ButtonBase>().GetEnable));
            Assert.Equal(2, account.SignData.SignIndexList.Single());
            Assert.Equal(Vector3.one, window.ListRewardIcon[2].transSigned.localScale);
            Assert.Equal(1, LocalCache.Gamer.SignData.MonthlySignTimes);

            Assert.True(Player.PressWired(window.btnResign.gameObject));
            Assert.True(Player.PressWired(Object.FindObjectOfType<ConfirmPanel>().BtnConfirm));
            Assert.True(Player.RunUntil(() => LocalCache.Gamer.SignData.MonthlySignTimes == 3));
            Assert.Equal(Vector3.one, window.ListRewardIcon[0].transSigned.localScale);
            Assert.Equal(30, LocalCache.Gamer.RMB);
            WindowManager.CloseWindow(WindowType.Sign);
        }
        finally
        {
            settings[0] = windows;
        }
    }

    // The top bar's RMB "+" opens the recharge shop with its packs; buying one creates an order that the
    // platform never pays, so the gamer's RMB stays as it was. The VIP packs show, too dear for a gamer without RMB.
    [Fact]
    public void RechargeEndsUnpaid()
    {
        EnterTown();
        int rmb = LocalCache.Gamer.RMB;
        GameValueSprite counter = WindowManager.GamerInfoContent.ValueList.Find(value => value.Type == GameValueType.RMB);
        Assert.True(Player.PressWired(counter.transform.Find("Button_Add").gameObject));
        var shop = Object.FindObjectOfType<RechargeContent>();
        Assert.Equal("6", shop.listCacheItem[0].txtRMB.text);
        Assert.Equal("30", shop.listCacheItem[1].txtRMB.text);

        Assert.True(Player.PressWired(shop.listCacheItem[1].gameObject));
        Assert.True(Player.RunUntil(() => Account.UnpaidOrders.Count == 1));
        Assert.Equal(2, Account.UnpaidOrders.Values.Single());
        Assert.Equal(rmb, LocalCache.Gamer.RMB);

        // The shop's VIP detail button opens the VIP welfare window on the packs of the gamer's level.
        Player.Press(shop.transform.Find("BtnVIPDetail"));
        Assert.True(Player.RunUntil(() => WindowManager.IsWindowOpened(WindowType.VIP)));
        var welfare = Object.FindObjectOfType<VIPWelfareContent>();
        Assert.Equal("100", welfare.LeftContent.TxtOncePrice.text);
        Assert.Equal("20", welfare.RightContent.TxtDailyPrice.text);
        Assert.False(welfare.LeftContent.BtnOnceBuy.GetComponent<ButtonBase>().GetEnable);
        WindowManager.CloseWindow(WindowType.VIP);
    }

    // The top bar's energy "+" opens the energy buy, whose buy costs its RMB and gives its energy; the money "+"
    // opens the gold buy, which does the same for money.
    [Fact]
    public void BuysEnergyAndGold()
    {
        GameServer.Account account = GameSession.NewGamer("goldbuyer");
        account.RMB = 30;
        GameSession.EnterTown("goldbuyer");
        System.Func<GameValueType, GameObject> add = type => WindowManager.GamerInfoContent.ValueList.Find(value => value.Type == type).transform.Find("Button_Add").gameObject;
        Assert.True(Player.PressWired(add(GameValueType.Energy)));
        var energy = Object.FindObjectOfType<BuyEnergyContent>();
        Assert.Equal("20", energy.TxtCost.text);
        int before = LocalCache.Gamer.Energy;
        Assert.True(Player.PressWired(energy.BtnBuy));
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.Energy == before + 120));
        Assert.Equal(10, LocalCache.Gamer.RMB);
        Assert.True(Player.PressWired(energy.BtnCancel));

        Assert.True(Player.RunUntil(() => !UIManager.HasBuyGoldOrBuyEnergy()));
        Assert.True(Player.PressWired(add(GameValueType.Money)));
        var gold = Object.FindObjectOfType<BuyGoldContent>();
        Assert.Equal("10", gold.CostTxt.text);
        Assert.True(Player.PressWired(gold.BtnBuy));
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.Money == 1000));
        Assert.Equal(0, account.RMB);
    }

    // The left column's activity button opens the activity hall; with recharge open its month-card tab shows,
    // and a gamer without a card sees it unbought. The silver card bought for a month (its RMB price a month) shows
    // it had; the saving pot it fills, got, gives its RMB and is empty.
    [Fact]
    public void ActivityHallShowsTheMonthCard()
    {
        GameServer.Account account = GameSession.NewGamer("cardholder");
        account.RMB = 30;
        account.VIPData.SavingPot = new SavingPot { ValueList = { new GameValue(GameValueType.RMB, 10) } };
        GameSession.EnterTown("cardholder");
        Assert.True(Player.PressWired(WindowManager.GamerInfoContent.leftBtnContent.BtnActivity.gameObject));
        Assert.True(Player.RunUntil(() => WindowManager.IsWindowOpened(WindowType.ActivityHall)));
        var hall = Object.FindObjectOfType<ActivityHallContent>();
        Player.Press(hall.dicCacheTab[(int)ActivityTabType.VIPCard].tabButton);
        var card = Object.FindObjectOfType<VIPCardTab>();
        Assert.True(card.txtUnBought.gameObject.activeSelf);
        // Its tip for a gamer without a card quotes a day's RMB and tech coins (the daily VIP reward's row).
        Assert.True(Player.RunUntil(() => card.txtNoVIPTip.text == "Msg_GMHBXXFL"));
        // One of its lights shines at a time.
        Assert.True(Player.RunUntil(() => card.lights.Count(light => light.gameObject.activeSelf) == 1));
        Assert.True(Player.PressWired(card.sliverCard.btnBuy.gameObject));
        var months = Object.FindObjectOfType<VIPCardMonthBoard>();
        // The board shows at the card animation's end.
        Assert.True(Player.RunUntil(() => months.transform.localScale == Vector3.one));
        Assert.True(Player.PressWired(months.btnBuy));
        Assert.True(Player.RunUntil(() => card.transHave.localScale == Vector3.one));
        Assert.Equal(0, LocalCache.Gamer.RMB);
        Assert.True(card.ball.activeSelf);
        Assert.True(Player.PressWired(card.btnReward.gameObject));
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.RMB == 10));
        Assert.False(card.ball.activeSelf);
        WindowManager.CloseWindow(WindowType.ActivityHall);
    }

    // Online reward: a minute online, the left column's online button opens the online reward, whose lights run to
    // the reward won; got, it is the gamer's, and the button goes.
    [Fact]
    public void GetsTheOnlineReward()
    {
        GameServer.Account account = GameSession.NewGamer("onliner");
        account.RewardOnlineTime = 60;
        GameSession.EnterTown("onliner");
        int money = LocalCache.Gamer.Money;
        GamerLeftActivityContent left = WindowManager.GamerInfoContent.leftBtnContent;
        Assert.True(Player.PressWired(left.btnOnlineReward.gameObject));
        OnlineWindow window = null;
        Assert.True(Player.RunUntil(() => (window = Object.FindObjectOfType<OnlineWindow>()) != null && LocalCache.Gamer.OnlineRewardData.HistoryList.Count == 1));
        Assert.False(window.btnReward.GetEnable);
        Assert.True(Player.RunUntil(() => window.btnReward.GetEnable));
        Assert.True(Player.PressWired(window.btnReward.gameObject));
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.Money == money + 500));
        Assert.False(left.btnOnlineReward.gameObject.activeSelf);
    }

    // Novice quests: the login's novice query (its days not over) shows the left column's novice button, whose window
    // lists the first day's quest, done: got, its RMB is the gamer's; the milestone tab's reward, its one quest got, gives
    // the badge and shows it got.
    [Fact]
    public void GetsTheNoviceQuestRewards()
    {
        GameServer.Account account = GameSession.NewGamer("novice");
        if (account.NoviceQuests.Count == 0)
        {
            account.SpecialActivityData.FiveDaysActivityStartDate = System.DateTime.Today;
            account.NoviceQuests.Add(QuestTests.Progress(7110, new ProgressObjective { Status = 1, MaxStatus = 1 }));
        }
        GameSession.EnterTown("novice");
        int rmb = LocalCache.Gamer.RMB;
        Assert.True(Player.PressWired(WindowManager.GamerInfoContent.leftBtnContent.BtnNovice.gameObject));
        NoviceRewardContent window = null;
        NoviceRewardItem quest = null;
        Assert.True(Player.RunUntil(() => (window = Object.FindObjectOfType<NoviceRewardContent>()) != null
            && (quest = Object.FindObjectOfType<NoviceRewardItem>()) != null));
        Assert.Equal("Sign in on the first day", quest.TxtQuestName.text);
        Assert.True(Player.PressWired(quest.BtnGetReward.gameObject));
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.RMB == rmb + 20));
        Assert.Equal(Vector3.one, quest.transCompleted.localScale);

        Player.Press(window.tabTotalReward);
        NoviceTotalRewardItem total = Object.FindObjectOfType<NoviceTotalRewardItem>();
        Assert.Equal("Novice badgex1", total.txtName.text);
        Assert.True(Player.PressWired(total.btnReceive.gameObject));
        Assert.True(Player.RunUntil(() => total.transGetted.localScale == Vector3.one));
        Assert.Contains(account.Items, item => item.ItemID == 225 && item.Number == 1);
        WindowManager.CloseWindow(WindowType.NoviceReward);
    }

    // Investment: the activity hall's investment tab sells the level investment for its RMB; bought, it shows so,
    // and its first level's reward, got, gives its RMB and shows it got.
    [Fact]
    public void BuysTheLevelInvestment()
    {
        GameServer.Account account = GameSession.NewGamer("investor");
        account.RMB = 450;
        GameSession.EnterTown("investor");
        Assert.True(Player.PressWired(WindowManager.GamerInfoContent.leftBtnContent.BtnActivity.gameObject));
        Assert.True(Player.RunUntil(() => WindowManager.IsWindowOpened(WindowType.ActivityHall)));
        var hall = Object.FindObjectOfType<ActivityHallContent>();
        Player.Press(hall.dicCacheTab[(int)ActivityTabType.Invest].tabButton);
        Assert.True(Player.RunUntil(() => hall.TabInvestment.txtCost.text == "450"));
        Assert.False(hall.TabInvestment.btnBouht.gameObject.activeSelf);
        Assert.True(Player.PressWired(hall.TabInvestment.btnInvest.gameObject));
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.RMB == 0));
        Assert.True(hall.TabInvestment.btnBouht.gameObject.activeSelf);
        InvestmentItem tier = hall.TabInvestment.GetComponentsInChildren<InvestmentItem>().Single();
        Assert.True(Player.PressWired(tier.btnReceive.gameObject));
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.RMB == 100));
        Assert.Equal(Vector3.one, tier.transGetted.localScale);
        WindowManager.CloseWindow(WindowType.ActivityHall);
    }

    // Activity reward: with the login total on, the activity hall opens on its tab; the three days' reward, done,
    // got gives its RMB and shows it got. The loop gift's tab draws its gift: one draw more for the gamer.
    [Fact]
    public void GetsTheLoginTotalReward()
    {
        GameServer.Account account = GameSession.NewGamer("loginsummer");
        if (account.SpecialActivityList.Count == 0)
        {
            System.Guid unique = System.Guid.NewGuid();
            System.DateTime start = System.DateTime.Today.AddDays(-1);
            account.SpecialActivityList.Add(new SpecialActivity { UniqueID = unique, SpecialActivityID = 7650, Priority = 1, StartTime = start, EndTime = start.AddDays(7), RemoveTime = start.AddDays(7) });
            account.SpecialActivityList.Add(new SpecialActivity { UniqueID = System.Guid.NewGuid(), SpecialActivityID = 11, Status = ActivityStatus.Ongoing, StartTime = start, EndTime = start.AddDays(7), RemoveTime = start.AddDays(7) });
            account.SpecialActivityData.ProgressList.Add(new SpecialActivityProgress { SourceID = 7650, UniqueID = unique, Group = 1, ObjectiveList = { new ProgressObjective { Status = 3, MaxStatus = 3 } } });
            account.RewardList.Add(new Reward { RewardID = 7651, RewardValueList = { new GameValue(GameValueType.RMB, 50) } });
        }
        GameSession.EnterTown("loginsummer");
        Assert.True(Player.PressWired(WindowManager.GamerInfoContent.leftBtnContent.BtnActivity.gameObject));
        Assert.True(Player.RunUntil(() => WindowManager.IsWindowOpened(WindowType.ActivityHall)));
        var hall = Object.FindObjectOfType<ActivityHallContent>();
        Player.Press(hall.dicCacheTab[(int)ActivityTabType.LoginSum].tabButton);
        ActivityRewardItem days = hall.tabSumSign.GetComponentsInChildren<ActivityRewardItem>().Single();
        Assert.Equal("3", days.TxtDays.text);
        Assert.True(Player.PressWired(days.BtnGetRewad));
        Assert.True(Player.RunUntil(() => days.transGetted.localScale == Vector3.one));
        Assert.Equal(50, LocalCache.Gamer.RMB);

        // The hall renews every tab's red point (each activity type it reads has its row): the investment, not bought,
        // has none.
        Assert.False(hall.dicCacheTab[(int)ActivityTabType.Invest].tabButton.spRedpoint.gameObject.activeSelf);
        Player.Press(hall.dicCacheTab[(int)ActivityTabType.TopUp].tabButton);
        LoopRewardTab loop = hall.TabLoopReward;
        Assert.Equal("A gift at each draw", loop.Description.text);
        Assert.True(Player.PressWired(loop.GiftList[0].RewardBtn.gameObject));
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.SpecialActivityData.LoopRewardHistoryList.SingleOrDefault()?.Times == 1));
        // The tab left is checked again when pressed (the hall's tabs sit each in a button of its own).
        Player.Press(hall.dicCacheTab[(int)ActivityTabType.LoginSum].tabButton);
        Assert.False(hall.dicCacheTab[(int)ActivityTabType.TopUp].Checked);
        Assert.True(hall.dicCacheTab[(int)ActivityTabType.LoginSum].Checked);
        WindowManager.CloseWindow(WindowType.ActivityHall);
    }

    // An activity's tab goes from the activity hall when the activity is off at a renewed list, and shows again when
    // a later list has it on again.
    [Fact]
    public void AnActivitysTabShowsAgainWhenItIsOnAgain()
    {
        GameServer.Account account = GameSession.NewGamer("returner");
        System.DateTime start = System.DateTime.Today.AddDays(-1);
        SpecialActivity activity = new SpecialActivity { UniqueID = System.Guid.NewGuid(), SpecialActivityID = 7650, StartTime = start, EndTime = start.AddDays(7), RemoveTime = start.AddDays(7) };
        account.SpecialActivityList = new System.Collections.Generic.List<SpecialActivity> { activity };
        GameSession.EnterTown("returner");
        Assert.True(Player.PressWired(WindowManager.GamerInfoContent.leftBtnContent.BtnActivity.gameObject));
        Assert.True(Player.RunUntil(() => WindowManager.IsWindowOpened(WindowType.ActivityHall)));
        GameObject tab = Object.FindObjectOfType<ActivityHallContent>().dicCacheTab[(int)ActivityTabType.LoginSum].gameObject;
        account.SpecialActivityList.Clear();
        ClientHelper.SendRequest(GameRequestType.QuerySpecialActivityList);
        Assert.True(Player.RunUntil(() => !tab.activeSelf));
        account.SpecialActivityList.Add(activity);
        ClientHelper.SendRequest(GameRequestType.QuerySpecialActivityList);
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.SpecialActivityList.Count == 1));
        Assert.True(tab.activeSelf);
        WindowManager.CloseWindow(WindowType.ActivityHall);
    }

    // Wheel of RMB: with its activity on, the activity hall's wheel tab asks for its steps; a draw takes the step's
    // RMB and, the wheel stopped, gives the RMB drawn, listed in the draws.
    [Fact]
    public void DrawsTheWheelOfRMB()
    {
        GameServer.Account account = GameSession.NewGamer("wheeler");
        if (account.RMB == 0)
        {
            System.Guid unique = System.Guid.NewGuid();
            System.DateTime start = System.DateTime.Today.AddDays(-1);
            account.RMB = 10;
            account.SpecialActivityList.Add(new SpecialActivity { UniqueID = unique, SpecialActivityID = 7664, StartTime = start, EndTime = start.AddDays(7), RemoveTime = start.AddDays(7) });
            account.RMBBuyRMBActivity = new RMBBuyRMBActivity { UniqueID = unique, StepList = { new RMBBuyRMBStep { Step = 1, RequireValue = 10, RewardMin = 25, RewardMax = 25, RewardDisplay = 25 } } };
        }
        GameSession.EnterTown("wheeler");
        Assert.True(Player.PressWired(WindowManager.GamerInfoContent.leftBtnContent.BtnActivity.gameObject));
        Assert.True(Player.RunUntil(() => WindowManager.IsWindowOpened(WindowType.ActivityHall)));
        var hall = Object.FindObjectOfType<ActivityHallContent>();
        Player.Press(hall.dicCacheTab[(int)ActivityTabType.CatchMoney].tabButton);
        CatchMoneyTab wheel = hall.CatchMoneyTab;
        Assert.True(Player.RunUntil(() => wheel.goTips.activeSelf));
        Assert.True(Player.PressWired(wheel.btnCatch.gameObject));
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.RMB == 25));
        Assert.True(Player.RunUntil(() => string.Concat(wheel.turnTable.listTurnItem.Select(reel => reel.listValueLabel[0].text)) == "00025"));
        Assert.Equal("wheeler", LocalCache.Gamer.ListRMBBuyRMBRecord.Single().GamerName);
        WindowManager.CloseWindow(WindowType.ActivityHall);
    }

    // A wheel step's rewards, as the wheel's query carries them, keep their range: the most is read back as sent.
    [Fact]
    public void AWheelStepKeepsItsMostReward()
    {
        var step = new RMBBuyRMBStep { Step = 1, RequireValue = 10, RewardMin = 10, RewardMax = 50, RewardDisplay = 50 };
        Assert.Equal(50, Destiny.Framework.SerializationHelper.Deserialize<RMBBuyRMBStep>(Destiny.Framework.SerializationHelper.Serialize(step)).RewardMax);
    }

    // A faction's level reward: the licence (the top bar's avatar) lists the factions on its third tab; the
    // faction's detail shows its level rewards, and one the standing has reached, got, gives its items and shows it got.
    [Fact]
    public void GetsTheFactionsLevelReward()
    {
        GameServer.Account account = GameSession.NewGamer("standing");
        if (account.ReputationData.ReputationList.Count == 0)
            account.ReputationData.ReputationList.Add(new Reputation { ReputationID = 1, Level = 2 });
        GameSession.EnterTown("standing");
        Player.Press(WindowManager.GamerInfoContent.AvtarSprite);
        VentureLicenceController licence = null;
        Assert.True(Player.RunUntil(() => (licence = Object.FindObjectOfType<VentureLicenceController>()) != null && LocalCache.Gamer.ReputationData.HasData));
        Player.Press(licence.listTab[2]);
        PrestigeItem faction = null;
        Assert.True(Player.RunUntil(() => (faction = Object.FindObjectOfType<PrestigeItem>()) != null));
        Assert.True(Player.PressWired(faction.BtnInfo));
        PrestigeRewardItem reward = null;
        Assert.True(Player.RunUntil(() => (reward = Object.FindObjectOfType<PrestigeRewardItem>()) != null));
        Assert.True(Player.PressWired(reward.BtnGetReward.gameObject));
        Assert.True(Player.RunUntil(() => reward.ActiveObj.activeSelf));
        Assert.False(reward.BtnGetReward.gameObject.activeSelf);
        Assert.Contains(account.Items, item => item.ItemID == 502);
        WindowManager.CloseWindow(WindowType.VentureLicence);
    }

    // Image notices: at login a gamer of the notices' level finds the day's image notice open in the town.
    [Fact]
    public void TheImageNoticeOpensAtLogin()
    {
        GameServer.Account account = GameSession.NewGamer("noticereader");
        account.Level = 2;
        Assert.True(GameSession.LogIn("noticereader", "secret"));
        NoticeActivityWindow notice = null;
        Assert.True(Player.RunUntil(() => (notice = Object.FindObjectOfType<NoticeActivityWindow>()) != null && notice.gameObject.activeInHierarchy));
        Assert.Equal("Harvest festival", notice.txtNameTitle.text);
        Assert.True(Player.PressWired(notice.btnClose.gameObject));
        Assert.True(Player.RunUntil(() => !WindowManager.IsWindowOpened(WindowType.NoticeActivity)));
    }

    // Special shop: the activity hall opens on its once gift, whose buy costs real money, so its order waits for the
    // platform, which never pays; with a special pack on offer its special shop tab lists the pack with the times left
    // after those bought; the pack, bought from its detail, costs real money too and ends unpaid.
    [Fact]
    public void ASpecialPackEndsUnpaid()
    {
        GameServer.Account account = GameSession.NewGamer("packbuyer");
        if (account.SpecialShops.Count == 0)
        {
            account.SpecialShops.Add(new SpecialShop { SpecialShopID = 2300, ChargeIndex = 2, Name = "Adventurer's pack", Cash = 30, MaxTimes = 2, Rank = 1,
                StartDate = System.DateTime.Now.AddDays(-1), EndDate = System.DateTime.Now.AddDays(1) });
            account.SpecialShopHistory.Add(new SpecialShopHistory { SpecialShopID = 2300, BuyTimes = 1 });
        }
        GameSession.EnterTown("packbuyer");
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.SpecialShopList.Count == 1));
        int rmb = LocalCache.Gamer.RMB;
        Assert.True(Player.PressWired(WindowManager.GamerInfoContent.leftBtnContent.BtnActivity.gameObject));
        Assert.True(Player.RunUntil(() => WindowManager.IsWindowOpened(WindowType.ActivityHall)));
        var hall = Object.FindObjectOfType<ActivityHallContent>();
        Assert.True(hall.dicCacheTab[(int)ActivityTabType.OnceRMBGift].Checked);
        OnceRMBGiftTab gift = hall.TabOnceRMBGift;
        Assert.True(Player.RunUntil(() => gift.NameLabel.text == "Hero's gift"));
        Assert.Equal("30.00", gift.BuyBtn.Label.text);
        Assert.True(Player.PressWired(gift.BuyBtn.gameObject));
        Assert.True(Player.RunUntil(() => account.UnpaidOrders.Count == 1));
        Player.Press(hall.dicCacheTab[(int)ActivityTabType.SpecialShop].tabButton);
        SpecialShopGiftItem pack = null;
        Assert.True(Player.RunUntil(() => (pack = hall.TabSpecialShop.listShopItem.SelectMany(each => each.listGiftItems)
            .FirstOrDefault(each => each.gameObject.activeSelf && each.SpecialShopID == 2300)) != null));
        Assert.Equal("Adventurer's pack", pack.txtTitle.text);
        Assert.Equal("1/2", pack.txtLimitTimes.text);

        Assert.True(Player.PressWired(pack.gameObject));
        var detail = Object.FindObjectOfType<SpecialShopBuyContent>();
        Assert.Equal("30", detail.txtPriceCost.text);
        Assert.True(Player.PressWired(detail.btnBuy.gameObject));
        Assert.True(Player.RunUntil(() => account.UnpaidOrders.Count == 2));
        Assert.Equal(new[] { 2, 2 }, account.UnpaidOrders.Values);
        Assert.Equal(rmb, LocalCache.Gamer.RMB);
        WindowManager.CloseWindow(WindowType.ActivityHall);
    }

    // The top bar's daily-activity button opens the window, which queries the day's activity and shows its buff,
    // not yet active; the buff bought from its panel costs its RMB and is active.
    [Fact]
    public void DailyActivityShowsTheDayBuff()
    {
        EnterTown();
        Account.DailyActivity.DailyActivityID = 1;
        Account.DailyActivity.ProgressList.Add(new DailyActivityProgress { SourceID = 1, Group = 1 });
        Account.DailyActivity.RewardList.Add(new DailyActivityReward { RewardID = 7652 });
        Assert.True(Player.PressWired(WindowManager.GamerInfoContent.BtnDailyQuest.gameObject));
        var window = Object.FindObjectOfType<DailyActivityWindow>();
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.DailyActivityData.DailyActivityID == 1));
        Assert.Equal("Msg_KJHZYRefine cost -10%", window.txtExtraBuff.text);

        Assert.True(Player.PressWired(window.btnBuffIcon.gameObject));
        var buff = Object.FindObjectOfType<DailyActivityBuffContent>();
        Assert.True(Player.PressWired(buff.btnActive.gameObject));
        Assert.True(Player.RunUntil(() => window.txtExtraBuff.text == "Msg_YJHZYRefine cost -10%"));
        Assert.Equal(0, Account.RMB);

        // Its goal done, the goal's reward got gives its experience and shows it got.
        DailyActivityItem goal = window.GetComponentsInChildren<DailyActivityItem>().Single();
        int exp = LocalCache.Gamer.Exp;
        Assert.True(goal.btnReward.gameObject.activeSelf);
        Assert.True(Player.PressWired(goal.btnReward.gameObject));
        Assert.True(Player.RunUntil(() => goal.spGetted.gameObject.activeSelf));
        Assert.Equal(exp + 10, LocalCache.Gamer.Exp);
        WindowManager.CloseWindow(WindowType.QuestDaily);
    }

    // Theme: with a theme collection on, the left column's theme button opens its window, which queries the
    // collection and shows its dates and a tab for each of its activities; its shop's tab sells goods for the
    // collection's item, and its packs' tab packs for real money, which end unpaid.
    [Fact]
    public void TheThemeWindowShowsItsCollection()
    {
        GameServer.Account account = GameSession.NewGamer("themer");
        System.DateTime start = System.DateTime.Today.AddDays(-1);
        if (account.SpecialActivityCollections.Count == 0)
        {
            account.CurrentSpecialActivityCollectionIDList.Add(7600);
            account.Items.Add(new Item(504, 2));
            account.SpecialActivityCollections.Add(new SpecialActivityCollection { CollectionID = 7600, StartTime = start, EndTime = start.AddDays(7),
                SpecialActivityList = { new SpecialActivity { SpecialActivityID = 7600, StartTime = start, EndTime = start.AddDays(7) } } });
        }
        GameSession.EnterTown("themer");
        Assert.True(Player.PressWired(WindowManager.GamerInfoContent.leftBtnContent.btnThemeActivity.gameObject));
        ThemeActivityWindow window = null;
        Assert.True(Player.RunUntil(() => (window = Object.FindObjectOfType<ThemeActivityWindow>()) != null && window.txtActivityDate.text != ""));
        Assert.Equal("Msg_HDSJ：" + start.Month + "Msg_YUE" + start.Day + "Msg_RI-" + start.AddDays(7).Month + "Msg_YUE" + start.AddDays(7).Day + "Msg_RI", window.txtActivityDate.text);
        Assert.Single(window.listTabs.FindAll(tab => tab.gameObject.activeSelf));
        // Its shop's good, bought through the confirm panel, is exchanged for the collection's item.
        Player.Press(window.tabBtnShop);
        ThemeActivityShopItem good = null;
        Assert.True(Player.RunUntil(() => (good = window.shopBoard.GetComponentsInChildren<ThemeActivityShopItem>().SingleOrDefault()) != null));
        Assert.True(Player.PressWired(good.btnCost.gameObject));
        Assert.True(Player.PressWired(window.shopBoard.GetComponentsInChildren<ConfirmBuyPanel>().Single().btnConfirm));
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.ItemList.Exists(item => item.ItemID == 501)));
        Assert.DoesNotContain(account.Items, item => item.ItemID == 504);
        // Its pack, bought from the pack's detail, costs real money: its order is left unpaid.
        Player.Press(window.tabBtnGift);
        ThemeSpecialShopItem pack = null;
        Assert.True(Player.RunUntil(() => (pack = window.giftPeckBoard.GetComponentsInChildren<ThemeSpecialShopItem>().SingleOrDefault()) != null));
        Assert.True(Player.PressWired(pack.spIcon.gameObject));
        Assert.True(Player.PressWired(window.giftPeckBoard.GetComponentsInChildren<SpecialShopBuyContent>().Single().btnBuy.gameObject));
        Assert.True(Player.RunUntil(() => account.UnpaidOrders.Count == 1));
        Assert.Equal(2, account.UnpaidOrders.Values.Single());
        WindowManager.CloseWindow(WindowType.ThemeActivity);
    }

    // With recharge closed in the settings, the RMB "+" says so and opens no shop.
    [Fact]
    public void ClosedRechargeOpensNoShop()
    {
        EnterTown();
        GlobalVar.IsChargeOpen = 0;
        try
        {
            Object.FindObjectOfType<RechargeContent>()?.SetGOActive(false);
            GameValueSprite counter = WindowManager.GamerInfoContent.ValueList.Find(value => value.Type == GameValueType.RMB);
            Assert.True(Player.PressWired(counter.transform.Find("Button_Add").gameObject));
            Assert.True(Player.RunUntil(() => Object.FindObjectsOfType<FixedMessage>().Any(m => m.transform.Find("UIRoot/Content").GetComponent<UILabel>().text.Contains("Msg_ChargeSystemNotOpen"))));
            Assert.Null(Object.FindObjectOfType<RechargeContent>());
        }
        finally
        {
            GlobalVar.IsChargeOpen = 1;
        }
    }

    // The left column's first-charge button shows the first-charge reward; a gamer who never charged is offered
    // the recharge shop instead of the reward.
    [Fact]
    public void FirstChargeLeadsToTheShop()
    {
        EnterTown();
        Object.FindObjectOfType<RechargeContent>()?.SetGOActive(false);
        Assert.True(Player.PressWired(WindowManager.GamerInfoContent.leftBtnContent.BtnFirstCharge.gameObject));
        Assert.True(Player.RunUntil(() => WindowManager.IsWindowOpened(WindowType.FirstCharge)));
        var first = Object.FindObjectOfType<RechargeFirstContent>();
        Assert.Equal("6", first.TxtRelationRMB.text);
        Assert.False(first.BtnGetReward.activeSelf);

        Assert.True(Player.PressWired(first.BtnRecharge));
        Assert.NotNull(Object.FindObjectOfType<RechargeContent>());
        WindowManager.CloseWindow(WindowType.FirstCharge);
    }

    // A gamer whose first charge's reward waits gets it from the first-charge window: its RMB is the gamer's and
    // the window shows it got.
    [Fact]
    public void GetsTheFirstChargeReward()
    {
        GameServer.Account account = GameSession.NewGamer("firstcharger");
        if (account.RewardList.Count == 0)
            account.RewardList.Add(new Reward { RewardID = 1, RewardValueList = { new GameValue(GameValueType.RMB, 100) } });
        GameSession.EnterTown("firstcharger");
        Assert.True(Player.PressWired(WindowManager.GamerInfoContent.leftBtnContent.BtnFirstCharge.gameObject));
        Assert.True(Player.RunUntil(() => WindowManager.IsWindowOpened(WindowType.FirstCharge)));
        var first = Object.FindObjectOfType<RechargeFirstContent>();
        Assert.True(first.BtnGetReward.activeSelf);
        Assert.True(Player.PressWired(first.BtnGetReward));
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.RMB == 100));
        Assert.False(first.BtnGetReward.GetComponent<ButtonBase>().GetEnable);
        WindowManager.CloseWindow(WindowType.FirstCharge);
    }

    // The tower's shop room, its goods tab pressed, shows the gamer's shop; a good bought through the confirm
    // panel costs its price and leaves one fewer in stock. Then the money left is short of the price: the confirm
    // button is disabled.
    [Fact]
    public void BuysAGoodInTheTowerShop()
    {
        EnterTown();
        TowerRoom room = Object.FindObjectsOfType<TowerRoom>().First(each => each.Type == TowerRoomType.Shop);
        Assert.True(Player.PressWired(room.gameObject));
        var building = (ShopBuildingController)TowerManager.towerController.OpenedUI;
        Player.Press(building.listTabs.Find(tab => tab.Value == 1));
        GoodsShopItem good = null;
        Assert.True(Player.RunUntil(() => (good = building.GetComponentsInChildren<GoodsShopItem>().FirstOrDefault()) != null));
        Assert.Equal("Bread", good.txtName.text);
        Assert.Equal("2", good.txtLimitTimes.text);

        Assert.True(Player.PressWired(good.gameObject));
        var panel = Object.FindObjectOfType<ConfirmBuyPanel>();
        Assert.True(Player.PressWired(panel.btnConfirm));
        Assert.True(Player.RunUntil(() => good.txtLimitTimes.text == "1"));
        Assert.Equal(50, LocalCache.Gamer.Money);
        Assert.Equal(1, Account.Items.Single(item => item.ItemID == 701).Number);

        Player.Press(good);
        ConfirmBuyPanel second = Object.FindObjectsOfType<ConfirmBuyPanel>().Single(each => each != panel);
        Assert.False(second.btnConfirm.GetComponent<ButtonBase>().GetEnable);
        Player.Press(WindowManager.ReturnButton.transform);
        Assert.False(TowerManager.HasRoomOpen);
    }

    // Refresh: the arena's exchange shop, refreshed for the day's first refresh's tokens, has its sold goods back.
    [Fact]
    public void RefreshesTheArenaShop()
    {
        GameServer.Account account = GameSession.NewGamer("refresher");
        account.Level = 12;
        if (account.ShopList.Count == 0)
        {
            account.PvPToken = 10;
            account.ShopList.Add(new Shop { ShopID = 7600, SaleList = { new ShopSale { Index = 1, ItemID = 701, Number = 1, CostType = GameValueType.PvPToken, CostValue = 5, Stack = 0, MaxStack = 1 } } });
        }
        FightWindow hub = GameModeTests.OpenFightHub("refresher");
        Assert.True(Player.PressWired(GameModeTests.Item(hub, FightActivityType.Arena).gameObject));
        ArenaChallengeContent arena = null;
        Assert.True(Player.RunUntil(() => (arena = Object.FindObjectOfType<ArenaWindowController>()?.ArenaChallengeContent) != null));
        Assert.True(Player.PressWired(arena.ArenaShopBtn.gameObject));
        ArenaShopContent shop = arena.ShopContent;
        Assert.True(Player.RunUntil(() => ShopHelper.GetShop(7600) != null));
        Assert.True(Player.PressWired(shop.RefreshBtn.gameObject));
        Assert.True(Player.PressWired(Object.FindObjectOfType<ConfirmPanel>().BtnConfirm));
        Assert.True(Player.RunUntil(() => ShopHelper.GetShop(7600).DailyRefreshTimes == 1));
        Assert.False(ShopHelper.GetShop(7600).SaleList.Single().HasBought);
        Assert.Equal(0, LocalCache.Gamer.PvPToken);
        WindowManager.CloseAllWindow();
    }

    // The guild window's lottery button shows the lotteries on offer; a board opens its draws, and a single draw
    // takes a ticket and shows the prize; the next draw waits until the box's and the prize's animations have played.
    // Its score exchanges a big prize.
    [Fact]
    public void DrawsInTheGuildLottery()
    {
        EnterTown();
        Assert.True(Player.PressWired(WindowManager.BottomButtonContent.BtnGuild.gameObject));
        AssociationWindow window = null;
        Assert.True(Player.RunUntil(() => (window = Object.FindObjectOfType<AssociationWindow>()) != null && LocalCache.Gamer.LotteryData.HasData));
        Assert.True(Player.PressWired(window.btnLottery.gameObject));
        LotteryBoard board = window.LotteryCtx.listcacheBoard.Single();
        Assert.True(Player.PressWired(board.txtureBG.gameObject));
        var choice = Object.FindObjectOfType<LotteryChoiceContent>();
        Assert.True(Player.RunUntil(() => choice.btnOnce.OnBtnClick != null));
        // The lottery's score is enough for a big prize, chosen and exchanged from the board's prize list.
        Assert.True(Player.PressWired(choice.btnRecored.gameObject));
        var choose = Object.FindObjectOfType<LotteryChooseContent>();
        Player.Press(choose.listTabs[0]);
        Assert.True(Player.PressWired(choose.btnConfirm.gameObject));
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.ItemList.Exists(item => item.ItemID == 911)));
        Assert.Equal(0, LocalCache.Gamer.LotteryData.BigLotteryScoreList.Single().Score);
        Player.Press(choice.btnOnce);

        LotteryDetailContent detail = null;
        Assert.True(Player.RunUntil(() => (detail = Object.FindObjectOfType<LotteryDetailContent>()) != null));
        Assert.False(detail.btnOnce.GetComponent<ButtonBase>().GetEnable);
        Assert.True(Player.RunUntil(() => !LocalCache.IsLotteryEffectDisplay));
        Assert.True(detail.btnOnce.GetComponent<ButtonBase>().GetEnable);
        Assert.Equal(501, detail.GetComponentsInChildren<LotteryItemIcon>().Single().ItemID);
        Assert.Equal(1, Account.Items.Single(item => item.ItemID == 901).Number);
        Assert.Equal(1, LocalCache.Gamer.ItemList.Single(item => item.ItemID == 501).Number);

        // The next single draw goes on to the next prize.
        Player.Press(detail.btnOnce);
        Assert.True(Player.RunUntil(() => LocalCache.Gamer.ItemList.Exists(item => item.ItemID == 504)));
        Assert.DoesNotContain(LocalCache.Gamer.ItemList, item => item.ItemID == 901 && item.Number > 0);
        WindowManager.CloseWindow(WindowType.Association);
    }

    // A badge in the bag shows where it is found: the faction's shop, whose goods the gamer's standing opens or
    // locks (ReputationQuery). An open good bought pays the faction's coins and is sold out.
    [Fact]
    public void BuysInTheReputationShopFromTheBag()
    {
        EnterTown();
        BagAndRoomsTests.PressInTheBag(503);
        MaterialFromItem source = null;
        Assert.True(Player.RunUntil(() => (source = Object.FindObjectsOfType<MaterialFromItem>().FirstOrDefault(each => each.redirection?.Type == RedirectionType.PrestigeShop)) != null));
        Assert.True(Player.PressWired(source.BtnGo.gameObject));

        ReputationShopContent shop = null;
        Assert.True(Player.RunUntil(() => (shop = Object.FindObjectOfType<ReputationShopContent>()) != null && LocalCache.Gamer.ReputationData.HasData
            && shop.GetComponentsInChildren<ReputationShopItem>().Length == 2));
        Assert.Equal("Order of the Dawn", shop.TxtNPC.text);
        ReputationShopItem[] goods = shop.GetComponentsInChildren<ReputationShopItem>().OrderBy(each => each.saleData.Index).ToArray();
        Assert.Equal(Vector3.zero, goods[0].transLocked.localScale);
        Assert.Equal(Vector3.one, goods[1].transLocked.localScale);

        Assert.True(Player.PressWired(goods[0].gameObject));
        Assert.True(Player.PressWired(shop.GetComponentsInChildren<ConfirmBuyPanel>().Single().btnConfirm));
        Assert.True(Player.RunUntil(() => goods[0].transDark.localScale == Vector3.one));
        Assert.Equal(0, Account.ReputationCoin);
        Assert.Equal(0, LocalCache.Gamer.ReputationCoin);
        WindowManager.CloseWindow(WindowType.NPCShop);
        WindowManager.CloseWindow(WindowType.Package);
    }

    // The town's goods pedlar: pressed in the walking town, he opens his shop (ExploreManager.OpenGoodsShop). A
    // good priced in an item is exchanged through the exchange panel.
    [Fact]
    public void ExchangesOreAtThePedlar()
    {
        EnterTown();
        TownTests.EnterFirstTown(Account);
        TownTests.PressNPC(TownTests.NPC(11));
        GoodsShopContent shop = null;
        GoodsShopItem good = null;
        Assert.True(Player.RunUntil(() => (shop = Object.FindObjectOfType<GoodsShopContent>()) != null
            && (good = shop.GetComponentsInChildren<GoodsShopItem>().FirstOrDefault()) != null));
        Assert.Equal("Pedlar", shop.txtTitle.text);

        Assert.True(Player.PressWired(good.gameObject));
        GoodsExchangePanel exchange = shop.GetComponentsInChildren<GoodsExchangePanel>().Single();
        Assert.Equal("2/2", exchange.txtCost.text);
        Assert.True(Player.PressWired(exchange.btnConfirm));
        Assert.True(Player.RunUntil(() => good.transSoldOut.localScale == Vector3.one));
        Assert.DoesNotContain(Account.Items, item => item.ItemID == 801);
        Assert.Contains(Account.Items, item => item.ItemID == 3001);
        WindowManager.CloseWindow(WindowType.GoodsShop);
        Player.Press(WindowManager.BottomButtonContent.BtnHome);
        Assert.True(Player.RunUntil(Player.InTown));
    }

    // The faction's repeat quest: the walking town's envoy who gives it, pressed, offers it (BattleQuestHelper,
    // QuestRepeatFinish). Handing in what the quest requires raises the standing it rewards; with nothing left to hand
    // in, its button is disabled.
    [Fact]
    public void HandsInARepeatQuest()
    {
        EnterTown();
        TownTests.EnterFirstTown(Account);
        TownTests.PressNPC(TownTests.NPC(13));
        ReputationNPCContent npc = null;
        Assert.True(Player.RunUntil(() => (npc = Object.FindObjectOfType<ReputationNPCContent>()) != null && npc.txtTitle.text == "Dawn patrol"));
        Assert.Equal("Order of the Dawn", npc.txtRewardName.text);
        Assert.True(npc.btnOnce.GetEnable);
        Assert.False(npc.btnTenth.GetEnable);

        Assert.True(Player.PressWired(npc.btnOnce.gameObject));
        Assert.True(Player.RunUntil(() => !npc.btnOnce.GetEnable));
        Assert.Equal(50, ReputationUIHelper.GetReputation(1).Exp);
        Assert.DoesNotContain(Account.Items, item => item.ItemID == 778);
        // The standing's gain pops up at its place for the window it is shown over.
        var gain = Object.FindObjectOfType<PrestigeUpgrade>();
        Assert.Contains(gain.Content.transform.parent, gain._Pos);
        WindowManager.CloseWindow(WindowType.ReputationNPC);
        Player.Press(WindowManager.BottomButtonContent.BtnHome);
        Assert.True(Player.RunUntil(Player.InTown));
    }
}
