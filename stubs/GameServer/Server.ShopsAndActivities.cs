// The shops' and activities' requests: sign-in, shops, lottery, recharge and VIP, activities.
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using Destiny.Game;

namespace GameServer
{
    public partial class Server
    {
        partial void HandleShopsAndActivities(Session session, RequestData request, List<Message> replies)
        {
            Account account = session.Account;
            if (account == null)
                return;
            switch (request.Type)
            {
                case (int)GameRequestType.QuerySign:
                    // A week of days from today; their rewards are the client's defaults.
                    var days = new List<DailySignReward>();
                    for (int i = 0; i < 7; i++)
                    {
                        DateTime day = DateTime.Today.AddDays(i);
                        days.Add(new DailySignReward { Year = day.Year, Month = day.Month, Day = day.Day });
                    }
                    Message query = Reply(GameLogType.GamerSignQuery);
                    query.AddObj(days);
                    replies.Add(query);
                    break;
                case (int)GameRequestType.Sign:
                    int index = SignWindow(DateTime.Now);
                    if (index < 0)
                    {
                        replies.Add(Fail(GameExceptionType.SignTimeInvalid));
                        break;
                    }
                    if (account.SignData.SignIndexList.Contains(index))
                    {
                        replies.Add(Fail(GameExceptionType.SignInCD));
                        break;
                    }
                    replies.Add(Signed(account, index));
                    break;
                case (int)GameRequestType.FillSign:
                    // The day's windows before the window of now left unsigned are signed, each for the settings' price in RMB.
                    int now = SignWindow(DateTime.Now);
                    var missed = new List<int>();
                    for (int i = 0; i < now; i++)
                        if (!account.SignData.SignIndexList.Contains(i))
                            missed.Add(i);
                    int fillCost = missed.Count * State.GlobalVar[44];
                    if (!PayValue(account, GameValueType.RMB, fillCost, replies, DepositType.Sign)) break;
                    replies.AddRange(missed.ConvertAll(i => Signed(account, i)));
                    break;
                case (int)GameRequestType.BuyMoney:
                    // Each buy of the times asked costs the state's RMB and gives its money, with no critical.
                    int buys = int.Parse(Var(request, 1));
                    if (!PayValue(account, GameValueType.RMB, buys * State.BuyMoneyCost, replies, DepositType.BuyMoney)) break;
                    var boughtMoney = new List<BuyMoneyReward>();
                    for (int i = 0; i < buys; i++)
                        boughtMoney.Add(new BuyMoneyReward { RMBCost = State.BuyMoneyCost, Money = State.BuyMoneyGain, Ratio = 1 });
                    account.DailyBuyMoneyTimes += buys;
                    replies.Add(DepositGain(account, DepositType.BuyMoney, GameValueType.Money, buys * State.BuyMoneyGain, new List<Item>()));
                    Message moneyBought = Reply(GameLogType.GamerBuyMoney);
                    moneyBought.AddInt(account.DailyBuyMoneyTimes);
                    moneyBought.AddObj(boughtMoney);
                    replies.Add(moneyBought);
                    break;
                case (int)GameRequestType.BuyEnergy:
                    if (!PayValue(account, GameValueType.RMB, State.BuyEnergyCost, replies, DepositType.BuyEnergy)) break;
                    account.DailyBuyEnergyTimes++;
                    replies.Add(DepositGain(account, DepositType.BuyEnergy, GameValueType.Energy, State.BuyEnergyGain, new List<Item>()));
                    Message energyBought = Reply(GameLogType.GamerBuyEnergy);
                    energyBought.AddInt(account.DailyBuyEnergyTimes);
                    replies.Add(energyBought);
                    break;
                case (int)GameRequestType.GetOnlineReward:
                    // The online reward not yet got gives one of its rewards, drawn by their chances.
                    OnlineRewardSource online = State.OnlineRewards.GetValueOrDefault(int.Parse(Var(request, 1)));
                    if (online == null || account.OnlineRewardData.HistoryList.Contains(online.Order))
                    {
                        replies.Add(Fail(GameExceptionType.OnlineTimeNotEnough));
                        break;
                    }
                    int roll = Random.Shared.Next(online.RewardList.Sum(each => each.Chance));
                    int won = online.RewardList.FindIndex(each => (roll -= each.Chance) < 0);
                    ChanceValueRewardConfig prize = online.RewardList[won];
                    var prizeItems = prize.ItemID > 0 ? new List<Item> { new Item(prize.ItemID, prize.Number) } : new List<Item>();
                    replies.Add(prize.ItemID > 0 ? DepositGain(account, DepositType.GetOnlineReward, GameValueType.Unknown, 0, prizeItems)
                        : DepositGain(account, DepositType.GetOnlineReward, prize.ValueType, prize.Number, prizeItems));
                    account.OnlineRewardData.HistoryList.Add(online.Order);
                    Message onlineGot = Reply(GameLogType.GamerOnlineRewardGet);
                    onlineGot.AddObj(account.OnlineRewardData);
                    onlineGot.AddObj(prizeItems);
                    onlineGot.AddObj(prize.ItemID > 0 ? new List<GameValue>() : new List<GameValue> { new GameValue(prize.ValueType, prize.Number) });
                    onlineGot.AddInt(account.RewardOnlineTime);
                    onlineGot.AddInt(won);
                    replies.Add(onlineGot);
                    break;
                case (int)GameRequestType.GetReward:
                    // A reward waiting for the gamer (by its unique ID where one is sent) gives its values and items and goes
                    // to the gamer's history.
                    Reward reward = account.RewardList.Find(each => each.RewardID.ToString() == Var(request, 1) && (Var(request, 2) == "" || each.UniqueID.ToString() == Var(request, 2)));
                    if (reward == null)
                    {
                        replies.Add(Fail(GameExceptionType.RewardNotFound));
                        break;
                    }
                    GiveReward(account, reward, Var(request, 2), replies);
                    break;
                case (int)GameRequestType.BuyLevelInvestment:
                    // The level investment, bought once for its RMB price.
                    if (account.VIPData.HasBoughtInvestLevel)
                    {
                        replies.Add(Fail(GameExceptionType.LevelInvestmentHasBought));
                        break;
                    }
                    if (!PayValue(account, GameValueType.RMB, State.LevelInvestmentCost, replies)) break;
                    account.VIPData.HasBoughtInvestLevel = true;
                    Message invested = Reply(GameLogType.LevelInvestmentBought);
                    invested.AddBool(true);
                    replies.Add(invested);
                    break;
                case (int)GameRequestType.BuyRMB:
                    // A real-money pack: the order waits for the platform's payment, which the SDK stand-in never makes.
                    replies.Add(OrderCreated(account, int.Parse(Var(request, 1))));
                    break;
                case (int)GameRequestType.ShopQuery:
                    // The goods of a shop the gamer's state holds; other shops are left unanswered.
                    Shop queried = account.ShopList.Find(s => s.ShopID.ToString() == Var(request, 1));
                    if (queried == null)
                        break;
                    Message shopQuery = Reply(GameLogType.ShopQuery);
                    shopQuery.AddObj(queried);
                    replies.Add(shopQuery);
                    break;
                case (int)GameRequestType.ShopBuy:
                    Shop bought = account.ShopList.Find(s => s.ShopID.ToString() == Var(request, 1));
                    ShopSale sale = bought == null ? null : bought.SaleList.Find(s => s.Index.ToString() == Var(request, 2));
                    if (sale == null || sale.HasBought)
                    {
                        replies.Add(Fail(GameExceptionType.ItemNotExist));
                        break;
                    }
                    // A good is paid with its cost item where it names one, else with the game value.
                    Item costItem = sale.CostItemID > 0 ? account.Items.Find(i => i.ItemID == sale.CostItemID) ?? new Item(sale.CostItemID, 0) : null;
                    if ((costItem != null ? costItem.Number : GameValueOf(account, sale.CostType)) < sale.CostValue)
                    {
                        replies.Add(Fail(costItem != null ? GameExceptionType.ItemNotEnough : GameExceptionType.GamerGameValueNotEnough));
                        break;
                    }
                    if (sale.MaxStack > 0)
                        sale.Stack--;
                    replies.Add(costItem != null ? DepositPay(account, DepositType.Unknown, GameValueType.Unknown, 0, new List<Item> { new Item(sale.CostItemID, sale.CostValue) })
                        : DepositPay(account, DepositType.Unknown, sale.CostType, sale.CostValue, new List<Item>()));
                    replies.Add(DepositGain(account, DepositType.Unknown, GameValueType.Unknown, 0, new List<Item> { new Item(sale.ItemID, sale.Number) }));
                    Message buy = Reply(GameLogType.ShopBuyItem);
                    buy.AddInt(bought.ShopID);
                    buy.AddInt(sale.Index);
                    buy.AddObj(sale);
                    replies.Add(buy);
                    break;
                case (int)GameRequestType.ShopRefresh:
                    // A shop's refresh, at the price of the day's next refresh where the shop has one, puts its goods
                    // back in stock.
                    Shop refreshed = account.ShopList.Find(s => s.ShopID.ToString() == Var(request, 1));
                    if (refreshed == null)
                        break;
                    ShopSource refresh = State.ShopRefreshes.GetValueOrDefault(refreshed.ShopID);
                    int refreshCost = refresh == null || refresh.RefreshCostValueList.Count == 0 ? 0
                        : refresh.RefreshCostValueList[Math.Min(refreshed.DailyRefreshTimes, refresh.RefreshCostValueList.Count - 1)];
                    if (refreshCost > 0 && GameValueOf(account, refresh.RefreshCostType) < refreshCost)
                    {
                        replies.Add(Fail(GameExceptionType.GamerGameValueNotEnough));
                        break;
                    }
                    if (refreshCost > 0)
                    {
                        replies.Add(DepositPay(account, DepositType.Unknown, refresh.RefreshCostType, refreshCost, new List<Item>()));
                        refreshed.DailyRefreshTimes++;
                    }
                    refreshed.SaleList.ForEach(each => each.Stack = each.MaxStack);
                    Message shopRefresh = Reply(GameLogType.ShopRefresh);
                    shopRefresh.AddObj(refreshed);
                    replies.Add(shopRefresh);
                    break;
                case (int)GameRequestType.ReputationQuery:
                    Message reputation = Reply(GameLogType.ReputationQuery);
                    reputation.AddObj(account.ReputationData);
                    replies.Add(reputation);
                    break;
                case (int)GameRequestType.CompleteRepeatQuest:
                    // A repeat quest done the times asked takes the items it requires that many times and raises the
                    // standing it rewards.
                    QuestSource repeat = State.RepeatQuests.GetValueOrDefault(int.Parse(Var(request, 1)));
                    int repeats = int.Parse(Var(request, 2));
                    if (repeat == null)
                    {
                        replies.Add(Fail(GameExceptionType.QuestNotFound));
                        break;
                    }
                    var required = repeat.CompleteRequirement.ConvertAll(r => new Item(r.ItemID, r.Number * repeats));
                    if (required.Exists(r => (account.Items.Find(i => i.ItemID == r.ItemID)?.Number ?? 0) < r.Number))
                    {
                        replies.Add(Fail(GameExceptionType.ItemNotEnough));
                        break;
                    }
                    replies.Add(DepositPay(account, DepositType.Unknown, GameValueType.Unknown, 0, required));
                    Reputation standing = account.ReputationData.ReputationList.Find(r => r.ReputationID == repeat.RewardReputationID);
                    if (standing == null)
                        account.ReputationData.ReputationList.Add(standing = new Reputation { ReputationID = repeat.RewardReputationID, Level = 1 });
                    standing.Exp += repeat.RewardReputationValue * repeats;
                    Message gainExp = Reply(GameLogType.ReputationGainExp);
                    gainExp.AddInt(standing.ReputationID);
                    gainExp.AddInt(standing.Exp);
                    gainExp.AddInt(standing.Level);
                    gainExp.AddInt(repeat.RewardReputationValue * repeats);
                    gainExp.AddInt(0);
                    replies.Add(gainExp);
                    break;
                case (int)GameRequestType.QueryLottery:
                    Message lotteries = Reply(GameLogType.LotteryQuery);
                    lotteries.AddObj(account.LotteryData);
                    replies.Add(lotteries);
                    break;
                case (int)GameRequestType.DrawLottery:
                    // Each draw of a lottery on offer takes its ticket where the bag has one, else its price unless free,
                    // and gives the lottery's prizes in turn.
                    LotteryDisplay lottery = account.LotteryData.DisplayList.Find(d => d.LotteryID.ToString() == Var(request, 1));
                    List<Item> prizes = lottery == null ? null : account.LotteryPrizes.GetValueOrDefault(lottery.LotteryID);
                    int times = int.Parse(Var(request, 2));
                    if (prizes == null || prizes.Count == 0)
                    {
                        replies.Add(Fail(GameExceptionType.LotteryNotOpen));
                        break;
                    }
                    Item ticket = account.Items.Find(i => i.ItemID == lottery.ItemID && i.Number >= times);
                    int price = ticket != null || bool.Parse(Var(request, 3)) ? 0 : lottery.CostValue * times;
                    if (GameValueOf(account, lottery.CostType) < price)
                    {
                        replies.Add(Fail(GameExceptionType.GamerGameValueNotEnough));
                        break;
                    }
                    var drawn = new List<Item>();
                    int next = account.LotteryDrawn.GetValueOrDefault(lottery.LotteryID);
                    for (int i = next; i < next + times; i++)
                        drawn.Add(new Item(prizes[i % prizes.Count].ItemID, prizes[i % prizes.Count].Number));
                    account.LotteryDrawn[lottery.LotteryID] = next + times;
                    replies.Add(DepositPay(account, DepositType.LotteryDraw, lottery.CostType, price, ticket == null ? new List<Item>() : new List<Item> { new Item(ticket.ItemID, times) }));
                    replies.Add(DepositGain(account, DepositType.LotteryDraw, GameValueType.Unknown, 0, drawn));
                    Message draw = Reply(GameLogType.LotteryDraw);
                    draw.AddObj(drawn);
                    draw.AddObj(account.LotteryData);
                    draw.AddObj(new List<int>());
                    draw.AddInt(lottery.LotteryID);
                    draw.AddInt(times);
                    replies.Add(draw);
                    break;
                case (int)GameRequestType.ExchangeBigReward:
                    // A big prize of the lottery chosen for its score (kept under the lottery's own ID, its root here).
                    LotteryDisplay exchanged = account.LotteryData.DisplayList.Find(d => d.LotteryID.ToString() == Var(request, 1));
                    MaterialItem bigReward = exchanged?.BigRewardList.Find(each => each.ItemID.ToString() == Var(request, 2));
                    BigLotteryScore score = exchanged == null ? null : account.LotteryData.BigLotteryScoreList.Find(each => each.LotteryID == exchanged.LotteryID);
                    if (bigReward == null || score == null || score.Score < exchanged.BigRewardScore)
                    {
                        replies.Add(Fail(GameExceptionType.LotteryBigRewardScoreNotEnough));
                        break;
                    }
                    score.Score -= exchanged.BigRewardScore;
                    replies.Add(DepositGain(account, DepositType.LotteryExchangeBigReward, GameValueType.Unknown, 0, new List<Item> { new Item(bigReward.ItemID, bigReward.Number) }));
                    Message exchange = Reply(GameLogType.LotteryExchange);
                    exchange.AddObj(account.LotteryData);
                    exchange.AddInt(exchanged.LotteryID);
                    replies.Add(exchange);
                    break;
                case (int)GameRequestType.QuerySpecialShop:
                    Message specialShops = Reply(GameLogType.SpecialShopQuery);
                    specialShops.AddObj(account.SpecialShops);
                    specialShops.AddObj(account.SpecialShopHistory);
                    replies.Add(specialShops);
                    break;
                case (int)GameRequestType.BuySpecialShopItem:
                    // A special pack costs real money: its order waits for the platform's payment, as a recharge's does.
                    SpecialShop pack = account.SpecialShops.Find(each => each.SpecialShopID.ToString() == Var(request, 1));
                    if (pack == null)
                        break;
                    replies.Add(OrderCreated(account, pack.ChargeIndex));
                    break;
                case (int)GameRequestType.BuyDailyAcitivityBuff:
                    // The day's buff of the next level (the activity's buffs the state holds) for its price.
                    DailyActivityBuff buff = State.DailyActivityBuffs.GetValueOrDefault(account.DailyActivity.DailyActivityID)?.Find(each => each.Level == account.DailyActivity.BuffLevel + 1);
                    if (buff == null || GameValueOf(account, buff.CostType) < buff.CostValue)
                    {
                        replies.Add(Fail(buff == null ? GameExceptionType.DailyActivityNoBuff : GameExceptionType.GamerGameValueNotEnough));
                        break;
                    }
                    replies.Add(DepositPay(account, DepositType.Unknown, buff.CostType, buff.CostValue, new List<Item>()));
                    account.DailyActivity.BuffType = buff.Type;
                    account.DailyActivity.BuffLevel = buff.Level;
                    Message buffRenew = Reply(GameLogType.DailyActivityDailyBuffRenew);
                    buffRenew.AddInt(buff.Type);
                    buffRenew.AddInt(buff.Level);
                    replies.Add(buffRenew);
                    break;
                case (int)GameRequestType.QuerySpecialActivityCollection:
                    // A theme collection the gamer has, with its activities and their progress.
                    SpecialActivityCollection collection = account.SpecialActivityCollections.Find(each => each.CollectionID.ToString() == Var(request, 1));
                    if (collection == null)
                        break;
                    Message collectionQuery = Reply(GameLogType.SpecialActivityCollectionQuery);
                    collectionQuery.AddObj(collection);
                    collectionQuery.AddObj(collection.SpecialActivityList);
                    collectionQuery.AddObj(collection.ProgressList);
                    collectionQuery.AddInt(collection.CollectionID);
                    replies.Add(collectionQuery);
                    break;
                case (int)GameRequestType.QuerySpecialActivityList:
                    // The special activities on for the gamer, then its progress in them and its loop rewards' draws.
                    Message activities = Reply(GameLogType.SpecialActivityListQuery);
                    activities.AddObj(account.SpecialActivityList);
                    replies.Add(activities);
                    Message activityData = Reply(GameLogType.SpecialActivityDataQuery);
                    activityData.AddObj(account.SpecialActivityData.ProgressList);
                    activityData.AddObj(account.SpecialActivityData.LoopRewardHistoryList);
                    activityData.AddDateTime(account.SpecialActivityData.DailyChargeRMBStartDate);
                    replies.Add(activityData);
                    break;
                case (int)GameRequestType.GetSpecialActivityReward:
                    // A group of a special activity (the gamer's own or a theme collection's) gives the reward of its row
                    // (the state's groups) waiting for the gamer.
                    SpecialActivity special = account.SpecialActivityList.Concat(account.SpecialActivityCollections.SelectMany(each => each.SpecialActivityList))
                        .FirstOrDefault(each => each.UniqueID.ToString() == Var(request, 1));
                    SpecialActivityGroup group = special == null ? null : State.SpecialActivityGroups.GetValueOrDefault(special.SpecialActivityID)?.Find(each => each.Group.ToString() == Var(request, 2));
                    Reward groupReward = group == null ? null : account.RewardList.Find(each => each.RewardID == group.RewardID);
                    if (groupReward == null)
                    {
                        replies.Add(Fail(special == null ? GameExceptionType.SpecialActivityClosed : GameExceptionType.RewardNotFound));
                        break;
                    }
                    GiveReward(account, groupReward, "", replies);
                    break;
                case (int)GameRequestType.LoopRewardQuery:
                    Message loops = Reply(GameLogType.LoopRewardQuery);
                    loops.AddObj(account.SpecialActivityData.LoopRewardHistoryList);
                    replies.Add(loops);
                    break;
                case (int)GameRequestType.LoopRewardGet:
                    // A loop gift of an activity on counts one more draw. The client names neither the gift's reward nor
                    // its cooldown, so none is given and the next draw is open at once.
                    SpecialActivity looped = account.SpecialActivityList.Find(each => each.UniqueID.ToString() == Var(request, 1));
                    if (looped == null)
                    {
                        replies.Add(Fail(GameExceptionType.SpecialActivityClosed));
                        break;
                    }
                    LoopRewardHistory loop = account.SpecialActivityData.LoopRewardHistoryList.Find(each => each.ActivityID == looped.SpecialActivityID);
                    if (loop == null)
                        account.SpecialActivityData.LoopRewardHistoryList.Add(loop = new LoopRewardHistory { ActivityID = looped.SpecialActivityID });
                    if (loop.NextDrawTime > DateTime.Now)
                    {
                        replies.Add(Fail(GameExceptionType.LoopRewardInCD));
                        break;
                    }
                    loop.Times++;
                    loop.NextDrawTime = DateTime.Now;
                    Message loopGot = Reply(GameLogType.LoopRewardGet);
                    loopGot.AddObj(loop);
                    replies.Add(loopGot);
                    break;
                case (int)GameRequestType.GetDailyActivityReward:
                    // A reward of the day's activity waiting for the gamer gives its values and items (the state's rows)
                    // and leaves the activity's rewards.
                    DailyActivityReward dailyWaiting = account.DailyActivity.RewardList.Find(each => each.RewardID.ToString() == Var(request, 1));
                    Reward dailyReward = dailyWaiting == null ? null : State.DailyActivityRewards.GetValueOrDefault(dailyWaiting.RewardID);
                    if (dailyReward == null)
                    {
                        replies.Add(Fail(GameExceptionType.DailyActivityNoReward));
                        break;
                    }
                    account.DailyActivity.RewardList.Remove(dailyWaiting);
                    GainReward(account, dailyReward.DepositType, dailyReward.RewardValueList, dailyReward.RewardItemList, replies);
                    Message rewardRenew = Reply(GameLogType.DailyActivityRewardRenew);
                    rewardRenew.AddObj(account.DailyActivity.RewardList);
                    replies.Add(rewardRenew);
                    break;
                case (int)GameRequestType.ReputationGainReward:
                    // A faction's level reward (the state's rows), once the gamer's standing has reached the level, gives
                    // its items once.
                    int reputationID = int.Parse(Var(request, 1)), rewardLevel = int.Parse(Var(request, 2));
                    ReputationReward levelReward = State.ReputationRewards.GetValueOrDefault(reputationID)?.Find(each => each.Level == rewardLevel);
                    Reputation reached = account.ReputationData.ReputationList.Find(each => each.ReputationID == reputationID);
                    ReputationRewardHistory gained = account.ReputationData.HistoryList.Find(each => each.ReputationID == reputationID);
                    if (levelReward == null || reached == null || reached.Level < rewardLevel || gained != null && gained.LevelList.Contains(rewardLevel))
                    {
                        replies.Add(Fail(levelReward == null ? GameExceptionType.ReputationNoReward
                            : reached == null || reached.Level < rewardLevel ? GameExceptionType.GamerRequireReputationLevel : GameExceptionType.ReputationLevelRewardHasGain));
                        break;
                    }
                    if (gained == null)
                        account.ReputationData.HistoryList.Add(gained = new ReputationRewardHistory { ReputationID = reputationID });
                    gained.LevelList.Add(rewardLevel);
                    replies.Add(DepositGain(account, DepositType.ReputationReward, GameValueType.Unknown, 0, levelReward.RewardList.ConvertAll(each => each.ToItem())));
                    // The client adds the history it is sent to its own: this level's alone.
                    ReplyWith(replies, GameLogType.ReputationGainReward, new ReputationRewardHistory { ReputationID = reputationID, LevelList = { rewardLevel } });
                    break;
                case (int)GameRequestType.GetInvestmentReward:
                    // A tier of the level investment bought, at the gamer's level of it, gives its reward once.
                    ValueRewardConfig tier = State.LevelInvestmentRewards.Find(each => each.Order.ToString() == Var(request, 1));
                    Reward tierReward = tier == null ? null : State.Rewards.GetValueOrDefault(tier.RewardID);
                    if (tierReward == null || !account.VIPData.HasBoughtInvestLevel || account.Level < tier.Value || account.VIPData.InvestmentHistoryList.Contains(tier.Order))
                    {
                        replies.Add(Fail(tierReward == null ? GameExceptionType.RewardNotFound : !account.VIPData.HasBoughtInvestLevel ? GameExceptionType.LevelInvestmentNotBought
                            : account.Level < tier.Value ? GameExceptionType.GamerLevelNotEnough : GameExceptionType.LevelInvestmentHasRewarded));
                        break;
                    }
                    account.VIPData.InvestmentHistoryList.Add(tier.Order);
                    GainReward(account, DepositType.GetLevelInvestmentReward, tierReward.RewardValueList, tierReward.RewardItemList, replies);
                    ReplyWith(replies, GameLogType.LevelInvestmentGetReward, account.VIPData.InvestmentHistoryList);
                    break;
                case (int)GameRequestType.GetFirstchargeReward:
                    // Vars: gamer ID, a novice quest: done, it gives its reward once.
                    int noviceQuestID = int.Parse(Var(request, 1));
                    QuestProgress noviceQuest = account.NoviceQuests.Find(quest => quest.SourceID == noviceQuestID);
                    if (noviceQuest == null || !noviceQuest.HasComplete || account.QuestData.QuestHistory.Contains(noviceQuestID))
                    {
                        replies.Add(Fail(noviceQuest == null ? GameExceptionType.QuestNotFound
                            : noviceQuest.HasComplete ? GameExceptionType.QuestHasAlreadyCompleted : GameExceptionType.QuestNotCompleted));
                        break;
                    }
                    RewardQuestOnce(account, noviceQuestID, replies);
                    break;
                case (int)GameRequestType.GetTotalReward:
                    // The novice quests rewarded up to the next ten (or to the last): a badge (GlobalVar 12) for each since the last paid.
                    int noviceQuestsPaid = account.SpecialActivityData.HasRewardedFiveDaysNum;
                    int noviceQuestsDue = Math.Min(noviceQuestsPaid / 10 * 10 + 10, account.NoviceQuests.Count);
                    if (noviceQuestsDue <= noviceQuestsPaid || account.NoviceQuests.Count(quest => account.QuestData.QuestHistory.Contains(quest.SourceID)) < noviceQuestsDue)
                    {
                        replies.Add(Fail(GameExceptionType.RewardNotFound));
                        break;
                    }
                    account.SpecialActivityData.HasRewardedFiveDaysNum = noviceQuestsDue;
                    replies.Add(DepositGain(account, DepositType.GetSpecialActivityReward, GameValueType.Unknown, 0, new List<Item> { new Item(State.GlobalVar[12], noviceQuestsDue - noviceQuestsPaid) }));
                    Message noviceTotal = Reply(GameLogType.FiveDaysQuestReward);
                    noviceTotal.AddInt(noviceQuestsDue);
                    replies.Add(noviceTotal);
                    break;
                case (int)GameRequestType.BuyMonthCard:
                    // A month card of the level for the months chosen, at its RMB price a month, runs on from its end (from
                    // now where it has none or it has ended).
                    int cardLevel = int.Parse(Var(request, 1)), months = int.Parse(Var(request, 2));
                    if (!State.MonthCardCosts.TryGetValue(cardLevel, out int monthCost))
                    {
                        replies.Add(Fail(GameExceptionType.VIPMonthCardNotFound));
                        break;
                    }
                    if (!PayValue(account, GameValueType.RMB, monthCost * months, replies, DepositType.BuyMonthVIP)) break;
                    MonthCardData card = account.VIPData.CardList.Find(each => each.CardLevel == cardLevel);
                    if (card == null)
                        account.VIPData.CardList.Add(card = new MonthCardData { CardLevel = cardLevel });
                    if (card.EndTime < DateTime.Now)
                        card.StartTime = card.EndTime = DateTime.Now;
                    card.EndTime = card.EndTime.AddMonths(months);
                    account.VIPData.MonthCardExpireTime = account.VIPData.CardList.Max(each => each.EndTime);
                    ReplyWith(replies, GameLogType.GamerVIPMonthCardRenew, account.VIPData.CardList).AddDateTime(account.VIPData.MonthCardExpireTime);
                    break;
                case (int)GameRequestType.GetVIPSavingPotReward:
                    // The saving pot a month card has filled gives its values and items, and is empty.
                    SavingPot pot = account.VIPData.SavingPot;
                    if (account.VIPData.MonthCardExpireTime < DateTime.Now || pot.IsEmpty)
                    {
                        replies.Add(Fail(pot.IsEmpty ? GameExceptionType.VIPMonthCardSavingPotEmpty : GameExceptionType.VIPMonthCardNotFound));
                        break;
                    }
                    GainReward(account, DepositType.VIPSavingPotReward, pot.ValueList, pot.ItemList, replies);
                    account.VIPData.SavingPot = new SavingPot();
                    ReplyWith(replies, GameLogType.GamerVIPSavingPotRenew, account.VIPData.SavingPot);
                    break;
                case (int)GameRequestType.QueryRMBBuyRMB:
                    ReplyWith(replies, GameLogType.RMBBuyRMBQuery, account.RMBBuyRMBActivity, account.RMBBuyRMBRecords);
                    break;
                case (int)GameRequestType.RMBBuyRMB:
                    // The wheel's next step takes its RMB price and gives a draw between its least and most (the client
                    // credits it when the wheel stops).
                    RMBBuyRMBActivity rmbWheel = account.RMBBuyRMBActivity;
                    RMBBuyRMBHistory drawnSteps = account.SpecialActivityData.RMBBuyRMBHistoryList.Find(each => each.UniqueID == rmbWheel.UniqueID);
                    RMBBuyRMBStep step = rmbWheel.UniqueID.ToString() == Var(request, 1) ? rmbWheel.StepList.Find(each => each.Step.ToString() == Var(request, 2)) : null;
                    if (step == null || drawnSteps != null && drawnSteps.StepList.Exists(each => each.ID == step.Step))
                    {
                        replies.Add(Fail(step == null ? GameExceptionType.SpecialActivityClosed : GameExceptionType.RMBBuyRMBStepAlreadyBought));
                        break;
                    }
                    if (!PayValue(account, GameValueType.RMB, step.RequireValue, replies, DepositType.RMBBuyRMB)) break;
                    int drawnRMB = Random.Shared.Next(step.RewardMin, step.RewardMax + 1);
                    replies.Add(DepositGain(account, DepositType.RMBBuyRMB, GameValueType.RMB, drawnRMB, new List<Item>()));
                    if (drawnSteps == null)
                        account.SpecialActivityData.RMBBuyRMBHistoryList.Add(drawnSteps = new RMBBuyRMBHistory { UniqueID = rmbWheel.UniqueID });
                    drawnSteps.StepList.Add(new DateRecord { ID = step.Step, Time = DateTime.Now });
                    account.RMBBuyRMBRecords.Insert(0, new RMBBuyRMBRecord { GamerName = account.GamerName, Reward = drawnRMB });
                    ReplyWith(replies, GameLogType.RMBBuyRMBResult, drawnSteps, account.RMBBuyRMBRecords).AddInt(drawnRMB);
                    break;
                case (int)GameRequestType.BuySpecialActivityCollection:
                    // A good of a theme collection's shop (the state's goods) is exchanged for its price in the collection's item.
                    int themeID = int.Parse(Var(request, 1));
                    ShopItem good = State.CollectionGoods.GetValueOrDefault(themeID)?.Find(each => each.ItemID.ToString() == Var(request, 2));
                    if (good == null)
                    {
                        replies.Add(Fail(GameExceptionType.ItemNotExist));
                        break;
                    }
                    if (!Pay(account, new Item(State.CollectionExchangeItems[themeID], good.CostValue), replies)) break;
                    replies.Add(DepositGain(account, DepositType.Unknown, GameValueType.Unknown, 0, new List<Item> { new Item(good.ItemID, good.Number) }));
                    break;
                case (int)GameRequestType.ActivityCollectionBuyRMBShop:
                case (int)GameRequestType.BuyOnceGiftRMB:
                    // A theme collection's pack (the state's packs) or the hall's once gift (the state's gifts) costs real
                    // money: its order waits for the platform's payment, as a special pack's does.
                    Dictionary<int, int> charges = request.Type == (int)GameRequestType.BuyOnceGiftRMB ? State.OnceGifts : State.CollectionPacks;
                    if (charges.TryGetValue(int.Parse(Var(request, 1)), out int collectionCharge))
                        replies.Add(OrderCreated(account, collectionCharge));
                    break;
                case (int)GameRequestType.QueryDailyActivity:
                    Message daily = Reply(GameLogType.DailyActivityQuery);
                    daily.AddObj(account.DailyActivity);
                    replies.Add(daily);
                    break;
            }
        }

