// Part P9a's requests: the fight hub's queries, copies, dungeons, arena, void tower, treasure maps, ranking match and wanted.
using System;
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;

namespace GameServer
{
    public partial class Server
    {
        partial void HandleP9a(Session session, RequestData request, List<Message> replies)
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
                    var drops = new List<CopyAutoDrop>();
                    for (int i = 1; i <= times; i++)
                        drops.Add(new CopyAutoDrop { Times = i });
                    message = Reply(GameLogType.CopyAuto);
                    message.Obj.Add(SerializationHelper.Serialize(drops));
                    message.Obj.Add(SerializationHelper.Serialize(history));
                    replies.Add(message);
                    break;
                case (int)GameRequestType.SecretLandAuto:
                    // As a copy's sweep: a dungeon already won is won the times asked, one drop a time; no rounds, time,
                    // gold or experience told.
                    int secretLandID = int.Parse(Var(request, 1));
                    int sweeps = int.Parse(Var(request, 2));
                    SecretLandHistory won = account.SecretLandData.SecretLandHistoryList.Find(h => h.SecretLandID == secretLandID);
                    if (won == null)
                    {
                        replies.Add(Fail(GameExceptionType.SecretLandRequireWin));
                        break;
                    }
                    won.DailyTimes += sweeps;
                    var sweepDrops = new List<CopyAutoDrop>();
                    for (int i = 1; i <= sweeps; i++)
                        sweepDrops.Add(new CopyAutoDrop { Times = i });
                    message = Reply(GameLogType.SecretLandAuto);
                    message.Obj.Add(SerializationHelper.Serialize(sweepDrops));
                    message.Obj.Add(SerializationHelper.Serialize(won));
                    replies.Add(message);
                    break;
                case (int)GameRequestType.ArenaQuery:
                case (int)GameRequestType.ArenaRefreshList:
                    // A refresh answers with the arena as a query does, its opponents those the state holds.
                    message = Reply(GameLogType.ArenaQuery);
                    message.Obj.Add(SerializationHelper.Serialize(account.ArenaData));
                    message.Obj.Add(SerializationHelper.Serialize(account.ArenaShadowData));
                    message.Obj.Add(SerializationHelper.Serialize(account.ArenaOpponentList));
                    message.Obj.Add(SerializationHelper.Serialize(account.ArenaGroupTheme));
                    message.AddString(account.ArenaGroupName);
                    replies.Add(message);
                    break;
                case (int)GameRequestType.VoidTestQuery:
                    message = Reply(GameLogType.VoidTestQuery);
                    message.Obj.Add(SerializationHelper.Serialize(account.VoidTestData));
                    message.AddInt(0);
                    message.AddInt(0);
                    message.AddInt(account.VoidTestMaxFloor);
                    replies.Add(message);
                    break;
                case (int)GameRequestType.QueryRankingMatch:
                    // RankingMatchDispatcher.RankingMatchQuery: the record in thirteen ints (no weak data, no heroes).
                    RankingMatchGamerDisplay ranking = account.RankingMatchData;
                    message = Reply(GameLogType.RankingMatchQuery);
                    foreach (int value in new[] { ranking.Group, ranking.Score, ranking.TotalWin, ranking.TotalLose, ranking.DailyWin,
                        ranking.WeeklyRankingPoint, ranking.GamerRank, 0, ranking.DailyScuffleID, ranking.Fighting, ranking.FightingScuffle,
                        ranking.DailyLose, ranking.WinStreak })
                        message.AddInt(value);
                    AddChestsOpened(message, ranking);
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
                    message = Reply(GameLogType.RankingMatchDailyReward);
                    AddChestsOpened(message, account.RankingMatchData);
                    replies.Add(message);
                    break;
                case (int)GameRequestType.Search:
                    // The gamer searches with the formation sent, on the cross server: this server, at the address the
                    // server list gives, with a token naming the gamer there (type 13, a ranking match).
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
                    account.Battle = battle;
                    message = Reply(GameLogType.BattleStart);
                    message.AddDateTime(DateTime.Now);
                    replies.Add(message);
                    message = Reply(GameLogType.PVPBattleEnter);
                    message.Obj.Add(SerializationHelper.Serialize(battle));
                    message.AddBool(false);
                    replies.Add(message);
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
                case (int)GameRequestType.TransportToTown:
                    // The airship's trip to the target's town takes one of the day's trips (AirshipDispatcher.AirshipTimesChange).
                    account.AirshipTranportTimes--;
                    message = Reply(GameLogType.AirshipTimesChange);
                    message.AddInt(account.AirshipTranportTimes);
                    message.AddInt(int.Parse(Var(request, 1)));
                    message.AddDateTime(account.NextAirshipTransportTime);
                    replies.Add(message);
                    break;
                case (int)GameRequestType.QueryWantedHistoryList:
                    // The wanted of the board's past refreshes (WantedDispatcher.WantedQueryHistoryList).
                    message = Reply(GameLogType.WantedQueryHistoryList);
                    message.Obj.Add(SerializationHelper.Serialize(account.WantedRefreshList));
                    replies.Add(message);
                    break;
                case (int)GameRequestType.TreasuremapListQuery:
                    message = Reply(GameLogType.TreasuremapListQuery);
                    message.Obj.Add(SerializationHelper.Serialize(account.TreasuremapList));
                    message.AddInt(account.TreasuremapBuyQueueNumber);
                    message.AddInt(0);
                    replies.Add(message);
                    break;
            }
        }

        // Whether the day's chests of 1, 3 and 5 wins are opened, the bools the ranking match's dispatcher reads.
        static void AddChestsOpened(Message message, RankingMatchGamerDisplay ranking)
        {
            foreach (int wins in new[] { 1, 3, 5 })
                message.AddBool(ranking.RewardedWinTimes.Contains(wins));
        }
    }
}
