using System;
using System.IO;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

// The version check: CheckUpdate -> ServerVersion -> FirstLoad's branches, through FirstLoad.Connect.
[Collection("Engine")]
public class VersionCheckTests
{
    // Connects FirstLoad to a server stand-in as the chosen server's entry does, and runs frames until done.
    static void ConnectAndRun(Account account, Func<bool> done)
    {
        using Server server = GameSession.ServerWith(account);
        // FirstLoad clears the persistent data folder once per version: this run's own.
        EngineHost.PersistentDataPath ??= Path.Combine(Path.GetTempPath(), "tests-" + Guid.NewGuid().ToString("N"));
        string globalConfigUrl = LoginHelper.GlobalConfigUrl;
        LoginHelper.GlobalConfigUrl = server.Url("global");
        var root = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Test/FirstLoad"));
        var firstLoad = root.AddComponent<FirstLoad>();
        firstLoad.WhiteMask.transform.parent = new GameObject("Mask").transform;
        // FirstLoad.Connect takes no call in the first 5 s of the process.
        Player.RunUntil(() => Time.realtimeSinceStartup > 5.5f);
        LocalCache.Gamer = new LocalGamer();
        LocalCache.SDKTag = "Debug";
        LocalCache.UserName = account.UserName;
        LocalCache.Token = account.Token;
        firstLoad.Connect("1", "127.0.0.1", server.TcpPort, "Debug", "Local");
        Player.RunUntil(done);
        Destiny.Framework.GameClient.Instance().Disconnect();
        UnityEngine.Object.DestroyImmediate(root);
        LoginHelper.GlobalConfigUrl = globalConfigUrl;
    }

    static Account NewAccount()
    {
        return new Account { UserName = "v", Token = "t", GamerID = Guid.NewGuid().ToString(), GamerName = "V", HasCreated = true };
    }

    [Fact]
    public void AnOutdatedClientIsToldAndDoesNotLogIn()
    {
        string version = LocalCache.Version;
        LocalCache.Version = "1.2.1.17010100";
        Func<FixedMessage[]> playing = () => UnityEngine.Object.FindObjectsOfType<FixedMessage>().Where(m => m.IsPlaying).ToArray();
        FixedMessage[] before = playing();
        Func<bool> told = () => playing().Except(before).Any();
        try { ConnectAndRun(NewAccount(), told); }
        finally { LocalCache.Version = version; }
        Assert.True(told());
        Assert.Equal(string.Empty, LocalCache.Gamer.GamerID ?? string.Empty);
    }
}
