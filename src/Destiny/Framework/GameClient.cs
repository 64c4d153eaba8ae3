/*
 * Defines a protobuf-serialized Message envelope and RequestData request, plus a singleton client
 * that holds a main socket and a cross-server socket. Outgoing requests get a ticket and are
 * framed as a 4-byte length, a 4-byte ticket and a protobuf payload, then sent asynchronously;
 * some are also kept in UnResponsedRequestTable so they can be resent. Incoming frames arrive
 * through the ProcessData callbacks, which decode batches of Messages into MessageList under
 * _lock. ProcessMessage, called from the game loop, drains that queue, clears matching pending
 * requests by session, and hands each Message to the Action registered for its Type through
 * RenewRoute. Requests arm TimeoutTime, and any received message clears it.
 */
using Destiny.Framework;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

namespace Destiny.Framework
{
    /// <summary>
    /// Wire envelope: only the members tagged ProtoMember 1–9 are serialized, so UniqueID, ThreadID
    /// and the cached _data stay local to this process.
    /// </summary>
    [ProtoContract]
    public class Message
    {
        [ProtoMember(1)]
        public int Type;
        [ProtoMember(2)]
        public int session = 0;

        [ProtoMember(3)]
        public List<bool> Bool = new List<bool>();
        [ProtoMember(4)]
        public List<int> Int = new List<int>();
        [ProtoMember(5)]
        public List<double> Dbl = new List<double>();
        [ProtoMember(6)]
        public List<string> Str = new List<string>();
        [ProtoMember(7)]
        public List<DateTime> Dat = new List<DateTime>();
        [ProtoMember(8)]
        public List<byte[]> Obj = new List<byte[]>();

        /// <summary>
        /// Set once at construction to the current DateTime ticks (100 ns units) minus a fixed
        /// offset, stored as a double; it is not refreshed when the message is serialized later.
        /// </summary>
        [ProtoMember(9)]
        public double ServerTime = DateTime.Now.Ticks - 621355968000000000;

        public Guid UniqueID;
        public int ThreadID;

        /// <summary>
        /// Cached serialized form filled by SetData; later Add* calls do not change it unless
        /// forceUpdate is passed.
        /// </summary>
        private byte[] _data = null;//protobuf

        public Message()
        {

        }

        /// <summary>
        /// Stores the enum's integer value in Type, which is the key GameClient.MessageRouteTable
        /// uses for routing.
        /// </summary>
        public Message(Enum type, int session = 0)
        {
            this.Type = Convert.ToInt32(type);
            this.session = session;
        }

        public void AddBool(bool value)
        {
            this.Bool.Add(value);
        }

        public void AddInt(int value)
        {
            this.Int.Add(value);
        }

        public void AddInt(Enum value)
        {
            this.Int.Add(Convert.ToInt32(value));
        }

        public void AddDouble(double value)
        {
            this.Dbl.Add(value);
        }

        public void AddString(string value)
        {
            // Null is stored as an empty string, so Str always gets one entry per AddString call.
            this.Str.Add(value ?? string.Empty);
        }

        public void AddDateTime(DateTime value)
        {
            this.Dat.Add(value);
        }

        public void AddObj<T>(T value)
        {
            // Null values are skipped entirely, so Obj indices count only non-null calls:
            // AddObj(a), AddObj(null), AddObj(b) leaves b at index 1.
            if (value != null)
            {
                this.Obj.Add(SerializationHelper.Serialize(value));
            }
        }

        /// <summary>
        /// get protobuf
        /// </summary>
        /// <returns></returns>
        public byte[] GetData(bool forceUpdate = false)
        {
            // Serializes on the first call or when forced; otherwise returns the cached bytes even
            // if the lists changed since.
            if ((this._data == null) | forceUpdate)
            {
                this.SetData(forceUpdate);
            }
            return this._data;
        }

        /// <summary>
        /// set protobuf
        /// </summary>
        /// <param name="forceUpdate"></param>
        public void SetData(bool forceUpdate = false)
        {
            if (this._data == null || forceUpdate)
            {
                // Serializing this writes only the ProtoMember fields, so _data is never nested
                // into its own output.
                this._data = SerializationHelper.Serialize(this);
            }
        }
    }

