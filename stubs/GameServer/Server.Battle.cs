// The battle's requests: a copy's battle starts with the gamer's chosen heroes, and its result is taken (what a
// won battle gives, its mode's file gives).
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using Destiny.Game;

namespace GameServer
{
    public partial class Server
    {
        partial void HandleBattle(Session session, RequestData request, List<Message> replies)
        {
            if (session.Account == null)
                return;
            switch (request.Type)
            {
                case (int)GameRequestType.CopyEnter:
                case (int)GameRequestType.EnterWorldQuestCopy:
                    // Vars: gamer ID, copy ID, the chosen heroes' IDs (comma-separated), pet, attack and defence index, groups.
                    var group = BattleGroup(session.Account, 1, Var(request, 2));
                    // The client plays the copy's battles from its tables; a world quest's battle (Var 1 names the quest) is its copy's.
                    bool worldQuest = request.Type == (int)GameRequestType.EnterWorldQuestCopy;
                    var battle = new BattleInfo { UniqueID = Guid.NewGuid(), Type = worldQuest ? BattleType.WorldQuestCopy : BattleType.Copy, GroupList = { group } };
                    battle.Var.CopyID = worldQuest ? session.Account.WorldQuestData.ProgressList.Find(quest => quest.QuestID == int.Parse(Var(request, 1))).CopyID : int.Parse(Var(request, 1));
                    EnterBattle(session.Account, battle, worldQuest ? GameLogType.WorldQuestCopyEnter : GameLogType.CopyEnter, replies);
                    break;
                case (int)GameRequestType.CompleteHiddenQuest:
                    // Vars: gamer ID, the hidden quest a town NPC's choice answered right: done once.
                    int hiddenQuestID = int.Parse(Var(request, 1));
                    if (session.Account.QuestData.QuestHistory.Contains(hiddenQuestID))
                    {
                        replies.Add(Fail(GameExceptionType.QuestHasAlreadyCompleted));
                        break;
                    }
                    RewardQuestOnce(session.Account, hiddenQuestID, replies);
                    break;
                case (int)GameRequestType.ArenaDefenceSet:
                    // Vars: gamer ID, the chosen heroes' IDs, pet, attack and defence index, groups: the heroes defend the
                    // gamer in the arena.
                    BattleGamer defence = session.Account.ArenaShadowData.BattleGamer;
                    defence.HeroInfoList = BattleGroup(session.Account, 1, Var(request, 1)).HeroInfoList;
                    ReplyWith(replies, GameLogType.ArenaDefenceChange, defence);
                    break;
                case (int)GameRequestType.InviteFollower:
                    // Vars: gamer ID, the follower (FollowerSource) met on the map: it goes with the gamer, answered with
                    // its seat in the gamer's followers and the followers.
                    List<int> followers = session.Account.FollowerData.FollowerList;
                    int follower = int.Parse(Var(request, 1));
                    if (!followers.Contains(follower))
                        followers.Add(follower);
                    ReplyWith(replies, GameLogType.FollowerInvite, followers).AddInt(followers.IndexOf(follower));
                    break;
                case (int)GameRequestType.TownFindNPCAndCasting:
                    // The casting at the town's NPC ran to its end: each objective of the gamer's quests to cast there is done.
                    CompleteObjectives(session.Account, ObjectiveTriggerType.FindNPCAndCasting, int.Parse(Var(request, 1)), replies);
                    break;
                case (int)GameRequestType.SetOperateConfirm:
                    // Vars: gamer ID, the confirmations the gamer no longer wants asked ("3,5"): kept, and sent back as the gamer's list.
                    session.Account.OperateConfirmList = Var(request, 1).Split(',', StringSplitOptions.RemoveEmptyEntries).Select(type => (OperateConfirmType)int.Parse(type)).ToList();
                    ReplyWith(replies, GameLogType.GamerOperateConfirmList, session.Account.OperateConfirmList);
                    break;
                case (int)GameRequestType.FinishBattle:
                    // Vars: gamer ID; objects: the passport, the battle's result.
                    BattleResult result = request.ObjectTable[1].Deserialize<BattleResult>();
                    BattleInfo finished = session.Account.Battle;
                    if (finished == null || result.BattleID != finished.UniqueID)
                    {
                        replies.Add(Fail(GameExceptionType.BattleNotFound));
                        break;
                    }
                    session.Account.BattleResults.Add(result);
                    Message finish = Reply(GameLogType.BattleResult);
                    finish.AddDateTime(DateTime.Now);
                    finish.Obj.Add(SerializationHelper.Serialize(result));
                    finish.AddInt((int)session.Account.Battle.Type);
                    replies.Add(finish);
                    session.Account.Battle = null;
                    // What the won battle's mode gives (BattleWon).
                    if (result.Status == BattleResultStatus.Win)
                        BattleWon(session.Account, finished, result, replies);
                    break;
            }
        }

        // The quest's reward given, the quest kept in the gamer's history and its end told (QuestDispatcher.QuestComplete).
        void RewardQuestOnce(Account account, int questID, List<Message> replies)
        {
            GainQuestReward(account, questID, DepositType.QuestReward, replies);
            account.QuestData.QuestHistory.Add(questID);
            Message completed = Reply(GameLogType.QuestComplete);
            completed.AddInt(questID);
            replies.Add(completed);
        }

        // The gamer enters the battle: its start, then the mode's enter reply carrying it (returned for what more the mode's
        // dispatcher reads).
        static Message EnterBattle(Account account, BattleInfo battle, GameLogType enterType, List<Message> replies)
        {
            account.Battle = battle;
            Message start = Reply(GameLogType.BattleStart);
            start.AddDateTime(DateTime.Now);
            replies.Add(start);
            Message enter = Reply(enterType);
            enter.Obj.Add(SerializationHelper.Serialize(battle));
            replies.Add(enter);
            return enter;
        }

        // A gamer's side of a battle: the gamer and the heroes of the IDs given (comma-separated).
        static BattleGroupInfo BattleGroup(Account account, int group, string heroIDs)
        {
            var info = new BattleGroupInfo { GamerID = account.GamerID, Group = group, ControllerName = account.GamerName, Level = account.Level };
            foreach (string id in heroIDs.Split(',', StringSplitOptions.RemoveEmptyEntries))
            {
                Hero hero = account.Heroes.Find(h => h.HeroID == int.Parse(id));
                if (hero != null)
                    info.HeroInfoList.Add(new BattleHeroInfo { HeroID = hero.HeroID, Level = hero.Level, Rank = hero.Rank, Star = hero.StarLevel, AbilityList = hero.AbilityList });
            }
            return info;
        }
    }
}
