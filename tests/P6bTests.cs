using System;
using System.Linq;
using Destiny.Game;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

// P6b, the bag, the tower's rooms and the wiki, each from the town the player's way.
[Collection("Engine")]
public class P6bTests
{
    // J32: the HUD bag button lists the gamer's items; a token's use panel uses them up on the server.
    [Fact]
    public void TheBagButtonListsTheItemsAndUsingOneReachesTheServer()
    {
        GameSession.Start();
        GameServer.Account account = NewGamer("bagger");
        account.Items.Add(new Item(701, 3));
        account.Items.Add(new Item(501, 2));
        GameSession.EnterTown("bagger");

        Assert.True(Player.PressWired(WindowManager.BottomButtonContent.BtnPackage.gameObject));
        PackageWindowController window = null;
        PackageItem bread = null;
        Assert.True(Player.RunUntil(() => (window = Object.FindObjectOfType<PackageWindowController>()) != null
            && (bread = window.GetComponentsInChildren<PackageItem>().FirstOrDefault(each => each.ItemData != null && each.ItemData.ItemID == 701)) != null));
        Assert.Contains(window.GetComponentsInChildren<PackageItem>(), each => each.ItemData != null && each.ItemData.ItemID == 501);
        Player.Press(bread);
        Assert.Equal("Bread", window.UseFoodContent.TxtName.text);
        Assert.Equal("3", window.UseFoodContent.TxtUseNumber.text);
        Assert.True(Player.PressWired(window.UseFoodContent.BtnUse));
        Assert.True(Player.RunUntil(() => ItemHelper.GetItemNumber(LocalCache.Gamer.ItemList, 701) == 0 && !window.UseFoodContent.gameObject.activeSelf));
        Assert.DoesNotContain(account.Items, each => each.ItemID == 701);
        WindowManager.CloseWindow(WindowType.Package);
    }

    static GameServer.Account NewGamer(string userName)
    {
        GameServer.Account account = GameSession.Server.State.Register(userName, "secret");
        account.GamerID = Guid.NewGuid().ToString();
        account.GamerName = userName;
        account.HasCreated = true;
        account.Level = 30;
        return account;
    }
}