        // A reward waiting for the gamer (by its unique ID where one is given) gives its values and items and goes to the
        // gamer's history, answered as RewardDispatcher reads it.
        void GiveReward(Account account, Reward reward, string uniqueID, List<Message> replies)
        {
            account.RewardList.Remove(reward);
            RewardHistory history = account.RewardHistoryList.Find(each => each.RewardID == reward.RewardID);
            if (history == null)
                account.RewardHistoryList.Add(history = new RewardHistory { RewardID = reward.RewardID });
            history.DailyNumber++;
            history.TotalNumber++;
            GainReward(account, reward.DepositType, reward.RewardValueList, reward.RewardItemList, replies);
            Message historyAdd = Reply(GameLogType.RewardHistoryAdd);
            historyAdd.AddInt(reward.RewardID);
            replies.Add(historyAdd);
            Message removed = Reply(uniqueID == "" ? GameLogType.RewardRemove : GameLogType.RewardRemove_UniqueID);
            if (uniqueID == "")
                removed.AddObj(new List<int> { reward.RewardID });
            else
                removed.AddObj(new List<string> { uniqueID });
            replies.Add(removed);
        }

        // A real-money order for the recharge pack, waiting for the platform's payment, answered as PaymentCreated is read.
        static Message OrderCreated(Account account, int charge)
        {
            string order = Guid.NewGuid().ToString("N");
            account.UnpaidOrders[order] = charge;
            Message created = Reply(GameLogType.PaymentCreated);
            created.AddString(order);
            created.AddString(charge.ToString());
            return created;
        }

