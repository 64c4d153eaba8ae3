/*
 * Drives the login screen from fade-in to entering the game. After the mask fades, FixData
 * refreshes local asset data, and LoadGlobalConfig fetches the server-list and notice URLs and
 * versions before the notice is shown. A passport HTTP login or an SDK login fills tempPassport
 * and leads to LoadServerList and a server choice. Connect opens the socket, whose callback sends
 * a CheckUpdate request; the ServerVersion event starts the resource check, and EnterGame then
 * sends the login request for the current SDK tag. The GamerInfoQuery event sets _isLogin, and
 * Update, which polls the shared boolean flags each frame, starts CoroutineEnterGame once.
 */
using Destiny;
using Destiny.Framework;
using Destiny.Game;
using Destiny.Mijing;
using System.Text;
using UnityEngine;
using XUPorterJSON;
using System;
using System.Collections;
using System.Collections.Generic;

public class FirstLoad : MonoBehaviour
{
    #region SDK
    /// <summary>
    /// SDK tags: EnterGame switches on LocalCache.SDKTag against these to pick the login request
    /// type, and they also scope per-SDK storage entries such as the saved user name and the last
    /// server ID.
    /// </summary>
    private const string DebugSDKTag = "Debug";
    private const string WeixinSDKTag = "Weixin";
    private const string ZhankaiSDKTag = "Zhankai";
    private const string VeldeLioSDKTag = "RWT";
    private const string QuickSDKTag = "Quick";
    private const string GameLuneSDKTag = "GL";
    #endregion

    public UILabel VersionLabel;
    public GameObject BaseBtnOuter;
    public ButtonBase LoginBtn;
    public ButtonBase WeixinBtn;
    public ButtonBase VisitorBtn;
    public GameObject BtnUserCenter;
    public GameObject BtnQQ;
    public GameObject BtnWEIXIN;

    #region 公告
    public NoticeContent NoticeContent;
    #endregion

    /// <summary>
    /// Credentials per SDK tag, collected after a passport or SDK login. saveTempLoginInfo keeps at
    /// most one entry per tag, and Connect copies the matching entry into LocalCache before
    /// connecting.
    /// </summary>
    private List<PassportInfo> tempPassport = new List<PassportInfo>();
    public UISprite WhiteMask;

    /// <summary>
    /// 调用接口按钮是否可按
    /// </summary>
    private bool _btnEnable;
    /// <summary>
    /// 是否已经连接入服务器
    /// </summary>
    private bool _isConnected;
    /// <summary>
    /// Set just before CoroutineEnterGame sends request 0. Update requires it to be false before it
    /// starts entering, so together with _isEnterGame it keeps the enter sequence from running
    /// twice.
    /// </summary>
    private bool _hasSendEmptyRequest;
    /// <summary>
    /// 是否登录成功
    /// </summary>
    private bool _isLogin;
    /// <summary>
    /// 是否已经加载资源
    /// </summary>
    private bool _isLoadSource;
    /// <summary>
    /// 是否正在检查更新
    /// </summary>
    private bool _isCheckUpdate;
    /// <summary>
    /// 是否已经显示检查更新界面
    /// </summary>
    private bool _hasCheckLoadingShow;
    /// <summary>
    /// Makes Update start the background music only once, on the first frame after
    /// SourceLoader.hasLoad becomes true.
    /// </summary>
    private bool _isMusicPlaying;

    #region 登陆相关Content
    public LoginContent LoginContent;
    public RegistContent RegistContent;
    public LoginServerContent ServerListContent;
    public LastLoginContent LastLoginContent;
    public UserNameContent UserNameContent;
    #endregion

    /// <summary>
    /// One-shot action run by AutoLogin after the startup data repair. It is cleared after running,
    /// so each assignment fires at most once.
    /// </summary>
    public static Action AutoLoginTodo = null;

    /// <summary>
    /// 服务器区服务器版本
    /// </summary>
    private int serverSLVersion = 0;
    /// <summary>
    /// 服务器提示语服务器版本
    /// </summary>
    private int serverNoticeVersion = 0;
    /// <summary>
    /// 服务区字段服务器地址
    /// </summary>
    private string serverListUrl = string.Empty;
    /// <summary>
    /// 提示语服务器地址
    /// </summary>
    private string noticeUrl = string.Empty;

    /// <summary>
    /// 是否登陆了服务器不可进入的区
    /// </summary>
    public bool IsCurrentServerClosed = false;
    /// <summary>
    /// Hooks each button to its handler; the two Weixin buttons share OnWeixinClick. The content
    /// panels get this controller before any of them opens, and the SDK-specific buttons start
    /// hidden. Singleton setup and the first-load source preload run here, before Start.
    /// </summary>
    void Awake()
    {
        UIEventListener.Get(LoginBtn.gameObject).onClick = this.OnLoginClick;
        UIEventListener.Get(WeixinBtn.gameObject).onClick = this.OnWeixinClick;
        UIEventListener.Get(VisitorBtn.gameObject).onClick = this.OnVisitorClick;
        UIEventListener.Get(VersionLabel.gameObject).onClick = this.OnVersionClick;
        UIEventListener.Get(BtnUserCenter).onClick = this.OnUserCenterClick;
        UIEventListener.Get(BtnQQ).onClick = this.OnQQClick;
        UIEventListener.Get(BtnWEIXIN).onClick = this.OnWeixinClick;

        //弹出层设置控制器
        LoginContent.SetController(this);
        RegistContent.SetController(this);
        LastLoginContent.SetController(this);
        ServerListContent.SetController(this);
        BtnUserCenter.SetActive(false);
        BtnQQ.SetActive(false);
        BtnWEIXIN.SetActive(false);

        ClientListener.getInstance();
        EffectManager.Initialize();
        FixDataManager.Clear();

        Destiny.Game.PreLoadControl.Instance.Init();
        //preLoad
        Destiny.Game.SourceLoader.LoadFirstLoadSource();
    }

