/*
 * Drives the game's shared notification UI and opens its common pop-up panels from anywhere,
 * through static calls. It covers a loading spinner, one fixed message box, a pool of stacking
 * messages, a rotating notice banner, and content windows opened on demand. The cached objects are
 * kept in CacheManager properties, so Clear can drop them and the next call builds them again.
 * Every message prefab is parented under Root. Root builds a notice layer under the NGUI-layer
 * UIRoot the first time it is read. If that layer later loses its parent, Root starts a coroutine
 * that reattaches it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Destiny.Game;
using System.Collections;
using Destiny.Framework;

public static class UIManager
{
    /// <summary>
    /// Number of slots getScrollMessage cycles through before it wraps back to slot 0 and reuses
    /// the oldest slot.
    /// </summary>
    const int _scrollNum = 5;

    #region ///////////////////////////////////////////////////////////////LoadingPanel

    /// <summary>
    /// Set to true by ShowLoading and to false by HideLoading, so it follows the last of those two
    /// calls.
    /// </summary>
    public static bool IsLoading = false;

    /// <summary>
    /// Gates playScrollMsg so only one notice plays at a time. It is cleared by the playback
    /// completion callback or by ScrollMessageDestroy.
    /// </summary>
    public static bool IsPlayingScroll = false;

    /// <summary>
    /// Kept in CacheManager instead of a static field, so Clear can reset it together with the
    /// other cached UI references.
    /// </summary>
    static LoadingPanel _loadingPanel
    {
        get
        {
            return CacheManager.UIManager_loadingPanel;
        }
        set
        {
            CacheManager.UIManager_loadingPanel = value;
        }
    }

    /// <summary>
    /// Only drops references. No game object is destroyed, and _scrollIndex and the copy-detail,
    /// recharge and chat caches keep their values. After this call, the next Root read or message
    /// call builds fresh instances.
    /// </summary>
    public static void Clear()
    {
        _loadingPanel = null;
        _root = null;
        _NoticeLayer = null;

        //也清空信息本身的缓存
        _fixedMessage = null;
        // The scroll and auto-message lists are emptied in place, not replaced. They must already
        // exist in CacheManager.
        _scrollMessageCache.Clear();
        _scrollMessage = null;
        _autoMoveMessageCache.Clear();
    }

    #region 菊花
    public static void ShowLoading(string content = "")
    {
        IsLoading = true;
        // The panel is created under Root on first use. After that the same instance is reused.
        var loadingPanel = getLoadingPanel();
        loadingPanel.Show(content);
    }

    public static void HideLoading()
    {
        IsLoading = false;
        var loadingPanel = getLoadingPanel();
        loadingPanel.Hide();
    }

    private static GameObject getLoadingPrefab()
    {
        var loadingPrefab = CacheManager.GetCache("FirstLoad/UI/Components/Message/LoadingPanel");
        return loadingPrefab;
    }

    /// <summary>
    /// Lazy singleton. The prefab is instantiated once and parented under Root, which may itself
    /// build the notice layer first. The LoadingPanel component is then cached.
    /// </summary>
    private static LoadingPanel getLoadingPanel()
    {
        if (_loadingPanel == null)
        {
            GameObject loadingPrefab = getLoadingPrefab();
            var obj = GameObject.Instantiate(loadingPrefab);
            {
                var root = Root;
                // Assigning transform.parent keeps the world position. Resetting local position
                // and scale afterwards centres the panel at native size inside the notice root.
                obj.transform.parent = root;
                obj.transform.localPosition = new UnityEngine.Vector3(0, 0, 0);
                obj.transform.localScale = UnityEngine.Vector3.one;
            }
            _loadingPanel = obj.GetComponent<LoadingPanel>();
        }

        return _loadingPanel;
    }
    #endregion
    #endregion

    #region ///////////////////////////////////////////////////////////////MessagePanel

    static Transform _root
    {
        get
        {
            return CacheManager.UIManager_root;
        }
        set
        {
            CacheManager.UIManager_root = value;
        }
    }

    static Transform _NoticeLayer
    {
        get
        {
            return CacheManager.UIManager__NoticeLayer;
        }
        set
        {
            CacheManager.UIManager__NoticeLayer = value;
        }
    }

    /// <summary>
    /// On first read, loads the NoticeLayer prefab and adds it under the first UIRoot whose layer
    /// is Layer.NGUI. It then caches both the layer and its "NoticeUIRoot" child, and that child is
    /// what is returned.
    /// </summary>
    public static Transform Root
    {
        get
        {
            if (_root == null)
            {
				var noticeLayer = AssetBundleLoader.getInstance().GetLoadGameObject("FirstLoad/UI/Components/Message/NoticeLayer", null) as GameObject;
                GameObject parentUIRoot = null;
                UIRoot[] AllUIRoot = GameObject.FindObjectsOfType<UIRoot>();
                for (int i = 0; i < AllUIRoot.Length; i++)
                {
                    if (AllUIRoot[i].gameObject.layer == Layer.NGUI)
                    {
                        parentUIRoot = AllUIRoot[i].gameObject;
                        break;
                    }
                }

                var obj = NGUITools.AddChild(parentUIRoot, noticeLayer);

                _NoticeLayer = obj.transform;
                _root = obj.transform.Find("NoticeUIRoot");
            }
            // Checked on every read, not only on creation. If the layer has been detached, a
            // coroutine on its own NoticeLayer component reattaches it on a later frame, while
            // Root still returns the child right away.
            if (_NoticeLayer.parent == null)
            {
                _NoticeLayer.GetComponent<NoticeLayer>().StartCoroutine(AddToUIRoot(_NoticeLayer));
            }

            return _root;
        }
    }

    public static Transform NoticeLayer
    {
        get
        {
            return _NoticeLayer;
        }
    }

    /// <summary>
    /// Waits one frame before each search, so the earliest reparent happens on the next frame. The
    /// loop ends only through the break, once an NGUI-layer UIRoot is found. Until then it keeps
    /// polling every frame.
    /// </summary>
    static System.Collections.IEnumerator AddToUIRoot(Transform go)
    {
        GameObject parentUIRoot = null;
        while (go.transform.parent == null || parentUIRoot == null)
        {
            yield return null;

            var UIRoots = GameObject.FindObjectsOfType<UIRoot>().ToList();
            UIRoot root = UIRoots.Find(t => t.gameObject.layer == Layer.NGUI);
            if (root != null)
            {
                parentUIRoot = root.gameObject;
                break;
            }
        }

        // Position and scale are reset after reparenting because changing the parent keeps the
        // world transform.
        go.transform.parent = parentUIRoot.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
    }

    static GameObject getMessagePrefab()
    {
        var messagePrefab = CacheManager.GetCache("FirstLoad/UI/Components/Message/MessagePanel");
        return messagePrefab;
    }
    /// <summary>
    /// One shared FixedMessage for every ShowFixedMessage call. A new call overwrites the text of
    /// the one already showing instead of stacking.
    /// </summary>
    private static FixedMessage getFixedMessage()
    {
        if (_fixedMessage == null)
        {
            GameObject messagePrefab = getMessagePrefab();

            {
                var obj = GameObject.Instantiate(messagePrefab);
                {
                    var root = Root;
                    obj.transform.parent = root;
                    obj.transform.localPosition = Vector3.zero;
                    obj.transform.localScale = Vector3.one;
                }
                _fixedMessage = obj.GetComponent<FixedMessage>();
            }
        }
        return _fixedMessage;
    }
    /// <summary>
    /// Plain static field, so unlike the CacheManager-backed values it survives only because Clear
    /// nulls it explicitly.
    /// </summary>
    private static FixedMessage _fixedMessage;

    /// <summary>
    /// 展示固态提示
    /// </summary>
    /// <param name="message">展示内容</param>
    /// <param name="isError">是否为错误， 返回 !isError 表示可以继续逻辑， 返回 isError 表示不行</param>
    public static bool ShowFixedMessage(string message, bool isError = false)
    {
		// The return value is just the negation of isError. Showing the message does not affect
		// it.
		var fixedMessage = getFixedMessage();
		fixedMessage.SetData(message);
		return !isError;
    }

    /// <summary>
    /// Extension overload so MonoBehaviours can call this.ShowFixedMessage. The mono argument is
    /// not used.
    /// </summary>
    public static bool ShowFixedMessage(this MonoBehaviour mono, string message, bool isError = false)
    {
        return ShowFixedMessage(message, isError);
    }

    #region 滚动公告

    static List<FixedMessage> _scrollMessageCache
    {
        get
        {
            return CacheManager.MessageManager_scrollMessageCache;
        }
        set
        {
            CacheManager.MessageManager_scrollMessageCache = value;
        }
    }

    /// <summary>
    /// 提示滚动信息的管理
    /// </summary>
    static FixedMessage getScrollMessage()
    {
        // Pads the list with nulls up to the current slot, so the index below is always in range
        // even on the first call.
        while (_scrollMessageCache.Count <= _scrollIndex)
        {
            _scrollMessageCache.Add(null);
        }

        // Each slot is instantiated once, at height 400 - index * 100. Slot 0 sits at y = 400,
        // slot 2 at y = 200, and slot 4 at y = 0.
        if (_scrollMessageCache[_scrollIndex] == null)
        {
            GameObject messagePrefab = getMessagePrefab();
            {
                var obj = GameObject.Instantiate(messagePrefab);
                {
                    var root = Root;
                    obj.transform.parent = root;
                    obj.transform.localPosition = new Vector3(0, 400 - _scrollIndex * 100, 0);
                    obj.transform.localScale = Vector3.one;
                }
                _scrollMessageCache[_scrollIndex] = obj.GetComponent<FixedMessage>();
            }
        }

        FixedMessage msg = _scrollMessageCache[_scrollIndex];
        // Advance and wrap. After slot 4 is handed out, the index becomes 5 % 5 = 0, so the sixth
        // call reuses the topmost slot.
        _scrollIndex++;
        _scrollIndex = _scrollIndex % _scrollNum;

        return msg;
    }

    /// <summary>
    /// Scans from the end and leaves the index untouched while any slot still plays. The bool test
    /// on msg is false for slots that are null or destroyed.
    /// </summary>
    static void _checkScrollFinish()
    {
        for (int i = _scrollMessageCache.Count - 1; i >= 0; i--)
        {
            var msg = _scrollMessageCache[i];
            if (msg && msg.IsPlaying)
            {
                return;
            }
        }

        _scrollIndex = 0;
    }

    static int _scrollIndex = 0;

    #endregion
    #endregion

    #region 滚动公告2

    /// <summary>
    /// Held only so onComplete can stop it when no notices remain, and so Clear can drop it.
    /// </summary>
    static ScrollMessage _scrollMessage
    {
        get
        {
            return CacheManager.MessageManager__scrollMessage;
        }
        set
        {
            CacheManager.MessageManager__scrollMessage = value;
        }
    }

    /// <summary>
    /// Assigned outside this class. Every use below checks it for null first.
    /// </summary>
    public static MSGNotifyListener msgListener;

    /// <summary>
    /// Plays one notice in the system-message widget of GamerInfoContent. If a notice is already
    /// playing or that window is absent, the call returns and the notice is dropped, not queued.
    /// </summary>
    static void playScrollMsg(GameNotice notice)
    {
        //同时只允许一个公告进行滚动
        if (IsPlayingScroll)
        {
            return;
        }

        if (WindowManager.GamerInfoContent == null)
        {
            return;
        }

        GamerSystemMessage msgCpn = WindowManager.GamerInfoContent.systemMessage;
        NGUITools.SetActive(msgCpn.gameObject, true);

        // The completion callback clears the gate, hides the widget and chains to the next notice
        // through onComplete. That keeps the rotation going without outside calls.
        msgCpn.SetData(notice.Content, () =>
        {
            IsPlayingScroll = false;
            NGUITools.SetActive(msgCpn.gameObject, false);
            onComplete(notice.UniqueID);
        });

        IsPlayingScroll = true;
    }

    /// <summary>
    /// Prunes expired notices, then picks the one after the notice that just finished. With [A, B,
    /// C], finishing B gives index 1 + 1 = 2, which is C. Finishing C gives 3, which wraps to 0,
    /// which is A.
    /// </summary>
    static void onComplete(Guid noticeID)
    {
        NoticeManager.RemoveExpiredNotice();

        List<GameNotice> list = NoticeManager.GetCurrentNoticeList();
        // An empty list ends the chain. The separate scroll message is stopped if one exists.
        if (list.Count == 0)
        {
            if (_scrollMessage != null)
            {
                _scrollMessage.Stop();
            }

            return;
        }

        int index = 0;
        if (list.Count != 1)
        {
            // If the finished notice has expired and is gone, FindIndex returns -1, which becomes
            // 0, so rotation restarts from the first notice. A single remaining notice skips the
            // search and replays.
            index = list.FindIndex(m => { return m.UniqueID == noticeID; });
            index++;
            if (index >= list.Count)
            {
                index = 0;
            }
        }

        playScrollMsg(list[index]);
    }

    /// <summary>
    /// Starts the rotation from the first current notice. It does nothing when the list is empty or
    /// when playScrollMsg finds a notice already playing.
    /// </summary>
    static void _refreshNotice()
    {
        List<GameNotice> list = NoticeManager.GetCurrentNoticeList();
        if (list.Count == 0)
        {
            return;
        }

        playScrollMsg(list[0]);
    }
    #endregion

    #region 处理滚动公告播放结束

    /// <summary>
    /// Only lowers the gate so a later RefreshNotice can start playback again. It does not hide the
    /// widget or advance the rotation.
    /// </summary>
    public static void ScrollMessageDestroy()
    {
        IsPlayingScroll = false;
    }

    #endregion

    #region 刷新公告状态

    internal static void RefreshNotice()
    {
        _refreshNotice();
    }

    #endregion

    #region ///////////////////////////////////////////////////////////////MessageMessagePanel

    /// <summary>
    /// Pool of the stacking messages used by ShowMessage. Destroyed entries are pruned each time a
    /// message is fetched.
    /// </summary>
    static List<FixedMessage> _autoMoveMessageCache
    {
        get
        {
            return CacheManager.MessageManager__autoMoveMessageCache;
        }
        set
        {
            CacheManager.MessageManager__autoMoveMessageCache = value;
        }
    }

    /// <summary>
    /// 提示滚动信息的管理
    /// </summary>
    static FixedMessage getAutoMessage()
    {
        //清除已经无效的信息
        _autoMoveMessageCache.RemoveAll(c => { return c == null || c.gameObject == null; });

        // Reuses the first pooled message that is not playing. It also records the highest panel
        // depth among the playing ones, so the returned message renders above all of them.
        FixedMessage freeOne = null;
        int maxDepth = 0;
        for (int i = 0, imax = _autoMoveMessageCache.Count; i < imax; i++)
        {
            FixedMessage message = _autoMoveMessageCache[i];
            if (message.IsPlaying)
            {
                maxDepth = Math.Max(maxDepth, message.GetComponent<UIPanel>().depth);
                continue;
            }

            if (freeOne == null)
            {
                freeOne = message;
            }
        }

        // When every pooled entry is playing, the pool grows by one new instance.
        if (freeOne == null)
        {
            freeOne = createAutoMessage();
        }

        // Depth example: playing messages at 10000 and 10001 give the new one 10002. With none
        // playing, or only depth-0 ones, the depth resets to 10000.
        if (maxDepth > 0)
        {
            freeOne.GetComponent<UIPanel>().depth = maxDepth + 1;
        }
        else
        {
            freeOne.GetComponent<UIPanel>().depth = 10000;
        }

        return freeOne;
    }

    /// <summary>
    /// Creates a centred message under Root and registers it in the pool, so later getAutoMessage
    /// calls can reuse it.
    /// </summary>
    static FixedMessage createAutoMessage()
    {
        GameObject messagePrefab = getMessagePrefab();
        {
            var obj = GameObject.Instantiate(messagePrefab);
            {
                var root = Root;
                obj.transform.parent = root;
                obj.transform.localPosition = new Vector3(0, 0, 0);
                obj.transform.localScale = Vector3.one;
            }

            var mag = obj.GetComponent<FixedMessage>();
            _autoMoveMessageCache.Add(mag);
            return mag;
        }
    }

    /// <summary>
    /// 展示提示
    /// </summary>
    /// <param name="message">展示内容，已经有对应的模板(翻译)</param>
    /// <param name="isError">是否为错误， 返回 !isError 表示可以继续逻辑， 返回 isError 表示不行</param>
    public static bool ShowTransMessage(string message, bool isError = false)
    {
        // Looks up the translation for the key first, then shows it as a normal stacking message.
        return ShowMessage(TranslationHelper.Translate(message), isError);
    }

    public static bool ShowTransMessage(this MonoBehaviour mono, string message, bool isError = false)
    {
        return ShowMessage(mono, TranslationHelper.Translate(message), isError);
    }

    /// <summary>
    /// 展示提示
    /// </summary>
    /// <param name="message">展示内容</param>
    /// <param name="isError">是否为错误， 返回 !isError 表示可以继续逻辑， 返回 isError 表示不行</param>
    public static bool ShowMessage(string message, bool isError = false)
    {
		var data = getAutoMessage();
		// Marked playing before its text is set, so any later fetch skips it and stacks above it.
		// IsPlaying is not cleared by this method.
		data.IsPlaying = true;
		data.SetData(message);

		return !isError;
    }

    /// <summary>
    /// Extension form that ignores mono and delegates to the static overload.
    /// </summary>
    public static bool ShowMessage(this MonoBehaviour mono, string message, bool isError = false)
    {
        return ShowMessage(message, isError);
    }

    /// <summary>
    /// Refuses to open while either a gold or an energy purchase window exists in the scene.
    /// BuyGoldCtx is not cached, so each read calls CreateContent.
    /// </summary>
    public static void OpenBuyGold()
    {
        if (HasBuyGoldOrBuyEnergy())
        {
            return;
        }

        BuyGoldCtx.RenewData();
    }

    public static void OpenBuyEnergy()
    {
        if (HasBuyGoldOrBuyEnergy())
        {
            return;
        }

        BuyEnergyCtx.InitData();
    }

    /// <summary>
    /// Opens only when no DescContent is found in the scene, so repeated calls do not stack
    /// description windows.
    /// </summary>
    public static void OpenDescContent(string title, string desc, string breaf = "")
    {
        if (UnityEngine.GameObject.FindObjectOfType<DescContent>() != null)
        {
            return;
        }
        DescCtx.SetData(title, desc, breaf);
    }

    /// <summary>
    /// Players without a guild get a translated notice instead. A donate window that already exists
    /// blocks a second one.
    /// </summary>
    public static void OpenDonateContent()
    {
        var source = LocalCache.Gamer;
        if (!source.GuildData.HasGuild)
        {
            ShowTransMessage("Msg_NotInGuild");
            return;
        }
        if (GuildDonateContent.HasCreate)
        {
            return;
        }
        DonateContent.Show();
    }

    #endregion

    #region 打开查看他人数据详情

    public static void OpenOtherGamerDetail(object data)
    {
        OtherGamerDetail.Show(data);
    }

    public static void OpenGamerDetail(object data)
    {
        SocialGamerDetailContent.Show(data);
    }

    public static void OpenOtherEquipDetail(Hero hero, Equip equip)
    {
        OtherHeroEquipDetailContent.RefreshDisplay(hero, equip);
    }

    #endregion

    #region 显示物品来源信息

    /// <summary>
    /// 根据物品显示所有来源信息
    /// </summary>
    /// <param name="requireItem"></param>
    public static void OpenMaterialFromList(Item requireItem)
    {
        // All four material and equipment source openers share this IsDisplay guard, so the
        // equipment list is also blocked while the material list is showing.
        if (MaterialFromListContent.IsDisplay)
        {
            return;
        }

        MaterialFromList.RenewData(requireItem, false);
    }

    /// <summary>
    /// 根据武将装备显示武将装备来源
    /// </summary>
    /// <param name="hero"></param>
    /// <param name="equip"></param>
    public static void OpenEquiplFromList(Hero hero, Equip equip)
    {
        if (MaterialFromListContent.IsDisplay)
        {
            return;
        }

        EquipFromList.RenewData(hero, equip);
    }

    /// <summary>
    /// 根据物品显示所有来源信息
    /// </summary>
    /// <param name="requireItem"></param>
    public static void OpenMaterialFromList(MaterialItem requireItem, bool needProgress = true)
    {
        if (MaterialFromListContent.IsDisplay)
        {
            return;
        }

        MaterialFromList.RenewData(requireItem, needProgress);
    }

    /// <summary>
    /// 根据物品显示所有来源信息
    /// </summary>
    /// <param name="requireValue"></param>
    public static void OpenMaterialFromList(GameValue requireValue, RedirectionType type, string desc = "", bool needProgress = true)
    {
        if (MaterialFromListContent.IsDisplay)
        {
            return;
        }

        MaterialFromList.RenewData(requireValue, type, desc, needProgress);
    }

    #endregion

    #region 显示系统开启信息

    /// <summary>
    /// Opens the system-open dialog and records the source's system type with LoadManager.
    /// </summary>
    public static void ShowSystemOpen(SystemLockSource source, string desc)
    {
        GameEvent evt = new GameEvent();
        evt.addArgs(source);
        evt.addArgs(desc);
        SystemOpenCtx.RenewData(source, desc);

        LoadManager.SetFirstSystemType(source.Type);
    }

    #endregion

    #region 显示副本信息

    public static void ShowCopyDetail(int copyID)
    {
        // The cached detail window is activated before RenewData, so the refresh runs on an active
        // object.
        UnityHelper.SetGOActive(CopyDetailCtx, true);
        CopyDetailCtx.RenewData(copyID);
    }

    #endregion

    #region 打开充值
    public static void OpenRMBShop()
    {
        // Recharge counts as open only when IsChargeOpen is at least 1. Otherwise a translated
        // notice is shown and no window opens.
        bool chargeOpen = GlobalVar.IsChargeOpen >= 1;
        if (chargeOpen == false)
        {
            ShowTransMessage("Msg_ChargeSystemNotOpen");
            return;
        }

        // A locked BuyRMB system stops the call before the recharge window is touched.
        if (SystemLockHelper.IsSystemLock(SystemType.BuyRMB, true))
        {
            return;
        }

        UnityHelper.SetGOActive(RechargeCtx, true);
        RechargeCtx.Init();
    }

    #endregion

    #region 其它

    /// <summary>
    /// Scene-wide search for either purchase window, used by both purchase openers to prevent a
    /// second dialog.
    /// </summary>
    public static bool HasBuyGoldOrBuyEnergy()
    {
        if (GameObject.FindObjectOfType<BuyGoldContent>() != null ||
            GameObject.FindObjectOfType<BuyEnergyContent>() != null)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Despite the name, closes only the one content passed in. Null is ignored.
    /// </summary>
    public static void CloseAllUI(EffectAnimator uiContent)
    {
        if (uiContent != null)
        {
            uiContent.Close();
        }
    }

    /// <summary>
    /// True only when a listener is set and reports pending effects.
    /// </summary>
    public static bool HasMsgToNotify()
    {
        if (msgListener != null && msgListener.HasEffects)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Clears the listener's pending effects list in place. Without a listener, nothing happens.
    /// </summary>
    public static void RemoveAllMsgNotify()
    {
        if (msgListener != null)
        {
            msgListener.listEffects.Clear();
        }
    }

    #endregion

    #region 所有UI

    #region 获得根容器

    /// <summary>
    /// Returns the first registered UIRoot on the NGUI layer, or null. Unlike Root, it never
    /// creates anything and never waits.
    /// </summary>
    public static Transform transRoot
    {
        get
        {
            Transform ret = null;
            var uiroots = UIRoot.list;
            for (int i = 0; i < uiroots.Count; i++)
            {
                if (uiroots[i].gameObject.layer != Layer.NGUI)
                {
                    continue;
                }

                ret = uiroots[i].transform;
                break;
            }

            return ret;
        }
    }

    #endregion

    #region 获得元宝详情

    /// <summary>
    /// This getter, like the others up to SystemOpenCtx, keeps no reference and calls CreateContent
    /// with transRoot as parent on every read.
    /// </summary>
    public static BuyGoldContent BuyGoldCtx
    {
        get
        {
            return UnityHelper.CreateContent<BuyGoldContent>(AssetBundleLoader.getInstance(), "UI/Components/Activity/BuyGoldContent", transRoot);
        }
    }

    #endregion

    #region 获得体力详情

    public static BuyEnergyContent BuyEnergyCtx
    {
        get
        {
            return UnityHelper.CreateContent<BuyEnergyContent>(AssetBundleLoader.getInstance(), "UI/Components/Activity/BuyEnergyContent", transRoot);
        }
    }

    #endregion

    #region 获得说明详情

    public static DescContent DescCtx
    {
        get
        {
            return UnityHelper.CreateContent<DescContent>(AssetBundleLoader.getInstance(), "UI/Components/Common/DescContent", transRoot);
        }
    }

    #endregion

    #region 获得捐献详情

    public static GuildDonateContent DonateContent
    {
        get
        {
            return UnityHelper.CreateContent<GuildDonateContent>(AssetBundleLoader.getInstance(), "UI/Components/Guild/GuildDonateContent", transRoot);
        }
    }

    #endregion

    #region 社交他人信息详情

    public static SocialGamerDetailContent SocialGamerDetailContent
    {
        get
        {
            return UnityHelper.CreateContent<SocialGamerDetailContent>(AssetBundleLoader.getInstance(), "UI/Components/Social/SocialGamerDetailContent", transRoot);
        }
    }

    #endregion

    #region 其他武将装备详情

    public static OtherHeroEquipDetailContent OtherHeroEquipDetailContent
    {
        get
        {
            return UnityHelper.CreateContent<OtherHeroEquipDetailContent>(AssetBundleLoader.getInstance(), "UI/Components/Hero/OtherHeroEquipDetailContent", transRoot);
        }
    }

    #endregion

    #region 其它玩家信息(含竞技场)

    public static OtherPlayerContent OtherGamerDetail
    {
        get
        {
            return UnityHelper.CreateContent<OtherPlayerContent>(AssetBundleLoader.getInstance(), "UI/Components/Social/OtherPlayerContent", transRoot);
        }
    }

    #endregion

    #region 显示物品来源详细情况

    public static MaterialFromListContent MaterialFromList
    {
        get
        {
            return UnityHelper.CreateContent<MaterialFromListContent>(AssetBundleLoader.getInstance(), "UI/Components/Package/MaterialFromListContent", transRoot);
        }
    }

    public static EquipFromListContent EquipFromList
    {
        get
        {
            return UnityHelper.CreateContent<EquipFromListContent>(AssetBundleLoader.getInstance(), "UI/Components/Package/EquipFromListContent", transRoot);
        }
    }

    #endregion

    #region 系统开启对话框

    public static SystemOpenContent SystemOpenCtx
    {
        get
        {
            return UnityHelper.CreateContent<SystemOpenContent>(AssetBundleLoader.getInstance(), "UI/Components/Common/SystemOpenContent", transRoot);
        }
    }

    #endregion

    #region 副本信息

    /// <summary>
    /// Backing store in CacheManager for the only content window here that also has a public
    /// setter.
    /// </summary>
    static CopyDetailContent _copyDetail
    {
        get
        {
            return CacheManager.UIManager__copyDetail;
        }
        set
        {
            CacheManager.UIManager__copyDetail = value;
        }
    }

    /// <summary>
    /// Creates the window on first read and returns the cached one afterwards. The setter lets
    /// callers replace the cached instance or set it to null to force recreation.
    /// </summary>
    public static CopyDetailContent CopyDetailCtx
    {
        get
        {
            if (_copyDetail == null)
            {
                _copyDetail = UnityHelper.CreateContent<CopyDetailContent>(AssetBundleLoader.getInstance(), "UI/Components/Copy/CopyDetailContent", transRoot);
            }

            return _copyDetail;
        }
        set
        {
            _copyDetail = value;
        }
    }
    #endregion
    #region 充值

    static RechargeContent _rechargeCtx
    {
        get
        {
            return CacheManager.UIManager__rechargeCtx;
        }
        set
        {
            CacheManager.UIManager__rechargeCtx = value;
        }
    }

    /// <summary>
    /// Same lazy caching as CopyDetailCtx, but with no setter, so only Clear-level resets in
    /// CacheManager can drop it.
    /// </summary>
    public static RechargeContent RechargeCtx
    {
        get
        {
            if (_rechargeCtx == null)
            {
                _rechargeCtx = UnityHelper.CreateContent<RechargeContent>(AssetBundleLoader.getInstance(), "UI/Components/Activity/RechargeContent", transRoot);
            }

            return _rechargeCtx;
        }
    }
    #endregion

    #endregion

    #region 聊天相关

    /// <summary>
    /// vars is positional: [0] a channel string, [1] a size flag (skipped when null), [2] a
    /// GamerSimpleDisplay target. Chat.param is replaced only when at least one argument is given.
    /// Otherwise the previous parameters stay, and a wrong type throws an invalid cast.
    /// </summary>
    public static void OpenChat(Transform parent, params object[] vars)
    {
        //预设参数
        string channel = GlobalVar.ChannelWorld;

        GamerSimpleDisplay data = null;

        if (vars.Length > 0)
        {
            Chat.param = new OpenParam();
            Chat.param.channel = (string)vars[0];
        }

        if (vars.Length > 1 && vars[1] != null)
        {
            Chat.param.size = (bool)vars[1];
        }

        if (vars.Length > 2)
        {
            data = (GamerSimpleDisplay)vars[2];
            Chat.param.target = data;
        }

        // The chat is activated and reparented only when a parent is given. Otherwise only the
        // parameters are updated.
        if (parent != null)
        {
            UnityHelper.SetGOActive(chat, true);

            chat.transform.parent = parent;
        }
    }

    static Chat _chatInstance
    {
        get
        {
            return CacheManager.UIManager__chatInstance;
        }
        set
        {
            CacheManager.UIManager__chatInstance = value;
        }
    }

    /// <summary>
    /// Prefers the chat component of an open Chat window. If there is none, it falls back to a
    /// cached instance, which is rebuilt under transRoot when it is null or its object has been
    /// destroyed.
    /// </summary>
    public static Chat chat
    {
        get
        {
            if (WindowManager.IsWindowOpened(WindowType.Chat))
            {
                return WindowManager._GetOpenedWindow(WindowType.Chat).GetComponent<Chat>();
            }

            if (_chatInstance == null || _chatInstance.gameObject == null)
            {
                _chatInstance = UnityHelper.CreateContent<Chat>(AssetBundleLoader.getInstance(), "UI/Components/Chat2/ChatWindow", transRoot);
            }

            return _chatInstance;
        }
    }

    #endregion
}