    /// <summary>
    /// Members 1–4 travel in the payload; Ticket, SocketToken, RawBuffer and SendTime are local
    /// bookkeeping, and Ticket is written into the frame header instead.
    /// </summary>
    [ProtoContract]
    public class RequestData
    {
        [ProtoMember(1)]
        public int Type;
        [ProtoMember(2)]
        public List<string> VarTable = new List<string>();
        [ProtoMember(3)]
        public List<byte[]> ObjectTable = new List<byte[]>();
        [ProtoMember(4)]
        public string Sign;


        public int Ticket;
        public SocketToken SocketToken;
        public byte[] RawBuffer;
        public DateTime SendTime;
    }

    /// <summary>
    /// Holds the handler registered for one message Type.
    /// </summary>
    public class MessageRoute
    {
        public Action<Message> Action;
    }

    public class GameClient
    {
        private System.Random random;
        private static GameClient _instance;
        /// <summary>
        /// Keyed by Message.Type with one route per type; filled by RenewRoute and read by
        /// ProcessMessage.
        /// </summary>
        internal Dictionary<int, MessageRoute> MessageRouteTable = new Dictionary<int, MessageRoute>();

        public string ServerIP;
        public int ServerPort;

        public string ServerIP_CrossServer;
        public int ServerPort_CrossServer;

        public int SourceVersion;

        public SocketClient SocketClient;
        public SocketClient SocketClient_CrossServer;

        private Action<string, int> ConnectFunction;
        public Action<bool> ReconnectFunction;
        public int ReconnectTimes = 0;
        public bool IsReconnecting = false;
        public bool ShowReconnectingDialog = false;
        public Action ReconnectShutDown;

        /// <summary>
        /// Deadline for a server reply; DateTime.MaxValue means no reply is awaited, so HasTimeout
        /// stays false.
        /// </summary>
        public DateTime TimeoutTime = DateTime.MaxValue;

        /// <summary>
        /// 跨服源服务器需要加入此属性 维持跨服连接 说明：最近收到消息时间
        /// </summary>
        public DateTime LastReceiveTime_CrossServer = DateTime.MaxValue;

        /// <summary>
        /// 跨服源服务器没有收到目标服务端的心跳信号时间
        /// </summary>
        public DateTime Disconnect_CrossServer_Time = DateTime.MaxValue;

        /// <summary>
        /// Next ticket to hand out; the value 0 forces a random draw in RequestData.
        /// </summary>
        private int currentTicket = 0;
        /// <summary>
        /// Requests awaiting a reply, keyed by ticket; entries leave when a Message with that
        /// session is processed, when Reconnect rebuilds the table, or through CleanUnResponseList.
        /// </summary>
        public Dictionary<int, RequestData> UnResponsedRequestTable = new Dictionary<int, RequestData>();
        /// <summary>
        /// Filled by the ProcessData callbacks and swapped out by ProcessMessage, both under _lock.
        /// </summary>
        private List<Message> MessageList = new List<Message>();
        private object _lock = new object();
        /// <summary>
        /// Seconds added by RefreshTimeoutTime: with 5, a request sent now times out five seconds
        /// later.
        /// </summary>
        public int MAX_REPLYTIME = 5;//指令最大等待时间（秒）
        /// <summary>
        /// Time of the last reconnect attempt; StartReconnect waits more than 5 seconds between
        /// attempts.
        /// </summary>
        private DateTime _lastReconnectTime = DateTime.MinValue;
        /// <summary>
        /// While true, ProcessMessage returns 0 and leaves messages queued.
        /// </summary>
        private bool _isPausingMessage = false;//消息处理暂停标识
        internal string EncryptKey = "A";
        internal string AESSalt = "B";

        public GameClient()
        {
            random = new System.Random();
        }

        /// <summary>
        /// Creates the shared client on the first call; later calls return the same instance.
        /// </summary>
        public static GameClient Instance()
        {
            if (_instance == null)
            {
                _instance = new GameClient();
            }
            return _instance;
        }

