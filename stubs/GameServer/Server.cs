// Stand-in for the game's server, on 127.0.0.1 only: the HTTP endpoints of the login flow and the TCP game
// protocol, answering from the player state it keeps in memory. No game rule beyond that is rebuilt.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;
using Destiny.Framework;
using Destiny.Game;

namespace GameServer
{
    public partial class Server : IDisposable
    {
        public const string Version = "1.2.2.17092622";
        public readonly PlayerState State;
        public readonly int HttpPort;
        // 0 takes a free port, known after Start.
        public int TcpPort { get; private set; }
        HttpListener http;
        TcpListener tcp;
        volatile bool running;
        readonly List<TcpClient> clients = new List<TcpClient>();
        readonly List<Session> sessions = new List<Session>();

        public Server(PlayerState state, int httpPort, int tcpPort)
        {
            State = state;
            HttpPort = httpPort;
            TcpPort = tcpPort;
        }

        public string Url(string path)
        {
            return "http://127.0.0.1:" + HttpPort + "/" + path;
        }

        public void Start()
        {
            running = true;
            http = new HttpListener();
            http.Prefixes.Add(Url(string.Empty));
            http.Start();
            tcp = new TcpListener(IPAddress.Loopback, TcpPort);
            tcp.Start();
            TcpPort = ((IPEndPoint)tcp.LocalEndpoint).Port;
            new Thread(ServeHttp) { IsBackground = true }.Start();
            new Thread(AcceptClients) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            running = false;
            if (http != null) http.Close();
            if (tcp != null) tcp.Stop();
        }

        // Closes every client's connection, as a server does when it drops its players.
        public void DropConnections()
        {
            lock (clients)
                foreach (TcpClient client in clients) client.Client.Shutdown(SocketShutdown.Both);
        }

        // ---- HTTP: global config, notice, Debug passport login, server list ----

