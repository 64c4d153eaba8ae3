// The maps' and quests' requests: the tower, town and zone maps, the world map and the quests, answered from the account's state.
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;

namespace GameServer
{
    public partial class Server
    {
        // A gamer of the town walked to the point (x, z) of the town's screen.
        public static Message TownGamerMove(string gamerName, int screen, double x, double z)
        {
            Message moved = Reply(GameLogType.TownGamerMove);
            moved.AddString(gamerName);
            moved.AddInt(screen);
            moved.AddInt(0);
            moved.AddDouble(x);
            moved.AddDouble(z);
            return moved;
        }

        // Gains the reward of the quest (as its row says), of the deposit kind given.
        void GainQuestReward(Account account, int questID, DepositType deposit, List<Message> replies)
        {
            QuestSource quest = State.QuestRewards.GetValueOrDefault(questID);
            if (quest != null) GainReward(account, deposit, quest.RewardValueList, quest.RewardItemList.ConvertAll(reward => reward.ToItem()), replies);
        }

        // Gains the values and the items: experience as the gamer's, each other value and the items deposited of that kind.
        void GainReward(Account account, DepositType deposit, List<GameValue> values, List<Item> items, List<Message> replies)
        {
            foreach (GameValue value in values)
                replies.Add(value.Type == GameValueType.Exp ? RewardExp(account, value.Value) : DepositGain(account, deposit, value.Type, value.Value, new List<Item>()));
            if (items.Count > 0) replies.Add(DepositGain(account, deposit, GameValueType.Unknown, 0, items));
        }

        // Each objective of the gamer's quests of the trigger on the target (an NPC, a town) is done, its quest renewed.
        static void CompleteObjectives(Account account, ObjectiveTriggerType trigger, int targetID, List<Message> replies)
        {
            foreach (QuestProgress quest in account.QuestData.ProgressList)
                foreach (ProgressObjective objective in quest.ObjectiveList.FindAll(each => each.TriggerType == trigger && each.TargetID == targetID && !each.IsComplete))
                {
                    objective.Status = objective.MaxStatus;
                    Message renewed = Reply(GameLogType.ObjectiveRenew);
                    renewed.AddString(quest.SourceID.ToString());
                    renewed.AddInt(ProgressType.Quest);
                    renewed.Obj.Add(SerializationHelper.Serialize(quest));
                    replies.Add(renewed);
                }
        }

        // Gains the rows of a reward: each a value (of a value type) or an item.
        void GainMaterials(Account account, DepositType deposit, List<MaterialItem> rewards, List<Message> replies)
        {
            GainReward(account, deposit, rewards.FindAll(reward => reward.ValueType != GameValueType.Unknown).ConvertAll(reward => new GameValue { Type = reward.ValueType, Value = reward.Number }),
                rewards.FindAll(reward => reward.ValueType == GameValueType.Unknown).ConvertAll(reward => new Item(reward.ItemID, reward.Number)), replies);
        }

