using System;
using Destiny.Framework;
using GameServer;
using Xunit;

// The reconnect after the server drops the connection: the next request reconnects and sends ReLogin,
// ReloginSuccess takes the client back, and the session goes on.
[Collection("Engine")]
public class ReconnectTests
{
    [Fact]
    public void ADroppedConnectionReconnectsWithReLogin()
    {
        var account = new Account { UserName = "r", Token = "t", GamerID = Guid.NewGuid().ToString(), GamerName = "R", HasCreated = true };
        var state = new PlayerState();
        state.Accounts.Add(account);
        using var server = new Server(state, VersionCheckTests.FreePort(), 0);
        server.Start();
        ClientListener.getInstance();
        var module = ClientListener.GetListenerObj().GetComponent<ClientModule>();
        GameClient client = GameClient.Instance();
        LocalCache.Gamer = new LocalGamer();
        client.Connect("127.0.0.1", server.TcpPort, false, () =>
            ClientHelper.SendPassportRequest(module, GameRequestType.Login, account.UserName, account.Token, LocalCache.Version, "test", "1"));
        VersionCheckTests.RunUntil(() => LocalCache.Gamer.GamerID == account.GamerID);

        server.DropConnections();
        // The client has let go of the dropped socket.
        VersionCheckTests.RunUntil(() => client.SocketClient.Connection == null);
        Assert.True(client.IsClosed);
        // The heartbeat's request finds the connection closed and reconnects.
        ClientHelper.SendRequest(module, GameRequestType.Tick);
        VersionCheckTests.RunUntil(() => !client.IsReconnecting && !client.IsClosed);
        ClientHelper.SendRequest(module, GameRequestType.ChangeName, "Renamed");
        VersionCheckTests.RunUntil(() => LocalCache.Gamer.GamerName == "Renamed");
        client.Disconnect();

        Assert.Equal("Renamed", LocalCache.Gamer.GamerName);
        Assert.False(UIManager.IsLoading);
    }
}
