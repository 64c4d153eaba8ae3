// The game modes' requests: the fight hub's queries, copies, dungeons, arena, void tower, treasure maps, ranking match and wanted.
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using Destiny.Game;

namespace GameServer
{
    public partial class Server
    {
        partial void HandleGameModes(Session session, RequestData request, List<Message> replies)
        {
            // The cross server's first request names the gamer by the token the match search gave.
            if (request.Type == (int)GameRequestType.CrossServer_RankingSearch)
                lock (State.Accounts) session.Account = State.Accounts.Find(a => a.CrossServerToken == Var(request, 0));
            Account account = session.Account;
            if (account == null)
                return;
            Message message;
            switch (request.Type)
            {
                case (int)GameRequestType.CopyQuery:
                    // CopyDispatcher.CopyHistoryQuery: the histories, the chapter order in the second int.
                    message = Reply(GameLogType.CopyHistoryQuery);
                    message.AddInt(0);
                    message.AddInt(account.ChapterOrder);
                    message.Obj.Add(SerializationHelper.Serialize(account.CopyHistoryList));
                    replies.Add(message);
                    break;
                case (int)GameRequestType.CopyAutoFinish:
                    // A sweep wins a copy already cleared the times asked: its history counts them, one drop a time.
                    int copyID = int.Parse(Var(request, 1));
                    int times = int.Parse(Var(request, 2));
                    CopyHistory history = account.CopyHistoryList.Find(h => h.CopyID == copyID);
                    if (history == null)
                    {
                        replies.Add(Fail(GameExceptionType.CopyCannotAuto));
                        break;
                    }
                    history.DailyWinTimes += times;
                    List<Item> copyDrops = WinCopy(account, copyID, times, replies);
                    var drops = new List<CopyAutoDrop>();
                    for (int i = 1; i <= times; i++)
                        drops.Add(new CopyAutoDrop { Times = i, ItemList = copyDrops });
                    message = Reply(GameLogType.CopyAuto);
                    message.Obj.Add(SerializationHelper.Serialize(drops));
                    message.Obj.Add(SerializationHelper.Serialize(history));
                    replies.Add(message);
                    break;
                case (int)GameRequestType.CopyReset:
                    // The copy's times of the day come back, for the price the copy table's reset costs give after the
                    // resets already bought (CopyUIHelper.GetCopyResetCost, as the detail's confirm shows it).
                    CopyHistory reset = account.CopyHistoryList.Find(h => h.CopyID == int.Parse(Var(request, 1)));
                    if (reset == null)
                    {
                        replies.Add(Fail(GameExceptionType.CopyHistoryNotFound));
                        break;
                    }
                    int resetCost = CopyUIHelper.GetCopyResetCost(State.Copies.GetValueOrDefault(reset.CopyID), reset.DailyBuyTimes);
                    reset.DailyWinTimes = 0;
                    reset.DailyBuyTimes++;
                    replies.Add(DepositPay(account, DepositType.Unknown, GameValueType.RMB, resetCost, new List<Item>()));
                    replies.Add(CopyHistoryRenew(reset, false));
                    break;
                case (int)GameRequestType.CopyGetChestReward:
                    // The chest of the copy's deepest level won opens once, with its drop group's items (GamerDispatcher.
                    // GamerGainReward keeps them for the chest's opening; CopyDispatcher.GetChestReward: the copy, the chest).
                    // The level's own copy is sent; its history is its root's.
                    int chestCopyID = int.Parse(Var(request, 1));
                    CopySource chestCopy = State.Copies.GetValueOrDefault(chestCopyID, new CopySource());
                    CopyHistory opened = account.CopyHistoryList.Find(h => h.CopyID == chestCopy.RootID);
                    if (opened == null || opened.ChestList.Contains(opened.MaxFinishedLevel))
                    {
                        replies.Add(Fail(GameExceptionType.CopyChestHasRewarded));
                        break;
                    }
                    opened.ChestList.Add(opened.MaxFinishedLevel);
                    List<Item> chestItems = State.ItemDropGroups.GetValueOrDefault(chestCopy.ItemDropGroupID, new List<Item>());
                    replies.Add(DepositGain(account, DepositType.CopyChest, GameValueType.Unknown, 0, chestItems));
                    message = Reply(GameLogType.GamerGainReward);
                    message.AddInt(DepositType.CopyChest);
                    message.Obj.Add(SerializationHelper.Serialize(chestItems));
                    message.Obj.Add(SerializationHelper.Serialize(new List<GameValue>()));
                    replies.Add(message);
                    message = Reply(GameLogType.CopyChestReward);
                    message.AddInt(chestCopyID);
                    message.AddInt(opened.MaxFinishedLevel);
                    replies.Add(message);
                    break;
                case (int)GameRequestType.SecretLandEnter:
                    // Vars: gamer ID, dungeon ID, the chosen heroes' IDs, pet, positions, least difficulty, groups. The dungeon
                    // is fought on its battle.
                    int secretLandEntered = int.Parse(Var(request, 1));
                    if (!State.SecretLands.TryGetValue(secretLandEntered, out SecretLandSource enteredLand))
                    {
                        replies.Add(Fail(GameExceptionType.SecretLandNotFound));
                        break;
                    }
                    var secretLandBattle = new BattleInfo { UniqueID = Guid.NewGuid(), Type = BattleType.SecretLand, BattleID = enteredLand.BattleList[0],
                        GroupList = { BattleGroup(account, 1, Var(request, 2)) } };
                    secretLandBattle.Var.SecretLandID = secretLandEntered;
                    EnterBattle(account, secretLandBattle, GameLogType.SecretLandEnter, replies);
                    break;
                case (int)GameRequestType.SecretLandAuto:
                    // As a copy's sweep: a dungeon already won is won the times asked for the energy its detail shows, each
                    // time its drops (as the dungeon table says); no rounds, time, gold or experience told.
                    int secretLandID = int.Parse(Var(request, 1));
                    int sweeps = int.Parse(Var(request, 2));
                    SecretLandHistory won = account.SecretLandData.SecretLandHistoryList.Find(h => h.SecretLandID == secretLandID);
                    if (won == null)
                    {
                        replies.Add(Fail(GameExceptionType.SecretLandRequireWin));
                        break;
                    }
                    won.DailyTimes += sweeps;
                    SecretLandSource swept = State.SecretLands.GetValueOrDefault(secretLandID, new SecretLandSource());
                    List<Item> sweptDrops = WinTimes(account, swept.EnergyCost, swept.DropItemList, DepositType.SecretLandFinish, sweeps, replies);
                    var sweepDrops = new List<CopyAutoDrop>();
                    for (int i = 1; i <= sweeps; i++)
                        sweepDrops.Add(new CopyAutoDrop { Times = i, ItemList = sweptDrops });
                    message = Reply(GameLogType.SecretLandAuto);
                    message.Obj.Add(SerializationHelper.Serialize(sweepDrops));
                    message.Obj.Add(SerializationHelper.Serialize(won));
                    replies.Add(message);
                    break;
                case (int)GameRequestType.StoneBattleFieldQuery:
                    // The mijing detail asks for the battlefield stones its hard difficulties bring (BattleDispatcher.
                    // StoneBattleFieldQuery: their root IDs).
                    message = Reply(GameLogType.StoneBattleFieldQuery);
                    message.Obj.Add(SerializationHelper.Serialize(State.StoneBattleField));
                    replies.Add(message);
                    break;
                case (int)GameRequestType.ArenaRefreshList:
                    // A refresh offers the opponents the state holds next (those shown are held for the refresh after), and
                    // answers as a query does.
                    (account.ArenaOpponentList, account.ArenaNextOpponentList) = (account.ArenaNextOpponentList, account.ArenaOpponentList);
                    goto case (int)GameRequestType.ArenaQuery;
                case (int)GameRequestType.ArenaQuery:
                    message = Reply(GameLogType.ArenaQuery);
                    message.Obj.Add(SerializationHelper.Serialize(account.ArenaData));
                    message.Obj.Add(SerializationHelper.Serialize(account.ArenaShadowData));
                    message.Obj.Add(SerializationHelper.Serialize(account.ArenaOpponentList));
                    message.Obj.Add(SerializationHelper.Serialize(account.ArenaGroupTheme));
                    message.AddString(account.ArenaGroupName);
                    replies.Add(message);
                    break;
                case (int)GameRequestType.ArenaRankQuery:
                    // ArenaDispatcher.ArenaQueryRank: the rank type asked, its ladder (the server's), the gamer's own place.
                    int rankType = int.Parse(Var(request, 1));
                    message = Reply(GameLogType.ArenaQueryRank);
                    message.AddInt(rankType);
                    message.Obj.Add(SerializationHelper.Serialize(State.ArenaRanks.GetValueOrDefault(rankType, new List<ArenaGamerDisplay>())));
                    message.Obj.Add(SerializationHelper.Serialize(ArenaDisplay(account)));
                    replies.Add(message);
                    break;
                case (int)GameRequestType.ArenaChallenge:
                    // Vars: gamer ID, the opponent's index, the chosen heroes' IDs, the opponent's gamer ID, pet, positions, ...
                    // The heroes fight the opponent's (as the arena lists them) on the arena's battle; the challenge counts
                    // in the day's and takes the energy its button shows (ArenaDispatcher.ArenaChallenge: the battle, the arena).
                    ArenaGamerDisplay opponent = account.ArenaOpponentList.Find(o => o.GamerID.ToString() == Var(request, 3));
                    if (opponent == null)
                    {
                        replies.Add(Fail(GameExceptionType.ArenaGamerNotExist));
                        break;
                    }
                    var arenaBattle = new BattleInfo { UniqueID = Guid.NewGuid(), Type = BattleType.Arena, BattleID = DuelBattleID,
                        GroupList = { BattleGroup(account, 1, Var(request, 2)), OpponentGroup(opponent.GamerID, opponent.Name, opponent.Level, opponent.BattleHeroList) } };
                    arenaBattle.Var.ArenaIndex = int.Parse(Var(request, 1));
                    arenaBattle.Var.TargetID = opponent.GamerID;
                    arenaBattle.Var.MyArenaGamerDisplay = ArenaDisplay(account);
                    arenaBattle.Var.TargetArenaGamerDisplay = opponent;
                    account.ArenaData.DailyChallengeTimes++;
                    replies.Add(EnergyChange(account, account.Energy - GlobalVar.ArenaConsumeEnergyNumber, GlobalVar.ArenaConsumeEnergyNumber));
                    EnterBattle(account, arenaBattle, GameLogType.ArenaChallenge, replies).Obj.Add(SerializationHelper.Serialize(account.ArenaData));
                    break;
                case (int)GameRequestType.ArenaCleanCooldown:
                    // The challenge's cooldown ends for the RMB its button shows (ArenaHelper.GetArenaCleanCDCost).
                    if (account.ArenaData.NextChallengeTime <= DateTime.Now)
                    {
                        replies.Add(Fail(GameExceptionType.ArenaNotNeedToCleanCD));
                        break;
                    }
                    if (account.RMB < ArenaHelper.GetArenaCleanCDCost())
                    {
                        replies.Add(Fail(GameExceptionType.GamerRMBNotEnough));
                        break;
                    }
                    account.ArenaData.NextChallengeTime = DateTime.MinValue;
                    replies.Add(DepositPay(account, DepositType.Unknown, GameValueType.RMB, ArenaHelper.GetArenaCleanCDCost(), new List<Item>()));
                    replies.Add(Reply(GameLogType.ArenaCleanCooldown));
                    break;
                case (int)GameRequestType.ArenaGetDailyWinReward:
                    // A chest of the day's challenges opens once the challenges it asks are made, once a day, with its values,
                    // as a reward given (RewardDispatcher.AddRewardHistory).
                    Reward chestReward = State.ArenaDailyWinRewards.GetValueOrDefault(int.Parse(Var(request, 1)));
                    if (chestReward == null || account.ArenaData.DailyWinTimes + account.ArenaData.DailyLoseTimes < chestReward.RelatedValue)
                    {
                        replies.Add(Fail(GameExceptionType.ArenaWinTimesNotEnough));
                        break;
                    }
                    if (account.RewardHistoryList.Exists(h => h.RewardID == chestReward.RewardID && h.DailyNumber > 0))
                    {
                        replies.Add(Fail(GameExceptionType.RewardDailyNumberMax));
                        break;
                    }
                    GiveReward(account, chestReward, "", replies);
                    break;
                case (int)GameRequestType.ArenaGetBestRankReward:
                    // A best rank's reward waiting for the gamer is given (its values and items) and goes to its history.
                    Reward rankReward = account.RewardList.Find(r => r.RewardID.ToString() == Var(request, 1));
                    if (rankReward == null)
                    {
                        replies.Add(Fail(GameExceptionType.ArenaBestRankNotEnough));
                        break;
                    }
                    GiveReward(account, rankReward, "", replies);
                    // The reward panel renews its buttons on the history's add (ArenaRewardlContent.OnRewardGetted), a reward
                    // counting as taken once gone from the waiting list: its removal goes first.
                    replies.Reverse(replies.Count - 2, 2);
                    break;
                case (int)GameRequestType.ShareArenaBattleReplay:
                    // Vars: gamer ID, the replay, 0. A challenge of the gamer's history is shared (GamerDispatcher.ReplayShareSuccess).
                    if (!account.ArenaShadowData.HistoryList.Exists(h => h.BattleReplayID.ToString() == Var(request, 1)))
                    {
                        replies.Add(Fail(GameExceptionType.BattleReplayNotFound));
                        break;
                    }
                    replies.Add(Reply(GameLogType.ReplayShareSuccess));
                    break;
                case (int)GameRequestType.VoidTestQuery:
                    message = Reply(GameLogType.VoidTestQuery);
                    message.Obj.Add(SerializationHelper.Serialize(account.VoidTestData));
                    message.AddInt(0);
                    message.AddInt(0);
                    message.AddInt(account.VoidTestMaxFloor);
                    replies.Add(message);
                    break;
                case (int)GameRequestType.VoidTestGoToNextFloor:
                    // Past a floor (its battle won, its chest or buffs left) the gamer goes up to the next.
                    if (account.VoidTestData.Floor >= account.VoidTestMaxFloor)
                    {
                        replies.Add(Fail(GameExceptionType.VoidTestAlreadyTop));
                        break;
                    }
                    replies.Add(VoidTestGoTo(account, account.VoidTestData.Floor + 1));
                    break;
                case (int)GameRequestType.VoidTestJump:
                    // The gamer jumps to the floor its free jump reaches, those below completed (VoidTestDispatcher.VoidTestJump:
                    // the stars, the floor, whether free, the items); the tower goes there.
                    GamerVoidTestData jumper = account.VoidTestData;
                    if (jumper.FreeJumpLevel <= jumper.Floor)
                    {
                        replies.Add(Fail(GameExceptionType.VoidTestCannotJump));
                        break;
                    }
                    message = Reply(GameLogType.VoidTestJump);
                    message.AddInt(0);
                    message.AddInt(jumper.FreeJumpLevel);
                    message.AddInt(1);
                    message.Obj.Add(SerializationHelper.Serialize(new List<Item>()));
                    replies.Add(message);
                    jumper.CompleteFloor = jumper.FreeJumpLevel - 1;
                    replies.Add(VoidTestGoTo(account, jumper.FreeJumpLevel));
                    break;
                case (int)GameRequestType.VoidTestChallenge:
                    // Vars: gamer ID, the opponent's index, the chosen heroes' IDs, pet, positions, groups. The heroes fight the
                    // floor's opponent's (VoidTestDispatcher.VoidTestChallenge).
                    VoidTestOpponent guard = account.VoidTestData.CurrentTest == null ? null : account.VoidTestData.CurrentTest.Opponent;
                    if (guard == null || account.VoidTestData.CurrentTest.HasPassed)
                    {
                        replies.Add(Fail(GameExceptionType.VoidTestNotChallenge));
                        break;
                    }
                    var voidBattle = new BattleInfo { UniqueID = Guid.NewGuid(), Type = BattleType.VoidTest, BattleID = DuelBattleID,
                        GroupList = { BattleGroup(account, 1, Var(request, 2)), OpponentGroup(Guid.Empty, guard.BattleGamer.Name, guard.BattleGamer.Level, guard.BattleGamer.HeroInfoList) } };
                    voidBattle.Var.VoidTestIndex = guard.Index;
                    voidBattle.Var.VoidTestFloor = account.VoidTestData.Floor;
                    EnterBattle(account, voidBattle, GameLogType.VoidTestChallenge, replies);
                    break;
                case (int)GameRequestType.VoidTestBuyBuff:
                    // Vars: gamer ID, the sale's index. The floor's buff is bought for its price in the tower's coins, its
                    // attribute joining the gamer's buff (VoidTestDispatcher.VoidTestBuffBuy: the index, the buff).
                    VoidTestBuffSale sale = account.VoidTestData.CurrentTest == null ? null : account.VoidTestData.CurrentTest.BuffSaleList.Find(b => b.Index == int.Parse(Var(request, 1)));
                    if (sale == null || sale.HasBought)
                    {
                        replies.Add(Fail(GameExceptionType.VoidTestBuffInvalid));
                        break;
                    }
                    if (account.VoidTestCoin < sale.Price)
                    {
                        replies.Add(Fail(GameExceptionType.VoidTestCoinNotEnough));
                        break;
                    }
                    sale.HasBought = true;
                    account.VoidTestData.Buff.AttributeTable.Add(new AttributeValue(sale.AttributeType, sale.AttributeValue, sale.PercentageValue));
                    replies.Add(DepositPay(account, DepositType.Unknown, GameValueType.VoidTestCoin, sale.Price, new List<Item>()));
                    message = Reply(GameLogType.VoidTestBuffBuy);
                    message.AddInt(sale.Index);
                    message.Obj.Add(SerializationHelper.Serialize(account.VoidTestData.Buff));
                    replies.Add(message);
                    break;
                case (int)GameRequestType.VoidTestOpenChest:
                    // Vars: gamer ID, whether its first opening was had, the times. The first opening gives the chest's first
                    // coins and drop group's items, each later one (its price the client's formula gives) its normal ones
                    // (VoidTestDispatcher.VoidTestChestOpen: the chest, the items).
                    VoidTestChest chest = account.VoidTestData.CurrentTest == null ? null : account.VoidTestData.CurrentTest.Chest;
                    if (chest == null)
                    {
                        replies.Add(Fail(GameExceptionType.VoidTestNotChest));
                        break;
                    }
                    bool first = !chest.HasRewarded;
                    int openings = first || Var(request, 2) == string.Empty ? 1 : int.Parse(Var(request, 2));
                    var chestDrops = new List<Item>();
                    for (int i = 0; i < openings; i++)
                        chestDrops.AddRange(State.ItemDropGroups.GetValueOrDefault(first ? chest.FirstDrop : chest.NormalDrop, new List<Item>()));
                    chest.HasRewarded = true;
                    if (!first)
                        chest.OpenedTimes += openings;
                    replies.Add(DepositGain(account, DepositType.VoidTestOpenChest, GameValueType.VoidTestCoin, (first ? chest.FirstValue : chest.NormalValue) * openings, chestDrops));
                    message = Reply(GameLogType.VoidTestChestOpen);
                    message.Obj.Add(SerializationHelper.Serialize(chest));
                    message.Obj.Add(SerializationHelper.Serialize(chestDrops));
                    message.AddInt(0);
                    replies.Add(message);
                    break;
                case (int)GameRequestType.QueryRankingMatch:
                    // RankingMatchDispatcher.RankingMatchQuery: the record in thirteen ints (no weak data), and the heroes the
                    // scuffle's team is chosen from (the formation lists only those): the gamer's, with their fighting.
                    RankingMatchGamerDisplay ranking = account.RankingMatchData;
                    message = Reply(GameLogType.RankingMatchQuery);
                    foreach (int value in new[] { ranking.Group, ranking.Score, ranking.TotalWin, ranking.TotalLose, ranking.DailyWin,
                        ranking.WeeklyRankingPoint, ranking.GamerRank, 0, ranking.DailyScuffleID, ranking.Fighting, ranking.FightingScuffle,
                        ranking.DailyLose, ranking.WinStreak })
                        message.AddInt(value);
                    AddChestsOpened(message, ranking);
                    message.Obj.Add(SerializationHelper.Serialize(account.Heroes.ConvertAll(hero => new KeyValueInt(hero.HeroID, hero.Fighting))));
                    replies.Add(message);
                    break;
                case (int)GameRequestType.GetChestReward:
                    // The day's chest of the wins given opens once, with those wins reached (RankingMatchDailyReward).
                    int winNumber = int.Parse(Var(request, 1));
                    if (account.RankingMatchData.DailyWin < winNumber)
                    {
                        replies.Add(Fail(GameExceptionType.RankingMatchDailyWinNumberNotEnough));
                        break;
                    }
                    if (account.RankingMatchData.RewardedWinTimes.Contains(winNumber))
                    {
                        replies.Add(Fail(GameExceptionType.RankingMatchDailyWinChestOpened));
                        break;
                    }
                    account.RankingMatchData.RewardedWinTimes.Add(winNumber);
                    // The chest's money, as the reward table's row of the group and the wins gives it.
                    replies.Add(DepositGain(account, DepositType.RankingMatchReward, GameValueType.Money,
                        State.RankingMatchChestMoney.GetValueOrDefault(account.RankingMatchData.Group * 10 + winNumber), new List<Item>()));
                    message = Reply(GameLogType.RankingMatchDailyReward);
                    AddChestsOpened(message, account.RankingMatchData);
                    replies.Add(message);
                    break;
                case (int)GameRequestType.SaveFormation:
                    // Vars: gamer ID, the heroes' IDs, pet, attack and defence index, groups. The ranking match's team (the
                    // scuffle formation its search sends) is kept as saved (GamerDispatcher.FormationRenew: the formation).
                    Formation saved = account.FormationList.Find(f => f.Type == FormationType.RankingMatchScuffle);
                    if (saved == null)
                        account.FormationList.Add(saved = new Formation { Type = FormationType.RankingMatchScuffle });
                    saved.HeroList = Var(request, 1).Split(',', StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList();
                    saved.PetID = int.Parse(Var(request, 2));
                    saved.AttackIndex = int.Parse(Var(request, 3));
                    saved.DefenceIndex = int.Parse(Var(request, 4));
                    saved.WantGroupID = int.Parse(Var(request, 6));
                    message = Reply(GameLogType.GamerFormationRenew);
                    message.Obj.Add(SerializationHelper.Serialize(saved));
                    replies.Add(message);
                    break;
                case (int)GameRequestType.Search:
                    // The gamer searches with the formation sent, on the cross server: this server, at the address the
                    // server list gives, with a token naming the gamer there (type 13, a ranking match). A team with none
                    // of the gamer's heroes is refused.
                    if (BattleGroup(account, 1, Var(request, 1)).HeroInfoList.Count == 0)
                    {
                        replies.Add(Fail(GameExceptionType.RankingMatchFormationNotSet));
                        break;
                    }
                    account.RankingMatchSearchHeroes = Var(request, 1);
                    account.CrossServerToken = Guid.NewGuid().ToString();
                    message = Reply(GameLogType.CrossServer_Connect);
                    message.AddString("127.0.0.1");
                    message.AddString(TcpPort.ToString());
                    message.AddString(account.CrossServerToken);
                    message.AddInt(13);
                    replies.Add(message);
                    break;
                case (int)GameRequestType.CrossServer_RankingSearch:
                    // The gamer waits; a gamer found searching too is matched with it, in a ranking match on the ranking
                    // map, the searcher's group first (PVPBattleDispatch.JoinPVPBattle).
                    replies.Add(Reply(GameLogType.RankingMatchWaiting));
                    Account rival;
                    lock (State.Accounts) rival = State.Accounts.Find(a => a != account && a.RankingMatchSearchHeroes != null);
                    if (rival == null)
                        break;
                    var battle = new BattleInfo { UniqueID = Guid.NewGuid(), Type = BattleType.RankingMatch, BattleID = 2100,
                        GroupList = { BattleGroup(account, 1, account.RankingMatchSearchHeroes), BattleGroup(rival, 2, rival.RankingMatchSearchHeroes) } };
                    battle.Var.MyRankingMatchGamerDisplay = RankingDisplay(account);
                    battle.Var.TargetRankingMatchGamerDisplay = RankingDisplay(rival);
                    account.RankingMatchSearchHeroes = rival.RankingMatchSearchHeroes = null;
                    EnterBattle(account, battle, GameLogType.PVPBattleEnter, replies).AddBool(false);
                    break;
                case (int)GameRequestType.CrossServer_RankingCancelSearch:
                    account.RankingMatchSearchHeroes = null;
                    replies.Add(Reply(GameLogType.RankingMatchCancelled));
                    break;
                case (int)GameRequestType.QueryWanted:
                    message = Reply(GameLogType.WantedQuery);
                    message.Obj.Add(SerializationHelper.Serialize(account.WantedData));
                    replies.Add(message);
                    break;
                case (int)GameRequestType.WantedGiveUp:
                    // WantedDispatcher.WantedRemove: the rarity and the wanted given up, gone from its group.
                    int rarity = int.Parse(Var(request, 1));
                    int wantedID = int.Parse(Var(request, 2));
                    WantedNpcGroup group = account.WantedData.GroupList.Find(g => (int)g.Rarity == rarity);
                    if (group == null || group.NpcList.RemoveAll(n => n.WantedID == wantedID) == 0)
                    {
                        replies.Add(Fail(GameExceptionType.WantedNpcNotFound));
                        break;
                    }
                    message = Reply(GameLogType.WantedRemove);
                    message.AddInt(rarity);
                    message.AddInt(wantedID);
                    replies.Add(message);
                    break;
                case (int)GameRequestType.WantedChallenge:
                    // Vars: gamer ID, the rarity, the wanted, the chosen heroes' IDs, pet, positions, groups. The target is
                    // fought on its battle (WantedDispatcher.WantedEnter).
                    WantedNpcGroup hunted = account.WantedData.GroupList.Find(g => (int)g.Rarity == int.Parse(Var(request, 1)));
                    WantedNpc target = hunted == null ? null : hunted.NpcList.Find(n => n.WantedID == int.Parse(Var(request, 2)));
                    if (target == null || !State.WantedBattles.TryGetValue(target.WantedID, out int wantedBattleID))
                    {
                        replies.Add(Fail(GameExceptionType.WantedNpcNotFound));
                        break;
                    }
                    var hunt = new BattleInfo { UniqueID = Guid.NewGuid(), Type = BattleType.Wanted, BattleID = wantedBattleID, GroupList = { BattleGroup(account, 1, Var(request, 3)) } };
                    hunt.Var.WantedID = target.WantedID;
                    EnterBattle(account, hunt, GameLogType.WantedEnter, replies);
                    break;
                case (int)GameRequestType.TransportToTown:
                    // The airship's trip to the target's town takes one of the day's trips.
                    account.AirshipTranportTimes--;
                    replies.Add(AirshipTimesChange(account, int.Parse(Var(request, 1))));
                    break;
                case (int)GameRequestType.RefreshAirshipTimes:
                    // The wanted board asks for the trips left and when the next comes.
                    replies.Add(AirshipTimesChange(account, 0));
                    break;
                case (int)GameRequestType.QueryWantedHistoryList:
                    // The wanted of the board's past refreshes (WantedDispatcher.WantedQueryHistoryList).
                    message = Reply(GameLogType.WantedQueryHistoryList);
                    message.Obj.Add(SerializationHelper.Serialize(account.WantedRefreshList));
                    replies.Add(message);
                    break;
                case (int)GameRequestType.TreasuremapListQuery:
                    replies.Add(TreasuremapListQuery(account));
                    break;
                case (int)GameRequestType.TreasuremapQuery:
                    // TreasureDispatcher.TreasuremapQuery: the expedition in full (its events and what they found).
                    Treasuremap queried = account.Treasuremaps.Find(m => m.UniqueID.ToString() == Var(request, 1));
                    if (queried == null)
                    {
                        replies.Add(Fail(GameExceptionType.TreasuremapNotFound));
                        break;
                    }
                    message = Reply(GameLogType.TreasuremapQuery);
                    message.Obj.Add(SerializationHelper.Serialize(queried));
                    replies.Add(message);
                    break;
                case (int)GameRequestType.TreasuremapStart:
                    // Vars: gamer ID, the map, the hours, the heroes (';'-separated). The expedition sets out on its path for
                    // the money its detail shows (the map's money an hour, as the treasure map table says, times the hours);
                    // the client asks for the list next.
                    int mapID = int.Parse(Var(request, 1));
                    int hours = int.Parse(Var(request, 2));
                    var expedition = new Treasuremap { UniqueID = Guid.NewGuid(), MapID = mapID, Status = TreasuremapGamerStatus.Path, StartDate = DateTime.Now, ExpiredDate = DateTime.Now.AddHours(hours) };
                    account.Treasuremaps.Add(expedition);
                    account.TreasuremapList.Add(new TreasuremapDisplay { UniqueID = expedition.UniqueID, MapID = mapID, Status = expedition.Status, ExpiredDate = expedition.ExpiredDate,
                        HeroList = Var(request, 3).Split(';', StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList() });
                    replies.Add(DepositPay(account, DepositType.Unknown, GameValueType.Money, State.TreasuremapMoney.GetValueOrDefault(mapID) * hours, new List<Item>()));
                    message = Reply(GameLogType.TreasuremapQuery);
                    message.Obj.Add(SerializationHelper.Serialize(expedition));
                    replies.Add(message);
                    break;
                case (int)GameRequestType.TreasuremapEventQuery:
                    // Vars: gamer ID, the expedition, the index of its last event known. Its events after that one and where it
                    // stands, done once its time is out (TreasureDispatcher.TreasuremapEventQuery: the index they go in at, the
                    // zone, the status, the tag, when its node completes, the expedition, the events, the nodes).
                    Treasuremap sailing = account.Treasuremaps.Find(m => m.UniqueID.ToString() == Var(request, 1));
                    if (sailing == null)
                    {
                        replies.Add(Fail(GameExceptionType.TreasuremapNotFound));
                        break;
                    }
                    // Its one leg ends with it.
                    sailing.NodeCompleteDate = sailing.ExpiredDate;
                    if (sailing.ExpiredDate <= DateTime.Now)
                        TreasuremapDone(account, sailing);
                    int known = int.Parse(Var(request, 2)) + 1;
                    message = Reply(GameLogType.TreasuremapEventQuery);
                    foreach (int value in new[] { known, sailing.CurrentZone, (int)sailing.Status })
                        message.AddInt(value);
                    message.AddString(sailing.CurrentTag ?? string.Empty);
                    message.AddDateTime(sailing.NodeCompleteDate);
                    message.Obj.Add(SerializationHelper.Serialize(sailing.UniqueID));
                    message.Obj.Add(SerializationHelper.Serialize(sailing.EventList.Skip(known).ToList()));
                    message.Obj.Add(SerializationHelper.Serialize(sailing.CurrentNodeList));
                    replies.Add(message);
                    break;
                case (int)GameRequestType.TreasuremapQuickFinish:
                    // Vars: gamer ID, the expedition. It is done now for the RMB its button shows (FormulaHelper.
                    // GetTreasureMapQuickFinishCost of the day's quick finishes), up to the day's most.
                    Treasuremap hurried = account.Treasuremaps.Find(m => m.UniqueID.ToString() == Var(request, 1));
                    GameValue quickCost = FormulaHelper.GetTreasureMapQuickFinishCost(account.TreasuremapQuickFinishTimes);
                    if (hurried == null)
                    {
                        replies.Add(Fail(GameExceptionType.TreasuremapNotFound));
                        break;
                    }
                    if (account.TreasuremapQuickFinishTimes >= GlobalVar.TreasuremapQuickFinishDailyTimes)
                    {
                        replies.Add(Fail(GameExceptionType.TreasuremapQuickFinishOverDailyMaxTimes));
                        break;
                    }
                    if (account.RMB < quickCost.Value)
                    {
                        replies.Add(Fail(GameExceptionType.GamerRMBNotEnough));
                        break;
                    }
                    account.TreasuremapQuickFinishTimes++;
                    replies.Add(DepositPay(account, DepositType.TreasuremapQuickFinish, quickCost.Type, quickCost.Value, new List<Item>()));
                    TreasuremapDone(account, hurried);
                    replies.Add(TreasuremapListQuery(account));
                    break;
                case (int)GameRequestType.TreasuremapStop:
                    // Vars: gamer ID, the expedition. It ends now, what it found kept for its report.
                    Treasuremap stopped = account.Treasuremaps.Find(m => m.UniqueID.ToString() == Var(request, 1));
                    if (stopped == null)
                    {
                        replies.Add(Fail(GameExceptionType.TreasuremapNotFound));
                        break;
                    }
                    TreasuremapDone(account, stopped);
                    replies.Add(TreasuremapListQuery(account));
                    break;
                case (int)GameRequestType.TreasuremapGetReward:
                    // Vars: gamer ID, the expedition. A finished expedition's finds (its events' values and items) are given,
                    // and it leaves the list.
                    Treasuremap done = account.Treasuremaps.Find(m => m.UniqueID.ToString() == Var(request, 1));
                    if (done == null || done.Status != TreasuremapGamerStatus.Done)
                    {
                        replies.Add(Fail(GameExceptionType.TreasuremapNotFound));
                        break;
                    }
                    account.Treasuremaps.Remove(done);
                    account.TreasuremapList.RemoveAll(d => d.UniqueID == done.UniqueID);
                    foreach (GameValue value in done.EventList.SelectMany(e => e.GameValueList))
                        replies.Add(DepositGain(account, DepositType.Unknown, value.Type, value.Value, new List<Item>()));
                    replies.Add(DepositGain(account, DepositType.Unknown, GameValueType.Unknown, 0, done.EventList.SelectMany(e => e.ItemList).ToList()));
                    replies.Add(TreasuremapListQuery(account));
                    break;
            }
        }

        // What a won battle gives in the game modes: a copy counts the win and its stars, takes its energy and gives its
        // drops; the void tower's floor is passed and left for the next; a ranking match counts the win and the score a win gives (RankingMatchDispatcher.RankingMatchReward); an arena
        // challenge climbs the ladder; a dungeon takes its energy, gives its drops and counts in its history; a wanted fight gives its target's drops and counts in the target's history.
        void BattleWon(Account account, BattleInfo battle, BattleResult result, List<Message> replies)
        {
            switch (battle.Type)
            {
                case BattleType.Copy:
                    // A treasure level's win counts in its root's history, as its deepest level won.
                    CopySource copy = State.Copies.GetValueOrDefault(battle.Var.CopyID, new CopySource());
                    int rootID = copy.RootID == 0 ? battle.Var.CopyID : copy.RootID;
                    CopyHistory history = account.CopyHistoryList.Find(h => h.CopyID == rootID);
                    if (history == null)
                        account.CopyHistoryList.Add(history = new CopyHistory { CopyID = rootID });
                    history.DailyWinTimes++;
                    history.StarLevel = Math.Max(history.StarLevel, result.Star);
                    history.MaxFinishedLevel = Math.Max(history.MaxFinishedLevel, copy.CopyLevel);
                    WinCopy(account, battle.Var.CopyID, 1, replies);
                    replies.Add(CopyHistoryRenew(history, true));
                    break;
                case BattleType.VoidTest:
                    // The floor is passed, its stars counted, and the gamer goes up to the next below the top (the tower,
                    // loaded again, shows it: VoidControl asks for the gamer's tower).
                    GamerVoidTestData tower = account.VoidTestData;
                    tower.CurrentTest.HasPassed = true;
                    tower.CompleteFloor = tower.Floor;
                    tower.TotalStar += result.Star;
                    if (tower.Floor < account.VoidTestMaxFloor)
                        replies.Add(VoidTestGoTo(account, tower.Floor + 1));
                    break;
                case BattleType.RankingMatch:
                    RankingMatchGamerDisplay ranking = account.RankingMatchData;
                    ranking.TotalWin++;
                    ranking.DailyWin++;
                    ranking.WinStreak++;
                    ranking.Score += State.RankingMatchWinScore;
                    Message reward = Reply(GameLogType.RankingMatchReward);
                    foreach (int value in new[] { ranking.Group, ranking.Score, State.RankingMatchWinScore, 0, 0, ranking.WeeklyRankingPoint, ranking.DailyLose })
                        reward.AddInt(value);
                    replies.Add(reward);
                    break;
                case BattleType.Arena:
                    // The gamer takes the rank of an opponent above it, who takes the gamer's; the win counts in the day's and
                    // the gamer's history (ArenaDispatcher.ArenaFinishChallenge: the gamer, the opponents, the history, the
                    // "changed rank" that the new best rank's popup shows as its RMB reward, none here, the old rank, the
                    // day's wins and losses). A win ends the challenge's cooldown.
                    ArenaGamerData shadow = account.ArenaShadowData;
                    ArenaGamerDisplay beaten = account.ArenaOpponentList.Find(o => o.GamerID == battle.Var.TargetID) ?? battle.Var.TargetArenaGamerDisplay;
                    int oldRank = shadow.Rank;
                    if (beaten.Rank < oldRank)
                        (shadow.Rank, beaten.Rank) = (beaten.Rank, oldRank);
                    shadow.PreviousRank = oldRank;
                    shadow.BestRank = shadow.BestRank == 0 ? shadow.Rank : Math.Min(shadow.BestRank, shadow.Rank);
                    shadow.TotalWin++;
                    shadow.WinStreak++;
                    var challenge = new ArenaChallengeHistory { TargetID = beaten.GamerID, Name = beaten.Name, Avatar = beaten.Avatar, Level = beaten.Level,
                        IsChallenge = true, HasWin = true, Rank = shadow.Rank, Date = DateTime.Now, BattleReplayID = battle.UniqueID };
                    shadow.HistoryList.Insert(0, challenge);
                    // Its replay is kept for the history's replay and share.
                    account.BattleReplayList.Add(new BattleReplay { BattleReplayID = battle.UniqueID, BattleInfo = battle, WinGroup = 1, RecordTime = DateTime.Now });
                    account.ArenaData.Win++;
                    account.ArenaData.DailyWinTimes++;
                    account.ArenaData.NextChallengeTime = DateTime.MinValue;
                    Message arena = Reply(GameLogType.ArenaFinishChallenge);
                    arena.Obj.Add(SerializationHelper.Serialize(shadow));
                    arena.Obj.Add(SerializationHelper.Serialize(account.ArenaOpponentList));
                    arena.Obj.Add(SerializationHelper.Serialize(challenge));
                    foreach (int value in new[] { 0, oldRank, account.ArenaData.DailyWinTimes, account.ArenaData.DailyLoseTimes })
                        arena.AddInt(value);
                    replies.Add(arena);
                    break;
                case BattleType.SecretLand:
                    // As a copy's win, it takes the dungeon's energy and gives its drops; the win counts in the dungeon's history,
                    // its best stars kept (SecretLandDispatcher.SecretLandRenewHistory), which the dungeon's sweep asks for.
                    SecretLandSource land = State.SecretLands.GetValueOrDefault(battle.Var.SecretLandID, new SecretLandSource());
                    WinTimes(account, land.EnergyCost, land.DropItemList, DepositType.SecretLandFinish, 1, replies);
                    SecretLandHistory delved = account.SecretLandData.SecretLandHistoryList.Find(h => h.SecretLandID == battle.Var.SecretLandID);
                    if (delved == null)
                        account.SecretLandData.SecretLandHistoryList.Add(delved = new SecretLandHistory { SecretLandID = battle.Var.SecretLandID });
                    delved.StarLevel = Math.Max(delved.StarLevel, result.Star);
                    delved.TotalWinTimes++;
                    delved.DailyTimes++;
                    delved.LastFinishTime = DateTime.Now;
                    ReplyWith(replies, GameLogType.SecretLandRenewHistory, delved);
                    break;
                case BattleType.Wanted:
                    // The target's drop group's items go to the bag, shown with the target's name (WantedDispatcher.WantedReward:
                    // the wanted, the items).
                    List<Item> spoils = State.WantedDrops.GetValueOrDefault(battle.Var.WantedID, new List<Item>());
                    replies.Add(DepositGain(account, DepositType.WantedFinish, GameValueType.Unknown, 0, spoils));
                    Message wantedReward = Reply(GameLogType.WantedReward);
                    wantedReward.AddInt(battle.Var.WantedID);
                    wantedReward.Obj.Add(SerializationHelper.Serialize(spoils));
                    replies.Add(wantedReward);
                    // The fight counts in the gamer's history of its target (WantedDispatcher.WantedHistoryRenew); the client renews
                    // only a target its history holds, so a new one comes first with the gamer's wanted data (WantedQuery).
                    WantedHistory fought = account.WantedData.HistoryList.Find(h => h.WantedID == battle.Var.WantedID);
                    if (fought == null)
                    {
                        account.WantedData.HistoryList.Add(fought = new WantedHistory { WantedID = battle.Var.WantedID });
                        Message wanted = Reply(GameLogType.WantedQuery);
                        wanted.Obj.Add(SerializationHelper.Serialize(account.WantedData));
                        replies.Add(wanted);
                    }
                    fought.Times++;
                    Message renew = Reply(GameLogType.WantedHistoryRenew);
                    renew.Obj.Add(SerializationHelper.Serialize(fought));
                    replies.Add(renew);
                    break;
            }
        }

        // A copy won the times given takes their energy and gives each time its drops (as the copy table says): the
        // drops of one time.
        List<Item> WinCopy(Account account, int copyID, int times, List<Message> replies)
        {
            CopySource copy = State.Copies.GetValueOrDefault(copyID, new CopySource());
            return WinTimes(account, copy.EnergyCost, copy.DropItemList, DepositType.CopyFinish, times, replies);
        }

        // A copy or dungeon won the times given: their energy taken, each time's drops given; the drops of one time.
        List<Item> WinTimes(Account account, int energyCost, List<int> dropItemList, DepositType deposit, int times, List<Message> replies)
        {
            replies.Add(EnergyChange(account, account.Energy - energyCost * times, energyCost * times));
            List<Item> drops = dropItemList.ConvertAll(itemID => new Item(itemID, 1));
            var gained = new List<Item>();
            for (int i = 0; i < times; i++)
                gained.AddRange(drops);
            replies.Add(DepositGain(account, deposit, GameValueType.Unknown, 0, gained));
            return drops;
        }

        // CopyDispatcher.CopyHistoryRenew: whether it was won (a challenge), the copy's history.
        static Message CopyHistoryRenew(CopyHistory history, bool won)
        {
            Message message = Reply(GameLogType.CopyRenewHistory);
            message.AddBool(won);
            message.Obj.Add(SerializationHelper.Serialize(history));
            return message;
        }

        // The battle of one gamer's heroes against another's (its row of the battle table): the arena's and the void tower's.
        const int DuelBattleID = 7500;

        // The other side of a duel: the heroes of the gamer (or the tower's guard) named.
        static BattleGroupInfo OpponentGroup(Guid gamerID, string name, int level, List<BattleHeroInfo> heroes)
        {
            var group = new BattleGroupInfo { GamerID = gamerID.ToString(), Group = 2, ControllerName = name, Level = level };
            group.HeroInfoList.AddRange(heroes);
            return group;
        }

        // The gamer at the floor given, its test the one the tower's floor holds (VoidTestDispatcher.VoidTestGoToNext: the
        // floor, the best, the rank, the floors completed, the test).
        Message VoidTestGoTo(Account account, int floor)
        {
            GamerVoidTestData tower = account.VoidTestData;
            tower.Floor = floor;
            tower.BestFloor = Math.Max(tower.BestFloor, floor);
            tower.CurrentTest = SerializationHelper.Deserialize<VoidTest>(SerializationHelper.Serialize(State.VoidTestFloors.GetValueOrDefault(floor, new VoidTest())));
            Message message = Reply(GameLogType.VoidTestGoToNext);
            foreach (int value in new[] { tower.Floor, tower.BestFloor, tower.CurRank, tower.CompleteFloor })
                message.AddInt(value);
            message.Obj.Add(SerializationHelper.Serialize(tower.CurrentTest));
            return message;
        }

        // The gamer's place in the arena, as the arena's rank and battle name it.
        static ArenaGamerDisplay ArenaDisplay(Account account)
        {
            return new ArenaGamerDisplay { GamerID = Guid.Parse(account.GamerID), Name = account.GamerName, Level = account.Level,
                Rank = account.ArenaShadowData.Rank, Fighting = account.ArenaShadowData.BattleGamer.Fighting };
        }

        // TreasureDispatcher.TreasuremapListQuery: the expeditions, the queues bought, the day's quick finishes.
        static Message TreasuremapListQuery(Account account)
        {
            Message message = Reply(GameLogType.TreasuremapListQuery);
            message.Obj.Add(SerializationHelper.Serialize(account.TreasuremapList));
            message.AddInt(account.TreasuremapBuyQueueNumber);
            message.AddInt(account.TreasuremapQuickFinishTimes);
            return message;
        }

        // AirshipDispatcher.AirshipTimesChange: the day's trips left, the town (unread), when the next trip comes.
        static Message AirshipTimesChange(Account account, int townID)
        {
            Message message = Reply(GameLogType.AirshipTimesChange);
            message.AddInt(account.AirshipTranportTimes);
            message.AddInt(townID);
            message.AddDateTime(account.NextAirshipTransportTime);
            return message;
        }

        // The expedition is done now, in full and in the list, its report's finds waiting.
        static void TreasuremapDone(Account account, Treasuremap map)
        {
            map.Status = TreasuremapGamerStatus.Done;
            map.ExpiredDate = map.NodeCompleteDate = DateTime.Now;
            account.TreasuremapList.Find(d => d.UniqueID == map.UniqueID).Status = map.Status;
        }

        // Whether the day's chests of 1, 3 and 5 wins are opened, the bools the ranking match's dispatcher reads.
        static void AddChestsOpened(Message message, RankingMatchGamerDisplay ranking)
        {
            foreach (int wins in new[] { 1, 3, 5 })
                message.AddBool(ranking.RewardedWinTimes.Contains(wins));
        }
    }
}
