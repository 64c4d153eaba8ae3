// Part P9b's requests: the secret-land slots and the mijing crawl.
using System.Collections.Generic;
using System.Globalization;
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
                case (int)GameRequestType.MiJingDetailQuery:
                    // MiJingDispatcher.MiJingDetailQuery: the running mijing, then the gamer's mijing data; none running, none.
                    if (account.MiJing == null)
                    {
                        replies.Add(Reply(GameLogType.GamerHasNoMiJing));
                        break;
                    }
                    message = Reply(GameLogType.MiJingDetailQuery);
                    message.Obj.Add(SerializationHelper.Serialize(account.MiJing));
                    message.Obj.Add(SerializationHelper.Serialize(account.MiJingData));
                    replies.Add(message);
                    break;
                case (int)GameRequestType.MiJingMove:
                    // The gamer's place in its room, kept for the next detail query.
                    MiJingGamer mover = account.MiJing == null ? null : account.MiJing.GamerList.Find(g => g.GamerID.ToString() == account.GamerID);
                    if (mover != null)
                    {
                        mover.X = double.Parse(Var(request, 2), CultureInfo.InvariantCulture);
                        mover.Y = double.Parse(Var(request, 3), CultureInfo.InvariantCulture);
                    }
                    break;
            }
        }
    }
}
