// The HUD's and the guide's requests: the red points the HUD lights, the novice guide's steps and the experience that levels the gamer up.
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;

namespace GameServer
{
    public partial class Server
    {
        // The experience a reward gives the gamer: it rises each level it completes.
        Message RewardExp(Account account, int rewardExp)
        {
            int exp = account.Exp + rewardExp, level = account.Level, total;
            while (State.GamerLevelExp.TryGetValue(level, out total) && exp >= total && State.GamerLevelExp.ContainsKey(level + 1))
                level++;
            return GainExp(account, level, exp);
        }

        partial void HandleHudAndGuide(Session session, RequestData request, List<Message> replies)
        {
            if (session.Account == null)
                return;
            switch (request.Type)
            {
                case (int)GameRequestType.QueryRedPoint:
                    // One flag a system, in the order CoreDispatcher.GamerRedPointQuery reads, then the unread mails.
                    Message points = Reply(GameLogType.GamerRedPointQuery);
                    for (int system = (int)RedPointSystemType.Canteen; system <= (int)RedPointSystemType.Technology; system++)
                        points.AddBool(session.Account.RedPoints.Contains((RedPointSystemType)system));
                    points.AddInt(session.Account.Mails.Count);
                    replies.Add(points);
                    break;
                case (int)GameRequestType.SetGuideStep:
                    session.Account.GuideStep = int.Parse(Var(request, 1));
                    break;
            }
        }
    }
}
