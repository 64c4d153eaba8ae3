/*
 * Checks the client's operation log end to end and locally. A swipe made in town must turn up in
 * the server's log for that gamer after the next login. Operators added directly must come back
 * from local data in their order and kind.
 */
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
    public void ASwipeInTheTownReachesTheServerAtTheNextLogin()
    {
        GameSession.EnterTown("swiper");
        Player.Drag(new Vector2(900, 360), new Vector2(300, 360));
        GameSession.LogOut();
        GameSession.EnterTown("swiper");

        PlayerState state = GameSession.Server.State;
        string gamerID = LocalCache.Gamer.GamerID.ToString();
        OperatorLog swipe = null;
        // Polls until the server holds logs under the gamer's ID and one of them, once
        // deserialized, targets ClientListener; the match is kept in swipe for the checks below.
        Assert.True(Player.RunUntil(() => state.OperationLog.TryGetValue(gamerID, out var logs)
            && (swipe = logs.ConvertAll(d => d.Log.Deserialize<OperatorLog>()).Find(op => op.TargetName == "ClientListener")) != null));
        Assert.Equal(OperatorType.Slider, swipe.Type);
        Assert.Equal(new Vector2(900, 360), swipe.Point1);
        Assert.Equal(new Vector2(300, 360), swipe.Point2);
    }

    [Fact]
    public void ASlideIsKeptWithBothPointsAPressAsAClick()
    {
        // A fresh data folder keeps earlier entries out, so indexes 0 and 1 are exactly the two
        // operators added here.
        GameSession.NewDataFolder();
        ClientLogManager.AddOperator("HeroList", new Vector2(9, 1), new Vector2(2, 1), 1);
        ClientLogManager.AddOperator("OkButton", new Vector2(5, 5), Vector2.zero, 0);

        var logs = ClientLogManager.LoadLogData().ConvertAll(d => d.Log.Deserialize<OperatorLog>());
        Assert.Equal(OperatorType.Slider, logs[0].Type);
        Assert.Equal(new Vector2(2, 1), logs[0].Point2);
        Assert.Equal(OperatorType.Click, logs[1].Type);
    }
}
