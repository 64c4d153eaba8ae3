// The game server stand-in's player state: accounts and their gamers, loaded from a JSON file and kept in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using Destiny.Game;

namespace GameServer
{
    public partial class PlayerState
    {
        public string Notice = string.Empty;
        public string ServerName = "Local";
        public List<Account> Accounts = new List<Account>();
        // CD key -> what it deposits.
        public Dictionary<string, CDKeyReward> CDKeys = new Dictionary<string, CDKeyReward>();
        // The game's settings, in the positions CoreDispatcher.GlobalVarInfo reads (11: a day's money buys; 23: recharge is open, 31: the CD-key
        // exchange is open; 32, 33: the diamonds a god's third and fourth stone configurations cost; 36: sharing is open; 38: a day's hires;
        // 42: the void tower's top floor; 44: a missed sign-in's price in RMB; 68: a guild point's whole reputation; 69, 70:
        // a day's guild point attacks and their buys; 71: a day's stronghold builds; 78: the guild war is on;
        // 81: invite codes are open; 88: team mijings are open; 89: the guild's activities are open; 93, 94: a friend point and the
        // friend points a chest takes).
        public List<int> GlobalVar = new List<int>();
        // Its texts, in the positions GlobalVarInfo reads (0: the sign-in windows of the day, "start_end" in minutes).
        public List<string> GlobalVarText = new List<string>();
        // Gamer ID -> the operation log the client last uploaded (it sends all it holds).
        public Dictionary<string, List<ClientLogData>> OperationLog = new Dictionary<string, List<ClientLogData>>();

        static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true };

        public static PlayerState Load(string path)
        {
            return JsonSerializer.Deserialize<PlayerState>(File.ReadAllText(path), Options);
        }

        public Account Find(string userName)
        {
            lock (Accounts)
            {
                return Accounts.Find(a => a.UserName == userName);
            }
        }

        public Account FindGamer(string gamerID)
        {
            lock (Accounts)
            {
                return Accounts.Find(a => a.GamerID != string.Empty && a.GamerID == gamerID);
            }
        }

        public Account Register(string userName, string password)
        {
            lock (Accounts)
            {
                var account = new Account { UserName = userName, Password = password };
                Accounts.Add(account);
                return account;
            }
        }
    }

    public class CDKeyReward
    {
        public GameValueType Type;
        public int Number;
    }

    public partial class Account
    {
        public string UserName;
        public string Password;
        // Issued at the passport login and checked at the game login.
        public string Token;
        // Empty until the account has a gamer.
        public string GamerID = string.Empty;
        public string GamerName = string.Empty;
        public bool HasCreated;
        public int Gender;
        public int Level = 1;
        public int Exp;
        public int Energy;
        public int Money;
        public int RMB;
        public int Avatar;
        public int ZoneID;
        public int ModifyNameTimes;
        public DateTime CreatedTime = DateTime.Now;
        public List<Hero> Heroes = new List<Hero>();
        public List<Item> Items = new List<Item>();
        public List<Guid> Mails = new List<Guid>();
        public List<string> UsedCDKeys = new List<string>();
        // The phone number a bind code was asked for, and the code held for it (empty when none was asked).
        public string MobileBindNumber = string.Empty, MobileBindCode = string.Empty;
    }
}
