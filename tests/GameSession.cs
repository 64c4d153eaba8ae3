// Runs the start in-process for the tests: the server stand-in on free ports, the host's scenes and settings,
// and the player's login through the login screen. Tests share the engine's state, so none run in parallel.
using System.IO;
using System.Net;
using System.Net.Sockets;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class GameSession
{
    public static GameServer.Server Server;

    public static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    // The server stand-in (from the shipped player state) and the host's set-up, once a test run.
    public static void Start()
    {
        if (Server != null)
            return;
        NewDataFolder();
        Server = new GameServer.Server(GameServer.PlayerState.Load(Path.Combine(System.AppContext.BaseDirectory, "PlayerState.json")), FreePort(), FreePort());
        Server.Start();
        Program.PointAtThisMachine(Server.HttpPort);
        Program.RegisterScenes();
    }

    // A folder of its own behind Application.persistentDataPath (PlayerPrefs, the client log).
    public static void NewDataFolder()
    {
        EngineHost.PersistentDataPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
    }

    // A gamer of its own in the server's state (registered with the password "secret" where new), created (with the
    // first god, as the server's Create gives it) and named.
    public static GameServer.Account NewGamer(string userName)
    {
        Start();
        GameServer.Account account = Server.State.Find(userName) ?? Server.State.Register(userName, "secret");
        if (account.GamerID == string.Empty)
        {
            account.GamerID = System.Guid.NewGuid().ToString();
            account.PetData.PetList.Add(GameServer.Server.NewPet(1));
        }
        account.GamerName = userName;
        account.HasCreated = true;
        return account;
    }

    // For a test that drives the game client itself: out of any session, a server stand-in of its own holding this account.
    public static GameServer.Server ServerWith(GameServer.Account account)
    {
        LogOut();
        var state = new GameServer.PlayerState();
        state.Accounts.Add(account);
        var server = new GameServer.Server(state, FreePort(), 0);
        server.Start();
        return server;
    }

    // Connects the game client and sends Login as FirstLoad does; frames run until the gamer has come.
    public static void LogInDirectly(GameServer.Server server, GameServer.Account account)
    {
        GameClient.Instance().Connect("127.0.0.1", server.TcpPort, false, () =>
            ClientHelper.SendPassportRequest(ClientListener.getInstance(), GameRequestType.Login, account.UserName, account.Token, LocalCache.Version, "test", "1"));
        Player.RunUntil(() => LocalCache.Gamer.GamerID == account.GamerID);
    }

    // Loads FirstLoad and plays the login with these credentials; true once the game server has the login.
    public static bool LogIn(string userName, string password, bool register = false)
    {
        LoadFirstLoad();
        return Player.LogIn(userName, password, register);
    }

    // FirstLoad loaded afresh, its login screen ready for the player.
    public static FirstLoad LoginScreen()
    {
        LoadFirstLoad();
        return Player.LoginScreen();
    }

    // The scene loads at the next frame: until then the FirstLoad found is the one before (if any). Logged out
    // first: a connect while the last connection is open races with its close (see LogOut).
    static void LoadFirstLoad()
    {
        Start();
        LogOut();
        FirstLoad before = Object.FindObjectOfType<FirstLoad>();
        SceneManager.LoadScene("FirstLoad");
        Player.RunUntil(() => Object.FindObjectOfType<FirstLoad>() != before);
    }

    // The town with its HUD, reached from a fresh login unless this player is already there.
    public static void EnterTown(string userName = "tester", string password = "secret")
    {
        if (Player.InTown() && LocalCache.Gamer.UserName == userName && !GameClient.Instance().IsClosed)
            return;
        LogOut();
        Assert.True(LogIn(userName, password));
        Assert.True(Player.RunUntil(Player.InTown));
        // The town's first queries go out a frame each (DataListener.DelayToQuery): the test goes on once they are out.
        Player.RunUntil(() => LocalCache.HasQueryData);
        // A new player's guide (its welcome, then its step reported) runs to its end as the player lets it.
        Player.RunUntil(() => LocalCache.Gamer.HasCreated || Server.State.Find(userName).GuideStep > 0 && NoviceManager.Controller.CurrentNode == null, 10f);
        // The login's image notice (a guide sequence once the town has loaded), closed as the player closes it.
        Player.RunUntil(() => NoviceManager.Controller.CurrentNode == null, 5f);
        NoticeActivityWindow notice = Object.FindObjectOfType<NoticeActivityWindow>();
        if (notice != null && notice.gameObject.activeInHierarchy)
            Assert.True(Player.PressWired(notice.btnClose.gameObject));
    }

    // Back to the login screen with the game client closed, as the setting window's logout does; then until the
    // closed socket is let go: its OnDisconnect (on a pool thread) closes whatever socket the client holds by then.
    // A close that meets a frame being read ends the read loop without letting go (SocketClient.ProcessReceive's
    // next receive throws): that closed socket stays until the next connect replaces it, and raises nothing later.
    public static void LogOut()
    {
        if (Server != null && !(GameClient.Instance().IsClosed && !Player.InScene("Tower")))
        {
            // The session quiet first: the town's first queries out and each request answered. A request sent after the
            // logout (a late reply's handler sends one) starts a reconnect, which the next login's connect can end as a
            // shutdown that closes the new connection (GameClient.Disconnect).
            Player.RunUntil(() => (LocalCache.HasQueryData || !Player.InScene("Tower")) && GameClient.Instance().UnResponsedRequestTable.Count == 0, 5f);
            ClientModule.QuitGamer();
            Assert.True(Player.RunUntil(() => Player.InScene("FirstLoad")));
        }
        Assert.True(Player.RunUntil(() => GameClient.Instance().SocketClient?.Connection == null, 5f) || GameClient.Instance().IsClosed);
    }
}
