/*
 * Builds a screenshot for game achievements and hands it to the Android side through a Java
 * MainActivity instance. Share hides earlier panels and fills the panel for the share type. It
 * then starts CaptureCamera, which shows the share UI root, renders its camera into a 750x1334
 * JPEG in persistent storage, and passes the file path to the Java share call. The callbacks
 * HandleResult, ShareSuccess and ShareFail take string results and either send a ShareSuccess
 * request or show a message. Panels and the UI root are loaded from asset bundles on first use and
 * then reused.
 */
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;
using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using System.Collections.Generic;


public class ShareManager : MonoBehaviour
{

    public static string qrcodeurl = "http://qrcode.example/t8/index.html";

    /// <summary>
    /// Java handles set in Start. jo is MainActivity's static Instance, and every Java share call
    /// in this class goes through it.
    /// </summary>
    AndroidJavaClass jc;

    AndroidJavaObject jo;

    /// <summary>
    /// The singleton is stored in CacheManager rather than in a static field here; Start assigns
    /// it.
    /// </summary>
    static public ShareManager _Instance
    {
        get
        {
            return CacheManager.ShareManager__Instance;
        }

        set
        {
            CacheManager.ShareManager__Instance = value;
        }
    }
    static public ShareManager Instance
    {
        get { return ShareManager._Instance; }
    }

    #region FB api

    [DllImport("__Internal", EntryPoint = "shareFB")]
    extern static private void shareFB(string link, string title, string content, string imageFile);

    [DllImport("__Internal", EntryPoint = "shareCodeFB")]
    extern static private void shareCodeFB(string code);

    #endregion

    string title = string.Empty;

    /// <summary>
    /// Share sets this for hero and fashion shares and clearDisplay resets it, so other share types
    /// send empty text.
    /// </summary>
    string content = string.Empty;

    void Start()
    {
        // Keeps the manager and its Java handles alive across scene loads.
        DontDestroyOnLoad(this.gameObject);
        _Instance = this;
        jc = new AndroidJavaClass("com.midatia.destiny.MainActivity");
        jo = jc.GetStatic<AndroidJavaObject>("Instance");
    }

    public void ShareInviteCode(string code)
    {
        // These locals shadow the title and content fields; only the code is passed to the Java
        // side.
        var title = TranslationHelper.Translate("Game_Name");

        var content = string.Format(TranslationHelper.Translate("Msg_Share_Code"), code);

        var imageURL = "http://i.imgur.com/CqweOYm.jpg";

        string url = "http://share.example/index/cdkey?cdkey=" + code;

        Debug.Log(title + "" + content + "" + imageURL);

        jo.Call("shareCode", new object[] { code });
    }

    /// <summary>
    /// vars must hold two boxed ints in the order each case expects; for example, GainHero takes
    /// (heroID, starLevel), and a non-int value fails the unboxing casts. If a hero or fashion
    /// source is not found, the method returns before any capture starts. Every other path ends in
    /// CaptureCamera.
    /// </summary>
    public void Share(ShareType type, params object[] vars)
    {
        // Hides the panels first, so only the panel for this share shows in the capture.
        clearDisplay();
        switch (type)
        {
            case ShareType.GainHero:
                {
                    var heroID = (int)CollectionHelper.Get<object>(vars, 0);

                    var starLevel = (int)CollectionHelper.Get<object>(vars, 1);

                    var source = SourceCache<HeroSource>.GetSource(heroID);

                    if (null == source)
                    {
                        return;
                    }

                    content = string.Format(TranslationHelper.Translate("Msg_Share_GainHero_Text"), source.Name);

                    shareGainHero(heroID, starLevel);
                }
                break;
            case ShareType.BeatBoss:
                {
                    var sourceID = (int)CollectionHelper.Get<object>(vars, 0);

                    var time = (int)CollectionHelper.Get<object>(vars, 1);

                    shareBoss(sourceID, time);
                }
                break;
            case ShareType.PassCopyTreasure:
                {
                    var copyID = (int)CollectionHelper.Get<object>(vars, 0);

                    var star = (int)CollectionHelper.Get<object>(vars, 1);

                    shareTreasure(copyID, star);
                }
                break;
            case ShareType.PassMiJing:
                {
                    var MiJingID = (int)CollectionHelper.Get<object>(vars, 0);

                    var score = (int)CollectionHelper.Get<object>(vars, 1);

                    shareMiJing(MiJingID, score);
                }
                break;

            case ShareType.Fashion:
                {
                    var heroSourceId = (int)CollectionHelper.Get<object>(vars, 0);
                    var fashionSourceId = (int)CollectionHelper.Get<object>(vars, 1);

                    var source = SourceCache<FashionSource>.GetSource(fashionSourceId);

                    if (null == source)
                    {
                        return;
                    }

                    content = string.Format(TranslationHelper.Translate("Msg_Share_GainFashion_Text"), source.Name);

                    shareFashion(heroSourceId, fashionSourceId);
                }
                break;
        }
        StartCoroutine(CaptureCamera());
    }

