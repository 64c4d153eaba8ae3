// P10's requests: the developer login screen's GM login.
using System.Collections.Generic;
using Destiny.Framework;

namespace GameServer
{
    public partial class Server
    {
        partial void HandleP10(Session session, RequestData request, List<Message> replies)
        {
            switch (request.Type)
            {
                case (int)GameRequestType.GM_LOGIN_INFO:
                    // The developer screen logs in as the account it names (after the empty gamer id), as Login would.
                    Account account = State.Find(Var(request, 1));
                    if (account == null || account.GamerID == string.Empty)
                    {
                        replies.Add(Fail(GameExceptionType.InvalidPassport));
                        break;
                    }
                    session.Account = account;
                    replies.Add(Settings());
                    replies.Add(GamerInfo(account));
                    break;
            }
        }
    }
}
