using System;
using Destiny.Framework;
using GameServer;
using Xunit;

// The reconnect after the server drops the connection: the next request reconnects and sends ReLogin,
// ReloginSuccess takes the client back, and the session goes on.
[Collection("Engine")]
public class ReconnectTests
{
    static readonly Account account = new Account { UserName = "r", Token = "t", GamerID = Guid.NewGuid().ToString(), GamerName = "R", HasCreated = true };
    static ClientModule module;
    static GameClient client = GameClient.Instance();

    // Logs in to a server stand-in (stopped first, if asked, so no reconnect reaches it), then the server drops the
    // connection and the client lets go of that socket (the game's own next request may already reconnect).
    static Server LogInAndDrop(bool stop = false)
    {
        Server server = GameSession.ServerWith(account);
        // A request the last town still sent after its logout may have brought up a prompt of its own.
        ReconnectConfirm.CloseConfirm();
        ClientListener.getInstance();
        module = ClientListener.GetListenerObj().GetComponent<ClientModule>();
        LocalCache.Gamer = new LocalGamer();
        GameSession.LogInDirectly(server, account);
        if (stop)
            server.Dispose();
        SocketClient dropped = client.SocketClient;
        server.DropConnections();
        Assert.True(Player.RunUntil(() => dropped.Connection == null));
        return server;
    }

    [Fact]
    public void ADroppedConnectionReconnectsWithReLogin()
    {
        using Server server = LogInAndDrop();
        // The heartbeat's request finds the connection closed and reconnects.
        ClientHelper.SendRequest(module, GameRequestType.Tick);
        Player.RunUntil(() => !client.IsReconnecting && !client.IsClosed);
        ClientHelper.SendRequest(module, GameRequestType.ChangeName, "Renamed");
        Player.RunUntil(() => LocalCache.Gamer.GamerName == "Renamed");
        client.Disconnect();

        Assert.Equal("Renamed", LocalCache.Gamer.GamerName);
        Assert.False(UIManager.IsLoading);
    }

    // A reply comes too late while the socket is still open: the client reconnects over it with ReLogin and does not tell
    // the player the connection is lost.
    [Fact]
    public void ALateReplyReconnectsOverTheOpenSocket()
    {
        using Server server = LogInAndDrop();
        ClientHelper.SendRequest(module, GameRequestType.Tick);
        Player.RunUntil(() => !client.IsReconnecting && !client.IsClosed);
        // StartReconnect connects at most once in 5 s.
        Player.RunUntil(() => false, 5.5f);
        client.TimeoutTime = DateTime.Now;
        Assert.True(Player.RunUntil(() => client.ReconnectTimes > 0));
        Player.RunUntil(() => !client.IsReconnecting && client.ReconnectTimes == 0);
        ClientHelper.SendRequest(module, GameRequestType.ChangeName, "Late");
        Player.RunUntil(() => LocalCache.Gamer.GamerName == "Late");
        client.Disconnect();

        Assert.Null(UnityEngine.Object.FindObjectOfType<ReconnectConfirm>());
        Assert.Equal("Late", LocalCache.Gamer.GamerName);
    }

    [Fact]
    public void AReconnectThatCannotConnectAsksThePlayer()
    {
        LogInAndDrop(stop: true);
        ClientHelper.SendRequest(module, GameRequestType.Tick);
        Func<ReconnectConfirm> confirm = () => UnityEngine.Object.FindObjectOfType<ReconnectConfirm>();
        // A prompt may already show from the drop itself while the client still tries: wait for the tries to end.
        Player.RunUntil(() => confirm() != null && !client.IsReconnecting);

        Assert.NotNull(confirm());
        Assert.False(client.IsReconnecting);
        ReconnectConfirm.CloseConfirm();
    }
}