        // A reply carrying objects (the renewed data its dispatcher reads), returned for what more it carries.
        static Message ReplyWith(List<Message> replies, GameLogType type, params object[] values)
        {
            Message message = Reply(type);
            foreach (object value in values)
                message.AddObj(value);
            replies.Add(message);
            return message;
        }

        // The gamer's amount of a game value (the account's field of its name); 0 where the account keeps none.
        static int GameValueOf(Account account, GameValueType type)
        {
            System.Reflection.FieldInfo field = typeof(Account).GetField(type.ToString());
            return field != null && field.FieldType == typeof(int) ? (int)field.GetValue(account) : 0;
        }

        // Signs the day's window of this index, answered as GamerDispatcher.Sign reads it.
        static Message Signed(Account account, int index)
        {
            account.SignData.SignIndexList.Add(index);
            account.SignData.DailySignRewardTimes++;
            account.SignData.MonthlySignTimes++;
            account.SignData.LastSignTime = DateTime.Now;
            Message signed = Reply(GameLogType.GamerSign);
            signed.AddInt(account.SignData.DailySignRewardTimes);
            signed.AddInt(account.SignData.MonthlySignTimes);
            signed.AddInt(index);
            signed.AddDateTime(account.SignData.LastSignTime);
            return signed;
        }

        // The sign-in window of the day (the settings' "start_end;..." in minutes) that holds this time; -1 if none.
        int SignWindow(DateTime time)
        {
            string[] windows = State.GlobalVarText.Count > 0 ? State.GlobalVarText[0].Split(';') : new string[0];
            double minute = time.TimeOfDay.TotalMinutes;
            for (int i = 0; i < windows.Length; i++)
            {
                string[] range = windows[i].Split('_');
                if (minute >= int.Parse(range[0]) && minute < int.Parse(range[1]))
                    return i;
            }
            return -1;
        }
    }
}
