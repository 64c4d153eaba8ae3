// The gamer's requests and the gamer pushes: each push changes the account the plain way its name says and gives the message
// in the positions the client's dispatcher reads; Push sends them to the gamer's connection unasked, as a server does.
using System;
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;

namespace GameServer
{
    public partial class Server
    {
        partial void HandleGamer(Session session, RequestData request, List<Message> replies)
        {
            switch (request.Type)
            {
                // The gamer, its data loaded, enters the game (the client's empty request): it is told the server's time, the
                // first of which in a run the client takes for a new day and asks each system's data for (DataListener).
                case 0 when session.Account != null:
                case (int)GameRequestType.QueryServerTime:
                    replies.Add(ServerTime());
                    break;
                case (int)GameRequestType.QueryNoviceQuest when session.Account != null:
                    // The novice quests not yet rewarded, the day of them reached, their end (the settings' days, GlobalVar 13) and the
                    // quests paid in blocks.
                    Account gamer = session.Account;
                    DateTime noviceStart = gamer.SpecialActivityData.FiveDaysActivityStartDate.Date;
                    Message novice = Reply(GameLogType.FiveDaysQuestQuery);
                    novice.AddObj(gamer.NoviceQuests.FindAll(quest => !gamer.QuestData.QuestHistory.Contains(quest.SourceID)));
                    novice.AddInt((DateTime.Today - noviceStart).Days + 1);
                    novice.AddDateTime(noviceStart.AddDays(State.GlobalVar[13]));
                    novice.AddInt(gamer.SpecialActivityData.HasRewardedFiveDaysNum);
                    replies.Add(novice);
                    break;
            }
        }

        // The server's time (GamerDispatcher.OnQueryServerTime).
        static Message ServerTime()
        {
            Message time = Reply(GameLogType.RefreshServerTime);
            time.AddDateTime(DateTime.Now);
            return time;
        }

        // Sends the messages to every connection the account's gamer is logged in on.
        public void Push(Account account, params Message[] messages)
        {
            List<Session> found;
            lock (sessions) found = sessions.FindAll(s => s.Account == account);
            foreach (Session session in found) Send(session, 0, new List<Message>(messages));
        }

        // The value (a GameValueType of the account's field of that name, such as Money) and the items gained.
        public static Message DepositGain(Account account, DepositType deposit, GameValueType type, int number, List<Item> items)
        {
            AddValue(account, type, number);
            foreach (Item item in items)
            {
                Item held = account.Items.Find(i => i.ItemID == item.ItemID);
                if (held == null) account.Items.Add(new Item(item.ItemID, item.Number));
                else held.Number += item.Number;
            }
            return Deposit(GameLogType.DepositGain, deposit, type, number, items);
        }

        // The value and the items paid.
        public static Message DepositPay(Account account, DepositType deposit, GameValueType type, int number, List<Item> items)
        {
            AddValue(account, type, -number);
            foreach (Item item in items)
            {
                Item held = account.Items.Find(i => i.ItemID == item.ItemID);
                if (held != null) held.Number -= item.Number;
                if (held != null && held.Number <= 0) account.Items.Remove(held);
            }
            return Deposit(GameLogType.DepositPay, deposit, type, number, items);
        }

        static void AddValue(Account account, GameValueType type, int number)
        {
            System.Reflection.FieldInfo field = typeof(Account).GetField(type.ToString());
            if (field != null && field.FieldType == typeof(int)) field.SetValue(account, (int)field.GetValue(account) + number);
        }

        static Message Deposit(GameLogType logType, DepositType deposit, GameValueType type, int number, List<Item> items)
        {
            Message message = Reply(logType);
            message.AddInt(deposit);
            message.AddInt(type);
            message.AddInt(number);
            message.Obj.Add(SerializationHelper.Serialize(items));
            return message;
        }

        // The gamer's new level and experience.
        public static Message GainExp(Account account, int level, int exp)
        {
            Message message = Reply(GameLogType.GamerGainExp);
            message.AddInt(level);
            message.AddInt(account.Level);
            message.AddInt(account.Exp);
            message.AddInt(0);
            message.AddDouble(exp);
            account.Level = level;
            account.Exp = exp;
            return message;
        }

        // The gamer's energy now and what it cost.
        public static Message EnergyChange(Account account, int energy, int cost)
        {
            account.Energy = energy;
            Message message = Reply(GameLogType.GamerChangeEnergy);
            message.AddInt(energy);
            message.AddInt(cost);
            message.AddBool(false);
            message.AddDateTime(account.NextEnergyRestoreTime);
            return message;
        }

        // A hero the gamer gains.
        public static Message HeroAdd(Account account, Hero hero, DepositType deposit)
        {
            account.Heroes.Add(hero);
            Message message = Reply(GameLogType.HeroAdd);
            message.AddInt(deposit);
            message.Obj.Add(SerializationHelper.Serialize(hero));
            return message;
        }
    }
}
