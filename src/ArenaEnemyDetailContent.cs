/*
 * Shows an arena opponent's profile, lineup, guardian and defence buffs, and sends the player on
 * to the formation window to challenge them. ShowDetail fills every label and stores the
 * opponent's index, target ID, fighting value and hero list. The fight buttons and hero slots
 * wired up in Start read that stored state later, so ShowDetail must run before any click is
 * meaningful. A hero slot click sends a detail query for the stored target. The reply arrives
 * through OnHeroDetailRenew while the component is enabled and bound to the notifier, and it opens
 * a lazily created hero detail panel.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Text;
using Destiny.Core;
using Destiny.Game;
using Destiny.Framework;
/// <summary>
/// Summary: 竞技场对手信息界面
/// </summary>
public class ArenaEnemyDetailContent : EffectAnimator
{
    public UILabel txtTitle;

    public ButtonBase btnSPFight;
    public UISprite spFlag;
    public UILabel txtFlagTips;
    public UILabel txtSPTimes;

    public CostValueButton btnFight;

    public GamerAvatarIcon avatarIcon;
    public UILabel TxtTargetName;
    public UILabel TxtLevel;
    public UILabel TxtFighting;
    public UILabel TxtGroup;
    public UILabel TxtRank;
    public UILabel txtEnemyPrefix;

    public List<Transform> listHeroOuter;

    public UILabel txtGodPrefix;
    public UISprite IconGod;
    public UILabel TxtGodLevel;

    public UILabel txtBuffPrefix;
    public List<ArenaBuffIcon> listBuffIcon;

    private int cIndex;
    private string cTargetID;

    private int targeFighting;

    private List<HeroContentItem> listCacheHeroItem = new List<HeroContentItem>();

    private List<BattleHeroInfo> mListHero = new List<BattleHeroInfo>();

    protected override void OnEnable()
    {
        base.OnEnable();
        // Binding here and unbinding in OnDisable means hero detail replies reach this panel only
        // while it is active.
        ClientNotifier.GetInstance().Bind<ArenaEnemyDetailContent>(this);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        ClientNotifier.GetInstance().Unbind<ArenaEnemyDetailContent>(this);
    }

    void Start()
    {
        UIEventListener.Get(btnFight.gameObject).onClick = onFightClick;

        UIEventListener.Get(btnSPFight.gameObject).onClick = onSPFightClick;

        txtTitle.text = TranslationHelper.Translate("Msg_DSXX");
        txtEnemyPrefix.text = TranslationHelper.Translate("Msg_DFZR");
        txtGodPrefix.text = TranslationHelper.Translate("Msg_DFTS");
        txtBuffPrefix.text = TranslationHelper.Translate("Msg_DFZY");
        btnSPFight.Label.text = TranslationHelper.Translate("Msg_TSTZ");
        btnFight.BtnBase.Label.text = TranslationHelper.Translate("Msg_TZ");

        // The number 2 is inserted as a literal format argument into the translated tip text.
        txtFlagTips.text = string.Format(TranslationHelper.Translate("Msg_LBJL"), 2);

        // Every hero slot gets the same handler; OnFormationHeroClick tells the slots apart by the
        // IntValue of the clicked object's ButtonBase.
        for (int i = listHeroOuter.Count, j = 0; j < i; j++)
        {
            UIEventListener.Get(listHeroOuter.Get(j).gameObject).onClick = OnFormationHeroClick;
        }
    }

    /// <summary>
    /// 显示竞技场敌人对手的详细信息
    /// </summary>
    /// <param name="data"></param>
    /// <param name="index"></param>
    /// <param name="targetID"></param>
    public void ShowDetail(ArenaGamerDisplay data, int index, string targetID, string group)
    {
        if (data == null)
        {
            return;
        }

        if (!gameObject.activeSelf)
        {
            NGUITools.SetActive(gameObject, true);
        }

        cIndex = index;
        cTargetID = targetID;

        // int.Parse throws if Avatar is not a numeric string, which would leave the rest of the
        // panel unfilled.
        avatarIcon.SetNormal(int.Parse(data.Avatar), data.VIPLevel, data.AvatarAura);
        TxtTargetName.text = data.Name;
        TxtLevel.text = string.Format(string.Empty + TranslationHelper.Translate("Msg_DJ") + ": {0}", data.Level);

        TxtFighting.text = data.Fighting.ToString();
        TxtGroup.text = ArenaUIHelper.GetGroupName(group);
        TxtRank.text = string.Format("{0}" + TranslationHelper.Translate("Msg_Wn") + string.Empty, data.Rank);

        this.targeFighting = data.Fighting;

        // The list reference is kept as is, so later hero clicks index into the same list the
        // slots were built from.
        this.mListHero = data.BattleHeroList;
        var cuont = listHeroOuter.Count;
        // Every outer slot is visited: slots up to the opponent's hero count are filled, and the
        // rest are hidden by zero scale rather than deactivated. For example, 3 heroes and 5 slots
        // leaves slots 3 and 4 at zero scale.
        for (int i = 0; i < cuont; i++)
        {
            HeroContentItem item = _getHeroContentItem(i);

            if (data.BattleHeroList.Count > i)
            {
                var hero = data.BattleHeroList[i];
                Hero_UI source = new Hero_UI(hero, HeroUIType.Normal);

                item.SetData(source);

                item.transform.localScale = Vector3.one;
            }
            else
            {
                // This must come after _getHeroContentItem, because that method resets every
                // item's scale to one.
                item.transform.localScale = Vector3.zero;
            }
        }

        //显示守护神信息
        PetSource pet = data.Pet.Data;

        // With no guardian the level is cleared and the default guardian icon is shown.
        if (pet == null)
        {
            TxtGodLevel.text = string.Empty;
        }
        else
        {
            //设置等级
            TxtGodLevel.text = string.Format(string.Empty + TranslationHelper.Translate("Msg_DJ") + " {0}", data.Pet.PetLevel);
        }

        //设置守护神图片
        string curIcon = pet == null ? "god_banner_01" : "god_banner_" + pet.Icon;
        UIHelper.SetIcon(IconGod, curIcon, "god_banner_01");

        var gruopTheme = LocalCache.Gamer.ExtraData.ArenaGroupTheme;

        var daList = gruopTheme.DefenceAbilityList;

        var count = listBuffIcon.Count;
        // Each buff icon gets daList.Get(i) for its own index, including indexes beyond the length
        // of the ability list.
        for (var i = 0; i < count; i++)
        {
            listBuffIcon.Get(i).SetData(daList.Get(i));
        }

        int maxTimes = ArenaUIHelper.GetMaxArenaSpecialChallengeTimes(LocalCache.Gamer);

        // For example, with a maximum of 3 and 1 used, canSP is true and the label reads 2/3. With
        // 3 used, it reads 0/3 and the button is disabled.
        bool canSP = LocalCache.Gamer.ArenaData.DailySpecialChallengeTimes < maxTimes;

        txtSPTimes.text = (maxTimes - LocalCache.Gamer.ArenaData.DailySpecialChallengeTimes) + "/" + maxTimes;

        //是否已用尽
        btnSPFight.SetButtonEnable(canSP, false);

        // The button shows the fixed energy cost, which is the same GlobalVar value that
        // onFightClick checks.
        btnFight.RenewBtn(GameValueType.Energy, GlobalVar.ArenaConsumeEnergyNumber);
    }

    /// <summary>
    /// The special challenge skips the energy and coin checks. It passes 1 as the last formation
    /// argument, where the normal challenge passes 0.
    /// </summary>
    private void onSPFightClick(GameObject go)
    {
        // Every challenge path stores the opponent's fighting value in LocalCache before opening
        // the formation window.
        LocalCache.EnemyFighting = targeFighting;
        WindowManager.OpenWindow(WindowType.Formation, false, FormationType.ArenaChallenge, cIndex, cTargetID, 1);
        UnityHelper.SetGOActive(this, false);
    }

    /// <summary>
    /// 挑战按钮
    /// </summary>
    /// <param name="go"></param>
    private void onFightClick(GameObject go)
    {
        //挑战前验证
        int curEnegry = GameValueHelper.GetGameValue(LocalCache.Gamer, GameValueType.Energy);

        // Without enough energy, the buy-energy window opens if purchases remain; otherwise an
        // error message is shown. In both cases no challenge starts.
        if (curEnegry < GlobalVar.ArenaConsumeEnergyNumber)
        {
            if (GamerHelper.HasBuyEnergyTimes(LocalCache.Gamer))
                UIManager.OpenBuyEnergy(); // 打开购买体力的界面
            else
                UIManager.ShowTransMessage(this, "GameExceptionType_GamerEnergyNotEnough");
            return;
        }

        // The remaining coin allowance is the daily cap minus the coins earned today. For example,
        // a cap of 100 with 100 earned gives 0, which routes the challenge through a confirmation
        // dialog.
        int canVentureTimes = GlobalVar.MaxArenaDailyCoin - LocalCache.Gamer.ArenaData.DailyArenaCoin;

        if (canVentureTimes <= 0)
        {
            // In this branch, the challenge steps run only inside the confirm callback.
            Confirm.Show(TranslationHelper.Translate("Msg_TZTS"), TranslationHelper.Translate("Msg_TZTSWZ"), delegate
            {
                LocalCache.EnemyFighting = targeFighting;
                WindowManager.OpenWindow(WindowType.Formation, false, FormationType.ArenaChallenge, cIndex, cTargetID, 0);
                UnityHelper.SetGOActive(this, false);
            }, null);
        }
        else
        {
            LocalCache.EnemyFighting = targeFighting;
            WindowManager.OpenWindow(WindowType.Formation, false, FormationType.ArenaChallenge, cIndex, cTargetID, 0);
            UnityHelper.SetGOActive(this, false);
        }
    }

    /// <summary>
    /// 显示对手英雄的详细信息
    /// </summary>
    /// <param name="go"></param>
    private void OnFormationHeroClick(GameObject go)
    {
        ButtonBase btn = go.GetComponent<ButtonBase>();

        if (btn != null)
        {
            // The clicked slot's IntValue indexes the opponent's hero list, and a query is sent
            // only when Get yields a hero.
            BattleHeroInfo hero = mListHero.Get(btn.IntValue);

            if (hero != null)
            {
                ClientHelper.SendRequest(this, GameRequestType.QueryHeroDetail, cTargetID, hero.HeroID);
            }
        }
    }

    [Observer(GameLogType.HeroDetailQuery)]
    public void OnHeroDetailRenew(GameEvent evt)
    {
        // The event carries the target ID at index 1 and the Hero object at index 2.
        string targetId = evt.GetString(1);

        Hero hero = evt.GetObj<Hero>(2);

        // The property creates the detail panel on first access; the panel is activated before
        // RenewData fills it.
        UnityHelper.SetGOActive(GamerHeroDetail, true);

        GamerHeroDetail.RenewData(hero, targetId);
    }

    /// <summary>
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    private HeroContentItem _getHeroContentItem(int index)
    {
        // The cache list and a factory delegate that loads the HeroContentItem asset are both
        // passed to GetOrCreateNewComponent.
        HeroContentItem item = listCacheHeroItem.GetOrCreateNewComponent<HeroContentItem>(index, delegate
        {
            GameObject obj = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Hero/HeroContentItem");

            return obj.GetComponent<HeroContentItem>();
        });

        // Each call reparents the item under the slot with the same index and resets its position
        // and scale. A caller that wants the slot hidden must change the scale afterwards.
        item.transform.parent = listHeroOuter[index];

        item.transform.localPosition = Vector3.zero;
        item.transform.localScale = Vector3.one;

        return item;
    }

    GamerHeroDetailContent _heroDetail;
    /// <summary>
    /// The panel is created on first use as a child of this panel's transform, then cached in
    /// _heroDetail.
    /// </summary>
    GamerHeroDetailContent GamerHeroDetail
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
}
