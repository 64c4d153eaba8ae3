using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Destiny.Framework;
using UnityEngine;
using UnityEngine.SceneManagement;

// The player in the town, once per test run: the server stand-in on free ports, the client connected
// and logged in with the account of PlayerState.json, the town scene with the HUD's button bar.
public class Town
{
    static Town session;
    // Logs in again after another test has logged out or connected elsewhere.
    public static Town Session
    {
        get
        {
            session = session ?? new Town();
            if (GameClient.Instance().IsClosed || LocalCache.Gamer.GamerID != session.Account.GamerID)
                session.Login();
            return session;
        }
    }

    public readonly GameServer.Server Server;
    public GameServer.Account Account { get { return Server.State.Find("tester"); } }

    Town()
    {
        string root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));
        EngineHost.ResourcesPath = Path.Combine(root, "src/Resources");
        EngineHost.PersistentDataPath = Directory.CreateTempSubdirectory().FullName;
        EngineHost.RegisterScene("FirstLoad");
        EngineHost.RegisterScene("Tower");
        Server = new GameServer.Server(GameServer.PlayerState.Load(Path.Combine(root, "stubs/GameServer/PlayerState.json")), FreePort(), FreePort());
        Server.Start();
        Account.Token = "token";
    }

    void Login()
    {
        LocalCache.Gamer = new LocalGamer();
        SceneManager.LoadScene("Tower");
        bool connected = false;
        GameClient.Instance().Connect("127.0.0.1", Server.TcpPort, false, () => connected = true);
        Until(() => connected);
        ClientHelper.SendPassportRequest(ClientListener.getInstance(), GameRequestType.Login, "tester", "token", "", "", "1");
        Until(() => !string.IsNullOrEmpty(LocalCache.Gamer.GamerID));
        AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Common/SystemButtonContent");
        Frames(3);
    }

    static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    public void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            EngineHost.RunFrame(0.05f);
    }

    public void Until(Func<bool> done)
    {
        for (int i = 0; i < 200 && !done(); i++)
        {
            EngineHost.RunFrame(0.05f);
            Thread.Sleep(10);
        }
    }
}
