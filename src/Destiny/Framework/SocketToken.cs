/*
 * Per-connection state that reassembles a TCP byte stream into packets. Each packet starts with a
 * 4-byte length that includes the header itself. PushData appends a chunk into _buffer between
 * bufferStart and bufferEnd and tries to cut one packet. Callers read Data and then call NextData,
 * which either cuts the next packet or, when none is complete, moves the leftover bytes to the
 * front. Keep-alive time and send/receive bookkeeping properties are also held here.
 */
using System;
using System.Net.Sockets;

namespace Destiny.Framework
{
    public class SocketToken : IDisposable
    {
        private Guid _uniqueID; //此连接的唯一标识
        private Socket _socket;

        private byte[] _buffer; //用于缓存收取的byte数组流
        private int _bufferSize; //数组的缓存大小
        private int bufferStart; //开始
        private int bufferEnd; //结束
        private readonly int _headerLength = 4; //客户端发送封包时，为了保持数据的完整性，会在数据包的头部加入数据包大小为4bytes
        private int packageLength; //头部信息 ，实际上是一个数据的总长度
        private byte[] _data; //数据包

        public DateTime LastKeepAliveTime; //最后一次心跳时间;
        public bool HasClientInitialized; //是否已经初始化
        public bool IsBusy; //服务器端标识是否被处理过的连接(容器)
        public bool IsDisconnect;

        public SocketToken(Socket socket, int bufferSize, bool hasInitialized = false, string uniqueID = null)
        {
            // A non-empty uniqueID must be a valid Guid string; otherwise the Guid constructor
            // throws FormatException.
            _uniqueID = !String.IsNullOrEmpty(uniqueID) ? new Guid(uniqueID) : Guid.NewGuid();
            _socket = socket;
            _bufferSize = bufferSize;
            _buffer = new byte[_bufferSize];
            // PushData reads from offset ReceivePoolIndex*_bufferSize, so callers set the index
            // before use; at -1 that offset is negative and BlockCopy throws.
            ReceivePoolIndex = -1;
            SendPoolIndex = -1;
            HasClientInitialized = hasInitialized;
        }

        public Guid UniqueID
        {
            get { return _uniqueID; }
        }

        public string Note { get; set; }

        public Socket Connection
        {
            get { return _socket; }
        }

        public byte[] Data
        {
            get { return _data; }
        }

        #region 接收

        public int ReceivePoolIndex { get; set; }
        public int ReceiveOffset { get; set; }
        public byte[] ReceiveBuffer { get; set; }

        #endregion

        #region 发送

        public int SendPoolIndex { get; set; }
        public int SendOffset { get; set; }
        public byte[] SendBuffer { get; set; }

        #endregion

        //存储本次收到的数据
        public void PushData(byte[] data, int count)
        {
            if (count > 0)
            {
                // A chunk that would overflow the assembly buffer first moves the leftover bytes to
                // the front, and the buffer grows if they still do not fit.
                if (bufferEnd + count > _buffer.Length)
                {
                    int length = bufferEnd - bufferStart;
                    Buffer.BlockCopy(_buffer, bufferStart, _buffer, 0, length);
                    bufferStart = 0;
                    bufferEnd = length;
                    // Example: a buffer of 8 bytes with start 6, end 8 and count 5 moves 2 bytes
                    // to the front, giving end 2. Then 2+5 fits in 8, so there is no resize.
                    if (bufferEnd + count > _buffer.Length)
                    {
                        Array.Resize(ref _buffer, bufferEnd + count);
                    }
                }
                Buffer.BlockCopy(data, this.ReceivePoolIndex*_bufferSize, _buffer, bufferEnd, count);
                bufferEnd += count;
                // At most one packet is cut here; the rest are cut by NextData.
                ProcessData();
            }
            // Refreshed on every call, even when count is 0.
            LastKeepAliveTime = DateTime.Now;
        }

        public bool ProcessData()
        {
            int length = bufferEnd - bufferStart;
            //读出头部信息，得到数据总长度，实例：byte转int  
            if (packageLength == 0 && length >= _headerLength)
            {
                // BitConverter reads in the machine's byte order.
                packageLength = BitConverter.ToInt32(_buffer, bufferStart);
                // Valid lengths run from 4 to _bufferSize inclusive. The bytes are not consumed,
                // so a later call reads the same bad header again. Example: with _bufferSize 1024,
                // a header of 2000 throws.
                if (packageLength < _headerLength || packageLength > _bufferSize)
                {
                    int invalidLength = packageLength;
                    packageLength = 0;
                    throw new InvalidOperationException("Invalid package length: " + invalidLength);
                }
            }
            //开始解包
            if (packageLength > 0 && length >= packageLength)
            {
                // The packet copy includes its 4 header bytes.
                _data = new byte[packageLength];
                Buffer.BlockCopy(_buffer, bufferStart, _data, 0, packageLength);
                // Example: with start 0 and a 10-byte packet, start moves to 10.
                bufferStart += packageLength; //重新定位到下一个包的开始起点
                packageLength = 0;
                return true;
            }
            else
            {
                return false;
            }
        }

        public void NextData()
        {
            _data = null;
            // If another packet is complete, Data is set and the buffer is left as is. Otherwise
            // the leftover bytes are compacted and the tail is zeroed.
            if (!ProcessData())
            {
                int length = bufferEnd - bufferStart;
                if (length > 0)
                {
                    Buffer.BlockCopy(_buffer, bufferStart, _buffer, 0, length);
                }
                //重置偏移量
                Array.Clear(_buffer, length, _buffer.Length - length);

                bufferStart = 0;
                bufferEnd = length;
            }
        }

        public void Dispose()
        {
            try
            {
                if (Connection != null && Connection.Connected)
                {
                    Connection.Shutdown(SocketShutdown.Both);
                }
            }
            catch (Exception ex)
            {
            }
            finally
            {
                Connection.Close();
            }
        }

        public bool IsTimeout(int _timeoutTime)
        {
            // Compares against the last PushData call. A token that never received anything has
            // the default time and counts as timed out.
            return LastKeepAliveTime.AddSeconds(_timeoutTime) < DateTime.Now; //判断最后接收一个心跳包的时间，如果超过超时时间，那么就认为此容器过期，这样可以重复利用
        }
    }
}