        /// <summary>
        /// Any existing connection is shut down first. The SocketClient callback sets a 1 s send
        /// timeout and a 5 s linger, disables Nagle's algorithm, installs the handlers and starts
        /// the client. With reconnect false, a successful connect records ip and port as
        /// ServerIP/ServerPort; afterConnect runs in both cases.
        /// </summary>
        public void Connect(string ip, int port, bool reconnect = false, Action afterConnect = null)
        {
            if (SocketClient != null && SocketClient.Connection != null)
            {
                this.Disconnect();
            }

            try
            {
                // The callback can run on the lookup thread before the field is set; it waits for it.
                lock (_lock)
                SocketClient = new SocketClient(Guid.NewGuid(), ip, port, 1024 * 1024, true, () =>
                {
                    lock (_lock) { }
                    SocketClient.Connection.SendTimeout = 1000;
                    SocketClient.Connection.LingerState = new System.Net.Sockets.LingerOption(true, 5);
                    SocketClient.Connection.NoDelay = true;
                    SocketClient.OnProcessData = (s, d) =>
                    {
                        this.ProcessData(s, d);
                    };

                    SocketClient.OnConnect = () =>
                    {
                        if (!reconnect)
                        {
                            this.ServerIP = ip;
                            this.ServerPort = port;
                            if (ConnectFunction != null)
                            {
                                this.ConnectFunction(ip, port);
                            }
                        }

                        if (afterConnect != null)
                        {
                            afterConnect();
                        }
                    };

                    // A disconnect reported by the socket goes through Disconnect, which also ends
                    // any reconnect in progress.
                    SocketClient.OnDisconnect = () =>
                    {
                        this.Disconnect();
                    };

                    SocketClient.Start();
                });
            }
            catch (Exception e)
            {
                Logger.Log(e);
            }
        }

        /// <summary>
        /// Ends a pending reconnect by raising ReconnectShutDown, clears the reply deadline, then
        /// shuts down and closes the main socket.
        /// </summary>
        public void Disconnect()
        {
            if (IsReconnecting)
            {
                //检查重新登录失败
                if (ReconnectShutDown != null)
                    ReconnectShutDown();
            }

            IsReconnecting = false;
            CancelTimeoutTime();


            //确保连接已经建立
            if (this.SocketClient != null && this.SocketClient.Connection != null)
            {
                var socket = this.SocketClient.Connection;
                // Shutdown and Close are wrapped separately so that a throw from Shutdown, as on
                // an already-disconnected socket, still lets Close run.
                try
                {
                    socket.Shutdown(System.Net.Sockets.SocketShutdown.Both);
                }
                catch (Exception)
                {
                }

                try
                {
                    if (socket != null)
                        socket.Close();
                }
                catch (Exception)
                {
                }
            }
        }


        /// <summary>
        /// Unlike Connect, this stores the cross-server address before the connection is attempted
        /// and resets the cross-server give-up time to MaxValue.
        /// </summary>
        public void Connect_CrossServer(string ip, int port, Action afterConnect = null)
        {
            if (SocketClient_CrossServer != null && SocketClient_CrossServer.Connection != null)
            {
                this.Disconnect_CrossServer();
            }
            this.ServerIP_CrossServer = ip;
            this.ServerPort_CrossServer = port;
            this.Disconnect_CrossServer_Time = DateTime.MaxValue;

            try
            {
                lock (_lock)
                SocketClient_CrossServer = new SocketClient(Guid.NewGuid(), ip, port, 1024 * 1024, true, () =>
                {
                    lock (_lock) { }
                    SocketClient_CrossServer.Connection.SendTimeout = 1000;
                    SocketClient_CrossServer.Connection.LingerState = new System.Net.Sockets.LingerOption(true, 5);
                    SocketClient_CrossServer.Connection.NoDelay = true;
                    SocketClient_CrossServer.OnProcessData = (s, d) =>
                    {
                        ProcessData_CrossServer(s, d);
                    };

                    SocketClient_CrossServer.OnConnect = () =>
                    {
                        if (afterConnect != null)
                        {
                            afterConnect();
                        }
                    };

                    SocketClient_CrossServer.OnDisconnect = Disconnect_CrossServer;

                    SocketClient_CrossServer.Start();

                    // Stamps the receive time once Start returns; ProcessData_CrossServer then
                    // updates it on each decoded frame.
                    LastReceiveTime_CrossServer = DateTime.Now;
                });
            }
            catch (Exception e)
            {
                Logger.Log(e);
            }
        }

        /// <summary>
        /// 跨服中断超时
        /// </summary>
        public void Disconnect_CrossServer_Timeout()
        {
            // Sets the cross-server give-up time 120 seconds ahead, so a call at 10:00:00 yields
            // 10:02:00; Connect_CrossServer resets it.
            this.Disconnect_CrossServer_Time = DateTime.Now.AddSeconds(120);
        }

