/*
 * Shows a detail panel for another player: avatar, name, level, experience bar, guild info, a row
 * of formation hero icons and a slogan, plus buttons to add a friend, challenge, whisper or toggle
 * chat blocking. Show takes the player ID from whichever display object it is given and fills the
 * panel from the licence cached in ChatCache. The guild path fills from a guild display and
 * requests the hero lineup when the local table has none. The shared _curGamerID ties asynchronous
 * replies to the player on screen, and the observer callbacks, bound only while enabled, ignore or
 * re-read data for that ID. Hero icons are created lazily under the HeroRootList slots and reused
 * across refreshes.
 */
using Destiny.Core;
using Destiny.Framework;
using Destiny.Game;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Awake, OnEnable and OnDisable override EffectAnimator and call the base versions first.
/// </summary>
public class SocialGamerDetailContent : EffectAnimator
{
    #region Fields

    /// <summary>
    /// Set through SetController; OnChallengeClick sends the friend PvP invite through it, so it
    /// must be set before a challenge is confirmed.
    /// </summary>
    private SocialWindowController _socialWindowController;

    /// <summary>
    /// Static, so every instance shares one value; Awake resets it to false.
    /// </summary>
    public static bool IsDisplay;

    /// <summary>
    /// Slot i hosts hero icon i and is also the click target for it; the ButtonBase on a slot
    /// carries the IntValue that OnFormationHeroClick uses to pick the hero from mListHero.
    /// </summary>
    public List<Transform> HeroRootList = new List<Transform>(); // 阵容英雄节点
    public GamerAvatarIcon HeadIcon;
    public ProgressBar ExpBar;
    public UILabel SloganLabel;
    public UILabel GuildNameLabel;
    public UISprite GuildIconSprite;
    public UILabel GuildTitleLabel;
    public UILabel GuildLevelLabel;
    public UILabel NameLabel;
    public UILabel LevelLabel;
    public ButtonBase AddFriendBtn;
    public ButtonBase ChatBtn;
    public ButtonBase ChatDisableBtn;
    public ButtonBase SendMessageBtn;

    [HideInInspector]
    private string _curGamerID;
    /// <summary>
    /// Rebuilt on every refresh; used as the whisper target and as the entry added to the
    /// blacklist.
    /// </summary>
    private GamerSimpleDisplay gamerSimpleDisplay;

    /// <summary>
    /// Indexed in step with HeroRootList; an entry stays empty until _getHeroItem first needs that
    /// slot.
    /// </summary>
    private List<HeroContentItem> list_heroItem = new List<HeroContentItem>(); // 缓存英雄对象
    private GamerHeroDetailContent _heroDetail;

    /// <summary>
    /// The list last passed to RenewHeroListAndSlogan, kept so a click on a hero slot can find the
    /// matching hero.
    /// </summary>
    private List<HeroDisplay> mListHero = new List<HeroDisplay>();
    #endregion

    #region View
    /// <summary>
    /// Created on first access as a child of this panel and reused afterwards; only
    /// OnHeroDetailRenew opens it.
    /// </summary>
    private GamerHeroDetailContent GamerHeroDetail
    {
        get
        {
            if (_heroDetail == null)
            {
                _heroDetail = UnityHelper.CreateContent<GamerHeroDetailContent>(this, "UI/Components/VentureLicence/GamerHeroDetailContent", transform);
            }

            return _heroDetail;
        }
    }
    #endregion

    /// <summary>
    /// Each button handler is wired only when its reference is assigned, so prefabs can omit
    /// buttons. RenewData later replaces the add-friend handler.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        IsDisplay = false;
        if (AddFriendBtn != null)
        {
            UIEventListener.Get(AddFriendBtn.gameObject).onClick = OnAddFriendClick;
        }
        if (SendMessageBtn != null)
        {
            UIEventListener.Get(SendMessageBtn.gameObject).onClick = OnSendMessageClick;
        }
        if (ChatBtn != null)
        {
            UIEventListener.Get(ChatBtn.gameObject).onClick = OnChatBtnClick;
        }
        if (ChatDisableBtn != null)
        {
            UIEventListener.Get(ChatDisableBtn.gameObject).onClick = OnChatDisableBtnClick;
        }

