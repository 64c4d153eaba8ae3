/*
 * Tests how SocketToken cuts length-prefixed packets out of a byte stream. Frame builds each
 * packet, and Receive pushes one chunk and then collects every complete packet through Data and
 * NextData until none is left. Partial packets must survive across calls, and a declared length
 * larger than the token's buffer is rejected.
 */
using System;
using System.Collections.Generic;
using Destiny.Framework;
using Xunit;

public class SocketTokenTests
{
    static byte[] Frame(int ticket, params byte[] payload)
    {
        // The length field counts the 8 header bytes as well, so Frame(7, 1, 2, 3) is 11 bytes
        // long and starts with 11.
        var frame = new List<byte>(BitConverter.GetBytes(payload.Length + 8));
        frame.AddRange(BitConverter.GetBytes(ticket));
        frame.AddRange(payload);
        return frame.ToArray();
    }

    static List<byte[]> Receive(SocketToken token, byte[] chunk)
    {
        var packets = new List<byte[]>();
        token.PushData(chunk, chunk.Length);
        while (token.Data != null)
        {
            packets.Add(token.Data);
            token.NextData();
        }
        return packets;
    }

    [Fact]
    public void PacketsAreCutFromTheStreamWhateverTheChunks()
    {
        var token = new SocketToken(null, 1024, true) { ReceivePoolIndex = 0 };
        var first = Frame(7, 1, 2, 3);
        var second = Frame(8, 4, 5);
        var stream = new List<byte>(first);
        stream.AddRange(second);
        stream.AddRange(Frame(9, 6));

        // Frame(9, 6) is 9 bytes long, so the head holds two whole packets plus 3 bytes of the
        // third, which only completes once the tail arrives.
        var head = stream.GetRange(0, first.Length + second.Length + 3).ToArray();
        var tail = stream.GetRange(head.Length, stream.Count - head.Length).ToArray();
        var packets = Receive(token, head);
        Assert.Equal(new[] { first, second }, packets);
        packets = Receive(token, tail);
        Assert.Single(packets);
        // The ticket sits right after the 4-byte length.
        Assert.Equal(9, BitConverter.ToInt32(packets[0], 4));
    }

    [Fact]
    public void AFullChunkAfterAPartialPacketIsKept()
    {
        // Each frame here is 12 bytes, for 36 bytes in total, against a 16-byte buffer.
        var token = new SocketToken(null, 16, true) { ReceivePoolIndex = 0 };
        var stream = new List<byte>(Frame(7, 1, 2, 3, 4));
        stream.AddRange(Frame(8, 5, 6, 7, 8));
        stream.AddRange(Frame(9, 9, 10, 11, 12));

        // The first chunk is packet 7 plus 4 bytes of packet 8. The second chunk completes packet
        // 8 and holds 8 bytes of packet 9. The last 4 bytes finish packet 9.
        var packets = Receive(token, stream.GetRange(0, 16).ToArray());
        packets.AddRange(Receive(token, stream.GetRange(16, 16).ToArray()));
        packets.AddRange(Receive(token, stream.GetRange(32, 4).ToArray()));
        Assert.Equal(new[] { 7, 8, 9 }, packets.ConvertAll(p => BitConverter.ToInt32(p, 4)));
    }

    [Fact]
    public void ALengthPastTheBufferIsRefused()
    {
        var token = new SocketToken(null, 16, true) { ReceivePoolIndex = 0 };
        // The chunk is only a length prefix claiming 2000 bytes, far beyond the 16-byte buffer.
        var chunk = BitConverter.GetBytes(2000);
        Assert.Throws<InvalidOperationException>(() => token.PushData(chunk, chunk.Length));
    }
}
