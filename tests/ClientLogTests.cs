using System.IO;
using Destiny.Framework;
using Destiny.Game;
using GameServer;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class ClientLogTests
{
    [Fact]
    public void RecordedOperationsReachTheServerAtLogin()
    {
        var account = new Account { UserName = "u", Token = "t", GamerID = "g1", HasCreated = true };
        using Server server = GameSession.ServerWith(account);
        GameSession.NewDataFolder();
        ClientListener.getInstance();
        ClientLogManager.AddOperator("SmithyInfoButton", new Vector2(3, 4), Vector2.zero, 0);

        GameSession.LogInDirectly(server, account);
        PlayerState state = server.State;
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
        GameSession.NewDataFolder();
        ClientLogManager.AddOperator("HeroList", new Vector2(9, 1), new Vector2(2, 1), 1);
        ClientLogManager.AddOperator("OkButton", new Vector2(5, 5), Vector2.zero, 0);

        var logs = ClientLogManager.LoadLogData().ConvertAll(d => d.Log.Deserialize<OperatorLog>());
        Assert.Equal(OperatorType.Slider, logs[0].Type);
        Assert.Equal(new Vector2(2, 1), logs[0].Point2);
        Assert.Equal(OperatorType.Click, logs[1].Type);
    }
}
