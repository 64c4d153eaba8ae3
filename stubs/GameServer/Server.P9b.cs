// Part P9b's requests: the secret-land slots and the mijing crawl.
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;

namespace GameServer
{
    public partial class Server
    {
        partial void HandleP9b(Session session, RequestData request, List<Message> replies)
        {
            Account account = session.Account;
            if (account == null)
                return;
            Message message;
            switch (request.Type)
            {
                case (int)GameRequestType.MiJingQuery:
                    // MiJingDispatcher.MiJingQuery: the activities, then the gamer's mijing data.
                    message = Reply(GameLogType.MiJingQuery);
                    message.Obj.Add(SerializationHelper.Serialize(account.MiJingList));
                    message.Obj.Add(SerializationHelper.Serialize(account.MiJingData));
                    replies.Add(message);
                    break;
                case (int)GameRequestType.QueryMultipleMiJingList:
                    // MiJingDispatcher.MiJingMultipleQuery: the present list, then the reservations (none kept).
                    message = Reply(GameLogType.MiJingMultipleQuery);
                    message.Obj.Add(SerializationHelper.Serialize(account.MiJingDisplayList));
                    message.Obj.Add(SerializationHelper.Serialize(new List<MiJingDisplay>()));
                    replies.Add(message);
                    break;
            }
        }
    }
}
