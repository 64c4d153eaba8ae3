using System;
using System.Linq;
using Destiny.Game;
using Destiny.Mijing;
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
        if (account.GamerID == string.Empty)
        {
            account.GamerID = Guid.NewGuid().ToString();
            account.GamerName = userName;
            account.HasCreated = true;
        }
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

    // J68: a player who logged out inside a mijing is taken back to it at login: the crawl scene shows its room,
    // and the player's place there reaches the server; leaving it, through its result, goes back to the town.
    [Fact]
    public void AMijingRunningAtLoginIsResumed()
    {
        GameServer.Account account = Account("crawler");
        // A mijing of no slot's: leaving it goes back to the scene it was entered from, the town.
        account.CurrentMiJingID = Guid.NewGuid();
        account.MiJing = new MiJing { MiJingID = 1, UniqueID = account.CurrentMiJingID, EndDate = DateTime.Now.AddMinutes(10),
            RoomList = { new MiJingRoom { RoomID = 1001, IsUnlock = true } },
            GamerList = { new MiJingGamer { GamerID = new Guid(account.GamerID), RoomID = 1001, Name = "Crawler" } } };
        GameSession.LogOut();
        Assert.True(GameSession.LogIn("crawler", "secret"));
        Assert.True(Player.RunUntil(() => Player.InScene("MijingScene")));
        Assert.True(Player.RunUntil(() => account.MiJing.GamerList[0].X == 2 && account.MiJing.GamerList[0].Y == 3));
        MijingUIContent screen = UnityEngine.Object.FindObjectOfType<MijingUIContent>();
        Assert.Equal("Crystal cave", screen.MiJingNameLabel.text);
        Assert.Equal("Crystal hall", screen.MiJingRoomNameLabel.text);

        Assert.True(Player.PressWired(screen.BtnExit.gameObject));
        ConfirmPanel confirm = null;
        Assert.True(Player.RunUntil(() => (confirm = UnityEngine.Object.FindObjectOfType<ConfirmPanel>()) != null && confirm.BtnConfirm.activeSelf));
        Assert.True(Player.PressWired(confirm.BtnConfirm));
        Assert.True(Player.RunUntil(() => account.MiJing.GamerList[0].HasCalculated && screen.ResultContent.gameObject.activeInHierarchy));
        Assert.True(Player.PressWired(screen.ResultContent.btnOnlyLeave));
        Assert.True(Player.RunUntil(() => Player.InTown() && WindowManager.IsWindowOpened(WindowType.SecretLand) && account.MiJing == null));
        Assert.Equal(Guid.Empty, LocalCache.Gamer.MiJingData.CurrentMiJingID);
        // The crawl's controller outlives its scene (until a battle); it goes, so that later logins don't meet it.
        UnityEngine.Object.Destroy(MijingCache.Instance.MijingPrefab);
    }
}
