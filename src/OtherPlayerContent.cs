/*
 * Shows another player's profile: header details, a guild block, a row of hero items and a slogan.
 * Show takes a gamer Guid, stores it as the current ID and fills the panel from the cached
 * licence, and query events later refill it. The current ID gates hero and slogan updates, so data
 * for any other gamer is dropped. Hero items are created lazily under HeroRootList slots and
 * reused across refreshes. Clicking a slot requests that hero's details, which appear in a lazily
 * created detail panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using Destiny;
using Destiny.Framework;
using Destiny.Game;

public class OtherPlayerContent : EffectAnimator
{
    public List<Transform> HeroRootList = new List<Transform>();

    public GamerAvatarIcon HeadIcon;
    public UILabel NameLabel;
    public UILabel LevelLabel;
    public UILabel SloganLabel;

	public GameObject GuildObj;
	public UILabel GuildNameLabel;
	public UISprite GuildIconSprite;
	public UILabel GuildTitleLabel;
	public GameObject NoneGuildObj;
    #region

    /// <summary>
    /// The gamer now shown, as a string; it gates RenewHeroListAndSlogan and is sent with hero
    /// detail requests.
    /// </summary>
    private string _curGamerID;

    /// <summary>
    /// Hero items indexed by slot; they are kept across refreshes so surplus ones can be hidden
    /// instead of destroyed.
    /// </summary>
    private List<HeroContentItem> list_heroItem = new List<HeroContentItem>();
    /// <summary>
    /// Heroes last shown, in slot order; a clicked slot's ButtonBase IntValue indexes into this
    /// list.
    /// </summary>
    private List<Destiny.Game.HeroDisplay> mListHero = new List<Destiny.Game.HeroDisplay>();
    #endregion


    void Start()
    {
        // Every root gets the same handler; which hero was clicked comes from the root's
        // ButtonBase IntValue, not from this loop index.
        for (int i = HeroRootList.Count, j = 0; j < i; j++)
        {
            UIEventListener.Get(HeroRootList.Get(j).gameObject).onClick = OnFormationHeroClick;
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Paired with Unbind in OnDisable, so the panel is registered with the notifier only while
        // it is enabled.
        ClientNotifier.GetInstance().Bind(this);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        ClientNotifier.GetInstance().Unbind(this);
    }

    private void OnFormationHeroClick(GameObject go)
    {
        ButtonBase btn = go.GetComponent<ButtonBase>();
        if (btn != null)
        {
            // A root without a ButtonBase, or an index with no hero, sends no request.
            var hero = mListHero.Get(btn.IntValue);
            if (hero != null)
            {
                ClientHelper.SendRequest(this, GameRequestType.QueryHeroDetail, _curGamerID, hero.HeroID);
            }
        }
    }


    #region 界面数据

    public void Show(object data)
    {
        // Any argument other than a Guid is ignored and leaves the panel as it was.
        if (data is Guid)
        {
            renewGamer((Guid)data);
        }
    }

    private void renewGamer(Guid gamerID)
    {
        // Stored before the lookup, so even without a cached licence later query events still
        // target this gamer.
        _curGamerID = gamerID.ToString();
        var licence = ChatCache.Instance.GetGamerLicence(_curGamerID);
        bool canAddFriend = SocialHelper.CanAddFriend(_curGamerID);
        // With no cached licence nothing is drawn yet; OnGamerLicenceDisplayQuery repeats the same
        // lookup for the stored ID when that event fires.
        if (licence != null)
        {
            RenewData(licence.SocialGamer, canAddFriend);
            RenewHeroListAndSlogan(_curGamerID, licence.ListHeroDisplay, licence.Slogan);
        }
    }

    public void RenewData(SocialGamer socialGamer, bool canAddFriend)
    {
        // Overwrites the current ID, so a direct call also changes which gamer's hero data is
        // accepted.
        _curGamerID = socialGamer.GamerID.ToString();

        HeadIcon.SetSocialGamer(socialGamer);
        NameLabel.text = socialGamer.GamerName;
        LevelLabel.text = socialGamer.Level.ToString();

        // Guid.Empty means no guild; exactly one of GuildObj and NoneGuildObj stays active.
        bool haveGuild = socialGamer.GuildID != Guid.Empty;
		UnityHelper.SetGOActive(GuildObj, haveGuild);
		UnityHelper.SetGOActive(NoneGuildObj, !haveGuild);

        if (haveGuild)
        {
			GuildNameLabel.text = socialGamer.GuildName + " " + socialGamer.GuildLevel + string.Empty + TranslationHelper.Translate("Msg_J") + string.Empty + TranslationHelper.Translate("Msg_GH");
            // The sprite name is the prefix plus the icon number, so icon 3 gives GuildBadge_3;
            // GuildBadge_0 is passed as the fallback name.
            Destiny.Game.UIHelper.SetIcon(GuildIconSprite, "GuildBadge_" + socialGamer.GuildIcon, "GuildBadge_0");
            GuildTitleLabel.text = GuildUIHelper.GetTitleText(socialGamer.GuildTitle);
        }


    }

    public void RenewHeroListAndSlogan(string gamerID, List<Destiny.Game.HeroDisplay> heroList, string slogan)
    {
        // A null current ID or a different gamer means the data is not for this panel, so it is
        // dropped.
        if (string.IsNullOrEmpty(_curGamerID) || _curGamerID != gamerID)
        {
            return;
        }

        // The reference is kept, not copied, so click lookups index exactly this list.
        mListHero = heroList;

        int i = 0;
        // heroList must not be null; a cache miss in OnSocialFriendHeroQuery passes an empty list
        // instead. It also must not hold more heroes than HeroRootList has slots.
        for (; i < heroList.Count; i++)
        {
            var heroDisplay = heroList[i];
            var item = _getHeroItem(i);
            item.SetData(new Destiny.Game.Hero_UI(heroDisplay, Destiny.Game.HeroUIType.Normal));
            NGUITools.SetActive(item.gameObject, true);
        }
        // With 5 roots and 3 heroes, slots 0 to 2 are filled and shown, while slots 3 and 4 are
        // hidden if an item was ever made for them.
        for (; i < HeroRootList.Count; i++)
        {
            // Slots never filled have no item yet, so the null check skips them.
            var item = list_heroItem.Get(i);
            if (item != null)
            {
                NGUITools.SetActive(item.gameObject, false);
            }
        }

        SloganLabel.text = slogan;
    }
    #endregion

    #region 事件
    [Observer(GameLogType.SocialFriendHeroQuery)]
    public void OnSocialFriendHeroQuery(GameEvent evt)
    {
        var gamerID = evt.GetString(0);
        // Both tables default to null; a missing slogan passes through as null.
        var heroes = LocalCache.SocialGamerHeroTable.Get(gamerID, null);
        var slogan = LocalCache.SocialGamerSloganTable.Get(gamerID, null);
        RenewHeroListAndSlogan(gamerID, heroes ?? new List<Destiny.Game.HeroDisplay>(), slogan);
    }

    [Observer(GameLogType.GamerLicenceDisplayQuery)]
    public void OnGamerLicenceDisplayQuery(GameEvent evt)
    {
        // Uses the stored ID, not the event, so this refreshes whichever gamer is currently shown.
        var licence = ChatCache.Instance.GetGamerLicence(_curGamerID);
        bool canAddFriend = SocialHelper.CanAddFriend(_curGamerID);
        if (licence != null)
        {
            RenewData(licence.SocialGamer, canAddFriend);
            RenewHeroListAndSlogan(_curGamerID, licence.ListHeroDisplay, licence.Slogan);
        }
    }

    [Observer(GameLogType.HeroDetailQuery)]
    public void OnHeroDetailRenew(GameEvent evt)
    {
        // Argument 1 is the hero ID and argument 2 the hero object; argument 0 is not read.
        var heroID = evt.GetString(1);
        var hero = evt.GetObj<Destiny.Game.Hero>(2);
        // Reading GamerHeroDetail creates the panel on first use, and it is activated before its
        // data is set.
        UnityHelper.SetGOActive(GamerHeroDetail, true);
        GamerHeroDetail.RenewData(hero, heroID);
    }
    #endregion

    GamerHeroDetailContent _heroDetail;
    private GamerHeroDetailContent GamerHeroDetail
    {
        get
        {
            if (_heroDetail == null)
            {
                // Created once under this transform, then reused.
                _heroDetail = this.CreateContent<GamerHeroDetailContent>("UI/Components/VentureLicence/GamerHeroDetailContent", transform);
            }
            return _heroDetail;
        }
    }

    #region

    HeroContentItem _getHeroItem(int index)
    {
        // The lambda loads the HeroContentItem prefab only when no item exists yet for this index.
        HeroContentItem item = UnityHelper.GetOrCreateNewComponent(list_heroItem, index, () =>
        {
            var go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Hero/HeroContentItem");
            var com = go.GetComponent<HeroContentItem>();
            return com;
        });
        // Reparented and reset on every call, so a reused item still sits centred in its slot.
        item.transform.parent = HeroRootList[index];
        item.transform.localScale = Vector3.one;
        item.transform.localPosition = Vector3.zero;
        item.transform.localRotation = Quaternion.Euler(UnityEngine.Vector3.zero);

        return item;
    }
    #endregion
}