        /// <summary>
        /// Same shutdown-then-close sequence as Disconnect, but it leaves the reconnect state and
        /// TimeoutTime untouched.
        /// </summary>
        public void Disconnect_CrossServer()
        {
            //确保连接已经建立
            if (this.SocketClient_CrossServer != null && this.SocketClient_CrossServer.Connection != null)
            {
                var socket = this.SocketClient_CrossServer.Connection;
                try
                {
                    socket.Shutdown(System.Net.Sockets.SocketShutdown.Both);
                }
                catch (Exception)
                {
                }

                try
                {
                    if (socket != null)
                        socket.Close();
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Sends on the main socket; setTimeout arms TimeoutTime, and needResend together with
        /// setTimeout stores the request for Reconnect.
        /// </summary>
        public void RequestData(RequestData requestData, bool setTimeout, bool needResend = false)
        {
            this.RequestData(SocketClient, requestData, setTimeout, needResend);
        }
        

        /// <summary>
        /// Cross-server requests never arm the timeout and are never stored for resending.
        /// </summary>
        public void RequestData_CrossServer(RequestData requestData)
        {
            this.RequestData(SocketClient_CrossServer, requestData, false, false);
        }

        private void RequestData(SocketClient client, RequestData requestData, bool setTimeout, bool needResend = false)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                int count = 0;
                // A random ticket is drawn only when none is set or the current one is still
                // pending; otherwise tickets run on in sequence from the last one.
                while (currentTicket == 0 || this.UnResponsedRequestTable.ContainsKey(currentTicket))
                {
                    this.currentTicket = MathHelper.GetRandom(1, 1000000, random);

                    //防止死循环
                    count++;
                    // After 1000 draws that all collide, the pending table is discarded so the
                    // loop can end, and the last draw is used.
                    if (count >= 1000)
                    {
                        this.UnResponsedRequestTable = new Dictionary<int, RequestData>();
                        break;
                    }
                }

                requestData.Ticket = currentTicket;
                // Advances for the next request and wraps to 1, so 0 is never handed out: 999999
                // is used, then the counter becomes 1000000 and resets to 1.
                currentTicket++;
                if(currentTicket >= 1000000)
                {
                    currentTicket = 1;
                }

                // Only requests sent with both needResend and setTimeout are kept in
                // UnResponsedRequestTable.
                if (needResend)
                {
                    if (setTimeout)
                    {
                        UnResponsedRequestTable.Renew(requestData.Ticket, requestData);
                    }
                }

                byte[] requestDataBuffer = SerializationHelper.Serialize(requestData);
                // The length field counts the whole frame including both 4-byte header ints, so a
                // 100-byte payload gives 108; BitConverter uses the machine's byte order.
                byte[] length = BitConverter.GetBytes((int)(requestDataBuffer.Length + 8));
                byte[] ticket = BitConverter.GetBytes((int)requestData.Ticket);
                memoryStream.Write(length, 0, 4);
                memoryStream.Write(ticket, 0, 4);
                memoryStream.Write(requestDataBuffer, 0, requestDataBuffer.Length);
                if (setTimeout)
                {
                    this.RefreshTimeoutTime();
                }

                byte[] buffer = memoryStream.ToArray();
                client.SendAsyncData(buffer);

                Logger.Log(string.Format("Send Request {0:X}", requestData.Type));
            }
        }

        /// <summary>
        /// Marks a reconnect in progress and, at most once every 5 seconds, reconnects to the
        /// stored main server and resends the login request. Every path ends with a refreshed
        /// TimeoutTime, so HasTimeout turns true again after MAX_REPLYTIME if no reply arrives.
        /// </summary>
        public void StartReconnect()
        {
            Logger.Log("reconnect");
            this.IsReconnecting = true;
            Guid id = Guid.Empty;
            // When GamerID is empty or equals Guid.Empty's string form, no connection is attempted
            // and only the deadline is renewed.
            if (LocalCache.Gamer.GamerID == id.ToString() ||
                string.IsNullOrEmpty(LocalCache.Gamer.GamerID))
            {
                this.RefreshTimeoutTime();
                return;
            }
            if ((DateTime.Now - _lastReconnectTime).TotalSeconds > 5)
            {
                this._lastReconnectTime = DateTime.Now;

                try
                {
                    // Cleared during Connect because Connect may call Disconnect, which would
                    // otherwise raise ReconnectShutDown for this same attempt; the finally block
                    // sets it back.
                    this.IsReconnecting = false;
                    this.Connect(
                        this.ServerIP,
                        this.ServerPort,
                        false,
                        () =>
                        {
                            // Sent once the new socket connects: type 5 with the gamer ID, "0" and
                            // the client version as strings, and the serialized passport as the
                            // only object.
                            ClientHelper.SendRequestData(
                                5,
                                new List<string>()
                            {
                                LocalCache.Gamer.GamerID.ToString(),
                                "0",
                                LocalCache.Version,
                            },
                                new List<byte[]>()
                            {
                                SerializationHelper.Serialize(LocalCache.Gamer.Passport)
                            });

                        }
                    );
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
                finally
                {
                    this.IsReconnecting = true;
                    this.RefreshTimeoutTime();
                }
            }
            else
            {
                this.RefreshTimeoutTime();
            }
        }

        /// <summary>
        /// Resends unanswered requests, at most one per Type and skipping type 0x1301, each with a
        /// new ticket and a fresh timeout, then empties the table. Pending types A, A, B give two
        /// sends; the request kept for a repeated type is whichever comes first in the table's
        /// value order. Resends pass needResend false, so they are not stored again.
        /// </summary>
        public void Reconnect()
        {
            var requestDataList = this.UnResponsedRequestTable.Values.ToList();
            List<int> exsitTypeList = new List<int>();
            for (int i = 0, max = requestDataList.Count; i < max; i++)
            {
                if (exsitTypeList.Contains(requestDataList[i].Type))
                    continue;
                if (requestDataList[i].Type == 0x1301)//此类请求不重发
                {
                    continue;
                }
                Logger.Log("重发请求: " + requestDataList[i].Type.ToString("X"));

                this.RequestData(requestDataList[i], true);
                exsitTypeList.Add(requestDataList[i].Type);
            }

            this.UnResponsedRequestTable = new Dictionary<int, RequestData>();
        }

        /// <summary>
        /// Runs from the socket callback: skips the 8-byte header, decodes the rest as a list of
        /// byte arrays that are each a serialized Message, and queues them under _lock for
        /// ProcessMessage. A buffer shorter than 8 bytes or a bad entry throws and is logged,
        /// dropping the rest of that frame.
        /// </summary>
        internal void ProcessData(SocketToken token, byte[] buffer)
        {
            try
            {
                int headerLength = 8;
                byte[] messagePackByteArray = new byte[buffer.Length - headerLength];
                Buffer.BlockCopy(buffer, headerLength, messagePackByteArray, 0, buffer.Length - headerLength);
                int ticket = System.BitConverter.ToInt32(buffer, 4);
                var list = SerializationHelper.Deserialize<List<byte[]>>(messagePackByteArray);
                lock (_lock)
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        Message msg = SerializationHelper.Deserialize<Message>(list[i]);
                        MessageList.Add(msg);
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogError("Process Data Error");
                Debug.LogException(e);
            }
        }

        /// <summary>
        /// Same decoding as ProcessData into the shared queue; LastReceiveTime_CrossServer advances
        /// only when the whole frame decodes without error.
        /// </summary>
        internal void ProcessData_CrossServer(SocketToken token, byte[] buffer)
        {
            try
            {
                int headerLength = 8;
                byte[] messagePackByteArray = new byte[buffer.Length - headerLength];
                Buffer.BlockCopy(buffer, headerLength, messagePackByteArray, 0, buffer.Length - headerLength);
                int ticket = System.BitConverter.ToInt32(buffer, 4);
                var list = SerializationHelper.Deserialize<List<byte[]>>(messagePackByteArray);
                lock (_lock)
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        Message msg = SerializationHelper.Deserialize<Message>(list[i]);
                        MessageList.Add(msg);
                    }
                }

                LastReceiveTime_CrossServer = DateTime.Now;
            }
            catch (Exception e)
            {
                Debug.LogError("Process Data Error");
                Debug.LogException(e);
            }
        }

