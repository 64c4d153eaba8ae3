/*
 * A TCP client that resolves the server address on a background thread and only then builds the
 * socket plus the connect and receive SocketAsyncEventArgs, which share one SocketToken. The
 * optional constructor callback runs once these exist, and Start needs them. After a successful
 * connect, a receive loop feeds bytes into the token, which cuts length-prefixed packets that are
 * handed to OnProcessData. Each send uses a fresh SocketAsyncEventArgs. A failed connect, or a
 * receive that errors or returns zero bytes, disposes the socket and raises OnDisconnect.
 */
using System;
using System.Threading;
using System.Net;
using System.Net.Sockets;

namespace Destiny.Framework
{
    public class SocketClient : IDisposable
    {
        public Guid ClientID;

        private Socket _socket;

        private IPEndPoint _ipEndPoint = null; //IP地址
        private SocketAsyncEventArgs _connectArgs = null; //连接的异步参数
        private SocketAsyncEventArgs _readEventArgs = null; //读取的异步参数

        public Action<Guid, byte[]> OnReceiveData; //收到Server返回的数据

        public Action<SocketToken, byte[]> OnProcessData; //处理搜到的数据包

        public Action<SocketAsyncEventArgs, byte[]> OnSendData; //发送数据包

        public Action<SocketAsyncEventArgs, Exception> OnError; //执行socket中出的异常

        public Action OnConnect; //连接到服务器

        public Action OnDisconnect; //断开连接

        public int SendCount;
        public int ReceiveCount;

        public SocketClient(Guid clientID, string ip, int port, int bufferSize, bool hasInitialized = false,
            Action callback = null)
        {
            ClientID = clientID;
            // The constructor returns before resolution finishes. The socket and args are assigned
            // on the resolver thread, and the callback runs there too.
            GetServerIP(ip, serverIP =>
            {
                _ipEndPoint = new IPEndPoint(serverIP, port); //代表IP地址
                AddressFamily family = AddressFamily.InterNetwork;
                // The socket family follows the resolved address, so an IPv6 address gets an IPv6
                // socket.
                if (serverIP.AddressFamily == AddressFamily.InterNetworkV6)
                {
                    family = AddressFamily.InterNetworkV6;
                }
                _socket = new Socket(family, SocketType.Stream, ProtocolType.Tcp);


                var userToken = new SocketToken(_socket, bufferSize, false, clientID.ToString());
                // With index 0, PushData copies each chunk from offset 0 of the receive buffer.
                userToken.ReceivePoolIndex = 0;
                userToken.ReceiveOffset = 0;
                userToken.ReceiveBuffer = new byte[bufferSize];
                userToken.HasClientInitialized = hasInitialized;

                //接收
                _readEventArgs = new SocketAsyncEventArgs();
                _readEventArgs.UserToken = userToken;
                _readEventArgs.Completed += OnReceiveCompleted; //接收消息完成
                _readEventArgs.SetBuffer(userToken.ReceiveBuffer, 0, bufferSize);


                //开启异步连接
                _connectArgs = new SocketAsyncEventArgs();
                _connectArgs.UserToken = userToken;
                _connectArgs.Completed += OnConnectCompleted; //连接完成
                if (callback != null)
                {
                    callback();
                }
            });
        }

        /// <summary>
        /// Carries the host string to the resolver thread, because the thread argument carries the
        /// callback.
        /// </summary>
        string ipAddress = null;

        public void GetServerIP(string ip, Action<IPAddress> callback)
        {
            ipAddress = ip;
            Thread thread = new Thread(GetServerIPThread);
            thread.Start(callback);
        }

        void GetServerIPThread(object callback)
        {
            try
            {
                Action<IPAddress> method = (Action<IPAddress>) callback;
                IPAddress serverIP;
                // A literal IP is used directly. Otherwise a DNS lookup runs and its first address
                // is taken.
                if (!IPAddress.TryParse(this.ipAddress, out serverIP))
                {
                    serverIP = Dns.GetHostEntry(this.ipAddress).AddressList[0]; //Dns：域名服务
                }
                method(serverIP);
            }
            catch (Exception e)
            {
                // On failure the exception is only logged, the callback never runs, and the client
                // is left without a socket.
                Logger.Log(e.ToString());
            }
        }

        public Socket Connection
        {
            get { return _socket; }
        }

