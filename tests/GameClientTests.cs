/*
 * Runs GameClient against a real loopback socket to check its wire format both ways. Each frame
 * starts with a 4-byte total length that counts the 8-byte header, then the 4-byte ticket, then
 * the serialized body. The test reads a request that way, writes a reply framed the same way and
 * pumps the client until its route fires.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Destiny.Framework;
using Xunit;

public class GameClientTests
{
    [Fact]
    public void RequestsAndRepliesAreFramedWithLengthAndTicket()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var client = new GameClient();
        var connected = new ManualResetEventSlim();
        client.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, false, connected.Set);
        using var server = listener.AcceptTcpClient();
        listener.Stop();
        Assert.True(connected.Wait(5000));

        var request = new RequestData { Type = (int)GameRequestType.CheckUpdate };
        request.VarTable.Add("1.2.2");
        client.RequestData(request, false);
        var stream = server.GetStream();
        var header = new byte[8];
        stream.ReadExactly(header);
        var payload = new byte[BitConverter.ToInt32(header, 0) - 8];
        stream.ReadExactly(payload);
        int ticket = BitConverter.ToInt32(header, 4);

        Assert.Equal(request.Ticket, ticket);
        Assert.Equal("1.2.2", payload.Deserialize<RequestData>().VarTable.Get(0));

        var reply = new Message(GameLogType.ServerVersion, ticket);
        reply.AddString("1.0");
        // The reply body is a serialized list of message byte arrays; the same ticket sits in the
        // header and in the message, and it reaches the route as session.
        byte[] body = SerializationHelper.Serialize(new List<byte[]> { reply.GetData() });
        stream.Write(BitConverter.GetBytes(body.Length + 8));
        stream.Write(BitConverter.GetBytes(ticket));
        stream.Write(body);
        Message received = null;
        client.RenewRoute((int)GameLogType.ServerVersion, m => received = m);
        // Replies reach routes only inside ProcessMessage on this thread, so the loop polls it for
        // up to about five seconds (500 × 10 ms).
        for (int i = 0; i < 500 && received == null; i++)
        {
            Thread.Sleep(10);
            client.ProcessMessage();
        }
        client.Disconnect();

        Assert.Equal(ticket, received.session);
        Assert.Equal("1.0", received.Str.Get(0));
    }
}
