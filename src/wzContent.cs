/*
 * Drives a debug login screen that connects to a game server and then moves the player into the
 * game. Awake wires the enter button to Connect and starts first-load work, while Start fills the
 * six inputs from a saved JSON record or from defaults. Connect opens the socket, and its callback
 * sets _isConnected. On the next frame Update sends the login requests, saves the inputs and
 * starts CoroutineEnterGame. The observer methods, bound through ClientNotifier, respond to server
 * events by setting _isLogin, loading a scene or showing a failure message.
 */
using UnityEngine;
using System;
using System.Text;
using Destiny;
using Destiny.Core;
using Destiny.Framework;
using Destiny.Game;
using System.Collections;
using System.Collections.Generic;
using Destiny.Constant;
using Destiny.Mijing;


/// <summary>
/// Serialized with UnityEngine.JsonUtility, which reads only public fields, so each value to be
/// saved must stay a public field.
/// </summary>
[Serializable]
public class GMLoginInfo
{
    public string IP;
    public string Port;
    public string UserName;
    public string SDK;
    public string Key;
}

public class wzContent : MonoBehaviour
{
    // The game server address the fields start with; the host and the tests point it at this machine.
    public static string DefaultServerIP = "192.168.2.2";

    public UIInput lb1;
    public UIInput lb2;
    public UIInput lb3;
    public UIInput lb4;
    public UIInput lb5;
    public UIInput lb6;
    public GameObject b;

    /// <summary>
    /// Per-screen progress flags; only _isConnected, _isEnterGame, _isLogin and _isLoadSource
    /// change in this class.
    /// </summary>
    bool _isLogin;
    bool _isConnected;
    bool _hasSendEmptyRequest;
    bool _hasSendGM;
    bool _isEnterGame;
    bool _isLoadSource;

    void Awake()
    {
        Application.targetFrameRate = 30;

        // Paired with Unbind in OnDestroy so the Observer methods below stop receiving events once
        // this object is gone.
        ClientNotifier.GetInstance().Bind(this);

        // Clicking b runs Connect; nothing else starts the login flow.
        UIEventListener.Get(b).onClick = onClickEnter;

        ClientListener.getInstance();
        ClientListener.getInstance();
        EffectManager.Initialize();
        FixDataManager.Clear();

        PreLoadControl.Instance.Init();
        SourceLoader.LoadFirstLoadSource();
    }

    void Start()
    {
        // An empty string means nothing was saved yet, which selects the defaults branch below.
        string strGMDebug = (string)LocalStorage.Load<string>(LocalStorageType.GMDebug, string.Empty);
        if (!string.IsNullOrEmpty(strGMDebug))
        {
            try
            {
                GMLoginInfo info = UnityEngine.JsonUtility.FromJson<GMLoginInfo>(strGMDebug);
                lb1.value = info.IP;
                lb2.value = info.Port;
                lb3.value = info.UserName;
                lb4.value = info.SDK;
                lb6.value = info.Key;

            }
            catch (Exception e)
            {

                // On malformed JSON the error is logged and the inputs keep their scene values, so
                // the defaults are not applied.
                Logger.Log(e.ToString());
            }
        }
        else
        {
            lb1.value = DefaultServerIP;
            lb2.value = "8011";
            lb3.value = "3218865";
            lb4.value = "AppStore";
            lb6.value = "wz";
        }
        // The version field is always taken from LocalCache, whichever branch ran, so a saved
        // record never overrides it.
        lb5.value = LocalCache.Version;

    }

