/*
 * Drives the overview tab of the player's licence: avatar, name, level and experience, VIP level,
 * slogan, guild status and up to five heroes from a displayed formation. Start wires the button
 * clicks and finds the parent VentureLicenceController, which handles the avatar change, the hero
 * list change and saving the slogan. RefreshDisplay writes every field and then calls RenewGuild
 * and RenewFormation; the smaller Renew methods update one part when only that data changed. Hero
 * items are pooled in HeroItemList and reused across refreshes, with unused ones hidden.
 */
using UnityEngine;
using System.Collections.Generic;
using Destiny.Game;
using Destiny.Framework;

public class VentureLicenceTabOverviewContent : MonoBehaviour {
    //UI
    public UISprite spAvatar;
    public UISprite spAvtarLura;
    public UILabel TxtName;
    public UILabel TxtLevel;
    public UILabel TxtUnion;
    public UIInput TxtDesc;
    public ProgressBar ExpBar;
    public UILabel TxtVipLevel;
    public List<Transform> HeroListRootList = new List<Transform>();
    public List<HeroContentItem> HeroItemList = new List<HeroContentItem>();
    public GameObject HasGuildObj;
    public UISprite GuildIconSprite;
    public UILabel GuildNameLabel;
    public UILabel GuildTitleLabel;
    public UILabel GuildLevelLabel;
    public GameObject NoneGuildObj;
    public GameObject BtnJoinGuild;
    public UILabel txtRequireLevel;
    public GameObject BtnChange;
    public ButtonBase btnEditor;  

    /// <summary>
    /// Found in Start by searching the parents; the click handlers and OnScreenClick call it, so
    /// they depend on an ancestor having a VentureLicenceController.
    /// </summary>
    private VentureLicenceController _controller;
    public Transform vipParent;

    private GamerChangeNameContent _changeNameCtx;
    /// <summary>
    /// Created under this transform on first access and reused afterwards.
    /// </summary>
    private GamerChangeNameContent ChangeNameCtx {
        get {
            if(_changeNameCtx == null) {
                _changeNameCtx = UnityHelper.CreateContent<GamerChangeNameContent>(this, "UI/Components/VentureLicence/GamerChangeNameContent", this.transform);
            }
            return _changeNameCtx;
        }
    }

    void Start() {
        // An empty slogan is replaced in the cache with a translated default before anything reads
        // it.
        if(string.IsNullOrEmpty(LocalCache.Gamer.Slogan)) {
            LocalCache.Gamer.Slogan = TranslationHelper.Translate("Msg_GWxYQJRLTZDBx");
        }
        _controller = this.transform.GetComponentInParent<VentureLicenceController>();
        UIEventListener.Get(BtnChange).onClick = OnChangeClick;
        // Every hero slot root opens the same hero list change view, whichever slot was clicked.
        for(int i = 0; i < HeroListRootList.Count; i++) {
            UIEventListener.Get(HeroListRootList[i].gameObject).onClick = OnFormationHeroClick;
        }
        UIEventListener.Get(BtnJoinGuild).onClick = OnGuildJoinClick;
        UIEventListener.Get(btnEditor.gameObject).onClick = onEditorClick;
    }

    void OnFormationHeroClick(GameObject go) {
        _controller.OpenLicenceHeroListChangeContetn(true);
    }

    public void RefreshDisplay() {
        int avatar = LocalCache.Gamer.Avatar;
        UIHelper.SetGamerHead(spAvatar, avatar);
        UIHelper.SetGamerAvtarLua(spAvtarLura, LocalCache.Gamer.AvatarAura);
        TxtName.text = LocalCache.Gamer.GamerName;
        TxtUnion.text = "" + TranslationHelper.Translate("Msg_K") + "";
        int level = LocalCache.Gamer.Level;
        int exp = LocalCache.Gamer.Exp;
        TxtDesc.value = LocalCache.Gamer.Slogan;
        TxtLevel.text = level.ToString();
        if (vipParent != null){
            // Scale zero hides the VIP block at VIP level 0 without deactivating it; the null
            // check lets the panel work without the block.
            vipParent.localScale = LocalCache.Gamer.VIPData.Level != 0 ? Vector3.one : Vector3.zero;
        }
        TxtVipLevel.text = LocalCache.Gamer.VIPData.Level.ToString();

        LevelExpData LevelExpData = new LevelExpData(level, ExpType.Gamer, exp, 0);
        // A negative LevelExp is treated as max level, and the bar then shows "MAX" at full.
        bool flag = LevelExpData.LevelExp < 0;
        if(!flag) {
            // Fraction of the current level: for example, 250 of 1000 gives 0.25 and the text
            // "250/1000".
            float percent = LevelExpData.LevelExp*1f / LevelExpData.LevelExpMax;
            ExpBar.SetText(LevelExpData.LevelExp + "/" + LevelExpData.LevelExpMax, percent);
        } else {
            ExpBar.SetText("MAX", 1);
        }
        RenewGuild();
        RenewFormation();
    }

    /// <summary>
    /// 刷新签名
    /// </summary>
    public void RenewInfo() {
        TxtDesc.value = LocalCache.Gamer.Slogan;
    }

