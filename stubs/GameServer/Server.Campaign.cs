// The campaign's requests: a campaign's battle starts with the gamer's chosen heroes, and its won result
// counts in the gamer's campaign history; a battle's replay is loaded from those the gamer holds; a synced (online)
// battle's loading, turns and operations go to its gamers as its battle server relays them.
using System;
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;

namespace GameServer
{
    public partial class Server
    {
        partial void HandleCampaign(Session session, RequestData request, List<Message> replies)
        {
            Account account = session.Account;
            if (account == null)
                return;
            switch (request.Type)
            {
                case (int)GameRequestType.CampaignEnter:
                    // Vars: gamer ID, campaign ID, the chosen heroes' IDs (comma-separated), pet, attack and defence index, groups.
                    var group = BattleGroup(account, 1, Var(request, 2));
                    var battle = new BattleInfo { UniqueID = Guid.NewGuid(), Type = BattleType.Campaign, GroupList = { group } };
                    battle.Var.CampaignID = int.Parse(Var(request, 1));
                    account.Battle = battle;
                    account.CampaignBattle = battle;
                    CampaignHistory entered = account.CampaignHistoryList.Find(h => h.CampaignID == battle.Var.CampaignID) ?? new CampaignHistory { CampaignID = battle.Var.CampaignID };
                    Message start = Reply(GameLogType.BattleStart);
                    start.AddDateTime(DateTime.Now);
                    replies.Add(start);
                    Message enter = Reply(GameLogType.CampaignEnter);
                    enter.Obj.Add(SerializationHelper.Serialize(entered));
                    enter.Obj.Add(SerializationHelper.Serialize(battle));
                    replies.Add(enter);
                    break;
                case (int)GameRequestType.ReportChatDirty:
                case (int)GameRequestType.ReportBattle:
                    // The report (whom, why, what) is kept for the game's staff; the gamer is told it went in.
                    account.Reports.Add(new List<string>(request.VarTable));
                    replies.Add(Reply(GameLogType.ReportSuccess));
                    break;
                case (int)GameRequestType.BattleRecordLoad:
                    // Vars: gamer ID, the replay's ID, gamer ID.
                    BattleReplay replay = account.BattleReplayList.Find(r => r.BattleReplayID.ToString() == Var(request, 1));
                    if (replay == null)
                    {
                        replies.Add(Fail(GameExceptionType.BattleReplayNotFound));
                        break;
                    }
                    Message load = Reply(GameLogType.BattleRecordLoad);
                    load.Obj.Add(SerializationHelper.Serialize(replay));
                    replies.Add(load);
                    break;
                case (int)GameRequestType.BattleSyncLoadProgress:
                    // Vars: gamer ID, battle, progress. Each gamer's progress goes to the battle's gamers; the other side's
                    // client, not here, is taken to load as fast.
                    if (account.Battle == null)
                        break;
                    foreach (BattleGroupInfo gamer in account.Battle.GroupList)
                    {
                        Message progress = Reply(GameLogType.BattleSyncLoadingProgress);
                        progress.AddString(gamer.GamerID);
                        progress.AddInt(int.Parse(Var(request, 2)));
                        replies.Add(progress);
                    }
                    break;
                case (int)GameRequestType.BattleSyncReady:
                    // Loaded: the battle's turns run from now, 30 a second, told every sync interval (20 turns) one interval
                    // ahead (PVPBattleDispatch.BattleSync, lag rate 1), until the battle's result is taken.
                    BattleInfo synced = account.Battle;
                    if (synced == null)
                        break;
                    account.BattleSyncStart = DateTime.Now;
                    System.Threading.Timer ticker = null;
                    ticker = new System.Threading.Timer(_ =>
                    {
                        Message check = Reply(GameLogType.BattleSyncCheck);
                        check.AddInt(SyncTurn(account));
                        check.AddInt(1);
                        if (account.Battle != synced || !Send(session, 0, new List<Message> { check }))
                            ticker.Dispose();
                    }, null, 2000 / 3, 2000 / 3);
                    break;
                case (int)GameRequestType.BattleOperate:
                    // Vars: gamer ID, battle; objects: the passport, the records. The operations go back, as to every gamer
                    // of the battle, to be played at the server's turn.
                    Message operate = Reply(GameLogType.BattleSyncOperate);
                    operate.AddInt(SyncTurn(account));
                    operate.AddString(Var(request, 0));
                    operate.Obj.Add(request.ObjectTable[1]);
                    replies.Add(operate);
                    break;
                case (int)GameRequestType.Tick_CrossServer:
                    Message tick = Reply(GameLogType.CrossServer_Tick);
                    tick.AddBool(false);
                    replies.Add(tick);
                    break;
                case (int)GameRequestType.FinishBattle:
                    // The result itself is taken in Server.Battle.cs; a campaign's win counts in its history.
                    BattleResult result = request.ObjectTable[1].Deserialize<BattleResult>();
                    if (account.CampaignBattle == null || result.BattleID != account.CampaignBattle.UniqueID)
                        break;
                    int campaignID = account.CampaignBattle.Var.CampaignID;
                    account.CampaignBattle = null;
                    if (result.Status != BattleResultStatus.Win)
                        break;
                    CampaignHistory history = account.CampaignHistoryList.Find(h => h.CampaignID == campaignID);
                    if (history == null)
                        account.CampaignHistoryList.Add(history = new CampaignHistory { CampaignID = campaignID });
                    history.WinTimes++;
                    Message renew = Reply(GameLogType.CampaignRenewHistory);
                    renew.Obj.Add(SerializationHelper.Serialize(history));
                    replies.Add(renew);
                    break;
            }
        }

        // The synced battle's turn: those run since its gamers were ready, and one sync interval ahead.
        static int SyncTurn(Account account)
        {
            return (int)((DateTime.Now - account.BattleSyncStart).TotalSeconds * 30) + 20;
        }

        // A gamer's ranking record as a ranking match's battle names it (its loading and lose screens show it).
        static RankingMatchGamerDisplay RankingDisplay(Account account)
        {
            RankingMatchGamerDisplay ranking = account.RankingMatchData;
            return new RankingMatchGamerDisplay { GamerID = Guid.Parse(account.GamerID), Group = ranking.Group, Score = ranking.Score, Win = ranking.TotalWin, Lose = ranking.TotalLose };
        }
    }
}
