using System.IO;
using Destiny.Framework;
using Destiny.Game;
using GameServer;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class ClientLogTests
{
    static void NewDataFolder()
    {
        EngineHost.PersistentDataPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
    }

    [Fact]
    public void RecordedOperationsReachTheServerAtLogin()
    {
        GameSession.LogOut();
        NewDataFolder();
        var state = new PlayerState();
        state.Accounts.Add(new Account { UserName = "u", Token = "t", GamerID = "g1", HasCreated = true });
        using var server = new Server(state, GameSession.FreePort(), 0);
        server.Start();
        ClientListener listener = ClientListener.getInstance();
        ClientLogManager.AddOperator("SmithyInfoButton", new Vector2(3, 4), Vector2.zero, 0);

        bool connected = false;
        GameClient.Instance().Connect("127.0.0.1", server.TcpPort, false, () => connected = true);
        Player.RunUntil(() => connected);
        ClientHelper.SendPassportRequest(listener, GameRequestType.Login, "u", "t", LocalCache.Version, "PC", "1");
        Player.RunUntil(() => state.OperationLog.ContainsKey("g1"));
        GameClient.Instance().Disconnect();

        ClientLogData data = Assert.Single(state.OperationLog["g1"]);
        Assert.Equal("SmithyInfoButton", data.TargetName);
        OperatorLog op = data.Log.Deserialize<OperatorLog>();
        Assert.Equal(OperatorType.Click, op.Type);
        Assert.Equal(new Vector2(3, 4), op.Point1);
    }

    [Fact]
    public void ASlideIsKeptWithBothPointsAPressAsAClick()
    {
        NewDataFolder();
        ClientLogManager.AddOperator("HeroList", new Vector2(9, 1), new Vector2(2, 1), 1);
        ClientLogManager.AddOperator("OkButton", new Vector2(5, 5), Vector2.zero, 0);

        var logs = ClientLogManager.LoadLogData().ConvertAll(d => d.Log.Deserialize<OperatorLog>());
        Assert.Equal(OperatorType.Slider, logs[0].Type);
        Assert.Equal(new Vector2(2, 1), logs[0].Point2);
        Assert.Equal(OperatorType.Click, logs[1].Type);
    }
}