    /// <summary>
    /// Hides only panels that already exist. The null checks on the fields keep the getters from
    /// creating panels just to hide them.
    /// </summary>
    private void clearDisplay()
    {
        content = string.Empty;
        if (null != _passCopyPanel)
        {
            UnityHelper.SetGOActive(_passCopyPanel, false);
        }
        if (null != _beatBossPanel)
        {
            UnityHelper.SetGOActive(_beatBossPanel, false);
        }
        if (null != _gainHeroPanel)
        {
            UnityHelper.SetGOActive(_gainHeroPanel, false);
        }

        if (null != _passMiJingPanel)
        {
            UnityHelper.SetGOActive(_passMiJingPanel, false);
        }

    }

    /// <summary>
    /// Fashion shares reuse the hero panel and switch it over with SetFashionId.
    /// </summary>
    private void shareFashion(int heroId, int fashionId)
    {
        UnityHelper.SetGOActive(GainHeroPanel, true);
        GainHeroPanel.SetFashionId(heroId, fashionId);
    }

    private void shareMiJing(int mijingID, int score)
    {
        UnityHelper.SetGOActive(PassMiJingPanel, true);
        PassMiJingPanel.RenewData(mijingID, score);
    }

    private void shareBoss(int sourceId, int time)
    {
        UnityHelper.SetGOActive(BeatBossPanel, true);
        BeatBossPanel.RenewData(sourceId, time);
    }
    private void shareTreasure(int copyID, int star)
    {
        UnityHelper.SetGOActive(PassCopyPanel, true);
        PassCopyPanel.RenewData(copyID, star);
    }

    private void shareGainHero(int heroID, int starLevel)
    {
        UnityHelper.SetGOActive(GainHeroPanel, true);
        GainHeroPanel.SetHeroId(heroID);
    }


    void Update()
    {
    }

    #region 截图

    /// <summary>
    /// Shows the root and waits 0.25 s before rendering, then writes the JPEG and finally hides the
    /// root again.
    /// </summary>
    IEnumerator CaptureCamera()
    {
        UnityHelper.SetGOActive(ShareUIRoot, true);

        yield return new WaitForSeconds(0.25f);
    
        Camera mCamera = ShareUIRoot.UICamera;

        // The capture size is fixed at 750x1334 pixels whatever the screen size, and both the
        // render texture and the readback texture use it.
        Rect mRect = new Rect(0, 0, 750f, 1334f);

        var mFileName = Application.persistentDataPath + "/Screenshot.jpg";
        RenderTexture mRender = new RenderTexture((int)mRect.width, (int)mRect.height, 0);
        // The camera renders into the off-screen texture. ReadPixels copies from
        // RenderTexture.active, so that must be set before reading. Both are reset afterwards so
        // the camera draws to the screen again.
        mCamera.targetTexture = mRender;
        mCamera.Render();

        RenderTexture.active = mRender;
        Texture2D mTexture = new Texture2D((int)mRect.width, (int)mRect.height, TextureFormat.RGB24, true);
        mTexture.ReadPixels(mRect, 0, 0);
        mTexture.Apply();
        byte[] bytes = mTexture.EncodeToJPG();
        mCamera.targetTexture = null;
        RenderTexture.active = null;
        Destroy(mRender);

        // Any earlier screenshot at this path is replaced, so only the latest capture is kept.
        if (File.Exists(mFileName))
        {
            File.Delete(mFileName);
        }

        File.WriteAllBytes(mFileName, bytes);

        yield return 0;

        // Exceptions from the Java call are caught and logged, so the UI root is still hidden
        // below.
        try
        {
            string url = string.Empty;
            ShareImage(1, title, content, url, mFileName);
        }
        catch (Exception e) 
        {
            Logger.Log(e.ToString());
        }

		UnityHelper.SetGOActive(ShareUIRoot,false);
    }


    /// <summary>
    /// Calls the Java share method with a fixed link, the title, the text and the image file path.
    /// </summary>
    public void ShareImage(int type, string title, string content, string shareURL, string imagePath)
    {
        jo.Call("share", new object[] { "http://share.example", title, content, imagePath });
    }



    /// <summary>
    /// "1" sends a ShareSuccess request and "0" shows a failure message; any other string is
    /// ignored.
    /// </summary>
    public void HandleResult(string result)
    {
        if (result == "1")
        {
            ClientHelper.SendRequest(this, GameRequestType.ShareSuccess);
        }
        else if(result == "0")
        {
            UIManager.ShowMessage(TranslationHelper.Translate("Msg_Share_Fail"), false);
        }
    }