    void Start()
    {
        //返回登录界面
        LocalCache.GameFromFirstLoad = true;
        Application.targetFrameRate = 30;

        // Binds this instance to ClientNotifier for the Observer handlers below; OnDestroy undoes
        // this binding.
        ClientNotifier.GetInstance().Bind(this);
        //写本地数据库版本号
        string allVersionKey = GlobalVar.AllResourceVersionKey;
        string allResourcesVersion = VersionHelper.GetVersion(allVersionKey);
        // Writes the all-resource version only when none is stored yet. It is seeded with the app
        // version so later NeedUpdate checks have a base to compare against.
        if (string.IsNullOrEmpty(allResourcesVersion))
        {
            VersionHelper.UpdateVersion(allVersionKey, LocalCache.Version);
        }
        // All network work waits for the fade-in to finish. With no connection, only the buttons
        // are enabled, and no config load, notice load or data repair is attempted.
        FadeIn(() =>
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                //网络不可用
                UIManager.ShowMessage(this, TranslationHelper.Translate("Msg_MYWLLJ"));
                _btnEnable = true;
                _btnEnable = true;
            }
            else
            {
                StartCoroutine(FixData(() =>
                {
                    // AutoLogin runs right after LoadGlobalConfig starts, not after its response
                    // arrives. LoadNoticeContent, by contrast, runs as the config callback, so it
                    // sees the new notice URL and version.
                    LoadGlobalConfig(LoadNoticeContent);

                    AutoLogin();
                }));
            }
        });


        //显示版本号
        VersionLabel.text = "Ver." + LocalCache.Version;
        // Completes any loading progress still running when this scene starts.
        if (LoadManager.IsLoading)
        {
            LoadManager.SetProgress(100);
        }
        // Only the Weixin button is shown, centred and given the login label; OpenLoginBtn later
        // shows the visitor button as well.
        WeixinBtn.gameObject.SetActive(true);
        WeixinBtn.transform.localPosition = new Vector3(0, 0, 0);
        VisitorBtn.gameObject.SetActive(false);
        WeixinBtn.GetComponentInChildren<UILabel>().text = TranslationHelper.Translate("Msg_DL");
    }

    void Update()
    {
        // Shows the checking-update overlay once when a check starts and hides it once when the
        // check ends. _hasCheckLoadingShow keeps each call from repeating every frame.
        if (_isCheckUpdate && !_hasCheckLoadingShow)
        {
            UIManager.ShowLoading(TranslationHelper.Translate("Msg_JCGXZ"));
            _hasCheckLoadingShow = true;
        }
        else if (!_isCheckUpdate && _hasCheckLoadingShow)
        {
            UIManager.HideLoading();
            _hasCheckLoadingShow = false;
        }
        // Entering begins only after the socket is connected and GamerInfoQuery has set _isLogin.
        // _isEnterGame is set in the same frame, so the coroutine is started only once.
        if (_isConnected && !_hasSendEmptyRequest && _isLogin && !_isEnterGame)
        {
            StartCoroutine(CoroutineEnterGame());
            _isEnterGame = true;
        }
        if (!_isMusicPlaying && SourceLoader.hasLoad)
        {
            SettingManager.InitSettingData();
            SoundManager.Instance.PlayMusicUnique(1250, true);
            _isMusicPlaying = true;
        }
    }

    private bool _isEnterGame = false;
    /// <summary>
    /// Loads the game sources on the first run only and applies an optional Lua hot fix. It then
    /// sends request 0, reports login and server entry to the SDK, and records the server. It stops
    /// early on a novice trigger or an active MiJing, whose detail reply is handled by
    /// OnMiJingDetailQuery; otherwise it loads the Tower scene.
    /// </summary>
    private IEnumerator CoroutineEnterGame()
    {
        if (!_isLoadSource)
        {
            yield return StartCoroutine(ClientModule.LoadSource(this));
            _isLoadSource = true;

            try
            {
                // A missing file gives null and is skipped. Any exception while reading or
                // applying the hot fix is caught, so entering continues either way.
                var luabytes = Destiny.Framework.UpdateManager.GetUpdateFileData("Data/luafix");
                if (luabytes != null)
                {
                    Lua_Main.GetInstance().HotFix(Encoding.UTF8.GetString(luabytes));
                }

            }
            catch (System.Exception)
            {

            }
            yield return null;
        }
        SoundManager.Instance.CacheSound();
        // Set before the request goes out, so Update's enter condition is already false on the
        // next frame.
        _hasSendEmptyRequest = true;
        ClientHelper.SendRequest(this, 0);
        SDK.Instance.InitLoginInfo();
        SDK.Instance.EnterServer();
        SDK.Instance.UserLogin();
        LoginHelper.SaveLoginedServer(LocalCache.ServerID);

        if (NoviceManager.Controller.NoviceTrigger(NoviceTriggerType.EnterGame))
        {
            yield break;
        }

        // Guid.Empty here means the gamer is not inside a MiJing.
        if (LocalCache.Gamer.MiJingData.CurrentMiJingID != Guid.Empty)
        {
            //进入时在秘境中
            ClientHelper.SendRequest(this, GameRequestType.MiJingDetailQuery);
            yield break;
        }
        else
        {
            LoadManager.LoadSceneNoJudgeLoading(SceneType.Tower);
            // Pool caching starts after the scene load call and waits a few frames on its own
            // before it runs.
            StartCoroutine(CacheObjectPoolAfterLoading());
        }

    }

    void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind(this);
    }

    /// <summary>
    /// Fades WhiteMask to alpha 0 over 1.5 with ease-in. When the fade finishes, the mask's parent
    /// object is destroyed and callBack is scheduled through TimerManager with a timeout of 1.
    /// </summary>
    private void FadeIn(Action callBack)
    {
        var tween = TweenAlpha.Begin(WhiteMask.gameObject, 1.5f, 0);
        tween.method = UITweener.Method.EaseIn;
        tween.AddOnFinished(() =>
        {
            GameObject.Destroy(WhiteMask.transform.parent.gameObject);
            TimerManager.AddTimeOutDo(1, callBack);
        });
    }

    /// <summary>
    /// The Weixin, visitor and QQ click handlers ignore clicks until _btnEnable is set here. Any
    /// pending AutoLoginTodo runs once and is cleared first.
    /// </summary>
    private void AutoLogin()
    {
        if (AutoLoginTodo != null)
        {
            AutoLoginTodo();
            AutoLoginTodo = null;
            _btnEnable = true;
        }
        else
        {
            _btnEnable = true;
        }
    }

    /// <summary>
    /// Looks up the server that Connect last saved for this SDK tag. If it is found, the
    /// last-server panel opens and the base buttons hide. If no ID is saved or no server matches,
    /// the full server list opens instead. The login and register panels close in both cases.
    /// </summary>
    private void AutoLastServer(string sdkTag, ServerList serverList)
    {
        string lastServerID = (string)LocalStorage.Load<string>(LocalStorageType.LastServerID, sdkTag);
        ServerConfig server = null;

        if (!string.IsNullOrEmpty(lastServerID))
        {
            // The scan does not stop at a match, so if an ID appears in several categories, the
            // last one found is used.
            for (int i = 0, length = serverList.category.Count; i < length; i++)
            {
                ServerCategory category = serverList.category[i];
                for (int j = 0, length1 = category.dl.Count; j < length1; j++)
                {
                    ServerConfig serverConfig = category.dl[j];
                    if (serverConfig.id == lastServerID)
                    {
                        server = serverConfig;
                    }
                }
            }
        }

        if (null != server)
        {
            OpenLastServer(true, server, sdkTag);
            OpenLoginContent(false, string.Empty);
            OpenRegistContent(false, string.Empty);
            OpenBaseBtn(false);
        }
        else
        {
            OpenServerList(true, string.Empty);
            OpenLoginContent(false, string.Empty);
            OpenRegistContent(false, string.Empty);
        }


    }

    /// <summary>
    /// userName and userToken go into the query string URL-escaped.
    /// </summary>
    public void LoginPassport(string userName, string userToken, string sdkTag,
    Action<string> onSuccess = null, Action<string> onError = null)
    {
        // Sends the credentials to the login URL for the SDK tag. On HTTP success with IsSuccess
        // true, the entered credentials are stored and the returned Data fields U, R and S become
        // the temporary passport for this tag; the server list then loads. onSuccess runs on any
        // HTTP success, even when IsSuccess is false, while onError runs only on a transport
        // error.
        string loginUrl = LoginHelper.GetLoginUrl(sdkTag)
        + "?userName=" + Uri.EscapeDataString(userName) + "&token=" + Uri.EscapeDataString(userToken);

        // Skips showing a second overlay when one is already up.
        if (!UIManager.IsLoading)
        {
            UIManager.ShowLoading(TranslationHelper.Translate("Msg_Logining"));
        }
        StartCoroutine(sendHttpRequest(loginUrl,
        (string data) =>
        {
            Logger.Log("http login success");

            UIManager.HideLoading();
            Hashtable table = (Hashtable)MiniJSON.jsonDecode(data) ?? new Hashtable();
            bool isSuccess = Convert.ToBoolean(table["IsSuccess"]);
            if (isSuccess)
            {
                // Storage keeps the name and token the player entered, while tempPassport receives
                // the user and token the server returned.
                saveLoginInfoLocalToStorage(userName, userToken, sdkTag);

                Hashtable userInfo = (Hashtable)table["Data"] ?? new Hashtable();
                string user = userInfo["U"].ToString();
                string token = userInfo["R"].ToString();
                string serverSdkTag = userInfo["S"].ToString();
                saveTempLoginInfo(user, token, sdkTag, serverSdkTag);
                UIManager.ShowLoading(TranslationHelper.Translate("Msg_GettingServerList"));
                LoadServerList(sdkTag);
            }
            else
            {
                UIManager.ShowTransMessage(this, "Msg_LoginFailed");
            }

            if (onSuccess != null)
            {
                onSuccess(data);
            }

        },
        (string errorMsg) =>
        {
            Logger.Log("http login error :" + errorMsg);
            UIManager.HideLoading();
            UIManager.ShowTransMessage(this, "Msg_CannotConnectPassport");
            if (onError != null)
            {
                onError(errorMsg);
            }

        }));
    }

    /// <summary>
    /// Always refreshes the global config first, so serverSLVersion and serverListUrl are current.
    /// A stored list is reused only when its saved version is above 0 and equals the server's
    /// version; otherwise the list is downloaded, shown, and saved with its version. On a download
    /// error the stored list is shown instead, and any exception in that fallback is ignored, which
    /// leaves the panels as they were.
    /// </summary>
    public void LoadServerList(string sdkTag)
    {
        LoadGlobalConfig(delegate ()
        {
            int serverListVersion = (int)LocalStorage.Load<int>(LocalStorageType.ServerListVersion);
            if (serverListVersion > 0 && serverListVersion == serverSLVersion)
            {
                //用本地缓存的服务器列表
                string cacheText = (string)LocalStorage.Load<string>(LocalStorageType.LoginServerList);
                ServerList serverList = LoginHelper.ToServerList(cacheText);
                LocalCache.ServerList = serverList;

                ServerListContent.RenewServerList(serverList, sdkTag);
                AutoLastServer(sdkTag, serverList);

                UIManager.HideLoading();
            }
            else
            {
                string serverUrl = this.serverListUrl;

                //加载服务器列表
                StartCoroutine(sendHttpRequest(serverUrl,
                (string data) =>
                {
                    Logger.Log("get server list success: " + data);

                    UIManager.HideLoading();
                    //显示服务器列表数据
                    ServerList serverList = LoginHelper.ToServerList(data);


                    LocalCache.ServerList = serverList;
                    ServerListContent.RenewServerList(serverList, sdkTag);
                    AutoLastServer(sdkTag, serverList);

                    //本地保存服务器列表
                    LocalStorage.Save<int>(LocalStorageType.ServerListVersion, this.serverSLVersion);
                    LocalStorage.Save<string>(LocalStorageType.LoginServerList, data);
                },
                (string errorMsg) =>
                {
                    Logger.Log("get server list error :" + errorMsg);

                    UIManager.HideLoading();
                    //显示服务器列表数据
                    try
                    {
                        string content = (string)LocalStorage.Load<string>(LocalStorageType.LoginServerList);
                        ServerList serverList = LoginHelper.ToServerList(content);
                        LocalCache.ServerList = serverList;
                        ServerListContent.RenewServerList(serverList, sdkTag);
                        AutoLastServer(sdkTag, serverList);
                    }
                    catch (Exception)
                    {

                    }
                }));
            }

        });

    }

    /// <summary>
    /// A null server keeps the panel's previous data and only changes its visibility;
    /// OnGameLuneLogout relies on this to hide the panel.
    /// </summary>
    public void OpenLastServer(bool isOpen, ServerConfig lastServer, string sdkTag)
    {
        if (lastServer != null)
        {
            LastLoginContent.SetData(lastServer, sdkTag);
        }

        NGUITools.SetActive(LastLoginContent.gameObject, isOpen);
    }

    /// <summary>
    /// The list is opened with serverID only when it is being shown; hiding just deactivates it.
    /// </summary>
    public void OpenServerList(bool isOpen, string serverID)
    {
        if (isOpen)
        {
            ServerListContent.Open(serverID);
        }

        NGUITools.SetActive(ServerListContent.gameObject, isOpen);
    }

    public void OpenLoginContent(bool isOpen, string sdkTag)
    {
        if (isOpen)
        {
            LoginContent.AutoFill(sdkTag);
        }
        NGUITools.SetActive(LoginContent.gameObject, isOpen);
    }

    /// <summary>
    /// The SDK tag is passed even when closing, and the default resets it to empty.
    /// </summary>
    public void OpenRegistContent(bool isOpen, string sdkTag = "")
    {
        RegistContent.SetSdk(sdkTag);
        NGUITools.SetActive(RegistContent.gameObject, isOpen);
    }

    public void OpenBaseBtn(bool isOpen)
    {
        NGUITools.SetActive(BaseBtnOuter, isOpen);

    }

    /// <summary>
    /// Shows both login buttons and restores the login label on the Weixin button.
    /// </summary>
    public void OpenLoginBtn()
    {
        WeixinBtn.gameObject.SetActive(true);
        VisitorBtn.gameObject.SetActive(true);
        WeixinBtn.GetComponentInChildren<UILabel>().text = TranslationHelper.Translate("Msg_DL");
    }


    private float lastConnectTime;
    /// <summary>
    /// Ignores calls made less than 5 seconds of real time after the previous one. For example,
    /// with calls at 10.0 and 13.2 the second is ignored, while a call at 15.1 goes through.
    /// Because lastConnectTime starts at 0, a call in the first 5 seconds after startup is ignored
    /// as well. The server ID is saved per SDK tag for AutoLastServer.
    /// </summary>
    public void Connect(string serverID, string ip, int port, string sdkTag, string serverName)
    {
        if (Time.realtimeSinceStartup - lastConnectTime < 5)
        {
            return;
        }
        lastConnectTime = Time.realtimeSinceStartup;

        LocalStorage.Save<string>(LocalStorageType.LastServerID, serverID, sdkTag);
        LocalCache.ServerID = serverID;
        LocalCache.ServerName = serverName;

        // When no passport exists for this tag, LocalCache keeps its current user name, token and
        // SDKTag.
        PassportInfo info = tempPassport.Find(p => p.sdkTag == sdkTag);
        if (info != null)
        {
            LocalCache.SDKTag = sdkTag;
            LocalCache.Token = info.token;
            LocalCache.UserName = info.userName;
        }


        Logger.Log("serverid:" + serverID);
        Logger.Log("ip:" + ip);
        Logger.Log("port:" + port);
        Logger.Log("sdkTag:" + sdkTag);
        // The socket callback sets _isConnected and sends the update check. _checkConnect reports
        // a failure if the socket is still not connected 3 seconds later.
        Destiny.Framework.GameClient.Instance().Connect(ip, port, false, () => { _onSeverConnected(); });
        StartCoroutine(_checkConnect());
    }

    /// <summary>
    /// Called once the resource check is done. UpdateManager.CheckUpdate runs first, and on success
    /// the login request matching LocalCache.SDKTag is sent with the cached user name, token, app
    /// version, device model and server ID. A tag with no matching case sends nothing. On failure,
    /// the loading overlay is replaced by an error alert.
    /// </summary>
    private void EnterGame()
    {
        StartCoroutine(UpdateManager.CheckUpdate(this,
        () =>
        {
            string sdk = LocalCache.SDKTag;

            //获取设备型号
            string deviceModel = "Unknonw";
            // Reading the device model is guarded, so any exception keeps the fallback text.
            try
            {
                deviceModel = SystemInfo.deviceModel;
            }
            catch
            {
            }
            //验证登录
            switch (sdk)
            {
                case DebugSDKTag:
                case ZhankaiSDKTag:
                    //调用请求登录接口
                    {
                        ClientHelper.SendPassportRequest(this, GameRequestType.Login
                        , LocalCache.UserName
                        , LocalCache.Token
                        , LocalCache.Version
                        , deviceModel
                        , LocalCache.ServerID);
                    }
                    break;
                case WeixinSDKTag:
                    {
                        ClientHelper.SendPassportRequest(this, GameRequestType.WeixinLogin
                        , LocalCache.UserName
                        , LocalCache.Token
                        , LocalCache.Version
                        , deviceModel
                        , LocalCache.ServerID);
                    }
                    break;
                // VeldeLio and Quick logins also carry SDK.Instance.channel before the server
                // ID, unlike the other services.
                case VeldeLioSDKTag:
                    {
                        ClientHelper.SendPassportRequest(this, GameRequestType.VeldeLioLogin
                        , LocalCache.UserName
                        , LocalCache.Token
                        , LocalCache.Version
                        , deviceModel
                        , SDK.Instance.channel
                        , LocalCache.ServerID);
                    }
                    break;
                case QuickSDKTag:
                    {
                        ClientHelper.SendPassportRequest(this, GameRequestType.QuickLogin
                        , LocalCache.UserName
                        , LocalCache.Token
                        , LocalCache.Version
                        , deviceModel
                        , SDK.Instance.channel
                        , LocalCache.ServerID);
                    }
                    break;
                case GameLuneSDKTag:
                    {
                        ClientHelper.SendPassportRequest(this, GameRequestType.GameLuneLogin
                         , LocalCache.UserName
                         , LocalCache.Token
                         , LocalCache.Version
                         , deviceModel
                         , LocalCache.ServerID);
                    }
                    break;
            }
        },
        () =>
        {
            UIManager.HideLoading();
            Alert.Show(TranslationHelper.Translate("Msg_CW"),
                    TranslationHelper.Translate("Msg_GXSB"), () =>
                    {

                    }, string.Empty, false);
        }));

    }

    /// <summary>
    /// Registration goes through the same passport login call, with the password passed as the
    /// token.
    /// </summary>
    public void Regist(string userName, string psw, string sdk)
    {
        LoginPassport(userName, psw, sdk);
    }

    #region 连接服务器检查
    /// <summary>
    /// Called back from GameClient.Connect once the socket connects.
    /// </summary>
    private void _onSeverConnected()
    {
        Logger.Log("_onSeverConnected");
        _isConnected = true;
        //发送请求
        CheckUpdate();
    }

    /// <summary>
    /// 连接服务器超时检查
    /// </summary>
    /// <returns></returns>
    private IEnumerator _checkConnect()
    {
        // Checks only once, 3 seconds after Connect. A successful connection shows nothing here.
        float delayTime = 3f;
        yield return new WaitForSeconds(delayTime);
        //如果连接服务器失败
        if (Destiny.Framework.GameClient.Instance().SocketClient == null
            || Destiny.Framework.GameClient.Instance().SocketClient.Connection == null
            || !Destiny.Framework.GameClient.Instance().SocketClient.Connection.Connected)
        {
            if (IsCurrentServerClosed)
            {
                UIManager.ShowMessage(this, TranslationHelper.Translate("Msg_FWQWHZQSHCS"));
            }
            else
                UIManager.ShowTransMessage(this, "Msg_ServerNotConnected");
        }
    }
    #endregion

    #region 获取全局数据
    /// <summary>
    /// 获取全局配置信息
    /// </summary>
    /// <param name="callback">回调方法</param>
    private void LoadGlobalConfig(Action callback)
    {
        // The r parameter is the count of minutes since 1970 in local time, rounded by
        // Convert.ToInt32, so the URL changes once per minute.
        string url = LoginHelper.GetGlobalConfigUrl()
        + "?r=" + Convert.ToInt32((DateTime.Now - new DateTime(1970, 1, 1)).TotalMinutes);


        Logger.Log("globalConfig: " + url);

        StartCoroutine(sendHttpRequest(url,
        (string data) =>
        {
            Logger.Log("globalconfig data: " + data);

            // A response that fails to parse is logged and leaves the previous values in place.
            // The callback runs on success, on a parse failure and on an HTTP error alike, so
            // callers always continue, even without a new config.
            try
            {
                GlobalConfig gc = JsonUtility.FromJson<GlobalConfig>(data);
                this.serverSLVersion = gc.sv;
                this.serverNoticeVersion = gc.nc;
                this.serverListUrl = gc.su + "?v=" + this.serverSLVersion;
                this.noticeUrl = gc.nu + "?v=" + this.serverNoticeVersion;
                LocalCache.IOSUpdateUrl = gc.uu;
            }
            catch (Exception ex)
            {
                Logger.Log(ex.ToString());
            }

            if (callback != null)
            {
                callback();
            }

        },
        (string errorMsg) =>
        {
            Logger.Log("globalConfig error: " + errorMsg);

            if (callback != null)
            {
                callback();
            }
        }));
    }
    #endregion

    #region 加载公告
    /// <summary>
    /// Shows the stored notice when its saved version is above 0 and equals serverNoticeVersion,
    /// and hides the panel if the stored text is empty. Otherwise the notice is downloaded from
    /// noticeUrl. Empty text, or a page containing "&lt;html&gt;", hides the panel without being
    /// saved, and an HTTP error hides it too.
    /// </summary>
    private void LoadNoticeContent()
    {
        if (NoticeContent == null)
        {
            return;
        }
        int noticeVersion = (int)LocalStorage.Load<int>(LocalStorageType.SystemNoticeVersion);
        if (noticeVersion > 0 && noticeVersion == serverNoticeVersion)
        {
            string noticeContent = (string)LocalStorage.Load<string>(LocalStorageType.SystemNotice);
            if (string.IsNullOrEmpty(noticeContent))
            {
                NGUITools.SetActive(NoticeContent.gameObject, false);
                return;
            }
            NoticeContent.SetNotice(noticeContent);
            NGUITools.SetActive(NoticeContent.gameObject, true);
        }
        else
        {
            string noticeRequestUrl = this.noticeUrl;
            StartCoroutine(sendHttpRequest(noticeRequestUrl,
            (string data) =>
            {
                if (string.IsNullOrEmpty(data))
                {
                    NGUITools.SetActive(NoticeContent.gameObject, false);
                    return;
                }
                if (data.Contains("<html>"))
                {
                    NGUITools.SetActive(NoticeContent.gameObject, false);
                    return;
                }
                // Version and text are saved together so a later run can reuse them without
                // downloading.
                LocalStorage.Save<int>(LocalStorageType.SystemNoticeVersion, this.serverNoticeVersion);
                LocalStorage.Save<string>(LocalStorageType.SystemNotice, data);
                if (!string.IsNullOrEmpty(data))
                {
                    NoticeContent.SetNotice(data);
                    NGUITools.SetActive(NoticeContent.gameObject, true);
                }
                else
                {
                    NGUITools.SetActive(NoticeContent.gameObject, false);
                }
            },
            (string errorMsg) =>
            {
                Logger.Log(errorMsg);
                NGUITools.SetActive(NoticeContent.gameObject, false);
            }));
        }
    }
    #endregion

    #region 事件处理
    /// <summary>
    /// Answers the Create event by sending a Create passport request with the gamer's name and
    /// token.
    /// </summary>
    [Observer(GameLogType.Create)]
    public void CreateReceive(GameEvent evt)
    {
        ClientHelper.SendPassportRequest(this, GameRequestType.Create
        , LocalCache.Gamer.UserName
        , LocalCache.Gamer.Token
        , LocalCache.Version);
    }

    /// <summary>
    /// Marks the login as done, which lets Update start CoroutineEnterGame once the socket is
    /// connected.
    /// </summary>
    [Observer(GameLogType.GamerInfoQuery)]
    public void GamerQueryReceie(GameEvent evt)
    {
        _isLogin = true;
        if (!LoadManager.IsLoading)
        {
            LoadManager.SetProgress(5);
        }
    }

    /// <summary>
    /// Picks the source of the full load list. It uses the all-resource load list XML when
    /// NeedUpdate reports anything other than NoNeed, and the local list otherwise. Both paths
    /// report to LoadListAllResult.
    /// </summary>
    [Observer(GameLogType.ServerVersion)]
    public void OnReceiveServerVersion(GameEvent evt)
    {
        string serVer = LocalCache.ServerVersion;
        string patch = LocalCache.PatchUrl;
        VersionData localVersionData = LocalCache.VersionData;
        string allVersionKey = GlobalVar.AllResourceVersionKey;
        if (VersionHelper.NeedUpdate(localVersionData, allVersionKey) != VersionUpdateInfo.NoNeed)
        {
            string loadListPath = VersionHelper.GetLoadListXmlPath(allVersionKey);
            AssetBundleManager.getInstance().GetAllLoadList(LoadListAllResult, loadListPath, false);
        }
        else
        {
            AssetBundleManager.getInstance().GetAllLoadList(LoadListAllResult, string.Empty, true);
        }
    }

    /// <summary>
    /// Only a failed CheckUpdate request is handled here. It hides the overlay right away and
    /// clears both check flags, so Update does not show the overlay again.
    /// </summary>
    [Observer(GameLogType.Fail)]
    public void OnFail(GameEvent evt)
    {
        int mainType = (int)evt.getArgs()[0];
        if (mainType == (int)GameRequestType.CheckUpdate)
        {
            UIManager.HideLoading();
            _hasCheckLoadingShow = false;
            _isCheckUpdate = false;
        }
    }

    /// <summary>
    /// Stores the user ID and token from the event as the saved login under GameLuneSDKTag.
    /// </summary>
    [Observer(GameLogType.LoginToken)]
    public void OnLoginToken(GameEvent evt)
    {
        string userId = evt.getArgs()[0] as string;
        string token = evt.getArgs()[1] as string;
        saveLoginInfoLocalToStorage(userId, token, GameLuneSDKTag);
    }

    /// <summary>
    /// Numbers each gamer by list position and caches the MiJing, with Tower as the scene to return
    /// to. The town ID comes from the gamer's slot whose activity has the same UniqueID, or is 0 if
    /// there is none. It then loads the gamer's initial data and forces the MiJing scene.
    /// </summary>
    [Observer(GameLogType.MiJingDetailQuery)]
    public void OnMiJingDetailQuery(GameEvent evt)
    {
        MiJing mijing = evt.GetObj<MiJing>(0);

        for (int i = 0, length = mijing.GamerList.Count; i < length; i++)
        {
            mijing.GamerList[i].Index = i;
        }

        MijingCache.Instance.MijingInfo = mijing;
        MijingCache.Instance.MijingID = mijing.MiJingID;
        MijingCache.Instance.fromFirstLoad = true;
        MijingCache.Instance.LastScene = UnityHelper.EnumToString<SceneType>(SceneType.Tower);

        MiJingSlotInfo realSlot = LocalCache.Gamer.MiJingData.SlotList.Find(s => s.MiJingActivity != null && s.MiJingActivity.UniqueID == mijing.UniqueID);

        if (realSlot != null)
        {
            MijingCache.Instance.FromTownID = realSlot.TownID;
        }
        else
        {
            MijingCache.Instance.FromTownID = 0;
        }

        PreLoadControl.Instance.LoadGamerInitial();

        LoadManager.LoadSceneForce(SceneType.MijingScene);
    }
    /// <summary>
    /// Reached when the gamer has no MiJing; it loads the Tower scene the same way
    /// CoroutineEnterGame does.
    /// </summary>
    [Observer(GameLogType.GamerHasNoMiJing)]
    public void OnMiJingExpired(GameEvent evt)
    {
        PreLoadControl.Instance.LoadGamerInitial();

        LoadManager.LoadSceneForce(SceneType.Tower);
    }
    #endregion

    #region 检查更新

    /// <summary>
    /// Sets the flag first so Update shows the checking overlay. OnFail, LoadListAllResult or
    /// CheckUpdateResult clears the flag again.
    /// </summary>
    private void CheckUpdate()
    {
        _isCheckUpdate = true;
        ClientHelper.SendPassportRequest(this, GameRequestType.CheckUpdate
        , LocalCache.UserName
        , LocalCache.Token
        , LocalCache.Version);
    }

    private UpdateProgressBar progress;
    /// <summary>
    /// Progress callback for the base resource download. The label shows the 1-based number of the
    /// package in progress and the total. With 2 of 5 finished, it shows package 3 of 5 and the
    /// slider sits at 0.4. The bar is created from Resources on the first call and destroyed once
    /// the finished count reaches the total.
    /// </summary>
    void UpdateProgress(String currentText, int currentFinished, int totalToFinish)
    {
        if (!progress)
        {
            //initital
            GameObject go = Instantiate(Resources.Load("FirstLoad/UI/Components/Login/NewUpdateProgressBar"))
                as GameObject;
            Notify.Show(progress = go.GetComponent<UpdateProgressBar>(), true);
        }
        progress.lblProgress.text = "正在下载第" + (currentFinished + 1) + "个资源包.共" + totalToFinish + "个";
        progress.lblState.text = currentText;
        progress.slider.value = currentFinished * 1f / totalToFinish;
        if (currentFinished >= totalToFinish)
        {
            Destroy(progress.gameObject);
            progress = null;
        }
    }

    /// <summary>
    /// On NONEEDUPDATE, the all-resource version is recorded from LocalCache.VersionData, and then
    /// the "base" entry is checked. If that entry exists and needs an update, its packages download
    /// with UpdateProgress and CheckUpdateResult takes over. Otherwise the check ends and EnterGame
    /// runs.
    /// </summary>
    private void LoadListAllResult(CheckResult result, string xmlName)
    {
        if (result == CheckResult.NONEEDUPDATE)
        {
            VersionData localData = LocalCache.VersionData;
            KeyValueString returnVersion = localData.InfoList.Find(v => v.Key == GlobalVar.AllResourceVersionKey);
            if (returnVersion != null)
            {
                VersionHelper.UpdateVersion(GlobalVar.AllResourceVersionKey, returnVersion.Value);
            }
            string checkKey = "base";
            KeyValueString baseVersion = localData.InfoList.Find(v => v.Key == checkKey);
            if (baseVersion != null
                && VersionHelper.NeedUpdate(localData, checkKey) != VersionUpdateInfo.NoNeed
                )
            {
                //需更新资源
                string xmlPath = VersionHelper.GetLoadListXmlPath(checkKey);
                AssetBundleManager.getInstance().checkUpdate(UpdateProgress,
                CheckUpdateResult, xmlPath, false, baseVersion.Value);
            }
            else
            {
                _isCheckUpdate = false;

                EnterGame();
            }
        }
        else if (result == CheckResult.FAILURE)
        {
            //检查失败
        }
    }

    /// <summary>
    /// On success, the version for the downloaded list's key is recorded, the load list is rebuilt
    /// from local files, and the bundles are rescanned so the new packages are picked up. The check
    /// then ends and EnterGame runs. On failure only an error alert is shown.
    /// </summary>
    private void CheckUpdateResult(CheckResult result, string xmlName)
    {
        if (result == CheckResult.FAILURE)
        {
            UIManager.HideLoading();
            Alert.Show(TranslationHelper.Translate("Msg_CW"),
            TranslationHelper.Translate("Msg_GXSB"), () =>
            {
            }, string.Empty, false);
        }
        else
        {
            string key = VersionHelper.GetXmlKeyByPath(xmlName);
            VersionData localData = LocalCache.VersionData;
            KeyValueString returnVersion = localData.InfoList.Find(v => v.Key == key);
            if (returnVersion != null)
            {
                VersionHelper.UpdateVersion(key, returnVersion.Value);
            }

            // Logger.ResetTimer and Logger.Timer(20) bracket the load-list rebuild.
            Logger.ResetTimer();
            AssetBundleManager.getInstance().GetAllLoadList(null, string.Empty, true);
            Logger.Timer(20);
            AssetBundleLoader.getInstance().scanAssetBundle();
            _isCheckUpdate = false;

            EnterGame();
        }
    }

    #endregion

    private int clickCount;
    #region 按钮处理
    /// <summary>
    /// Opens the login panel for DebugSDKTag without the _btnEnable check that the other login
    /// buttons use.
    /// </summary>
    private void OnLoginClick(GameObject go)
    {
        OpenLoginContent(true, DebugSDKTag);

    }

    private void OnQQClick(GameObject go)
    {
        if (!_btnEnable)
        {
            return;
        }
    }

    private void OnWeixinClick(GameObject go)
    {
        if (!_btnEnable)
        {
            return;
        }
        LoginGAMELUNE();
    }

    private void OnVisitorClick(GameObject go)
    {
        if (!_btnEnable)
        {
            return;
        }
        OpenLoginContent(true, ZhankaiSDKTag);
    }

    private void OnVersionClick(GameObject go)
    {
        // clickCount is compared before it is increased, so the 22nd and later clicks switch
        // logging to on-screen output.
        if (clickCount++ > 20)
        {
            Logger.Mode = LogMode.PrintOnGUI;
        }
    }

    private void OnUserCenterClick(GameObject go)
    {
        SDK.Instance.CallUserCenter();
    }
    #endregion

    #region 修复器

    /// <summary>
    /// Runs before the config loads. When the stored last-fixed version differs from the app
    /// version, including when none is stored, persistent data is deleted and one frame passes
    /// before the load list is rebuilt and the bundles rescanned. The version is saved only after
    /// that, so an interrupted repair runs again on the next launch. Otherwise only the rebuild and
    /// rescan happen. callback runs in both branches before the final frame wait.
    /// </summary>
    public IEnumerator FixData(Action callback)
    {
        string lastFixedVersion = (string)LocalStorage.Load<string>(LocalStorageType.LastFixedVersion);
        if (lastFixedVersion != LocalCache.Version)
        {
            //进行数据修复
            yield return StartCoroutine(FirstGameManager.DeletePersistentData());
            yield return null;
            AssetBundleManager.getInstance().GetAllLoadList(null, string.Empty, true);
            AssetBundleLoader.getInstance().scanAssetBundle();

            LocalStorage.Save<string>(LocalStorageType.LastFixedVersion, LocalCache.Version);
            callback();
        }
        else
        {
            AssetBundleManager.getInstance().GetAllLoadList(null, string.Empty, true);
            AssetBundleLoader.getInstance().scanAssetBundle();
            callback();
        }
        yield return null;
    }
    #endregion

    #region 通用Http请求

    /// <summary>
    /// Wraps a WWW request: a non-null error goes to onError, and otherwise the response text goes
    /// to onSuccess. Either callback may be null.
    /// </summary>
    private IEnumerator sendHttpRequest(string url, Action<string> onSuccess, Action<string> onError)
    {
        WWW www = new WWW(url);
        yield return www;
        if (www.error != null)
        {
            if (onError != null)
            {
                onError(www.error);
            }
        }
        else
        {
            if (onSuccess != null)
            {
                onSuccess(www.text);
            }
        }
    }

    /// <summary>
    /// 预加载对象池
    /// </summary>
    /// <returns></returns>
    private IEnumerator CacheObjectPoolAfterLoading()
    {
        // Waits three frames after the Tower scene load call, then loads the gamer's initial data.
        yield return null;
        yield return null;
        yield return null;
        PreLoadControl.Instance.LoadGamerInitial();
    }


    /// <summary>
    /// Trims the user name before saving. The name and token are stored per SDK tag, while UserSDK
    /// is a single value that holds the tag of the latest login.
    /// </summary>
    private void saveLoginInfoLocalToStorage(string userName, string token, string sdkTag)
    {
        LocalStorage.Save<string>(LocalStorageType.UserName, userName.Trim(), sdkTag);
        LocalStorage.Save<string>(LocalStorageType.UserToken, token, sdkTag);
        LocalStorage.Save<string>(LocalStorageType.UserSDK, sdkTag);
    }


    private void saveTempLoginInfo(string userName, string token, string sdkTag, string serverSdkTag)
    {
        // An existing entry for the tag gets the new name and token but keeps the serverSdkTag
        // from when it was first added.
        PassportInfo info = tempPassport.Find(p => p.sdkTag == sdkTag);
        if (info != null)
        {
            info.userName = userName;
            info.token = token;
        }
        else
        {
            var newInfo = new PassportInfo();
            newInfo.userName = userName;
            newInfo.token = token;
            newInfo.sdkTag = sdkTag;
            newInfo.serverSdkTag = serverSdkTag;
            info = newInfo;
            tempPassport.Add(info);
        }

    }


    /// <summary>
    /// Skips the SDK login and goes straight to the server list with the given credentials.
    /// </summary>
    private void AutoLoginGAMELUNE(string localGamerUserName, string localGamerPassword)
    {
        saveTempLoginInfo(localGamerUserName, localGamerPassword, GameLuneSDKTag, GameLuneSDKTag);
        UIManager.ShowLoading(TranslationHelper.Translate("Msg_HQFWQLBZ") + "..");
        LoadServerList(GameLuneSDKTag);
    }

    /// <summary>
    /// Starts the SDK login; LoginGameLuneSuc reads its JSON result.
    /// </summary>
    public void LoginGAMELUNE()
    {
        if (!UIManager.IsLoading)
        {
            UIManager.ShowLoading(TranslationHelper.Translate("Msg_DLZxQSH") + "..");
        }
        SDK.Instance.Login();
    }

    /// <summary>
    /// Expects JSON with openId and token. These become the temporary passport for GameLuneSDKTag,
    /// and then the server list loads.
    /// </summary>
    public void LoginGameLuneSuc(string code)
    {
        Logger.Log("gamelune login success");

        Hashtable table = (Hashtable)MiniJSON.jsonDecode(code) ?? new Hashtable();
        string id = table["openId"].ToString();
        string token = table["token"].ToString();
        UIManager.HideLoading();
        saveTempLoginInfo(id, token, GameLuneSDKTag, GameLuneSDKTag);


        UIManager.ShowLoading(TranslationHelper.Translate("Msg_HQFWQLBZ") + "..");
        LoadServerList(GameLuneSDKTag);
    }


    /// <summary>
    /// Returns to the login state: hides the last-server panel, shows the base buttons, and starts
    /// the SDK login again.
    /// </summary>
    public void OnGameLuneLogout()
    {
        OpenLastServer(false, null, string.Empty);
        OpenBaseBtn(true);
        LoginGAMELUNE();
    }
    #endregion
}