    public void RenewGuild() {
        // Both guild blocks and the requirement text are hidden first, so each branch below turns
        // on only the one it needs.
        NGUITools.SetActive(HasGuildObj, false);
        NGUITools.SetActive(NoneGuildObj, false);
        txtRequireLevel.alpha = 0f;
        if(LocalCache.Gamer.GuildData.HasGuild) {
            NGUITools.SetActive(HasGuildObj, true);
            GuildGamerDisplay GuildGamerDisplay = GuildCache.Instance.GetGamerDisplay(new System.Guid(LocalCache.Gamer.GamerID));
            GuildDetailDisplay GuildDetailDisplay = GuildCache.Instance.GetGuildDetail(LocalCache.Gamer.GuildData.GuildID);
            // Missing guild details fall back to badge 0 and a translated placeholder name; a
            // missing member record falls back to a placeholder title.
            GuildIconSprite.spriteName = GuildDetailDisplay != null ? "GuildBadge_" + GuildDetailDisplay.Icon : "GuildBadge_0";
            GuildNameLabel.text = GuildDetailDisplay != null ? GuildDetailDisplay.GuildName + " " + GuildDetailDisplay.Level + "" + TranslationHelper.Translate("Msg_J") + "" + TranslationHelper.Translate("Msg_GH") + "" : "" + TranslationHelper.Translate("Msg_ZWGH") + "";
            GuildTitleLabel.text = GuildGamerDisplay != null ? GuildUIHelper.GetTitleText(GuildGamerDisplay.Title) : "" + TranslationHelper.Translate("Msg_ZW") + "";
        } else {
            if(SystemLockHelper.IsSystemLock(SystemType.Guild)) {
                // The required level comes from the Guild entry of the SystemLockSource table; if
                // there is no such entry, the text uses level 27.
                SystemLockSource sls = SourceCache<SystemLockSource>.GetSourceList().Find(a => { return a.Type == SystemType.Guild; });
                txtRequireLevel.alpha = 1f;
                if(sls != null)
                    txtRequireLevel.text = string.Format("" + TranslationHelper.Translate("Msg_SYGHXYLTDD") + "{0}" + TranslationHelper.Translate("Msg_DJ") + "", sls.ConditionParam);
                else
                    txtRequireLevel.text = "" + TranslationHelper.Translate("Msg_SYGHXYLTDD") + "27" + TranslationHelper.Translate("Msg_DJ") + "";
            } else {
                NGUITools.SetActive(NoneGuildObj, true);
            }
        }
    }

    //刷新VIP等级
    public void RenewVip() {
        if(vipParent != null) {
            vipParent.localScale = LocalCache.Gamer.VIPData.Level != 0 ? Vector3.one : Vector3.zero;
        }
        TxtVipLevel.text = LocalCache.Gamer.VIPData.Level.ToString();
    }

    public void RenewFormation() {
        // Prefers the Show formation and falls back to the Normal one; with neither, an empty list
        // makes renewFormation hide every hero item.
        Formation formation = FormationHelper.GetFormation(LocalCache.Gamer, FormationType.Show);
        if(formation == null) {
            formation = FormationHelper.GetFormation(LocalCache.Gamer, FormationType.Normal);
        }
        List<Hero> heroList = formation != null ? HeroHelper.GetHeroList(LocalCache.Gamer, formation.HeroList, false, false) : new List<Hero>();
        renewFormation(heroList);
    }

    public void RenewGamerName() {
        TxtName.text = LocalCache.Gamer.GamerName;
    }

    private void renewFormation(List<Hero> heroList) {
        int i = 0;
        // At most five heroes are shown, and HeroListRootList must have an entry for each index
        // used here.
        int imax = Mathf.Min(5, heroList.Count);
        HeroContentItem item;
        while(i < imax) {
            Hero hero = heroList[i];
            Transform root = HeroListRootList[i];
            // Reuses the pooled item at index i or, if there is none yet, creates one under the
            // matching slot root with the same click handler as the slots.
            item = UnityHelper.GetOrCreateNewComponent(HeroItemList, i, () => {
                GameObject go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Hero/HeroContentItem", 0f, 0f, 0f);
                go.transform.parent = root;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                HeroContentItem component = go.GetComponent<HeroContentItem>();
                UIEventListener.Get(go).onClick = OnFormationHeroClick;
                return component;
            });
            Hero_UI source = new Hero_UI(hero, HeroUIType.Normal);
            item.SetData(source);
            NGUITools.SetActive(item.gameObject, true);
            i++;
        }
        // Pooled items beyond the shown heroes are hidden rather than destroyed, so later
        // refreshes can reuse them.
        int count = HeroItemList.Count;
        while(i < count) {
            NGUITools.SetActive(HeroItemList[i].gameObject, false);
            i++;
        }
    }

    /// <summary>
    /// Sends whatever is currently in the slogan input to the controller, which does the saving.
    /// </summary>
    public void OnScreenClick() {
        string value = TxtDesc.value;
        _controller.ChangeSlogan(value);
    }

    void OnChangeClick(GameObject go) {
        _controller.OpenHeadChange(true);
    }

    void OnGuildJoinClick(GameObject go) {
        WindowManager.OpenWindow(WindowType.Association, false, 3);
    }
    /// <summary>
    /// Shows the name change content, creating it on first use, and refreshes its data each time it
    /// opens.
    /// </summary>
    void onEditorClick(GameObject go) {
        UnityHelper.SetGOActive(ChangeNameCtx, true);
        ChangeNameCtx.RenewData();
    }
}
