/*
 * Drives the formation panel: it fills hero slots from the controller's hero-ID list and sums hero
 * and deity fighting into a running total. It colors that total against an estimated power and
 * shows the chosen deity's model with a looping ambient sound. SetController, or the fallback
 * lookup in InitData, must supply a FormationWindow before InitData, RenewHeroList or any click
 * handler runs, because they all read its hero list and AllHero. Slot clicks remove a hero and
 * adjust the total by difference, and slot drags swap heroes and write the result back to the
 * controller. The lazily built deity picker reports its choice through PetChooseEvent, which swaps
 * the old deity's power for the new one's.
 */
using Destiny.Framework;
using Destiny.Game;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FormationContent : MonoBehaviour
{
    /// <summary>
    /// Slots in display order; slot i shows the hero whose ID is at index i of the formation list,
    /// and slots past the list's end are cleared.
    /// </summary>
    public List<HeroFormationPosition> ListHeroPosition;   //阵型位置
    public UISprite spLeaderType;                          //队长属性
    public UILabel txtFighting;                            //总战力
    public UILabel txtBattleDifficulty;                    //匹配类型
    public GameObject PowerEffect;                         //战斗力变化特效
    public Transform transPetOuter;                        //神祗容器
    public ButtonBase BtnPetChoose;                        //选神祗按钮
    public UILabel txtPetConfigName;                       //神器配置名称

    [HideInInspector]
    public int AttackIndex;                                //阵型攻击索引
    [HideInInspector]
    public int DefenceIndex = 1;                           //阵型防御索引
    /// <summary>
    /// Reference value for SetFight's thresholds; it is never assigned here.
    /// </summary>
    public int AdvanceFight;                               //预估战力

    /// <summary>
    /// Invoked with the hero's ID just before a slot click removes that hero.
    /// </summary>
    public Action<int> HeroPositionClickEvent; // 为在关卡选择队伍时, 判断是否为出战角色
    /// <summary>
    /// OnHeroPosition and PetChooseEvent change this by differences, so it is only correct once
    /// RenewHeroList has computed it from scratch.
    /// </summary>
    private int CurPower;                                  //当前战力
    /// <summary>
    /// Deity shown on the panel; 0 is replaced by 1 before display.
    /// </summary>
    public int FormationPet;                               //当前阵型神祗ID
    private FormationWindow formController;

    /// <summary>
    /// Handle of the looping deity sound, kept so that it can be stopped before the next one starts
    /// and when the panel is destroyed.
    /// </summary>
    private string curAmbientSound = string.Empty;         //当前播放的音效Unique

    private Color redTipsColor;
    private Color greenTipsColor;
    private Color yellowTipsColor;

    private FormationType _formationType;

    private FormationGodContent _godChooseContent;

    #region 生命周期
    void Awake()
    {
        // Color components are 0-255 bytes in RGBA order; these three colors are the ones SetFight
        // chooses between.
        this.redTipsColor = UIHelper.CreateColor(this, 170, 3, 3, 255);
        this.greenTipsColor = UIHelper.CreateColor(this, 89, 135, 10, 255);
        this.yellowTipsColor = UIHelper.CreateColor(this, 100, 65, 39, 255);
    }

    void Start()
    {
        // Each slot reports removal clicks and attack/defense swaps back to this panel.
        for (int i = 0, cnt = ListHeroPosition.Count; i < cnt; ++i)
        {
            ListHeroPosition[i].OnPositionExit = OnPositionHeroClick;

            ListHeroPosition[i].OnAttackOrDefenseChange = onChangeAttackOrDefense;
        }

        if (BtnPetChoose != null)
        {
            UIEventListener.Get(BtnPetChoose.gameObject).onClick = OnPetChooseClick; // 神祗选择

            // The deity button is shown only while the god configuration system is unlocked.
            UnityHelper.SetGOActive(BtnPetChoose, !SystemLockHelper.IsSystemLock(SystemType.GodConfigSet, false));
        }
    }

    void OnDestroy()
    {
        // Stops the deity ambience so that it does not outlive the panel.
        SoundManager.Instance.StopSoundByUnique(curAmbientSound, true);
    }
    #endregion

    public void SetController(FormationWindow controller)
    {
        this.formController = controller;
        for (int i = 0, cnt = ListHeroPosition.Count; i < cnt; ++i)
        {
            // Slots receive the same controller, so this must run before any slot is used.
            ListHeroPosition[i].SetController(controller);
        }
    }

    #region 阵型数据
    public void InitData(FormationType type, FormationType realType, int sourceID)
    {
        // Fallback for when SetController was not called first.
        if (formController == null) { formController = GameObject.FindObjectOfType<FormationWindow>(); }

        Formation formation = FormationHelper.GetFormation(LocalCache.Gamer, type);
        // Without a saved formation, the attack and defense indexes keep their current values.
        if (formation != null)
        {
            AttackIndex = formation.AttackIndex;
            DefenceIndex = formation.DefenceIndex;
        }

        // The real type, not the lookup type, is kept; it is handed to the deity picker when the
        // picker is created.
        _formationType = realType;

        // The deity is read under the lookup type; the campaign and VoidTest branches below
        // override it.
        FormationPet = FormationHelper.GetFormationPet(LocalCache.Gamer, type);

        if (realType == FormationType.Campaign)   // 特殊处理一个神祇
        {
            CampaignSource campaignSource = SourceCache<CampaignSource>.GetSource(sourceID);
            // A campaign that requires a deity forces it over the saved choice; 0 means no
            // requirement.
            if (campaignSource.RequirePetID != 0) { FormationPet = campaignSource.RequirePetID; }
            
        }
        else if (realType == FormationType.VoidTest)   //万能试炼 保存当前宠物
        {
            // VoidTest uses the pet saved under the real type instead of the lookup type.
            FormationPet = FormationHelper.GetFormationPet(LocalCache.Gamer , realType);
        }

        // The deity model is built one frame later, while the hero refresh runs at once because
        // RenewHeroList is called before the coroutine's first yield.
        this.StartCoroutine(yieldToDisplayGod());

        // 上阵英雄数据
        this.StartCoroutine(yieldToRefreshSelectHero());
    }

    /// <summary>
    /// Resets the indexes to 0 and 1, sets the deity and refreshes the heroes, but does not rebuild
    /// the deity model.
    /// </summary>
    public void SetFormationData(int petID)
    {
        this.AttackIndex= 0;
        this.DefenceIndex = 1;
        FormationPet = petID;
        this.StartCoroutine(yieldToRefreshSelectHero());
    }
    

    IEnumerator yieldToRefreshSelectHero()
    {
        //刷新上阵列表
        this.RenewHeroList();

        yield return null;
    }

    /// <summary>
    /// Waits one frame before building the deity model.
    /// </summary>
    IEnumerator yieldToDisplayGod()
    {
        yield return null;
        FormationPet = FormationPet != 0 ? FormationPet : 1;

        renewPet(FormationPet);
    }

    /// <summary>
    /// Rebuilds every slot and recomputes CurPower from scratch. For example, with three slots and
    /// a two-ID list, the third slot is cleared because it lies past the list, and an ID not found
    /// in AllHero also clears its slot.
    /// </summary>
    public void RenewHeroList(List<int> formationHeroIDs = null)
    {
        int total = 0;
        // A passed list only affects which heroes fill the slots; renewCaptainType still reads the
        // controller's list.
        List<int> formationHeroIDList = formationHeroIDs ?? formController.formationHeroIDList;
        for (int i = 0, cnt = ListHeroPosition.Count; i < cnt; ++i)
        {
            HeroFormationPosition heroPositionItem = ListHeroPosition[i];
            if (i < formationHeroIDList.Count)
            {
                FormationHero_UI formationHero = formController.AllHero.Find(h => h.FormatonHeroID == formationHeroIDList[i]);
                if (formationHero != null)
                {
                    heroPositionItem.SetHero(formationHero, false);
                    total += formationHero.Fighting;
                }
                else
                {
                    heroPositionItem.CleanHeroData();
                }
            }
            else
            {
                heroPositionItem.CleanHeroData();
            }
        }

        Pet pet = PetHelper.GetPet(LocalCache.Gamer, FormationPet); // 神祗战力
        // An unknown deity adds nothing to the total.
        if (pet != null) { total += pet.Fighting; }

        CurPower = total;
        SetFight(CurPower);

        renewCaptainType();
    }

    //修改战力
    private void SetFight(int fighting)
    {
        txtFighting.text = fighting.ToString();
        if (fighting > AdvanceFight * 1.3f)
        {
            txtBattleDifficulty.color = greenTipsColor;
            txtFighting.color = greenTipsColor;
            txtBattleDifficulty.text = "[" + TranslationHelper.Translate("Msg_JD") + "]";
        }
        else if (fighting < AdvanceFight * 0.65f)
        {
            txtBattleDifficulty.color = redTipsColor;
            txtFighting.color = redTipsColor;
            txtBattleDifficulty.text = "[" + TranslationHelper.Translate("Msg_KN") + "]";
        }
        else
        {
            txtBattleDifficulty.color = yellowTipsColor;
            txtFighting.color = yellowTipsColor;
            txtBattleDifficulty.text = "[" + TranslationHelper.Translate("Msg_PT") + "]";
        }
    }

    /// <summary>
    /// 队长属性变化
    /// </summary>
    private void renewCaptainType()
    {
        // The captain is the hero at index 0 of the controller's list; a Defense role gets sprite
        // 3, and any other role or an empty first slot gets sprite 2.
        FormationHero_UI formationHero = formController.AllHero.Find(t => t.FormatonHeroID == formController.formationHeroIDList.Get<int>(0));
        string type = "formationHeroType_2";
        if (formationHero != null)
        {
            type = formationHero.BasicRole.RoleType == BasicRoleType.Defense ?
                 "formationHeroType_3" : "formationHeroType_2";
        }
        spLeaderType.spriteName = type;

    }
    #endregion

    #region 上阵英雄逻辑
    /// <summary>
    /// 上阵英雄逻辑
    /// </summary>
    /// <param name="heroID"></param>
    /// <param name="isFormation">上阵还是下阵</param>
    public void OnHeroPosition(int heroID, bool isFormation)
    {
        int total = CurPower;
        FormationHero_UI formationHero = formController.AllHero.Find(t => t.FormatonHeroID == heroID);
        int formationIndex = formController.formationHeroIDList.IndexOf(heroID);
        if (isFormation)
        {
            // If the ID is absent or its index is past the last slot, nothing is placed and the
            // total is unchanged.
            if (formationIndex != -1 && formationIndex < ListHeroPosition.Count)
            {
                ListHeroPosition[formationIndex].SetHero(formationHero, true);
                total += formationHero.Fighting;
            }
        }
        else
        {
            for (int i = 0, cnt = ListHeroPosition.Count; i < cnt; ++i)
            {
                HeroFormationPosition heroPosition = ListHeroPosition[i];

                if (heroPosition != null && heroPosition.FormHeroID == heroID)
                {
                    total -= heroPosition.myFormHero.Fighting;
                    heroPosition.CleanHeroData();
                    break;
                }
            }
        }

        if (CurPower != total)
        {
            // Turning the effect off and on restarts it, and this only happens when the total
            // actually changed.
            PowerEffect.SetActive(false);
            PowerEffect.SetActive(true);
        }

        CurPower = total;
        SetFight(CurPower);
        renewCaptainType();
    }
    #endregion

    #region 选神
    private void OnPetChooseClick(GameObject go)
    {
        // Clicks are ignored while the controller disallows operations.
        if (!formController.EnableOperate) { return; }

        // Reading GodChooseObject creates the picker on first use.
        UnityHelper.SetGOActive(GodChooseObject, true);
        GodChooseObject.RefreshGodList(FormationPet);
    }
    /// <summary>
    ///神祗选择事件
    /// </summary>
    /// <param name="petID"></param>
    public void PetChooseEvent(int petID)
    {
        if (FormationPet == petID) { return; }

        int total = CurPower;

        Pet formPet = PetHelper.GetPet(LocalCache.Gamer, FormationPet);
        if (formPet != null) { total -= formPet.Fighting; }

        if (petID != 0)
        {
            Pet chooedPet = PetHelper.GetPet(LocalCache.Gamer, petID);
            if (chooedPet != null) { total += chooedPet.Fighting; }
        }

        if (CurPower != total)
        {
            PowerEffect.SetActive(false);
            PowerEffect.SetActive(true);
        }

        CurPower = total;
        SetFight(CurPower);
        FormationPet = petID != 0 ? petID : 1;

        renewPet(FormationPet);
    }
    #endregion

    #region 神祗创建
    /// <summary>
    /// An unknown pet leaves the container empty and the previous ambience playing. The config name
    /// is updated only when a config exists; otherwise the old text stays.
    /// </summary>
    private void renewPet(int petID)
    {
        if (transPetOuter.childCount > 0)
        {
            transPetOuter.RemoveAllChildren();
        }

        PetSource petSource = SourceCache<PetSource>.GetSource(petID);
        if (petSource == null) { return; }

        // The prefab path is built from the deity's Icon field.
        GameObject goPet = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/God/God_" + petSource.Icon, 0, 0, 0);
        goPet.transform.parent = transPetOuter;
        goPet.transform.localPosition = Vector3.zero;
        goPet.transform.localScale = Vector3.one;

        PetStoneConfig_UI curConfig = PetUIHelper.GetCurrentPetConfig(petID);
        if (curConfig != null)
        {
            this.txtPetConfigName.text = curConfig.ConfigName;
        }
        PetHelper.TriggerUniqueVoice(petSource, VoiceTriggerType.Voice_God_Formation, 100, null, string.Empty, "God_Formation");

        // The old loop is stopped first so that only one ambience plays.
        SoundManager.Instance.StopSoundByUnique(curAmbientSound, true);
        curAmbientSound = SoundManager.Instance.PlaySoundReturnUniqueByID(petSource.SoundID, true);
    }

    /// <summary>
    /// 更新当前神器名称
    /// </summary>
    /// <param name="petID"></param>
    public void RenewPetName(int petID)
    {
        PetStoneConfig_UI curConfig = PetUIHelper.GetCurrentPetConfig(petID);
        if (curConfig != null)
        {
            this.txtPetConfigName.text = curConfig.ConfigName;
        }
    }
    #endregion

    #region 神祗选择界面
    /// <summary>
    /// 神祗选择界面
    /// </summary>
    public FormationGodContent GodChooseObject  //神祗选择界面
    {
        get
        {
            if (_godChooseContent == null)
            {
                GameObject godChoose = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Formation/FormationGodContent", 0.0f, 0.0f, 0.0f);
                godChoose.transform.parent = this.transform;
                godChoose.transform.localPosition = Vector3.zero;
                godChoose.transform.localScale = Vector3.one;

                _godChooseContent = godChoose.GetComponent<FormationGodContent>();
                _godChooseContent.OnGodChoosed = PetChooseEvent;
                _godChooseContent.FormationType = _formationType;
            }
            return _godChooseContent; ;
        }
    }
    #endregion


    /// <summary>
    /// 上阵英雄位置点击事件（从英雄栏位置点击）
    /// </summary>
    private void OnPositionHeroClick(FormationHero_UI heroData)
    {
        if (!formController.EnableOperate) { return; }

        // 部分关卡英雄是固定的，不能下阵
        if (formController.HasRuleHeros)
        {
            CampaignSource campaignSource = SourceCache<CampaignSource>.GetSource(formController.SourceID);

            var heroNames = String.Join(",", campaignSource.RequireHeroList.Where(h=>h!=0).Select(hid=> SourceCache<HeroSource>.GetSource(hid).Name).ToArray());

            UIManager.ShowMessage(this, String.Format(TranslationHelper.Translate("Msg_BattleHeroOnlyCanBe"), heroNames), false);

            return;
        }

        if (heroData != null)
        {
            FormationHero_UI formHero = heroData;
            if (HeroPositionClickEvent != null)
            {
                HeroPositionClickEvent(formHero.FormatonHeroID);
            }

            OnHeroPosition(formHero.FormatonHeroID, false);
        }
    }

    /// <summary>
    /// Swaps the heroes of the two slots found by Position. The same position numbers are then used
    /// as indexes into the controller's list, so they must lie within its range. The team is then
    /// saved, and the captain sprite and group display are refreshed.
    /// </summary>
    private void onChangeAttackOrDefense(int sourceIndex, int targetIndex)
    {
        HeroFormationPosition sourcePos = ListHeroPosition.Find(t => (t.Position == sourceIndex));
        HeroFormationPosition targetPos = ListHeroPosition.Find(t => (t.Position == targetIndex));

        if (sourcePos == null || targetPos == null) { return; }

        // Clones are taken before either SetHero, so the second assignment does not see data from
        // the first.
        FormationHero_UI sHero = sourcePos.myFormHero == null ? null : sourcePos.myFormHero.Clone();
        FormationHero_UI tHero = targetPos.myFormHero == null ? null : targetPos.myFormHero.Clone();

        // The source slot gets captain display only if it is the captain slot and the target is
        // not.
        sourcePos.SetHero(tHero, targetPos.IsCaptainPosition ? false : sourcePos.IsCaptainPosition);
        targetPos.SetHero(sHero, true);

        // 更新CS端数据
        formController.formationHeroIDList[sourceIndex] = tHero == null ? 0 : tHero.FormatonHeroID;
        // An empty slot is written as ID 0.
        formController.formationHeroIDList[targetIndex] = sHero == null ? 0 : sHero.FormatonHeroID;

        formController.SetMyTeamFormation();

        renewCaptainType();

        formController.RenewFormationGroup();
    }
}
