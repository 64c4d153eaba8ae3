/*
 * Drives a hero fashion (skin) screen: it shows one hero's name, stars and 3D model, plus a
 * centered carousel of that hero's fashions, and lets the player step through a hero list, wear or
 * inspect a fashion, and share. RenewData is the entry point. It refreshes the hero display and
 * rebuilds the carousel through UnityHelper.ReShow with _getItem as the item factory. Centering a
 * carousel item calls onItemCenterHandler, which marks the item chosen, sets share-button
 * visibility and re-renders the model with that fashion. Observer methods are bound only while the
 * object is enabled, and they rebuild the carousel when the server reports a fashion change or
 * addition.
 */
using Destiny;
using Destiny.Framework;
using Destiny.Game;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class HeroFashionContent : MonoBehaviour
{
    public UILabel txtTitle;
    public Transform HeroModelParent;
    public ModelDragRoll HeroModelDrag;
    public UILabel txtFashionName;
    public UILabel txtHeroName;
    public List<UISprite> ListStar;
    public UIGrid gridStarOuter;
    public ButtonBase btnLeft;
    public ButtonBase btnRight;

    public UICenterOnChild itemCenter;
    public UIGrid gridOuter;

    public List<HeroFashionItem> listCacheItems = new List<HeroFashionItem>();

    HeroWikiDisplay _wikiDisplay;

    /// <summary>
    /// Runs once. isCreate lets later OnEnable calls repeat the delayed centering that the first
    /// Start performs here. The share button is hidden unless GlobalVar.IsShareOpen is 1.
    /// </summary>
    void Start()
    {
        this.txtTitle.text = TranslationHelper.Translate("Msg_SYJ");
        itemCenter.onCenter = onItemCenterHandler;

        UIEventListener.Get(btnLeft.gameObject).onClick = onLeftClick;
        UIEventListener.Get(btnRight.gameObject).onClick = onRightClick;
        isCreate = true;
        StartCoroutine(yieldToCenter());
        UIEventListener.Get(shareBtn.gameObject).onClick = OnShareClick;
        if (GlobalVar.IsShareOpen != 1)
        {
            UnityHelper.SetGOActive(shareBtn, false);
        }
    }

    void Update()
    {
        // cd is the share-click cooldown in seconds, set to 2 by OnShareClick.
        if (cd > 0)
        {
            cd -= Time.deltaTime;
        }

        // The share effect shows only when no share reward is held and the next reward time has
        // passed server time.
        if (LocalCache.Gamer.ShareRewardID == 0 && LocalCache.Gamer.NextShareRewardTime < TimeHelper.GetServerTime())
        {
            shareEffectObject.SetActive(true);
        }
        else
        {
            shareEffectObject.SetActive(false);
        }
    }

    public ButtonBase shareBtn;

    public GameObject shareEffectObject;

    float cd;

    /// <summary>
    /// Clicks within 2 seconds of the last accepted one are ignored. Fashion ID 0 is the hero's
    /// default look, so it is shared as a gain-hero share with the star level instead of a fashion
    /// share.
    /// </summary>
    void OnShareClick(GameObject go)
    {
        if (cd > 0)
        {
            return;
        }
        cd = 2f;
        if (curItem.FashionID == 0)
        {
            ShareManager.Instance.Share(ShareType.GainHero, mHero.HeroID, mHero.StarLevel);
        }
        else
        {
            ShareManager.Instance.Share(ShareType.Fashion, mHero.HeroID, curItem.FashionID);
        }
    }


    

    /// <summary>
    /// Centering waits 0.1 seconds, presumably so the grid has positioned its children. defaultItem
    /// is cleared afterwards, so a later enable does not re-center on a stale item.
    /// </summary>
    IEnumerator yieldToCenter()
    {
        yield return new WaitForSeconds(0.1f);
        if (defaultItem != null)
        {
            this.itemCenter.CenterOn(defaultItem.transform);
            defaultItem = null;
        }
    }

    /// <summary>
    /// Binding registers this object's [Observer] methods. OnDisable undoes it, so events arriving
    /// while hidden are not handled.
    /// </summary>
    void OnEnable()
    {
        ClientNotifier.GetInstance().Bind(this);
        if (isCreate)
        {
            StartCoroutine(yieldToCenter());
        }
    }

    void OnDisable()
    {
        ClientNotifier.GetInstance().Unbind(this);
        this.defaultItem = null;
    }

    HeroFashionItem curItem;
    HeroFashionItem defaultItem;
    Hero mHero;
    List<Hero_UI> mListHero;
    bool isCreate = false;
    #region Data

    /// <summary>
    /// A null heroList keeps the previous list, which lets switchHero call this with a hero alone.
    /// The returned carousel item is stored for the delayed re-centering in yieldToCenter.
    /// </summary>
    public void RenewData(Hero hero, List<Hero_UI> heroList = null)
    {
        this.mHero = hero;
        this.mListHero = heroList != null ? heroList : this.mListHero;
        refreshHero(hero);
        this.defaultItem = renewFashionList(hero, hero.FashionID);
    }

    void refreshHero(Hero hero)
    {
        this.txtHeroName.text = hero.Data.Name;

        int len = this.ListStar.Count;
        // A star level of 0 falls back to the data's initial level. For example, with StarLevel 0,
        // InitialStarLevel 3 and 5 star sprites, the first 3 are shown.
        int starlevel = hero.StarLevel == 0 ? hero.Data.InitialStarLevel : hero.StarLevel;
        for (int i = 0; i < len; i++)
        {
            UnityHelper.SetGOActive(this.ListStar.Get(i), i < starlevel);
        }
        this.gridStarOuter.Reposition();

        renewHeroModel(hero, hero.FashionID);
    }

    void renewHeroModel(Hero hero, int fashionID = 0)
    {
        // Any earlier model is destroyed first, so only one model sits under HeroModelParent.
        hideHeroModel();

        var model = ModelHelper.CreateModel(hero.Mob.MobID, Vector3.zero, this.HeroModelParent, Layer.HeroSkill, fashionID);
        ModelHelper.SetModelOutline(model, false);

        var listAnimateName = HeroHelper.GetAnimateNameList(hero.HeroID);
        this.HeroModelDrag.SetAnimate(listAnimateName);
        this.HeroModelDrag.Reset();
    }

    void hideHeroModel()
    {
        try
        {
            if (this.HeroModelParent == null)
            {
                return;
            }

            // Unity's Destroy takes effect at the end of the frame, so childCount and GetChild(i)
            // stay valid through this loop.
            int len = this.HeroModelParent.childCount;
            for (int i = 0; i < len; i++)
            {
                if (this.HeroModelParent.GetChild(i) != null)
                {
                    Destroy(this.HeroModelParent.GetChild(i).gameObject);
                }
            }

            if (this.HeroModelParent != null)
            {
                // The parent's rotation is cleared so the new model does not inherit the angle
                // left by dragging.
                this.HeroModelParent.localEulerAngles = Vector3.zero;
            }
        }
        catch(Exception ex)
        {
            Logger.Log(ex.ToString());
        }
    }

    /// <summary>
    /// The list always starts with an entry for fashion ID 0 (the default look), followed by each
    /// configured fashion ID in data order. ReShow maps these onto listCacheItems, creating items
    /// through _getItem as needed. The return value is null when no entry has the requested ID.
    /// </summary>
    HeroFashionItem renewFashionList(Hero hero, int fashionID = 0)
    {
        var listFashion = new List<Fashion_UI>();

        listFashion.Add(new Fashion_UI(hero.HeroID, 0));

        listFashion.AddRange(hero.Data.ListFashionID.Select(t => new Fashion_UI(hero.HeroID, t)).ToList());

        UnityHelper.ReShow(listCacheItems, listFashion, _getItem);

        this.gridOuter.Reposition();

        var item = listCacheItems.Find(t => t.FashionID == fashionID);
        if (item != null)
        {
            this.itemCenter.CenterOn(item.transform);
        }

        return item;
    }

    void refreshFashion(int fashionID)
    {
        // ID 0 shows the translated default-look name instead of looking up a FashionSource.
        if (fashionID == 0)
        {
            this.txtFashionName.text = TranslationHelper.Translate("Msg_YSSZ");
            renewHeroModel(mHero, fashionID);
            return;
        }

        var fashionSource = SourceCache<FashionSource>.GetSource(fashionID);
        if (fashionSource == null)
        {
            // With no source for the ID, both the name label and the model are left unchanged.
            return;
        }
        var item = LocalCache.ItemFashionTable.Get(fashionID);
        // For a timed fashion (ExpiredTime > 0) the label shows the first unlock requirement of
        // the hero's permanent fashion when one exists, and otherwise the fashion's own name.
        if (item != null && item.ExpiredTime > 0)
        {
            var heroforever = HeroUIHelper.GetHeroForeverFashion(mHero.HeroID);

            if (heroforever != null && heroforever.UnlockRequireList.Count > 0)
            {
                this.txtFashionName.text = heroforever.UnlockRequireList.Get(0).Description;
            }
            else
            {
                this.txtFashionName.text = fashionSource.Name;
            }
        }
        else
        {
            this.txtFashionName.text = fashionSource.Name;
        }



        

        renewHeroModel(mHero, fashionID);
    }
    
    /// <summary>
    /// Called by UICenterOnChild whenever an item becomes centered. The previous item is deselected
    /// so only one item is in the chosen state.
    /// </summary>
    void onItemCenterHandler(GameObject go)
    {
        if (go == null)
        {
            return;
        }
        var item = go.GetComponent<HeroFashionItem>();
        if (curItem != null)
        {
            curItem.IsChoosed = false;
        }
        curItem = item;
        curItem.IsChoosed = true;

        if (GlobalVar.IsShareOpen == 1)
        {
            ShareSource shareSource = null;
            // This looks for the first ShareSource matching the centered entry: a gain-hero source
            // for this hero when the fashion ID is 0, otherwise a gain-fashion source for that
            // fashion ID. The button is shown only if a source exists and the fashion is worn or
            // active.
            foreach (var s in SourceCache<ShareSource>.GetSourceList())
            {
                if (curItem.FashionID == 0)
                {
                    if (s.ShareType == Destiny.Game.ShareType.GainHero && s.HeroID == mHero.HeroID)
                    {
                        shareSource = s;
                        break;
                    }
                }
                else
                {
                    if (s.ShareType == Destiny.Game.ShareType.GainFashion && s.FashionID == curItem.FashionID)
                    {
                        shareSource = s;
                        break;
                    }
                }
            }

            if (shareSource != null && item.IsFashionActive())
            {
                UnityHelper.SetGOActive(shareBtn, true);
            }
            else
            {
                UnityHelper.SetGOActive(shareBtn, false);
            }
        }

        refreshFashion(curItem.FashionID);
    }



    #endregion

    #region Button

    void onLeftClick(GameObject go)
    {
        switchHero(-1);
    }

    void onRightClick(GameObject go)
    {
        switchHero(1);
    }

    /// <summary>
    /// The index wraps at both ends. With 4 heroes, going left from index 0 gives -1, which becomes
    /// 3; going right from index 3 gives 4, which becomes 0. With a single hero the new index
    /// equals the old one, so nothing reloads and no sound plays.
    /// </summary>
    void switchHero(int direction)
    {
        int index = this.mListHero.FindIndex(t => t.HeroID == this.mHero.HeroID);
        int newIndex = direction == -1 ? index - 1 : index + 1;
        int len = this.mListHero.Count;
        newIndex = newIndex >= 0 ? newIndex : len - 1;
        newIndex = newIndex < len ? newIndex : 0;
        if (index != newIndex)
        {
            this.RenewData(this.mListHero.Get(newIndex));
            SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.HeroSwith, false);
        }
    }

    /// <summary>
    /// The wiki panel is created on first use through WikiDisContent.
    /// </summary>
    void onItemDetailHandler(int fashionID)
    {
        UnityHelper.SetGOActive(this.WikiDisContent, true);
        this.WikiDisContent.RenewData(mHero.HeroID, fashionID);
    }

    void onItemWearHandler(int fashionID)
    {
        if (this.mHero == null)
        {
            return;
        }
        // Only the request is sent here. The carousel updates when the server answers with the
        // HeroFashionRenew event.
        ClientHelper.SendRequest(this, GameRequestType.ChangeFashion, this.mHero.HeroID, fashionID);
    }

    #endregion
    #region Observer
    [Observer(GameLogType.HeroFashionRenew)]
    public void OnFashionChange(GameEvent evt)
    {
        // Event arguments are hero ID, then fashion ID. The carousel is rebuilt and centered on
        // the new fashion only for the hero on screen, but the cached entry in the hero list is
        // updated for any hero.
        int heroID = evt.GetInt(0);
        int fashionID = evt.GetInt(1);
        if (mHero != null && heroID == mHero.HeroID)
        {
            this.renewFashionList(mHero, fashionID);
        }
        var source = mListHero.Find(t => t.HeroID == heroID);
        if (source != null)
        {
            source.FashionID = fashionID;
        }
    }

    [Observer(GameLogType.GamerAddFashion)]
    public void OnFashionAdd(GameEvent evt)
    {
        // When a fashion is added, the carousel is rebuilt and re-centered on the hero's current
        // fashion.
        if (mHero != null)
        {
            this.renewFashionList(mHero, mHero.FashionID);
        }
    }

    #endregion

    #region Components

    /// <summary>
    /// Each new item is parented under gridOuter and has its detail and wear callbacks wired to
    /// this screen. Its active and buy callbacks are not assigned here.
    /// </summary>
    private HeroFashionItem _getItem(int index)
    {
        var item = UnityHelper.CreateComponent<HeroFashionItem>(listCacheItems, index, "UI/Components/Hero/Fashion/HeroFashionItem", gridOuter.transform);
        item.OnDetailAction = onItemDetailHandler;
        item.OnWearAction = onItemWearHandler;

        return item;
    }

    HeroWikiDisplay WikiDisContent
    {
        get
        {
            if (this._wikiDisplay == null)
            {
                this._wikiDisplay = UnityHelper.CreateContent<HeroWikiDisplay>(this, "UI/Components/Wiki/HeroWikiDisplay", this.transform);
            }
            return this._wikiDisplay;
        }
    }


    #endregion
}