        void ServeHttp()
        {
            while (running)
            {
                HttpListenerContext context;
                try { context = http.GetContext(); }
                catch (Exception) { return; }
                string body;
                byte[] file = null;
                try { body = Answer(context.Request.Url.AbsolutePath, context.Request.QueryString) ?? ((file = PatchFile(context.Request.Url.AbsolutePath)) == null ? null : string.Empty); }
                catch (Exception e) { body = e.Message; context.Response.StatusCode = 500; }
                byte[] bytes = file ?? Encoding.UTF8.GetBytes(body ?? string.Empty);
                if (body == null) context.Response.StatusCode = 404;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        string Answer(string path, System.Collections.Specialized.NameValueCollection query)
        {
            switch (path)
            {
                case "/global":
                    return JsonSerializer.Serialize(new Dictionary<string, object> {
                        { "sv", 1 }, { "nc", 1 }, { "su", Url("servers") }, { "nu", Url("notice") }, { "uu", Url("update") } });
                case "/notice":
                    return State.Notice;
                case "/servers":
                    var server = new Dictionary<string, object> {
                        { "id", "1" }, { "sn", State.ServerName }, { "ip", "127.0.0.1" }, { "port", TcpPort },
                        { "st", (int)ServerStatus.Open }, { "isn", 0 }, { "isr", 0 } };
                    var category = new Dictionary<string, object> { { "cn", State.ServerName }, { "dl", new[] { server } } };
                    return JsonSerializer.Serialize(new Dictionary<string, object> { { "category", new[] { category } } });
                case "/Login/Debug":
                    return PassportLogin(query["userName"], query["token"]);
            }
            return null;
        }

        // A new user name registers with the password it gives; a known one must give its password.
        string PassportLogin(string userName, string password)
        {
            Account account = string.IsNullOrEmpty(userName) ? null : State.Find(userName) ?? State.Register(userName, password);
            if (account == null || account.Password != password)
            {
                return JsonSerializer.Serialize(new Dictionary<string, object> { { "IsSuccess", false }, { "Message", "wrong user name or password" } });
            }
            account.Token = Guid.NewGuid().ToString("N");
            var data = new Dictionary<string, object> { { "U", account.UserName }, { "R", account.Token }, { "S", "Debug" } };
            return JsonSerializer.Serialize(new Dictionary<string, object> { { "IsSuccess", true }, { "Data", data } });
        }

        // ---- TCP: frames of [int32 length][int32 ticket][payload] ----

        void AcceptClients()
        {
            while (running)
            {
                TcpClient client;
                try { client = tcp.AcceptTcpClient(); }
                catch (Exception) { return; }
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        void Serve(TcpClient client)
        {
            var session = new Session();
            lock (clients) clients.Add(client);
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                session.Stream = stream;
                lock (sessions) sessions.Add(session);
                var header = new byte[8];
                while (running && ReadFully(stream, header, 8))
                {
                    int length = BitConverter.ToInt32(header, 0);
                    int ticket = BitConverter.ToInt32(header, 4);
                    var payload = new byte[length - 8];
                    if (!ReadFully(stream, payload, payload.Length)) break;
                    RequestData request = SerializationHelper.Deserialize<RequestData>(payload);
                    List<Message> replies = Handle(session, request);
                    if (replies.Count == 0) continue;
                    if (!Send(session, ticket, replies)) break;
                }
                lock (sessions) sessions.Remove(session);
                lock (clients) clients.Remove(client);
            }
        }

        // Writes one frame of messages for the ticket (0 for a push nothing asked for); false once the connection is gone.
        static bool Send(Session session, int ticket, List<Message> replies)
        {
            var messages = new List<byte[]>();
            foreach (Message message in replies)
            {
                message.session = ticket;
                messages.Add(SerializationHelper.Serialize(message));
            }
            byte[] body = SerializationHelper.Serialize(messages);
            var frame = new byte[body.Length + 8];
            BitConverter.GetBytes(frame.Length).CopyTo(frame, 0);
            BitConverter.GetBytes(ticket).CopyTo(frame, 4);
            body.CopyTo(frame, 8);
            lock (session)
            {
                try { session.Stream.Write(frame, 0, frame.Length); }
                catch (IOException) { return false; }
                catch (ObjectDisposedException) { return false; }
            }
            return true;
        }

        static bool ReadFully(Stream stream, byte[] buffer, int count)
        {
            int read = 0;
            while (read < count)
            {
                int n;
                try { n = stream.Read(buffer, read, count - read); }
                catch (IOException) { return false; }
                if (n <= 0) return false;
                read += n;
            }
            return true;
        }

        class Session
        {
            public Account Account;
            public Stream Stream;
        }

        static string Var(RequestData request, int index)
        {
            return index < request.VarTable.Count ? request.VarTable[index] : string.Empty;
        }

        static Message Reply(GameLogType type)
        {
            return new Message(type);
        }

        static Message Fail(GameExceptionType error)
        {
            Message message = Reply(GameLogType.Fail);
            message.AddInt(error);
            return message;
        }

        List<Message> Handle(Session session, RequestData request)
        {
            var replies = new List<Message>();
            switch (request.Type)
            {
                case (int)GameRequestType.CheckUpdate:
                    // A client of another version than this server's is told to get the current one.
                    if (Var(request, 2) != Version)
                    {
                        replies.Add(Fail(GameExceptionType.InvalidClientVersion));
                        break;
                    }
                    Message version = Reply(GameLogType.ServerVersion);
                    version.AddString(Version);
                    version.AddString(Url("patch/"));
                    // An empty "all" version means nothing needs downloading; the data version, the update's data files.
                    version.AddObj(new VersionData { Version = Version, InfoList = new List<KeyValueString> { new KeyValueString(GlobalVar.AllResourceVersionKey, string.Empty),
                        new KeyValueString("data", State.DataVersion) } });
                    version.AddInt(0);
                    version.AddBool(false);
                    replies.Add(version);
                    break;
                case (int)GameRequestType.Login:
                    Account account = State.Find(Var(request, 0));
                    if (account == null || account.Token != Var(request, 1))
                    {
                        replies.Add(Fail(GameExceptionType.InvalidPassport));
                        break;
                    }
                    session.Account = account;
                    if (account.GamerID == string.Empty)
                    {
                        Message create = Reply(GameLogType.Create);
                        create.AddString(account.UserName);
                        create.AddString(account.Token);
                        create.AddString(account.UserName);
                        replies.Add(create);
                        break;
                    }
                    replies.Add(Settings());
                    replies.Add(GamerInfo(account));
                    break;
                case (int)GameRequestType.Create:
                    if (session.Account == null) goto default;
                    session.Account.GamerID = Guid.NewGuid().ToString();
                    session.Account.GamerName = session.Account.UserName;
                    // Each gamer holds the first god, which the formations show where a team has none.
                    session.Account.PetData.PetList.Add(NewPet(1));
                    Message created = Reply(GameLogType.GamerCreated);
                    created.AddString(session.Account.GamerName);
                    created.AddString(session.Account.GamerID);
                    replies.Add(created);
                    // A new gamer gets the game's settings too, as a gamer logging in does.
                    replies.Add(Settings());
                    replies.Add(GamerInfo(session.Account));
                    break;
                case (int)GameRequestType.ReLogin:
                    // The gamer takes its session up again on a new connection; an unknown one must log in anew.
                    session.Account = State.FindGamer(Var(request, 0));
                    replies.Add(Reply(session.Account != null ? GameLogType.ReloginSuccess : GameLogType.Relogin));
                    break;
                case (int)GameRequestType.Logout:
                    session.Account = null;
                    break;
                case (int)GameRequestType.ChangeName:
                    if (session.Account == null) goto default;
                    // The first naming is free; each later one counts.
                    if (session.Account.HasCreated) session.Account.ModifyNameTimes++;
                    session.Account.GamerName = Var(request, 1);
                    session.Account.HasCreated = true;
                    Message named = Reply(GameLogType.GamerChangeName);
                    named.AddString(session.Account.GamerName);
                    named.AddInt(session.Account.ModifyNameTimes);
                    named.AddBool(true);
                    named.AddDateTime(DateTime.Now);
                    replies.Add(named);
                    break;
                case (int)GameRequestType.ExchangeCDKey:
                    if (session.Account == null) goto default;
                    string key = Var(request, 1);
                    CDKeyReward reward;
                    if (!State.CDKeys.TryGetValue(key, out reward))
                    {
                        replies.Add(Fail(GameExceptionType.GamerCDKeyIsInvalid));
                        break;
                    }
                    if (session.Account.UsedCDKeys.Contains(key))
                    {
                        replies.Add(Fail(GameExceptionType.GamerCDKeyAlreadyUsed));
                        break;
                    }
                    session.Account.UsedCDKeys.Add(key);
                    if (reward.Type == GameValueType.Money) session.Account.Money += reward.Number;
                    Message deposit = Reply(GameLogType.DepositGain);
                    deposit.AddInt(DepositType.ExchangeCDKey);
                    deposit.AddInt(reward.Type);
                    deposit.AddInt(reward.Number);
                    // No items come with it (DepositGain notifies the screens only after reading the list).
                    deposit.Obj.Add(SerializationHelper.Serialize(new List<Item>()));
                    replies.Add(deposit);
                    break;
                case (int)GameRequestType.RWTBindMobile:
                    if (session.Account == null) goto default;
                    // No text message is sent: the code for the number is held in the state, for the player to type.
                    session.Account.MobileBindNumber = Var(request, 1);
                    session.Account.MobileBindCode = Random.Shared.Next(100000, 1000000).ToString();
                    replies.Add(Reply(GameLogType.MobileBindGetVerifySuccess));
                    break;
                case (int)GameRequestType.RWTMobileBindVerifyCode:
                    if (session.Account == null) goto default;
                    // The code held for the number binds it; a wrong or empty one is refused.
                    if (session.Account.MobileBindCode == string.Empty || Var(request, 1) != session.Account.MobileBindNumber || Var(request, 2) != session.Account.MobileBindCode)
                    {
                        Message wrong = Fail(GameExceptionType.MobileBindVerifyCodeError);
                        // The client shows the server's own text for this error.
                        wrong.AddString("wrong verification code");
                        replies.Add(wrong);
                        break;
                    }
                    session.Account.HasBindMobile = true;
                    Message bound = Reply(GameLogType.MobileBindSuccess);
                    bound.AddBool(true);
                    replies.Add(bound);
                    break;
                case ProtoCodeType.SavePlayerOperator:
                    lock (State.OperationLog) State.OperationLog[Var(request, 0)] = request.ObjectTable[1].Deserialize<List<ClientLogData>>();
                    replies.Add(Reply(GameLogType.Success));
                    break;
                default:
                    // The other requests are answered by subject, each in its own file (Server.<Subject>.cs).
                    HandleGamer(session, request, replies);
                    HandleHudAndGuide(session, request, replies);
                    HandleBattle(session, request, replies);
                    HandleCampaign(session, request, replies);
                    HandleMapsAndQuests(session, request, replies);
                    HandleHeroes(session, request, replies);
                    HandleBagAndRooms(session, request, replies);
                    HandleSocial(session, request, replies);
                    HandleShopsAndActivities(session, request, replies);
                    HandleGameModes(session, request, replies);
                    HandleMiJing(session, request, replies);
                    HandleHotFixAndTools(session, request, replies);
                    if (replies.Count == 0) replies.Add(Reply(GameLogType.Success));
                    break;
            }
            return replies;
        }

        partial void HandleGamer(Session session, RequestData request, List<Message> replies);
        partial void HandleHudAndGuide(Session session, RequestData request, List<Message> replies);
        partial void HandleBattle(Session session, RequestData request, List<Message> replies);
        partial void HandleCampaign(Session session, RequestData request, List<Message> replies);
        partial void HandleMapsAndQuests(Session session, RequestData request, List<Message> replies);
        partial void HandleHeroes(Session session, RequestData request, List<Message> replies);
        partial void HandleBagAndRooms(Session session, RequestData request, List<Message> replies);
        partial void HandleSocial(Session session, RequestData request, List<Message> replies);
        partial void HandleShopsAndActivities(Session session, RequestData request, List<Message> replies);
        partial void HandleGameModes(Session session, RequestData request, List<Message> replies);
        partial void HandleMiJing(Session session, RequestData request, List<Message> replies);
        partial void HandleHotFixAndTools(Session session, RequestData request, List<Message> replies);

        Message Settings()
        {
            Message message = Reply(GameLogType.GlobalVar);
            foreach (int value in State.GlobalVar) message.AddInt(value);
            foreach (string value in State.GlobalVarText) message.AddString(value);
            return message;
        }

        // The gamer's whole state, in the positions GamerDispatcher.GamerInfoQuery reads.
        Message GamerInfo(Account account)
        {
            Message message = Reply(GameLogType.GamerInfoQuery);
            foreach (string s in new[] { account.GamerID, account.GamerName, account.GamerID, Version, account.ClosedWindowList,
                account.UserName, account.CurrentMiJingID.ToString() })
            {
                message.AddString(s);
            }
            // Slot 20 is the server's web port, which this server has not.
            var ints = new[] {
                account.Gender, account.Level, account.Exp, account.Energy, account.Money, account.RMB, account.ForgeCoin,
                account.PvPToken, account.Avatar, account.AvatarAura, account.ZoneID, account.AirshipID, account.Fighting,
                account.DailyBuyMoneyTimes, account.DailyBuyEnergyTimes, account.TotalReserveTimes, account.GuildCoin,
                account.StoneCoin, account.DailyQuestPoint, account.VoidTestCoin, 0, account.ForgeCoinBlue,
                account.ForgeCoinPurple, account.TechCoin, account.ReputationCoin, account.RewardOnlineTime, account.LoginDays,
                account.AchievementPoint, account.RankingPoint, account.OmnesFragment, account.PowerSource, account.FashionCoin,
                account.ModifyNameTimes, account.TechModule, account.TechBreakCoin, account.SmithyCoin, account.CanteenCoin,
                account.AirshipTranportTimes, account.ShareRewardID };
            foreach (int i in ints) message.AddInt(i);
            message.AddBool(account.HasCreated);
            message.AddBool(account.Mails.Count > 0);
            message.AddBool(account.HasBindMobile);
            foreach (DateTime d in new[] { DateTime.Now, account.NextVIPBuyTime, account.CreatedTime, account.NextEnergyRestoreTime,
                account.NextAirshipTransportTime, account.NextChangeNameDate, account.NextShareRewardTime })
            {
                message.AddDateTime(d);
            }
            var objects = new object[] {
                account.Passport, account.Items, HeroesWearing(account), account.PetData, account.QuestData, account.CampaignHistoryList,
                account.FormationList, account.AcademyData, account.WikiList, account.ServerShopList, account.Mails,
                account.NoticeList, account.OperateConfirmList, account.RewardList, account.RewardHistoryList, account.SignData,
                account.MissionHistoryList, account.SecretLandData, account.RewardedMapChestList, account.HeroData,
                account.UnlockRoomList, account.VIPData, account.GuildData, account.OnlineRewardData, account.GroupList,
                account.AdventureGuideData, account.CurListAstrology, account.CurrentSpecialActivityCollectionIDList,
                account.CollectionList };
            foreach (object o in objects)
            {
                message.Obj.Add(SerializationHelper.Serialize(o));
            }
            return message;
        }
    }
}