    public void ShareSuccess(string code)
    {
        UnityHelper.SetGOActive(ShareConfirmPanel, false);

        var rewardHistoryList = LocalCache.Gamer.RewardHistoryList;
        // A ShareSuccess request is sent only if the gamer has no reward-history entry for the
        // share reward with DailyNumber above zero.
        var have = CollectionHelper.Has(rewardHistoryList, t => t.RewardID == LocalCache.WeiXinShareRewardID && t.DailyNumber > 0);
        if (!have)
        {
            ClientHelper.SendRequest(this, GameRequestType.ShareSuccess);
        }
    }

    public void ShareFail()
    {
        Logger.Log("http share fail  " );
        UIManager.ShowTransMessage("Msg_FXSB", false);
    }

    #endregion

    #region 对象

    private ShareUIRoot _uiRoot;
    /// <summary>
    /// Created from the asset bundle on first access and placed at a fixed local position; later
    /// calls reuse it.
    /// </summary>
    public ShareUIRoot ShareUIRoot
    {
        get
        {
            if (null == _uiRoot)
            {
                var go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Share/ShareUIRoot", 0, 0, 0);
                var tras = go.transform;
                tras.transform.localPosition = new Vector3(1.24f, 1.999f, 0);
                _uiRoot = tras.GetComponent<ShareUIRoot>();
            }

            return _uiRoot;
        }
    }

    /// <summary>
    /// Returns the transform of the first UIRoot on the NGUI layer, or null if there is none.
    /// </summary>
    public Transform transRoot
    {
        get
        {
            Transform trans = null;

            List<UIRoot> list = UIRoot.list;

            for (int i = 0; i < list.Count; i++)
            {
                if (CollectionHelper.Get(list, i).gameObject.layer != Layer.NGUI)
                {
                    continue;
                }

                trans = CollectionHelper.Get(list, i).transform;

                break;
            }

            return trans;
        }
    }

    #region 弹窗
    private WeiXinShareConfirmPanel _confirmPanel;
    /// <summary>
    /// 分享确认弹窗
    /// </summary>
    private WeiXinShareConfirmPanel ShareConfirmPanel
    {
        get
        {
            if (null == _confirmPanel)
            {
                // The confirmation panel goes under the NGUI root. The capture panels below go
                // under ShareUIRoot, so they appear in the screenshot.
                _confirmPanel = UnityHelper.CreateContent<WeiXinShareConfirmPanel>(AssetBundleLoader.getInstance(), "UI/Components/Share/WeiXinShareConfirmPanel", transRoot);
            }

            return _confirmPanel;
        }
    }

    #endregion

    #region 截图
    private ShareBeatBossPanel _beatBossPanel;
    /// <summary>
    /// 击败boss
    /// </summary>
    private ShareBeatBossPanel BeatBossPanel
    {
        get
        {
            if (null == _beatBossPanel)
            {
                _beatBossPanel = UnityHelper.CreateContent<ShareBeatBossPanel>(AssetBundleLoader.getInstance(), "UI/Components/Share/ShareBeatBossPanel", ShareUIRoot.transform);
            }

            return _beatBossPanel;
        }
    }

    private ShareGainHeroOrFashionPanel _gainHeroPanel;

    private ShareGainHeroOrFashionPanel GainHeroPanel
    {
        get
        {
            if (null == _gainHeroPanel)
            {
                _gainHeroPanel = UnityHelper.CreateContent<ShareGainHeroOrFashionPanel>(AssetBundleLoader.getInstance(), 
                    "UI/Components/Share/ShareGainHeroOrFashionPanel", ShareUIRoot.transform);
            }

            return _gainHeroPanel;
        }
    }

    private SharePassCopyTreasurePanel _passCopyPanel;
    private SharePassCopyTreasurePanel PassCopyPanel
    {
        get
        {
            if (null == _passCopyPanel)
            {
                _passCopyPanel = UnityHelper.CreateContent<SharePassCopyTreasurePanel>(AssetBundleLoader.getInstance(), 
                    "UI/Components/Share/SharePassCopyTreasurePanel", ShareUIRoot.transform);
            }

            return _passCopyPanel;
        }
    }

    private SharePassMijingPanel _passMiJingPanel;

    private SharePassMijingPanel PassMiJingPanel
    {
        get
        {
            if (null == _passMiJingPanel)
            {
                _passMiJingPanel = UnityHelper.CreateContent<SharePassMijingPanel>(AssetBundleLoader.getInstance(),
                    "UI/Components/Share/SharePassMijingPanel", ShareUIRoot.transform);
            }

            return _passMiJingPanel;
        }
    }
    #endregion

    #endregion
}