        //开始连接服务器
        public void Start()
        {
            _connectArgs.RemoteEndPoint = _ipEndPoint;
            // ConnectAsync returning false means it completed synchronously and Completed will not
            // fire, so the handler is called directly.
            if (!_socket.ConnectAsync(_connectArgs)) OnConnectCompleted(_socket, _connectArgs); //自动异步连接，不阻塞
        }

        //处理连接Server的回应
        private void OnConnectCompleted(object sender, SocketAsyncEventArgs e)
        {
            // Success is judged by the socket's Connected state rather than by e.SocketError.
            if (_socket.Connected)
            {
                //以异步的方式接收数据
                if (!_socket.ReceiveAsync(_readEventArgs))
                {
                    ProcessReceive(_readEventArgs);
                }


                // OnConnect fires after the first receive is posted, so a synchronous receive may
                // already have processed data before it.
                if (OnConnect != null)
                {
                    OnConnect();
                }
            }
            else
            {
                Dispose();
            }
        }

        private void ProcessReceive(SocketAsyncEventArgs e)
        {
            try
            {
                if (e.SocketError == SocketError.Success && e.BytesTransferred > 0)
                {
                    var userToken = e.UserToken as SocketToken;
                    Socket s = userToken.Connection;
                    // The first successful receive on an uninitialized token is dropped entirely;
                    // only the flag is set.
                    if (!userToken.HasClientInitialized)
                    {
                        //第一次返回的是本机分配的唯一标识
                        userToken.HasClientInitialized = true;
                    }
                    else
                    {
                        userToken.PushData(e.Buffer, e.BytesTransferred);
                        // Every complete packet is drained. OnProcessData is called without a null
                        // check, and any exception here, including an invalid length from
                        // PushData, goes to OnError without reposting a receive, which ends the
                        // loop.
                        while (userToken.Data != null)
                        {
                            OnProcessData(userToken, userToken.Data);
                            userToken.NextData();
                        }
                    }

                    if (!s.ReceiveAsync(e))
                    {
                        // A synchronous completion raises no Completed event, so the next chunk is
                        // processed recursively.
                        ProcessReceive(e);
                    }
                }
                else
                {
                    Dispose();
                }
            }
            catch (Exception ex)
            {
                if (OnError != null)
                {
                    OnError(e, ex);
                }
            }
        }

        //接收到回应消息
        private void OnReceiveCompleted(object sender, SocketAsyncEventArgs e)
        {
            // Counts only completions raised through the event, not synchronous ones.
            ReceiveCount++;
            if (e.LastOperation == SocketAsyncOperation.Receive)
            {
                ProcessReceive(e);
            }
        }

        public void SendAsyncData(byte[] data)
        {
            SocketAsyncEventArgs args = new SocketAsyncEventArgs();
            args.Completed += OnSendCompleted; //绑定发送事件
            args.SetBuffer(data, 0, data.Length); //设定需要发送的数据
            try
            {
                // The return value is not checked. A send that completes synchronously raises no
                // Completed event, so it is not counted and OnSendData is not raised for it.
                _socket.SendAsync(args); //异步发送数据
            }
            catch (Exception)
            {
            }
        }

        private void OnSendCompleted(object sender, SocketAsyncEventArgs e)
        {
            // Interlocked is used because send completions can arrive on different threads.
            Interlocked.Increment(ref SendCount);
            if (e.LastOperation == SocketAsyncOperation.Send)
            {
                if (OnSendData != null)
                {
                    // The byte array argument is always null here.
                    OnSendData(e, null);
                }
            }
        }

        public void Dispose()
        {
            try
            {
                // Shutdown is attempted only while connected. Close still runs in the finally
                // block, and _socket is nulled afterwards, so IsClosed then reports true.
                if (_socket.Connected)
                {
                    _socket.Shutdown(SocketShutdown.Both);
                }
                if (OnDisconnect != null)
                {
                    OnDisconnect();
                }
            }
            catch (Exception ex)
            {
            }
            finally
            {
                try
                {
                    _socket.Close();
                }
                catch
                {
                }
                finally
                {
                    _socket = null;
                }
            }
        }

        public bool IsClosed
        {
            // Also true before address resolution has created the socket.
            get { return Connection == null || !Connection.Connected; }
        }
    }
}
