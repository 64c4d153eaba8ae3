/*
 * Hosts the pet detail content and four sub-panels: stone detail, level-up, rune detail and level
 * reset. Each sub-panel is created from its prefab path under UIRootTransform the first time its
 * property is read. Prepare picks the pet from the first argument and fills the detail content.
 * Initialize opens the level-up panel when the second argument is 1. While enabled, the window is
 * bound to ClientNotifier, and its Observer methods refresh the detail content and only those
 * sub-panels that already exist.
 */
using Destiny.Framework;
using Destiny.Game;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GodWindowController : WindowBase
{
    public GodDetailContent GodDetailContent;

    public Transform UIRootTransform;

    /// <summary>
    /// Stay null until their properties are read. Event handlers test these fields rather than the
    /// properties, so a server notification never instantiates a panel.
    /// </summary>
    private GodSkillDetailContent _stoneDetailContent;
    private GodLevelDetailContent _levelDetailContent;
    private GodRuneDetailContent _runeDetailContent;
    private GodLevelResetContent _levelResetContent;

    /// <summary>
    /// Of the four panels, only this one is given a back-reference to the controller.
    /// </summary>
    public GodSkillDetailContent StoneDetailContent
    {
        get
        {
            if (_stoneDetailContent == null)
            {
                _stoneDetailContent = UnityHelper.CreateContent<GodSkillDetailContent>(this, "UI/Components/God/GodSkillDetailContent", UIRootTransform);
                _stoneDetailContent.SetController(this);
            }
            return _stoneDetailContent;
        }
    }

    public GodLevelDetailContent LevelDetailCtx
    {
        get
        {
            if (_levelDetailContent == null)
            {
                _levelDetailContent = UnityHelper.CreateContent<GodLevelDetailContent>(this, "UI/Components/God/GodLevelDetailContent", UIRootTransform);
            }
            return _levelDetailContent;
        }
    }

    public GodRuneDetailContent RuneDetailContent
    {
        get
        {
            if (_runeDetailContent == null)
            {
                _runeDetailContent = UnityHelper.CreateContent<GodRuneDetailContent>(this, "UI/Components/God/GodRuneDetailContent", UIRootTransform);
            }
            return _runeDetailContent;
        }
    }

    public GodLevelResetContent LevelResetContent
    {
        get
        {
            if (_levelResetContent == null)
            {
                _levelResetContent = UnityHelper.CreateContent<GodLevelResetContent>(this, "UI/Components/God/GodLevelResetContent", UIRootTransform);
            }
            return _levelResetContent;
        }
    }

    /// <summary>
    /// Binding here pairs with Unbind in OnDisable, so observers fire only while the window is
    /// enabled.
    /// </summary>
    private void OnEnable()
    {
        ClientNotifier.GetInstance().Bind(this);
    }

    private void Start()
    {
        // Back closes this window. The top bar swaps Energy for GodFood while the window is open.
        OnReturn = gameObject => { WindowManager.CloseWindow(windowType, true, true, true); };
        WindowManager.GamerInfoContent.ShowValueSprite(GameValueType.Energy, false);
        WindowManager.GamerInfoContent.ShowValueSprite(GameValueType.GodFood, true);
    }

    private void OnDisable()
    {
        // Undoes what OnEnable, Start and Prepare set: notifier binding, window type, and the currency
        // shown in the top bar.
        ClientNotifier.GetInstance().Unbind<GodWindowController>(this);
        LocalCache.WinType = InterfaceType.None;

        if (WindowManager.GamerInfoContent != null)
        {
            WindowManager.GamerInfoContent.ShowValueSprite(GameValueType.Energy, true);
            WindowManager.GamerInfoContent.ShowValueSprite(GameValueType.GodFood, false);
        }
    }

    /// <summary>
    /// The first argument must be a boxed int. For example, vars {5} asks for pet 5, while no
    /// arguments give -1 and the default pet.
    /// </summary>
    public override IEnumerator Prepare(params object[] vars)
    {
        int petID = vars.Length > 0 ? (int)vars[0] : -1;

        Pet pet = petID > 0 ? PetHelper.GetPet(LocalCache.Gamer, petID) //如果petID > 0，那就是请求,
            : PetHelper.GetDefaultPet();//否则就请求默认的哪一个啦

        List<int> petIDList = PetHelper.GetPetIDList(LocalCache.Gamer);//获得当前玩家拥有的所有宠物ID

        LocalCache.WinType = InterfaceType.GodWindow;
        GodDetailContent.SetController(this);

        // If GetPet finds nothing for a requested ID, that pet's source data is shown. Otherwise a
        // pet that can be unlocked, if any, takes precedence over the chosen pet.
        if (petID > 0 && pet == null)
        {
            PetSource petData = SourceCache<PetSource>.GetSource(petID);
            GodDetailContent.RenewPetSource(petData);
        }
        else
        {
            PetSource unlockPet = PetHelper.GetCanUnLockPet();
            if (unlockPet != null)
            {
                GodDetailContent.RenewPetSource(unlockPet);
            }
            else if (pet != null)
            {
                GodDetailContent.RenewCurrentPet(pet, false);
            }
        }

        GodDetailContent.SetPetList(petIDList);
        yield return base.Prepare(vars);
    }

    public override void Initialize(params object[] vars)
    {
        base.Initialize(vars);
        // For vars {5, 1}, type is 1 and the level-up panel opens for the detail content's pet.
        // Any other or missing value opens nothing.
        int type = vars.Length > 1 ? (int)vars[1] : 0;

        if (type > 0 && type == 1)
        {
            OpenGodLevelupContent(GodDetailContent.Pet);
        }
    }

    /// <summary>
    /// With isOpen false, nothing happens. With true, it activates the panel if needed, loads the
    /// stone, records that stone change has been opened and broadcasts PetRedPointChange so red
    /// points refresh.
    /// </summary>
    public void OpenChangeContent(bool isOpen, Pet pet, int stoneID, int position)
    {
        if (isOpen && !StoneDetailContent.isActiveAndEnabled)
        {
            NGUITools.SetActive(StoneDetailContent.gameObject, isOpen);
        }

        if (isOpen)
        {
            StoneDetailContent.SetData(pet, stoneID, position);
        }

        if (isOpen)
        {
            PetHelper.HasOpenedStoneChange = true;
            GodDetailContent.TryRenewGodRedpoint();

            Message msg = new Message(GameLogType.PetRedPointChange, 0);
            MessageHelper.NotifyAll(msg);
        }

    }

    public void OpenGodLevelupContent(Pet pet)
    {
        if (!LevelDetailCtx.isActiveAndEnabled)
        {
            NGUITools.SetActive(LevelDetailCtx.gameObject, true);
        }

        LevelDetailCtx.RenewData(pet);
    }

    public void OpenRuneDetailConent(Pet pet, RuneSuitSource runeSuit, RuneSource rune)
    {
        UnityHelper.SetGOActive(RuneDetailContent, true);
        RuneDetailContent.SetData(pet, runeSuit, rune);
    }

    public void OpenLevelResetContent(Pet pet)
    {
        UnityHelper.SetGOActive(LevelResetContent, true);
        LevelResetContent.Init(pet);
    }

    /// <summary>
    /// fromPosition defaults to 0 and is sent between position and stoneID in the PetEquipStone
    /// request.
    /// </summary>
    public void ChangeStone(int petID, int position, int stoneID, int fromPosition = 0)
    {
        ClientHelper.SendRequest(this, GameRequestType.PetEquipStone, petID, position, fromPosition, stoneID);
    }

    /// <summary>
    /// 学习天赋
    /// </summary>
    public void LearnTalent(int petID, int level, int abilityID)
    {
    }

    /// <summary>
    /// 学习领悟
    /// </summary>
    public void LearnFaith(int petID, int abilityID, bool isAdd)
    {
    }

    #region 收取服务器通知
    [Observer(GameLogType.PetAdd)]
    public void OnMsg_AddPet(GameEvent evt)
    {
        // Argument 0 carries the added pet. A null pet is ignored.
        Pet pet = (Pet)evt.getArgs()[0];
        if (pet != null)
        {
            GodDetailContent.RenewCurrentPet(pet, true);

            GodDetailContent.TryRenewGodRedpoint();
        }
    }

    /// <summary>
    /// 请求属性返回
    /// </summary>
    [Observer(GameLogType.PetQuery)]
    public void OnMsg_PetQuery(GameEvent evt)
    {
        int petID = (int)evt.getArgs()[0];

        GodDetailContent.TryRenewGod(petID);
    }

    /// <summary>
    /// 经验更新
    /// </summary>
    [Observer(GameLogType.PetGainExp)]
    public void OnMsg_PetGainExp(GameEvent evt)
    {
        int petID = (int)evt.getArgs()[0];
        // Argument 2 is the number of levels gained. The level-up voice plays only when it is
        // above 0.
        int upLevel = (int)evt.getArgs()[2];

        GodDetailContent.TryRenewGod(petID);

        // The level panel is refreshed and shows its particle effect only while it is open.
        if (_levelDetailContent != null && _levelDetailContent.isActiveAndEnabled)
        {
            // 响应更新经验刷新升级界面
            _levelDetailContent.TryRenewData();

            // 显示升级特效
            _levelDetailContent.ShowLevelUpParticle();
        }
        if (upLevel > 0)
        {
            PetSource petSrc = SourceCache<PetSource>.GetSource(petID);
            if (petSrc != null)
            {
                PetHelper.TriggerUniqueVoice(petSrc, VoiceTriggerType.Voice_God_LevelUp, 100f, null, string.Empty, "God_Levelup");
            }
        }
    }

    /// <summary>
    /// 仙石信息更新
    /// </summary>
    [Observer(GameLogType.PetStoneRenew)]
    public void OnMsg_PetStoneRenew(GameEvent evt)
    {
        int petID = (int)evt.getArgs()[0];

        GodDetailContent.TryRenewGod(petID);

        if (_stoneDetailContent != null && _stoneDetailContent.isActiveAndEnabled)
        {
            _stoneDetailContent.RenewStoneStatus();
        }
    }

    [Observer(GameLogType.PetReset)]
    public void OnPetResetRenew(GameEvent e)
    {
        Pet pet = e.GetObj<Pet>(0);
        GodDetailContent.TryRenewGod(pet.PetID);
    }

    [Observer(GameLogType.PetBagStoneRenew)]
    public void OnMsg_PetBagStoneRenew(GameEvent evt)
    {
        GodDetailContent.TryRenewGodRedpoint();
    }

    [Observer(GameLogType.DepositPay)]
    [Observer(GameLogType.DepositGain)]
    public void OnMsg_ItemChange(GameEvent evt)
    {
        GodDetailContent.TryRenewGodRedpoint();
        List<Item> itemList = (List<Item>)evt.getArgs()[2];

        if (_levelDetailContent != null && _levelDetailContent.isActiveAndEnabled)
        {
            _levelDetailContent.TryRenewData();
        }

        // Unlike the level panel, the rune panel is refreshed whenever it exists, even if
        // inactive.
        if (_runeDetailContent != null)
        {
            _runeDetailContent.RenewData();
        }

        GodDetailContent.TryRnewGodRune();
    }

    /// <summary>
    /// 仙石领悟信息更新
    /// </summary>
    [Observer(GameLogType.PetRuneRenew)]
    public void OnPetRuneRenew(GameEvent evt)
    {
        GodDetailContent.TryRenewGodRedpoint();

        if (_runeDetailContent != null)
        {
            _runeDetailContent.RenewData();
        }

        GodDetailContent.TryRnewGodRune();
    }

    /// <summary>
    /// 仙石领悟等级变化
    /// </summary>
    [Observer(GameLogType.PetFaithChange)]
    [Observer(GameLogType.PetFaithPointRenew)]
    public void OnMsg_PetFaithChange(GameEvent evt)
    {
        GodDetailContent.TryRenewGodRedpoint();
    }

    /// <summary>
    /// 当前激活的图腾改变时调用该通知
    /// </summary>
    [Observer(GameLogType.PetCurrentSuitChange)]
    public void OnPetCurrentRuneChange(GameEvent evt)
    {
        GodDetailContent.TryRnewGodRune();
        GodDetailContent.TryRenewGodRedpoint();
    }

    /// <summary>
    /// Answer to the request sent by GodSkillTabContent.sendChangePosMsg. It reloads that pet's
    /// current stone list.
    /// </summary>
    [Observer(GameLogType.PetApplyStoneConfig)]
    public void OnApplyStoneConfig(GameEvent evt)
    {
        int petID = evt.GetInt(0);
        GodDetailContent.RenewGodCurrentStoneList(petID);
        GodDetailContent.TryRenewGodRedpoint();
    }
    #endregion
}