        /// <summary>
        /// Drops queued messages that have not been processed yet.
        /// </summary>
        public void ClearMessageQueue()
        {
            lock (_lock)
            {
                if (MessageList != null)
                    MessageList.Clear();
            }
        }

        private bool NeedClear(List<Message> msg)
        {
            if (msg != null && msg.Count == 1 && msg[0].Type == 0x102)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the queue length read at entry, or 0 while paused. The queue is swapped for a
        /// new list under _lock and handled outside it, so the callbacks can keep queuing while
        /// handlers run.
        /// </summary>
        public int ProcessMessage()
        {
            if (_isPausingMessage)
                return 0;
            int count = MessageList.Count;
            try
            {
                if (MessageList.Count > 0)
                {
                    var messageList = new List<Message>();
                    lock (_lock)
                    {
                        messageList.AddRange(MessageList);
                        MessageList = new List<Message>();
                    }

                    for (int i = 0; i < messageList.Count; i++)
                    {
                        Message meg = messageList[i];

                        // A reply's session is matched against request tickets, removing that
                        // request from the resend table.
                        if (this.UnResponsedRequestTable.ContainsKey(meg.session)) this.UnResponsedRequestTable.Remove(meg.session);
                        ProcessMessage(messageList[i]);
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            return count;
        }

        /// <summary>
        /// Any received message clears the reply deadline before dispatch. Three types are left out
        /// of logging, and for 0xFF0002 the first Int is logged as well.
        /// </summary>
        public void ProcessMessage(Message msg)
        {
            try
            {
                this.CancelTimeoutTime();

                if (msg.Type != 0xFF0004
                    && msg.Type != 0xFF0005
                    && msg.Type != 0xFF0001)
                {
                    if (msg.Type == 0xFF0002)
                    {
                        var windowName = CollectionHelper.Get(msg.Int, 0);
                        Logger.Log(string.Format("receive message: {0} - {1} - {2}",
                            Convert.ToString(msg.Type, 16), UnityHelper.EnumToString<GameLogType>((GameLogType)msg.Type), windowName));
                    }
                    else
                    {
                        Logger.Log(string.Format("receive message: {0} - {1}",
                            Convert.ToString(msg.Type, 16), UnityHelper.EnumToString<GameLogType>((GameLogType)msg.Type)));
                    }
                }

                // A message whose Type has no route is logged, unless it is one of the three
                // unlogged types, and is otherwise dropped.
                var route = CollectionHelper.Get(this.MessageRouteTable, msg.Type, null);
                if (route != null)
                {
                    route.Action(msg);
                }
                else
                {
                    if (msg.Type != 0xFF0004
                    && msg.Type != 0xFF0005
                    && msg.Type != 0xFF0001)
                    {
                        Logger.Log("Route Is Null: " + Convert.ToString(msg.Type, 16));
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        public void Resume()
        {
            this._isPausingMessage = false;
        }

        public void Pause()
        {
            this._isPausingMessage = true;
        }

        /// <summary>
        /// True once the current deadline has passed; never true while TimeoutTime is MaxValue.
        /// </summary>
        public bool HasTimeout
        {
            get
            {
                return DateTime.Now >= this.TimeoutTime;
            }
        }

        /// <summary>
        /// True when there is no main client or socket, or when the socket reports it is not
        /// connected.
        /// </summary>
        public bool IsClosed
        {
            get
            {
                return this.SocketClient == null || this.SocketClient.Connection == null
               || this.SocketClient.Connection.Connected == false;
            }
        }

        public void RefreshTimeoutTime()
        {
            this.TimeoutTime = DateTime.Now.AddSeconds(this.MAX_REPLYTIME);
        }

        public void CancelTimeoutTime()
        {
            this.TimeoutTime = DateTime.MaxValue;
        }

        /// <summary>
        /// Registers action for type through the Renew extension; the table holds one route per
        /// type.
        /// </summary>
        public void RenewRoute(int type, Action<Message> action)
        {
            this.MessageRouteTable.Renew(type, new MessageRoute
            {
                Action = action,
            });
        }

        /// <summary>
        /// Removes pending requests whose SendTime is more than 2 minutes old; the keys are copied
        /// first because a Dictionary cannot be changed while it is being enumerated.
        /// </summary>
        public void CleanUnResponseList()
        {
            var list = UnResponsedRequestTable.Keys.ToList();
            for (int i = 0, max = list.Count; i < max; i++)
            {
                int key = list[i];
                RequestData data = UnResponsedRequestTable[key];
                if (DateTime.Now > data.SendTime.AddMinutes(2))
                {
                    UnResponsedRequestTable.Remove(key);
                }
            }
        }
    }
}
