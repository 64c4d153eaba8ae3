// P5's requests: the tower, town and zone maps, the world map and the quests, answered from the account's state.
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;

namespace GameServer
{
    public partial class Server
    {
        partial void HandleP5(Session session, RequestData request, List<Message> replies)
        {
            Account account = session.Account;
            if (account == null) return;
            switch (request.Type)
            {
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
                    // A finished or given-up quest leaves the quests in progress for the history.
                    int questID = int.Parse(Var(request, 1));
                    account.QuestData.ProgressList.RemoveAll(quest => quest.SourceID == questID);
                    if (!account.QuestData.QuestHistory.Contains(questID)) account.QuestData.QuestHistory.Add(questID);
                    Message ended = Reply(request.Type == (int)GameRequestType.QuestComplete ? GameLogType.QuestComplete : GameLogType.QuestCancel);
                    ended.AddInt(questID);
                    replies.Add(ended);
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