    void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind(this);
    }

    void OnApplicationQuit()
    {
        GameClient.Instance().Disconnect();
    }

    void Update()
    {
        // Runs once: _isEnterGame is set true inside the block and nothing in this class resets
        // it.
        if (_isConnected && !_hasSendEmptyRequest && !_isEnterGame)
        {
            StartCoroutine(CoroutineEnterGame());
            _isEnterGame = true;
            ClientHelper.SendRequest(this, 0);
            string strGM = lb3.value;
            string strType = lb4.value;
            string strVersion = lb5.value;
            string strKey = lb6.value;
            // Sends the values of inputs three to six, in that order, with the GM_LOGIN_INFO
            // request.
            ClientHelper.SendRequest(this, GameRequestType.GM_LOGIN_INFO, strGM, strType, strVersion, strKey);


            // Replaces the cached version data with the current version and four region keys that
            // have empty values.
            LocalCache.VersionData = new VersionData()
            {
                Version = LocalCache.Version,
                InfoList = new List<KeyValueString>()
                {
                    new KeyValueString("region1",string.Empty),
                    new KeyValueString("region2",string.Empty),
                    new KeyValueString("region3",string.Empty),
                    new KeyValueString("region4",string.Empty),
                    
                }
            };

            GMLoginInfo gmInfo = new GMLoginInfo()
            {
                IP = lb1.value,
                Port = lb2.value,
                UserName = strGM,
                SDK = strType,
                Key = strKey,
            };
            // Saves the IP, port, user name, SDK and key that were used, so the next Start
            // restores them.
            LocalStorage.Save<string>(LocalStorageType.GMDebug, UnityEngine.JsonUtility.ToJson(gmInfo), String.Empty);
        }
    }

    /// <summary>
    /// Called by GameClient once the socket connects; it only sets the flag that Update polls.
    /// </summary>
    void _onSeverConnected()
    {
        Logger.Log("_onSeverConnected");
        _isConnected = true;
    }

    IEnumerator _checkConnect()
    {
        // Reports after three seconds if the socket is still missing or not connected; it does not
        // cancel or retry the connection.
        yield return new WaitForSeconds(3);
        if (GameClient.Instance().SocketClient == null || GameClient.Instance().SocketClient.Connection == null || !GameClient.Instance().SocketClient.Connection.Connected)
        {
            UIManager.ShowTransMessage(this, "Msg_ServerNotConnected");
        }
    }

    void Connect()
    {
        try
        {
            string ipText = lb1.value;
            // A port that is not a number or is too large for an int throws here, and the catch
            // below shows the exception text.
            int port = Convert.ToInt32(lb2.value);
            if (GameClient.Instance().SocketClient == null || GameClient.Instance().SocketClient.Connection == null || !GameClient.Instance().SocketClient.Connection.Connected)
            {
                GameClient.Instance().Connect(ipText, port, false, _onSeverConnected);
                StartCoroutine(_checkConnect());
            }
            else
            {
                // If a connection already exists, only the flags are set, so the next Update
                // starts the login without reconnecting.
                _isConnected = true;
                _hasSendEmptyRequest = false;
            }
        }
        catch (Exception e)
        {
            UIManager.ShowMessage(this, e.ToString());
        }

    }

    void onClickEnter(GameObject btn)
    {
        Connect();
    }

    /// <summary>
    /// 登陆成功之后的状态
    /// </summary>
    [Observer(GameLogType.GamerInfoQuery)]
    public void GamerQueryReceie(GameEvent evt)
    {
        // Marks that a player record exists, which lets CoroutineEnterGame load the Tower scene.
        _isLogin = true;
        if (!LoadManager.IsLoading)
        {
            LoadManager.SetProgress(5);
        }
    }

    /* ------------------------- 网络及游戏处理 ------------------------- */
    IEnumerator CoroutineEnterGame()
    {
        // Sources and the Lua hot fix load only the first time; later runs skip to the steps
        // below.
        if (!_isLoadSource)
        {
            yield return StartCoroutine(ClientModule.LoadSource(this));
            _isLoadSource = true;

            byte[] luabytes = UpdateManager.GetUpdateFileData("Data/luafix");
            if (luabytes != null)
            {
                Lua_Main.GetInstance().HotFix(Encoding.UTF8.GetString(luabytes));
            }

            yield return null;
        }


        SoundManager.Instance.CacheSound();

        // 保存登陆过的区服
        LoginHelper.SaveLoginedServer(LocalCache.ServerID);

        // If the novice trigger handles entering the game, no entry request is sent and no scene
        // is loaded.
        if (NoviceManager.Controller.NoviceTrigger(NoviceTriggerType.EnterGame, string.Empty))
        {
            yield break;
        }

        // 发送入场请求
        if (LocalCache.Gamer.MiJingData.CurrentMiJingID != Guid.Empty)
        {
            // A player inside a MiJing gets its details first; OnMiJingDetailQuery or
            // OnMiJingExpired then picks the scene.
            ClientHelper.SendRequest(this, GameRequestType.MiJingDetailQuery);
        }
        else if (_isLogin)//  有角色
        {
            // With no login confirmed yet and no MiJing, this coroutine loads nothing.
            LoadManager.LoadSceneNoJudgeLoading(SceneType.Tower);
        }

    }

    [Observer(GameLogType.MiJingDetailQuery)]
    public void OnMiJingDetailQuery(GameEvent evt)
    {
        MiJing mijing = evt.GetObj<MiJing>(0);
        // Gives each gamer an Index equal to its list position, for example 0, 1 and 2 for three
        // gamers.
        for (int i = 0, imax = mijing.GamerList.Count; i < imax; i++)
        {
            mijing.GamerList[i].Index = i;
        }
        MijingCache.Instance.MijingInfo = mijing;
        MijingCache.Instance.MijingID = mijing.MiJingID;
        MijingCache.Instance.fromFirstLoad = true;
        MijingCache.Instance.LastScene = Destiny.Constant.UnityHelper.EnumToString(SceneType.Tower);

        // Matches the slot by the activity's UniqueID; if no slot matches, FromTownID falls back
        // to 0.
        MiJingSlotInfo slot = LocalCache.Gamer.MiJingData.SlotList.Find(s => s.MiJingActivity != null && s.MiJingActivity.UniqueID == mijing.UniqueID);
        if (slot != null)
            MijingCache.Instance.FromTownID = slot.TownID;
        else
            MijingCache.Instance.FromTownID = 0;

        LoadManager.LoadSceneForce(SceneType.MijingScene);
    }

    [Observer(GameLogType.GamerHasNoMiJing)]
    public void OnMiJingExpired(GameEvent evt)
    {
        // The server reports no MiJing, so the Tower scene loads instead.
        LoadManager.LoadSceneForce(SceneType.Tower);
    }

    [Observer(GameLogType.InvalidAuthority)]
    [Observer(GameLogType.Fail)]
    public void OnLoginFail(GameEvent evt)
    {
        // Clears the login flag on either a Fail or an InvalidAuthority event, so a later
        // CoroutineEnterGame run will not load the Tower scene.
        _isLogin = false;
        UIManager.ShowMessage(this, "登陆失败");
    }


}