        // Every hero slot shares one click handler; the handler tells the slots apart by the
        // button's IntValue.
        var count = HeroRootList.Count;
        for (int i = 0; i < count; i++)
        {
            UIEventListener.Get(HeroRootList.Get<Transform>(i).gameObject).onClick = OnFormationHeroClick;
        }
    }

    #region Lift circle

    /// <summary>
    /// Binding here means the Observer methods below get events only while the panel is enabled.
    /// </summary>
    protected override void OnEnable()
    {
        base.OnEnable();
        /// 开启监听
        ClientNotifier.GetInstance().Bind(this);
    }

    protected override void OnDisable()
    {
        // Unbinding on disable keeps replies that arrive while the panel is hidden from redrawing
        // it.
        base.OnDisable();
        /// 关闭监听
        ClientNotifier.GetInstance().Unbind(this);
    }
    #endregion

    #region Deal with data

    public void SetController(SocialWindowController controller)
    {
        _socialWindowController = controller;
    }

    /// <summary>
    /// A friend gets the challenge button; anyone else gets the add-friend button.
    /// </summary>
    public void OpenFriendDetailContent(SocialGamer socialGamer)
    {
        var isFriend = SocialHelper.IsFriend(LocalCache.Gamer, socialGamer.GamerID.ToString());
        this.RenewData(socialGamer, !isFriend);
    }

    /// <summary>
    /// 显示有传ID
    /// </summary>
    /// <param name="data"></param>
    public void Show(object data)
    {
        // Dispatches on runtime type. Ladder_UI holds its ID as a string, so new Guid throws
        // FormatException if it is not a valid Guid. Any type not listed, other than a Guid, is
        // ignored.
        if (data is GuildGamerDisplay)
        {
            renewGamer(((GuildGamerDisplay)data).GamerID);
            return;
        }
        else if (data is GamerSimpleDisplay)
        {
            renewGamer(((GamerSimpleDisplay)data).GamerID);
            return;
        }
        else if (data is Ladder_UI)
        {
            renewGamer(new System.Guid(((Ladder_UI)data).GamerID));
            return;
        }
        else if (data is ArenaGamerDisplay)
        {
            // The cached licence is applied first, then renewData redraws from the arena data, so
            // the arena fields win where both set a label.
            renewGamer(((ArenaGamerDisplay)data).GamerID);
            renewData(((ArenaGamerDisplay)data));
            return;
        }

        if (data is Guid)
        {
            renewGamer((Guid)data);
            return;
        }
    }

    /// <summary>
    /// _curGamerID is updated even when no licence is cached. The panel then keeps its old content
    /// until OnGamerLicenceDisplayQuery fires and re-reads the cache under the new ID.
    /// </summary>
    private void renewGamer(Guid gamerID)
    {
        _curGamerID = gamerID.ToString();
        var gamerLicence = ChatCache.Instance.GetGamerLicence(_curGamerID);
        var canAddFriend = SocialHelper.CanAddFriend(_curGamerID);
        if (gamerLicence != null)
        {
            this.RenewData(gamerLicence.SocialGamer, canAddFriend);
            this.RenewHeroListAndSlogan(_curGamerID, gamerLicence.ListHeroDisplay, gamerLicence.Slogan);
        }
    }

    /// <summary>
    /// Same steps as renewGamer, starting from a display object, with an early return on null.
    /// </summary>
    private void renewData(GamerSimpleDisplay display)
    {
        if (display == null) return;
        _curGamerID = display.GamerID.ToString();
        var gamerLicence = ChatCache.Instance.GetGamerLicence(_curGamerID);
        var canAddFriend = SocialHelper.CanAddFriend(_curGamerID);
        if (gamerLicence != null)
        {
            this.RenewData(gamerLicence.SocialGamer, canAddFriend);
            this.RenewHeroListAndSlogan(_curGamerID, gamerLicence.ListHeroDisplay, gamerLicence.Slogan);
        }
    }

    private void renewData(Ladder_UI display)
    {
        if (display == null) return;
        _curGamerID = display.GamerID.ToString();
        var gamerLicence = ChatCache.Instance.GetGamerLicence(_curGamerID);
        var canAddFriend = SocialHelper.CanAddFriend(_curGamerID);
        if (gamerLicence != null)
        {
            this.RenewData(gamerLicence.SocialGamer, canAddFriend);
            this.RenewHeroListAndSlogan(_curGamerID, gamerLicence.ListHeroDisplay, gamerLicence.Slogan);
        }
    }

    /// <summary>
    /// Arena data has no experience or guild, so the bar shows zero progress and the guild fields
    /// show placeholders. The hero row comes from BattleHeroList with an empty slogan.
    /// </summary>
    private void renewData(ArenaGamerDisplay display)
    {
        if (display == null) return;
        _curGamerID = display.GamerID.ToString();
        gamerSimpleDisplay = display.ToSimpleDisplay();

        NameLabel.text = display.Name;
        LevelLabel.text = display.Level.ToString();
        HeadIcon.SetNormal(Convert.ToInt32(display.Avatar), display.VIPLevel, display.AvatarAura);

        // Only the level's requirement is looked up. For example, with a requirement of 800 the
        // bar reads "0/800" with fill 0.
        var exp = Calculation.Instance().GetLevelExp(display.Level, ExpType.Gamer, 0);
        ExpBar.SetText(string.Empty + 0 + "/" + exp, 0f);

        GuildNameLabel.text = (string.Empty + TranslationHelper.Translate("Msg_ZWGH") + string.Empty);
        GuildIconSprite.spriteName = "GuildBadge_0";
        GuildTitleLabel.text = (string.Empty + TranslationHelper.Translate("Msg_ZW") + string.Empty);

        // Reset to visible first, then hidden below if a friend request cannot be sent.
        AddFriendBtn.transform.localScale = Vector3.one;

        var heroDisplayList = display.BattleHeroList.Select(h => h.ToDisplay()).ToList();
        RenewHeroListAndSlogan(_curGamerID, heroDisplayList, string.Empty);

        var canAddFriend = SocialHelper.CanAddFriend(display.GamerID.ToString());
        if (AddFriendBtn != null)
        {
            AddFriendBtn.transform.localScale = canAddFriend ? Vector3.one : Vector3.zero;
        }

        renewAddFriendBtnStatus();

        // Chat and block buttons are hidden when the panel shows the local player's own ID.
        if (_curGamerID == LocalCache.Gamer.GamerID)
        {
            ChatBtn.gameObject.SetActive(false);
            ChatDisableBtn.gameObject.SetActive(false);
        }
        else
        {
            ChatBtn.gameObject.SetActive(true);
            ChatDisableBtn.gameObject.SetActive(true);
        }

        // The block button label follows the blacklist state at the time of drawing.
        if (BlackListHelper.Contains(_curGamerID))
        {
            ChatDisableBtn.Text = TranslationHelper.Translate("Msg_CANCEL_CHAT_DISABLE");
        }
        else
        {
            ChatDisableBtn.Text = TranslationHelper.Translate("Msg_CHAT_DISABLE");
        }

    }

    /// <summary>
    /// Reached from OnGuildGamerDisplayQuery. The send-message button is shown only when the player
    /// is already a friend.
    /// </summary>
    private void renewData(GuildGamerDisplay display)
    {
        _curGamerID = display.GamerID.ToString();
        gamerSimpleDisplay = display.ToSimpleDisplay();
        var isFriend = SocialHelper.IsFriend(LocalCache.Gamer, _curGamerID);

        NameLabel.text = display.GamerName;
        LevelLabel.text = display.Level.ToString();
        HeadIcon.SetGuildGamer(display);
        // At or above GlobalVar.MaxGamerLevel the bar is full and reads "MAX".
        if (display.Level >= GlobalVar.MaxGamerLevel)
        {
            ExpBar.SetText("MAX", 1f);
        }
        else
        {
            // Progress within the current level. For example, LevelExp 150 and LevelExpMax 600
            // give "150/600" and fill 0.25; a negative LevelExp such as -20 is clamped to give
            // "0/600" and fill 0.
            var exp = new LevelExpData(display.Level, ExpType.Gamer, display.Exp, 0);
            var levelExp = exp.LevelExp;
            var levelExpMax = exp.LevelExpMax;
            levelExp = levelExp >= 0 ? levelExp : 0;
            ExpBar.SetText(string.Empty + levelExp + "/" + levelExpMax, levelExp * 1f / levelExpMax);
        }
        // Guid.Empty means no guild, which gives badge 0 and placeholder text. Otherwise, for
        // example, name "Alpha" at guild level 5 gives "Alpha 5" followed by two translated
        // suffixes, and the badge sprite becomes "GuildBadge_" plus the icon number.
        var hasGuild = display.GuildID != Guid.Empty;
        GuildNameLabel.text = (!hasGuild ? string.Empty + TranslationHelper.Translate("Msg_ZW") + string.Empty : display.GuildName + " " + display.GuildLevel + (string.Empty + TranslationHelper.Translate("Msg_J") + string.Empty + TranslationHelper.Translate("Msg_GH") + string.Empty));
        GuildIconSprite.spriteName = !hasGuild ? "GuildBadge_0" : "GuildBadge_" + display.GuildIcon;
        GuildTitleLabel.text = !hasGuild ? (string.Empty + TranslationHelper.Translate("Msg_ZW") + string.Empty) : GuildUIHelper.GetTitleText(display.Title);

       

        if (SendMessageBtn != null)
        {
            NGUITools.SetActive(SendMessageBtn.gameObject, isFriend);
        }

        var heroDisplayList = LocalCache.SocialGamerHeroTable.Get<string, List<HeroDisplay>>(_curGamerID);
        var slogan = LocalCache.SocialGamerSloganTable.Get<string, string>(_curGamerID);
        // A missing or empty lineup triggers a server request, and OnSocialFriendHeroQuery draws
        // the reply. A cached lineup is drawn at once.
        if (heroDisplayList == null || heroDisplayList.Count == 0)
        {
            ClientHelper.SendRequest(this, GameRequestType.SocialQueryFriendHero, _curGamerID);
        }
        else
        {
            RenewHeroListAndSlogan(_curGamerID, heroDisplayList, slogan);
        }
        var canAddFriend = SocialHelper.CanAddFriend(display.GamerID.ToString());
        if (AddFriendBtn != null)
        {
            AddFriendBtn.transform.localScale = canAddFriend ? Vector3.one : Vector3.zero;
        }
        renewAddFriendBtnStatus();



    }

    /// <summary>
    /// Shared by every licence-based path. canAddFriend switches the add-friend button between
    /// add-friend mode and challenge mode. The send-message button is shown exactly when a friend
    /// request cannot be sent.
    /// </summary>
    public void RenewData(SocialGamer socialGamer, bool canAddFriend)
    {
        _curGamerID = socialGamer.GamerID.ToString();
        gamerSimpleDisplay = socialGamer.ToGamerSimpleDisplay();

        HeadIcon.SetSocialGamer(socialGamer);
        NameLabel.text = socialGamer.GamerName;
        LevelLabel.text = socialGamer.Level.ToString();
        if (socialGamer.Level >= GlobalVar.MaxGamerLevel)
        {
            ExpBar.SetText("MAX", 1f);
        }
        else
        {
            var exp = new LevelExpData(socialGamer.Level, ExpType.Gamer, socialGamer.Exp, 0);
            var levelExp = exp.LevelExp;
            var levelExpMax = exp.LevelExpMax;
            levelExp = levelExp >= 0 ? levelExp : 0;
            ExpBar.SetText(string.Empty + levelExp + "/" + levelExpMax, levelExp * 1f / levelExpMax);
        }

        var hasGuild = socialGamer.GuildID != Guid.Empty;
        GuildNameLabel.text = (!hasGuild ? string.Empty + TranslationHelper.Translate("Msg_ZWGH") + string.Empty : socialGamer.GuildName + " " + socialGamer.GuildLevel + (string.Empty + TranslationHelper.Translate("Msg_J") + string.Empty + TranslationHelper.Translate("Msg_GH") + string.Empty));
        GuildIconSprite.spriteName = !hasGuild ? "GuildBadge_0" : "GuildBadge_" + socialGamer.GuildIcon;
        GuildTitleLabel.text = !hasGuild ? (string.Empty + TranslationHelper.Translate("Msg_ZW") + string.Empty) : GuildUIHelper.GetTitleText(socialGamer.GuildTitle);

        if (SendMessageBtn != null)
        {
            NGUITools.SetActive(SendMessageBtn.gameObject, !canAddFriend);
        }

        // Restored to full scale because the arena and guild paths may have scaled it to zero.
        AddFriendBtn.transform.localScale = Vector3.one;

        if (canAddFriend)
        {
            AddFriendBtn.Text = TranslationHelper.Translate("Msg_JWHY");
            // Reassigned on each call because the challenge branch swaps in a closure over the
            // player being shown.
            UIEventListener.Get(AddFriendBtn.gameObject).onClick = OnAddFriendClick;
            renewAddFriendBtnStatus();
        }
        else
        {
            AddFriendBtn.Text = TranslationHelper.Translate("Msg_FriendChallenge");
            // The closure captures this socialGamer, so the challenge targets the player drawn by
            // this call.
            UIEventListener.Get(AddFriendBtn.gameObject).onClick = (go) => OnChallengeClick(socialGamer);
            // The challenge button is enabled only when the player is online; OnChallengeClick
            // checks again when clicked.
            UIHelper.SetButtonEnable(AddFriendBtn.gameObject, socialGamer.IsOnline, false);
        }

        if (_curGamerID == LocalCache.Gamer.GamerID)
        {
            ChatBtn.gameObject.SetActive(false);
            ChatDisableBtn.gameObject.SetActive(false);
        }
        else
        {
            ChatBtn.gameObject.SetActive(true);
            ChatDisableBtn.gameObject.SetActive(true);
        }

        if (BlackListHelper.Contains(_curGamerID))
        {
            ChatDisableBtn.Text = TranslationHelper.Translate("Msg_CANCEL_CHAT_DISABLE");
        }
        else
        {
            ChatDisableBtn.Text = TranslationHelper.Translate("Msg_CHAT_DISABLE");
        }
    }

    /// <summary>
    /// Disables the add-friend button once a request has been sent to the current player; it is
    /// re-run after a friend-add event.
    /// </summary>
    private void renewAddFriendBtnStatus()
    {
        bool hasSendApply = SocialHelper.HasSendApply(_curGamerID);
        UIHelper.SetButtonEnable(AddFriendBtn.gameObject, !hasSendApply, false);
    }

    /// <summary>
    /// Drops lists for any player other than the one now shown, such as a lineup reply that arrives
    /// after the panel switched players. heroList must not be null.
    /// </summary>
    public void RenewHeroListAndSlogan(string gamerID, List<HeroDisplay> heroList, string slogan)
    {
        if (string.IsNullOrEmpty(_curGamerID) || _curGamerID != gamerID)
        {
            return;
        }
        mListHero = heroList;
        int index = 0;
        // Icons 0 to n-1 are filled and shown. With 3 heroes and 5 slots, slots 0 to 2 show
        // heroes.
        for (; index < heroList.Count; index++)
        {
            var hero = heroList[index];
            var heroIcon = _getHeroItem(index);
            heroIcon.SetData(new Hero_UI(hero, HeroUIType.Normal));

            NGUITools.SetActive(heroIcon.gameObject, true);
        }

        // 隐藏其他缓存
        for (; index < HeroRootList.Count; index++)
        {
            var item = list_heroItem.Get<HeroContentItem>(index);
            if (item != null)
            {
                NGUITools.SetActive(item.gameObject, false);
            }
        }

        SloganLabel.text = slogan;
    }
    #endregion

    #region Observer

    /// <summary>
    /// 请求好友阵容的回调
    /// </summary>
    /// <param name="evt"></param>
    [Observer(GameLogType.SocialFriendHeroQuery)]
    public void OnSocialFriendHeroQuery(GameEvent evt)
    {
        // The ID comes from event argument 0. The lineup and slogan are read from the local tables
        // rather than from the event.
        var gamerID = evt.GetString(0);
        var heroDisplayList = LocalCache.SocialGamerHeroTable.Get<string, List<HeroDisplay>>(gamerID);
        var slogan = LocalCache.SocialGamerSloganTable.Get<string, string>(gamerID);

        // A missing list becomes empty, so every cached icon is hidden instead of failing on null.
        RenewHeroListAndSlogan(gamerID, heroDisplayList ?? new List<HeroDisplay>(), slogan);
    }

    /// <summary>
    /// 查询对手详细资料回调
    /// </summary>
    /// <param name="evt"></param>
    [Observer(GameLogType.GuildGamerDisplayQuery)]
    public void OnGuildGamerDisplayQuery(GameEvent evt)
    {
        // Only the first ID in the list is checked. The reply is ignored when that ID is not the
        // current player or the panel is inactive.
        var ids = evt.GetObj<List<Guid>>(0);
        if (ids == null || ids.Count <= 0) return;
        var id = ids.Get<Guid>(0).ToString();
        if (id != _curGamerID) return;
        if (!isActiveAndEnabled) return;

        var gamerDisplay = GuildCache.Instance.GetGamerDisplay(id);
        if (gamerDisplay != null)
        {
            renewData(gamerDisplay);
        }
    }

    [Observer(GameLogType.GamerLicenceDisplayQuery)]
    public void OnGamerLicenceDisplayQuery(GameEvent evt)
    {
        // The event payload is not read. The cache is queried again for the current ID, and
        // nothing changes if that licence is still missing.
        var gamerLicence = ChatCache.Instance.GetGamerLicence(_curGamerID);
        var canAddFriend = SocialHelper.CanAddFriend(_curGamerID);
        if (gamerLicence != null)
        {
            this.RenewData(gamerLicence.SocialGamer, canAddFriend);
            this.RenewHeroListAndSlogan(_curGamerID, gamerLicence.ListHeroDisplay, gamerLicence.Slogan);
        }
    }

    [Observer(GameLogType.SocialFriendAdd)]
    public void OnFriendAdd(GameEvent evt)
    {
        renewAddFriendBtnStatus();
    }

    [Observer(GameLogType.HeroDetailQuery)]
    public void OnHeroDetailRenew(GameEvent evt)
    {
        // Event argument 1 is the key and argument 2 is the hero; the child detail panel is
        // activated before being filled.
        var key = evt.GetString(1);
        var hero = evt.GetObj<Hero>(2);
        UnityHelper.SetGOActive(GamerHeroDetail, true);
        GamerHeroDetail.RenewData(hero, key);
    }
    #endregion

    #region Event

    private void OnChallengeClick(SocialGamer socialGamer)
    {
        // Offline players get a message and no dialog.
        if (!socialGamer.IsOnline)
        {
            UIManager.ShowTransMessage(this, "Msg_FriendNotOnline");
            return;
        }

        var go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Social/ConfirmContent_Challenge", 0, 0, 0);
        var cpn = go.GetComponent<ConfirmContent_Challenge>();
        cpn.SetData(socialGamer.GamerID.ToString(), socialGamer.GamerName);
        Confirm.Show(TranslationHelper.Translate("Msg_FriendChallenge"), cpn, () =>
        {
            // An empty input falls back to the field's default text, so the invite always carries
            // some words.
            var word = !string.IsNullOrEmpty(cpn.MyWord.value) ? cpn.MyWord.value : cpn.MyWord.defaultText;
            _socialWindowController.PvPFriend(
                socialGamer.GamerID.ToString(),
                word);
        }, null, TranslationHelper.Translate("Msg_SendInvite"));
    }

    private void OnAddFriendClick(GameObject go)
    {
        // A repeated request is blocked with a message. Otherwise the request is sent, and the
        // reply's SocialFriendAdd event refreshes the button through OnFriendAdd.
        if (SocialHelper.HasSendApply(_curGamerID))
        {
            UIManager.ShowTransMessage(this, "Msg_SendedApply");
            return;
        }
        ClientHelper.SendRequest(this, GameRequestType.SocialFriendAdd, _curGamerID);
    }

    private void OnSendMessageClick(GameObject go)
    {
        UIManager.ShowTransMessage(this, "Msg_SendFrientMessage");
    }

    public void OnChatBtnClick(GameObject go)
    {
        // Closes this panel, opens the Association window if it is not already open, then fills
        // Chat.param for a whisper to the shown player.
        Close(null);
        if (!WindowManager.IsWindowOpened(WindowType.Association))
            WindowManager.OpenWindow(WindowType.Association, false);
        Chat.param = new OpenParam();
        Chat.param.size = true;
        Chat.param.target = gamerSimpleDisplay;
        Chat.param.channel = GlobalVar.ChannelWhisper;
    }

    public void OnChatDisableBtnClick(GameObject go)
    {
        // Toggles the blacklist entry and sets the label directly to the text for the new state.
        if (BlackListHelper.Contains(_curGamerID))
        {
            BlackListHelper.Remove(_curGamerID, true);
            ChatDisableBtn.Text = "屏蔽";
        }
        else
        {
            BlackListHelper.Add(gamerSimpleDisplay, true);
            ChatDisableBtn.Text = "取消屏蔽";
        }
    }

    private void OnFormationHeroClick(GameObject go)
    {
        var but = go.GetComponent<ButtonBase>();
        if (but != null)
        {
            // The request is sent only when a hero is found at the button's IntValue in the last
            // drawn list.
            HeroDisplay hero = mListHero.Get<HeroDisplay>(but.IntValue);
            if (hero != null)
            {
                ClientHelper.SendRequest(this, GameRequestType.QueryHeroDetail, _curGamerID, hero.HeroID);
            }
        }
    }

    #endregion

    #region 内部调用方法

    /// <summary>
    /// Returns the cached item at index, or builds one with the factory, which parents a new
    /// HeroContentItem to HeroRootList[index] at unit scale and zero position.
    /// </summary>
    private HeroContentItem _getHeroItem(int index)
    {
        var item = UnityHelper.GetOrCreateNewComponent<HeroContentItem>(list_heroItem, index,
            () =>
            {
                var go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Hero/HeroContentItem", 0, 0, 0);
                go.transform.parent = HeroRootList[index];
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
                var cpn = go.GetComponent<HeroContentItem>();
                return cpn;
            });

        // Rotation is reset on every call, for reused items as well as new ones.
        item.transform.localRotation = Quaternion.Euler(Vector3.zero);


        return item;
    }

    #endregion
}
