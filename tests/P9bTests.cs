using System;
using System.Linq;
using Destiny.Game;
using UnityEngine;
using Xunit;

// P9b: the secret lands and the mijing crawl, from the HUD's secret-land button.
[Collection("Engine")]
public class P9bTests
{
    // A player of this test's own, holding one open secret-land slot in the first town.
    static GameServer.Account Account(string userName)
    {
        GameSession.Start();
        GameServer.Account account = GameSession.Server.State.Find(userName) ?? GameSession.Server.State.Register(userName, "secret");
        account.Level = 30;
        account.MiJingData.SlotList.Clear();
        account.MiJingData.SlotList.Add(new MiJingSlotInfo { Order = 1, TownID = 1, Status = MiJingDoorInfoStatus.Open,
            StartTime = DateTime.Now.AddHours(-1), MiJingActivity = new MiJingActivity { MiJingID = 1 } });
        return account;
    }

    // J67: the HUD's secret-land button opens the list, its point named after the slot's mijing.
    [Fact]
    public void TheSecretLandListShowsTheSlots()
    {
        Account("landwalker");
        GameSession.EnterTown("landwalker");
        // The button counts the slots open to enter, once the town's mijing query is answered.
        ButtonBase button = UnityEngine.Object.FindObjectOfType<GamerInfoContent>().BtnMiJing;
        Assert.True(Player.RunUntil(() => button.txtNum.text == "1"));
        Assert.True(Player.PressWired(button.gameObject));
        Assert.True(Player.RunUntil(() => WindowManager.IsWindowOpened(WindowType.SecretLand)));
        var window = UnityEngine.Object.FindObjectOfType<MiJingListWindow>();
        Assert.True(Player.RunUntil(() => window.GetComponentsInChildren<SecretLandPoint>().Length == 1));
        SecretLandPoint point = window.GetComponentsInChildren<SecretLandPoint>().Single();
        Assert.Equal("Crystal cave", point.txtName.text);
    }
}