        partial void HandleMapsAndQuests(Session session, RequestData request, List<Message> replies)
        {
            Account account = session.Account;
            if (account == null) return;
            switch (request.Type)
            {
                case (int)GameRequestType.TownEnter:
                    // The gamer walks the town with its first hero, beside the gamers standing in it.
                    account.TownID = int.Parse(Var(request, 1));
                    List<BattleGroupInfo> standing = State.TownGamers.GetValueOrDefault(account.TownID, new List<BattleGroupInfo>());
                    var walker = new BattleGroupInfo { GamerID = account.GamerID, Group = 1, ControllerName = account.GamerName, Level = account.Level };
                    if (account.Heroes.Count > 0)
                        walker.HeroInfoList.Add(new BattleHeroInfo { HeroID = account.Heroes[0].HeroID, Level = account.Heroes[0].Level, Rank = account.Heroes[0].Rank, Star = account.Heroes[0].StarLevel });
                    Message town = Reply(GameLogType.TownEnter);
                    TownInfo townInfo = new TownInfo { TownID = account.TownID, GroupList = { walker } };
                    townInfo.GroupList.AddRange(standing);
                    town.Obj.Add(SerializationHelper.Serialize(townInfo));
                    town.Obj.Add(SerializationHelper.Serialize(standing.ConvertAll(gamer => new GamerTownDisplay { GamerID = System.Guid.Parse(gamer.GamerID), GamerName = gamer.ControllerName, Avatar = gamer.Avatar })));
                    replies.Add(town);
                    break;
                case (int)GameRequestType.TownMove:
                    // Vars: gamer ID, town, screen, x, z. The gamer stands there; the other gamers in the town see it walk there.
                    account.TownX = double.Parse(Var(request, 3));
                    account.TownZ = double.Parse(Var(request, 4));
                    Message walked = TownGamerMove(account.GamerName, int.Parse(Var(request, 2)), account.TownX, account.TownZ);
                    List<Account> townsfolk;
                    lock (State.Accounts) townsfolk = State.Accounts.FindAll(other => other != account && other.TownID == account.TownID);
                    townsfolk.ForEach(other => Push(other, walked));
                    break;
                case (int)GameRequestType.TownLeave:
                    account.TownID = 0;
                    break;
                case (int)GameRequestType.TownTalkToNPC:
                    // The gamer talked to the NPC: each objective of its quests to find him is done.
                    CompleteObjectives(account, ObjectiveTriggerType.FindNPC, int.Parse(Var(request, 1)), replies);
                    replies.Add(Reply(GameLogType.TownNPCTalk));
                    break;
                case (int)GameRequestType.TalkToAreaNPC:
                    // The zone's NPC found: each objective of the gamer's quests to find him is done.
                    CompleteObjectives(account, ObjectiveTriggerType.FindAreaNPC, int.Parse(Var(request, 1)), replies);
                    replies.Add(Reply(GameLogType.ZoneNPCTalk));
                    break;
                case (int)GameRequestType.FindAreaNPCAndCasting:
                    // The casting at the zone's NPC ran to its end: each objective of the gamer's quests to cast there is done.
                    CompleteObjectives(account, ObjectiveTriggerType.FindNPCAndCasting, int.Parse(Var(request, 1)), replies);
                    break;
                case (int)GameRequestType.TownInvestigate:
                    // The town investigated from the zone's map: each objective of the gamer's quests to investigate it is done.
                    CompleteObjectives(account, ObjectiveTriggerType.TownInvestigate, int.Parse(Var(request, 1)), replies);
                    break;
                case (int)GameRequestType.UnlockTowerRoom:
                    // The room (its TowerRoomType) is open to the gamer.
                    int room = int.Parse(Var(request, 1));
                    if (!account.UnlockRoomList.Contains(room)) account.UnlockRoomList.Add(room);
                    Message opened = Reply(GameLogType.TowerRoomUnlock);
                    opened.AddInt(room);
                    replies.Add(opened);
                    break;
                case (int)GameRequestType.EnterZone:
                    // The gamer stands in the zone it entered.
                    account.ZoneID = int.Parse(Var(request, 1));
                    Message zone = Reply(GameLogType.ZoneEnter);
                    zone.AddInt(account.ZoneID);
                    replies.Add(zone);
                    break;
                case (int)GameRequestType.QuestAccept:
                    // The quest is taken with its objectives not yet started.
                    var progress = new QuestProgress { SourceID = int.Parse(Var(request, 1)), ObjectiveList = new List<ProgressObjective>() };
                    account.QuestData.ProgressList.Add(progress);
                    Message accepted = Reply(GameLogType.QuestAccept);
                    accepted.Obj.Add(SerializationHelper.Serialize(progress));
                    accepted.AddBool(false);
                    replies.Add(accepted);
                    break;
                case (int)GameRequestType.QuestComplete:
                case (int)GameRequestType.CancelPrestigeQuest:
                    // A finished or given-up quest leaves the quests in progress for the history; a finished one gives its reward.
                    int questID = int.Parse(Var(request, 1));
                    if (account.QuestData.ProgressList.RemoveAll(quest => quest.SourceID == questID) > 0 && request.Type == (int)GameRequestType.QuestComplete)
                        GainQuestReward(account, questID, DepositType.QuestReward, replies);
                    if (!account.QuestData.QuestHistory.Contains(questID)) account.QuestData.QuestHistory.Add(questID);
                    Message ended = Reply(request.Type == (int)GameRequestType.QuestComplete ? GameLogType.QuestComplete : GameLogType.QuestCancel);
                    ended.AddInt(questID);
                    replies.Add(ended);
                    break;
                case (int)GameRequestType.AdventureCompleteQuest:
                    // The guide quest's reward is taken: it leaves the guide quests in progress.
                    int guideQuestID = int.Parse(Var(request, 1));
                    if (account.AdventureGuideData.ProgressList.RemoveAll(quest => quest.SourceID == guideQuestID) > 0)
                        GainQuestReward(account, guideQuestID, DepositType.AdventureGuideQuest, replies);
                    Message finished = Reply(GameLogType.AdventureGuideQuestFinish);
                    finished.AddInt(guideQuestID);
                    replies.Add(finished);
                    break;
                case (int)GameRequestType.AdventureGetTotalReward:
                    // The guide's own reward, once: each of its rows a value (of a value type) or an item.
                    int guideID = int.Parse(Var(request, 1));
                    AdventureGuideHistory history = account.AdventureGuideData.HistoryList.Find(each => each.GuideID == guideID);
                    if (history == null) account.AdventureGuideData.HistoryList.Add(history = new AdventureGuideHistory { GuideID = guideID });
                    GainMaterials(account, DepositType.AdventureGuideChest, history.HasRewarded ? new List<MaterialItem>() : State.GuideRewards.GetValueOrDefault(guideID, new AdventureGuideSource()).RewardList, replies);
                    history.HasRewarded = true;
                    Message rewarded = Reply(GameLogType.AdventureGuideHistoryRenew);
                    rewarded.Obj.Add(SerializationHelper.Serialize(history));
                    replies.Add(rewarded);
                    break;
                case (int)GameRequestType.GetDramaReQuestReward:
                    // Vars: gamer ID, town, the box's number. A box of the town opens once.
                    int dramaTownID = int.Parse(Var(request, 1)), boxNumber = int.Parse(Var(request, 2));
                    GamerTownDramaQuestHistory townHistory = account.QuestData.TownDramaQuestHistoryList.Find(each => each.TownID == dramaTownID);
                    if (townHistory == null) account.QuestData.TownDramaQuestHistoryList.Add(townHistory = new GamerTownDramaQuestHistory { TownID = dramaTownID });
                    TownDramaQuestReward box = State.TownDramaQuestRewards.GetValueOrDefault(dramaTownID, new List<TownDramaQuestReward>()).Find(each => each.Number == boxNumber);
                    if (box == null || townHistory.RewardedNumberList.Contains(boxNumber))
                    {
                        replies.Add(Fail(box == null ? GameExceptionType.TownDramaQuestCannotReward : GameExceptionType.TownDramaQuestAlreadyRewarded));
                        break;
                    }
                    GainMaterials(account, DepositType.TownDramaQuestReward, box.RewardItemList, replies);
                    townHistory.RewardedNumberList.Add(boxNumber);
                    Message boxOpened = Reply(GameLogType.TownDramaQuestHistoryRenew);
                    boxOpened.Obj.Add(SerializationHelper.Serialize(townHistory));
                    boxOpened.AddBool(false);
                    replies.Add(boxOpened);
                    break;
                case (int)GameRequestType.GetAchievementReward:
                    // The achievement points' reward (its RewardSource row), once, with the points it asks.
                    RewardSource achievement = State.AchievementRewards.GetValueOrDefault(int.Parse(Var(request, 1)));
                    if (achievement == null || account.RewardHistoryList.Exists(each => each.RewardID == achievement.RewardID) || account.AchievementPoint < achievement.CompareValue)
                    {
                        replies.Add(Fail(achievement == null ? GameExceptionType.RewardNotFound : account.AchievementPoint < achievement.CompareValue
                            ? GameExceptionType.GamerAchievementPointNotEnough : GameExceptionType.RewardTotalNumberMax));
                        break;
                    }
                    GiveReward(account, new Reward { RewardID = achievement.RewardID, DepositType = DepositType.AchievementReward, RewardValueList = achievement.RewardValueList,
                        RewardItemList = achievement.RewardItemList }, "", replies);
                    break;
                case (int)GameRequestType.GetMapChestReward:
                    // The map's chest (its MapChestSource row), opened once, gives its values.
                    int chestID = int.Parse(Var(request, 1));
                    MapChestSource chest = State.MapChests.GetValueOrDefault(chestID);
                    if (chest == null || account.RewardedMapChestList.Contains(chestID))
                    {
                        replies.Add(Fail(chest == null ? GameExceptionType.RewardNotFound : GameExceptionType.RewardTotalNumberMax));
                        break;
                    }
                    account.RewardedMapChestList.Add(chestID);
                    GainReward(account, DepositType.GetReward, chest.RewardValueList, new List<Item>(), replies);
                    Message chestOpened = Reply(GameLogType.MapChestRewarded);
                    chestOpened.AddInt(chestID);
                    replies.Add(chestOpened);
                    break;
                case (int)GameRequestType.QueryWorldQuestList:
                    Message worldQuests = Reply(GameLogType.WorldQuestQuery);
                    worldQuests.Obj.Add(SerializationHelper.Serialize(account.WorldQuestData));
                    replies.Add(worldQuests);
                    break;
                case (int)GameRequestType.GetWorldQuestReward:
                    // Each finished quest named ("101;205") is claimed: it leaves the list, its rewards gained and sent with it.
                    foreach (string id in Var(request, 1).Split(';'))
                    {
                        WorldQuest claimed = account.WorldQuestData.ProgressList.Find(quest => quest.QuestID == int.Parse(id));
                        if (claimed == null) continue;
                        account.WorldQuestData.ProgressList.Remove(claimed);
                        GainReward(account, DepositType.WorldQuestGetReward, claimed.RewardValueList, claimed.RewardItemList, replies);
                        Message reward = Reply(GameLogType.WorldQuestGetReward);
                        reward.AddInt(claimed.QuestID);
                        reward.Obj.Add(SerializationHelper.Serialize(claimed.RewardItemList));
                        reward.Obj.Add(SerializationHelper.Serialize(claimed.RewardValueList));
                        replies.Add(reward);
                    }
                    break;
                case (int)GameRequestType.ChangeWorldQuest:
                    // The quest named gives way to the first quest the server offers that the gamer doesn't hold; one change a day.
                    List<WorldQuest> held = account.WorldQuestData.ProgressList;
                    int changedIndex = held.FindIndex(quest => quest.QuestID == int.Parse(Var(request, 1)));
                    WorldQuest offered = State.WorldQuests.Find(offer => !held.Exists(quest => quest.QuestID == offer.QuestID));
                    if (changedIndex < 0 || offered == null) break;
                    held[changedIndex] = SerializationHelper.Deserialize<WorldQuest>(SerializationHelper.Serialize(offered));
                    account.WorldQuestData.DailyChangedTimes++;
                    Message changed = Reply(GameLogType.WorldQuestChange);
                    changed.AddInt(changedIndex);
                    changed.AddInt(account.WorldQuestData.DailyChangedTimes);
                    changed.Obj.Add(SerializationHelper.Serialize(held[changedIndex]));
                    replies.Add(changed);
                    break;
                case (int)GameRequestType.StartNPCGuard:
                case (int)GameRequestType.EnterGuardBattle:
                case (int)GameRequestType.FinishGuard:
                case (int)GameRequestType.CancelGuard:
                    // Vars: gamer ID, the escort, then the heroes chosen (a start) or the node whose battle is entered. An escort
                    // starts on a quest's objective of it not yet done; the rest are of the escort running.
                    NPCGuardSource guard = State.NPCGuards.GetValueOrDefault(int.Parse(Var(request, 1)));
                    bool starting = request.Type == (int)GameRequestType.StartNPCGuard;
                    if (guard == null || (starting ? !account.QuestData.ProgressList.Exists(quest => quest.ObjectiveList.Exists(each => each.TriggerType == ObjectiveTriggerType.NPCGuard
                        && each.TargetID == guard.NPCGuardID && !each.IsComplete)) : account.NPCGuard?.GuardID != guard.NPCGuardID))
                    {
                        replies.Add(Fail(GameExceptionType.ZoneNPCGuardNotFound));
                        break;
                    }
                    if (starting)
                    {
                        // The NPC, unhurt, sets off from the path's first node with the heroes chosen to fight its battles.
                        account.NPCGuard = new NPCGuardData { GuardID = guard.NPCGuardID, Tag = guard.PathNodeList[0].Tag, NPCHP = 1, StartMoveTime = System.DateTime.Now };
                        account.NPCGuardBattle = new BattleInfo { Type = BattleType.NPCGuard, GroupList = { BattleGroup(account, 1, Var(request, 2)) } };
                        ReplyWith(replies, GameLogType.ZoneNPCStartGuard, account.NPCGuard);
                        break;
                    }
                    if (request.Type == (int)GameRequestType.EnterGuardBattle)
                    {
                        // The battle of the node after the one the NPC reached.
                        NPCGuardNode node = guard.GetNextNode(account.NPCGuard.Tag);
                        if (node == null || node.Tag != Var(request, 2) || node.BattleList.Count == 0)
                        {
                            replies.Add(Fail(GameExceptionType.ZoneNPCGuardTagError));
                            break;
                        }
                        BattleInfo fight = account.NPCGuardBattle;
                        fight.UniqueID = System.Guid.NewGuid();
                        fight.BattleID = node.BattleList[0];
                        fight.Var.NPCGuardID = guard.NPCGuardID;
                        fight.Var.NPCGuardNodeTag = node.Tag;
                        EnterBattle(account, fight, GameLogType.ZoneNPCGuardBattleStart, replies);
                        break;
                    }
                    // Finished, the escort gives its reward and its quests' objectives are done; given up, nothing.
                    if (request.Type == (int)GameRequestType.FinishGuard)
                    {
                        GainReward(account, DepositType.GetReward, State.NPCGuardRewards.GetValueOrDefault(guard.NPCGuardID, new List<GameValue>()), new List<Item>(), replies);
                        CompleteObjectives(account, ObjectiveTriggerType.NPCGuard, guard.NPCGuardID, replies);
                    }
                    ReplyWith(replies, GameLogType.ZoneNPCGuardEnd, account.NPCGuard);
                    account.NPCGuard = null;
                    break;
                case (int)GameRequestType.FinishBattle:
                    // The escort's battle won (its result taken in Server.Battle.cs): the NPC goes on from the battle's node.
                    BattleResult guardResult = request.ObjectTable[1].Deserialize<BattleResult>();
                    if (account.NPCGuard == null || guardResult.BattleID != account.NPCGuardBattle.UniqueID || guardResult.Status != BattleResultStatus.Win)
                        break;
                    account.NPCGuard.Tag = account.NPCGuardBattle.Var.NPCGuardNodeTag;
                    ReplyWith(replies, GameLogType.ZoneNPCGuardRenew, account.NPCGuard);
                    break;
                case (int)GameRequestType.EventQuery:
                    Message events = Reply(GameLogType.EventDataQuery);
                    events.Obj.Add(SerializationHelper.Serialize(new List<EventData>()));
                    replies.Add(events);
                    break;
            }
        }
    }
}
