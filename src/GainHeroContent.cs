/*
 * Shows a popup for a newly gained hero. SetData fills in the portrait, name, title and 3D model
 * from the hero's source record, along with the initial stars and up to listAbilitys.Count ability
 * icons, and it hides every object tagged as a lottery camera. OnOpenStart marks a popup as open
 * in the window manager and plays the hero's voice line, and OnDestroy clears that mark again.
 * OnOpenFinished shows the share button only when sharing is on and a matching share record
 * exists, so SetData must run before it. Pressing an ability icon shows that ability's tip, and
 * disabling the component broadcasts a lottery return event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class GainHeroContent : EffectAnimator
{
    public UITexture HeroImg;
    public UILabel TxtHeroName;
    public UILabel TxtHeroTitle;
    public UILabel TxtGainText;
    public Transform HeroModelOuter;
    public ModelDragRoll HeroModelDrag;

    public List<UISprite> listAbilitys;
    public List<Animator> listStars;
    public UIGrid starsOuter;
    public float StarDuration = 0.3f;
    public ButtonBase btnShare;

    private GameObject tipPrefab;

    private Hero heroData;
    protected override void Awake()
    {
        base.Awake();
        // The popup survives scene loads, so the closed signal in OnDestroy comes from the popup
        // being destroyed, not from a scene change.
        DontDestroyOnLoad(this);
    }

    private void Start()
    {

        for (int i = 0; i < this.listAbilitys.Count; i++)
        {
            // Each ability sprite sends both press and release to OnItemPress, which reads the
            // ability ID that SetData stored on the sprite's ButtonBase.
            UIEventListener.Get(listAbilitys[i].gameObject).onPress = OnItemPress;
        }

        btnShare.Label.text = TranslationHelper.Translate("Msg_FX");
        UIEventListener.Get(btnShare.gameObject).onClick = onShareClick;
    }

    public override void OnOpenStart()
    {
        base.OnOpenStart();
        //设置窗口已打开（弹窗优先级）
        if (WindowManager.OnWindowOpenOrClose != null)
        {
            WindowManager.OnWindowOpenOrClose(WindowType.PopupContent, true);
        }

        // heroData is null until SetData has run, and in that case no voice plays; hero ID 3 is
        // also skipped.
        if (heroData != null && heroData.HeroID != 3)
        {
            MobHelper.TriggerUniqueVoice(heroData.Mob, VoiceTriggerType.Voice_Appearance, 100, null, string.Empty, "Hero_Detail");
        }
   
    }

    void OnDestroy()
    {
        //去除窗口已打开（弹窗优先级）
        if (WindowManager.OnWindowOpenOrClose != null)
        {
            // Pairs with the true call in OnOpenStart, so the window manager's popup-open state is
            // cleared when this object goes away.
            WindowManager.OnWindowOpenOrClose(WindowType.PopupContent, false);
        }
    }
    /// <summary>
    /// A null hero closes the popup at once, while a hero with no HeroSource closes it through
    /// CloseNotify; in both cases no display field changes.
    /// </summary>
    public void SetData(Hero hero)
    {
        if (hero == null)
        {
            Notify.Close(gameObject);
            return;
        }
        heroData = hero;

        HeroSource source = SourceCache<HeroSource>.GetSource(hero.HeroID);

        if (source == null)
        {
            CloseNotify();
            return;
        }
        // The portrait path is "HeadImg/" plus the mob icon name plus "_Img".
        Texture2D tex = TextureLoadManager.GetTexture("HeadImg/" + source.MobData.Icon + "_Img");
        HeroImg.mainTexture = tex;
        TxtHeroName.text = source.Name;
        TxtHeroName.color = HeroUIHelper.GetHeroNameColor(hero.HeroID);
        TxtHeroTitle.text = source.Title;
        TxtGainText.text = string.Empty + TranslationHelper.Translate("Msg_HDYX")+":" + source.Name;

        // Old children are removed first, so calling SetData again leaves only the new model under
        // HeroModelOuter.
        HeroModelOuter.RemoveAllChildren();
        var model = ModelHelper.CreateModel(source.MobID, Vector3.zero, HeroModelOuter, Layer.HeroSkill);
        ModelHelper.SetModelOutline(model, false);
        var anims = HeroHelper.GetAnimateNameList(source.HeroID);
        HeroModelDrag.SetAnimate(anims);
        HeroModelDrag.Reset();

        int starCount = source.InitialStarLevel;
        int count = this.listStars.Count;
        for (int i = 0; i < count; i++)
        {
            // Example: with 5 star objects and InitialStarLevel 3, stars 0 to 2 are active and
            // stars 3 and 4 are hidden before the table is repositioned.
            NGUITools.SetActive(this.listStars[i].gameObject, i < starCount);
        }
        UnityHelper.RepositionUITable(starsOuter.gameObject);

        //设置技能信息
        var abiList = source.RankAbilityList.OrderBy(a => a.Order).ToList();
        // Abilities sorted by Order fill the slots in turn; for example, 3 abilities and 4 slots
        // give icons and IDs to slots 0 to 2, while slot 3 gets the "S_10" icon and keeps its
        // previous IntValue.
        count = this.listAbilitys.Count;
        AbilitySource abiSource = null;
        for (int i = 0; i < count; i++)
        {
            if (abiList.Count > i)
            {
                var abi = abiList[i];
                abiSource = SourceCache<AbilitySource>.GetSource(abi.AbilityID);
                // If the ability has no source record, an empty icon name is passed, but the
                // ability ID is still stored for the tip.
                AtlasHelper.SetAbilityIcon(this.listAbilitys[i], abiSource == null ? string.Empty : abiSource.Icon, "S_80");
                this.listAbilitys[i].GetComponent<ButtonBase>().IntValue = abi.AbilityID;
            }
            else
            {
                AtlasHelper.SetAbilityIcon(this.listAbilitys[i], "S_10");
            }
        }

        //关闭主场景上的相机
        GameObject[] lotteryCameras = GameObject.FindGameObjectsWithTag("LotteryCamera");
        if (lotteryCameras != null)
        {
            for (int i = 0; i < lotteryCameras.Length;i++)
            {
                // Tagged cameras are hidden by shrinking them to zero scale, and their GameObjects
                // stay active.
                lotteryCameras[i].transform.localScale = Vector3.zero;
            }
        }
    }

    public override void OnOpenFinished()
    {
        base.OnOpenFinished();
        // Sharing counts as on only when the flag is exactly 1; any other value hides the button
        // and skips the lookup.
        if (GlobalVar.IsShareOpen != 1)
        {
            UnityHelper.SetGOActive(btnShare, false); 
            return;
        }

        var sharesource = SourceCache<ShareSource>.GetSourceList();
        // Reads heroData.HeroID, so heroData must be set by now; the button appears only if some
        // GainHero share record names this hero.
        var hasShare = sharesource.FirstOrDefault(s => s.ShareType == Destiny.Game.ShareType.GainHero && s.HeroID == heroData.HeroID);
        if (hasShare == null)
        {
            UnityHelper.SetGOActive(btnShare, false);
        }
        else
        {
            UnityHelper.SetGOActive(btnShare, true);
        }
    }
    public override void CloseNotify()
    {
        base.CloseNotify();
        Notify.Close(gameObject);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        GameEvent evt = new GameEvent();
        // An empty event is sent every time the component is disabled, and that includes when the
        // popup closes.
        ClientNotifier.GetInstance().NotifyAll(GameLogType.LotterNotifyGainHeroReturn, evt);
    }

    private void onShareClick(GameObject go)
    {
        if (heroData != null)
        {
            // The share payload is the hero ID followed by the star level, in that order.
            ShareManager.Instance.Share(ShareType.GainHero, new object[] { heroData.HeroID, heroData.StarLevel });
        }
    }

    #region 显示星星

    /// <summary>
    /// Shared between DisplayStar and its coroutine as the index of the next star to start.
    /// </summary>
    int starIndex = 0;
    public void DisplayStar()
    {
        // The count restarts from the first star; the coroutine then enables one Animator every
        // StarDuration seconds, so with 5 stars and 0.3 s the last one starts at 1.2 s. It walks
        // all of listStars, including stars that SetData hid.
        this.starIndex = 0;
        this.StartCoroutine(yieldToDisplayStar());
    }

    IEnumerator<WaitForSeconds> yieldToDisplayStar()
    {
        while (this.starIndex < this.listStars.Count)
        {
            var star = this.listStars[this.starIndex];
            star.enabled = true;
            yield return new WaitForSeconds(this.StarDuration);

            this.starIndex++;
        }
    }

    #endregion 显示星星

    private void OnItemPress(GameObject go, bool isPress)
    {
        int skillId = go.GetComponent<ButtonBase>().IntValue;
        if (isPress)
        {
            Ability_UI abi;
            // The tip only needs an ability ID, so a RoleAbility is built carrying just that ID.
            var roleAbi = new RoleAbility();
            roleAbi.AbilityID = skillId;
            abi = new Ability_UI(null, roleAbi);
            Tip.ShowAbilityTip(abi, go, TipPosition.Crosswise);
        }
        else
        {
            // Releasing the press hides the tip opened on press.
            Tip.Hide();
        }
    }
}
