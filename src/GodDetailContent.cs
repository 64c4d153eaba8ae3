/*
 * Drives the deity detail view. It shows either an owned Pet, with its tabs, level and fighting
 * power, or a PetSource for a deity the player does not own, in a locked layout. The left and
 * right buttons cycle through PetIDList, calling RenewCurrentPet when the player has the deity and
 * RenewPetSource otherwise. curGod tracks the loaded model so that showing the same deity again
 * skips reloading it. Time.timeScale is set to 0 while an unowned deity is shown and back to 1 on
 * disable. The rune and description tabs are built on first use, and ClientLock swaps between the
 * locked and unlocked layouts with a timed unlock effect.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;


public class GodDetailContent : MonoBehaviour
{
    public Transform GodOuter;
    public GameObject _FightObj;
    public UILabel Lbl_Fight;
    public Animator levelUpAnm;//进阶动画
    public UILabel GodTitleTxt;
    public UILabel GodNameLabel;
    public UILabel LevelLabel;

    public GodLockedBoard boardLocked;

    public GameObject BtnLeftSlider;
    public GameObject BtnRightSlider;

    public Transform TabRootTransform;
    public GameObject TabOuter;
    public RedPointControl redPointDestiny;
    public RedPointControl redPointRune;
    public List<TabButtonBase> listTabs;

    //解锁用
    public GameObject UnlockEffectObj;
    public float lockEffectTime = 3;
    public GodSkillSetContent setBoard;

    private GodWindowController _godWindowController;

    /// <summary>
    /// Needs to be called before OnUpgradeClick or the first RuneTabContent read, since both use
    /// the stored controller.
    /// </summary>
    public void SetController(GodWindowController controller)
    {
        _godWindowController = controller;
        SkillTabContent.SetController(controller);
    }

    void Start()
    {
        // Paired with the Unbind in OnDestroy; HeroFightingChange carries an Observer attribute
        // for PetFightingChange events.
        ClientNotifier.GetInstance().Bind(this);
        UIEventListener.Get(BtnLeftSlider).onClick = OnLeftSliderClick;
        UIEventListener.Get(BtnRightSlider).onClick = OnRightSliderClick;
        UIEventListener.Get(levelUpAnm.gameObject).onClick = OnUpgradeClick;
    }

    void OnDisable()
    {
        // Stops the ambient sound started in yieldLoadVoice and restores the time scale that
        // rennewGodStatus sets to 0 for unowned deities, so neither outlives this view.
        SoundManager.Instance.StopSoundByUnique(curAmbientSound);
        Time.timeScale = 1;
    }
    void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind(this);
    }
    /// <summary>
    /// The order of deities the slider buttons cycle through; SetPetList replaces it by reference.
    /// </summary>
    private List<int> PetIDList = new List<int>();
    public Pet Pet;


    public void SetPetList(List<int> petIDList)
    {
        this.PetIDList = petIDList;
    }
    /// <summary>
    /// PetID of the loaded model, -1 before any model is loaded.
    /// </summary>
    private int curGod = -1;
    public GodSkillTabContent SkillTabContent;
    GodRuneTabContent _RuneTabContent;
    public GodLockedTabContent LockedTabContent;
    GodDescTabContent _godDescTabContent;
    /// <summary>
    /// Unique handle of the current ambient sound, kept so it can be stopped when the deity changes
    /// or the view is disabled.
    /// </summary>
    string curAmbientSound = string.Empty;
    /// <summary>
    /// 刷新当前神灵显示
    /// </summary>
    public void RenewCurrentPet(Pet pet, bool showEffect = false)
    {
        this.Pet = pet;
        RenewGodModel(pet.Data);
        RenewGodIcon(pet.Data);
        _FightObj.SetActive(true);
        Lbl_Fight.text = Pet.Fighting.ToString();
        GodNameLabel.text = pet.Data.Name;
        GodTitleTxt.text = pet.Data.PetTitle;
        LevelLabel.text = pet.Level.ToString();
        UnityHelper.SetGOActive(boardLocked, false);
        UnityHelper.SetGOActive(TabOuter, true);
        UnityHelper.SetGOActive(setBoard, true);
        SkillTabContent.SetData(Pet);
        // The rune and description tabs are refreshed only if they already exist and are active;
        // otherwise OnTabChange fills them when their tab is picked.
        if (_RuneTabContent != null && _RuneTabContent.isActiveAndEnabled)
        {
            _RuneTabContent.SetData(Pet);
        }
        if (_godDescTabContent != null && _godDescTabContent.isActiveAndEnabled)
        {
            _godDescTabContent.SetData(Pet);
        }
        var showIndex = PetUIHelper.GetShowTabIndex(this.Pet);

        // Checks the tab whose Value matches GetShowTabIndex for this pet.
        listTabs.Find(t => t.Value == showIndex).Checked = true;

        UnityHelper.SetGOActive(LockedTabContent, false);

        renewRedPoint(pet);


        setBoard.RenewData(Pet.PetID);

        // With showEffect the view is locked and then at once unlocked. The unlock branch shows
        // UnlockEffectObj, and after lockEffectTime seconds clientYieldToHideEffect restores the
        // tabs and opens tab 0.
        if (showEffect)
        {
            ClientLock(true);
            ClientLock(false);
        }

        // The novice lock switches to the locked layout after everything above, and
        // clientYieldToHideEffect leaves that layout in place.
        if (LocalCache.IsNoviceGodLocked)
        {
            ClientLock(true);
        }
    }


    public void TryRenewGod(int godID)
    {
        // Refreshes only when godID is the deity on screen. The Pet is fetched again from
        // LocalCache.Gamer to pick up changed data.
        if (Pet == null || Pet.PetID != godID)
            return;

        var pet = PetHelper.GetPet(LocalCache.Gamer, godID);
        RenewCurrentPet(pet);
        SkillTabContent.SetData(Pet);
    }


    public void TryRenewGodRedpoint()
    {
        renewRedPoint(Pet);
        TryRnewGodStone();
    }

    public void TryRnewGodStone()
    {
        SkillTabContent.SetData(Pet);
    }

    public void TryRnewGodRune()
    {
        if (_RuneTabContent != null)
            _RuneTabContent.RenewRune();
    }

    public void RenewGodCurrentStoneList(int petID)
    {
        if (Pet != null && Pet.PetID == petID)
        {
            TryRnewGodStone();
        }
    }

    public void OnTabChange(TabButtonBase tab)
    {
        // Tabs that are not checked are ignored, so only the selected tab loads data. Reading
        // RuneTabContent or DescTabContent here builds that tab the first time it is chosen.
        if (!tab.Checked)
            return;

        switch (tab.Value)
        {
            case (int)GodContentType.Destiny:
                SkillTabContent.SetData(Pet);
                break;
            case (int)GodContentType.Rune:
                RuneTabContent.SetData(Pet);
                break;
            case (int)GodContentType.Desc:
                DescTabContent.SetData(Pet);
                break;
        }
    }



    void OnUpgradeClick(GameObject go)
    {
        if (Pet == null)
            return;

        if (SystemLockHelper.IsSystemLock(SystemType.GodLevelUp, true))
            return;
        _godWindowController.OpenGodLevelupContent(Pet);
    }

    void OnSetClick(GameObject go)
    {
        if (Pet == null)
            return;


        setBoard.RenewDisplay();
    }

    void OnLeftSliderClick(GameObject go)
    {
        // IndexOf gives -1 when curGod is not in the list, and -1 minus 1 wraps to the last index.
        // With IDs [11, 12, 13] and curGod 11, index 0 becomes -1 and wraps to 2.
        var index = PetIDList.IndexOf(curGod);
        index -= 1;
        if (index < 0)
        {
            index = PetIDList.Count - 1;
        }
        OnIndexSlider(index);
    }

    void OnRightSliderClick(GameObject go)
    {
        var index = PetIDList.IndexOf(curGod);
        // Moving past the end wraps to 0; a missing curGod gives -1 + 1, which also lands on 0.
        index += 1;
        if (index >= PetIDList.Count)
        {
            index = 0;
        }
        OnIndexSlider(index);
    }

    void OnIndexSlider(int index)
    {
        // Clamps the index into 0..Count-1 before reading PetIDList.
        index = Mathf.Max(0, index);
        index = Mathf.Min(index, PetIDList.Count - 1);
        int pID = PetIDList[index];
        Pet pet = PetHelper.GetPet(LocalCache.Gamer, pID);
        // Choosing the deity already shown does nothing, as happens when the list holds one ID.
        if (pID == curGod)
            return;

        // A null pet means the player does not own this deity, so the locked source view is shown
        // instead.
        if (pet != null)
        {
            RenewCurrentPet(pet);
        }
        else
        {
            var petsource = SourceCache<PetSource>.GetSource(pID);
            RenewPetSource(petsource);
        }

        SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.HeroSwith);
    }

    public void RenewPetSource(PetSource petSource)
    {
        // Clearing Pet marks the view as unowned. rennewGodStatus then sets the time scale to 0,
        // and clientYieldToHideEffect keeps the locked layout.
        this.Pet = null;
        _FightObj.SetActive(false);
        RenewGodModel(petSource);
        RenewGodIcon(petSource);
        GodNameLabel.text = petSource.Name;
        GodTitleTxt.text = petSource.PetTitle;
        LevelLabel.text = string.Empty;
        levelUpAnm.Play("Idle");
        boardLocked.RenewData(petSource);

        // Unchecks every tab and hides all tab contents, then shows the locked board and the
        // locked tab filled from the source.
        listTabs.ForEach(t => t.Checked = false);
        UnityHelper.SetGOActive(TabOuter, false);
        UnityHelper.SetGOActive(boardLocked, true);
        UnityHelper.SetGOActive(setBoard, false);
        UnityHelper.SetGOActive(SkillTabContent, false);

        if (_RuneTabContent != null)
        {
            UnityHelper.SetGOActive(_RuneTabContent, false);
        }
        if (_godDescTabContent != null)
        {
            UnityHelper.SetGOActive(_godDescTabContent, false);
        }

        UnityHelper.SetGOActive(LockedTabContent, true);
        LockedTabContent.SetData(petSource);
        renewNameLevel();
    }

    void RenewGodModel(PetSource petSource)
    {
        // For the same deity the loaded model is kept and only the time scale is refreshed,
        // because Pet may have switched between owned and null.
        if (curGod == petSource.PetID)
        {
            rennewGodStatus();
            return;
        }
        curGod = petSource.PetID;


        // The old model is removed before the new one is parented under GodOuter, so only one
        // model shows.
        UnityHelper.RemoveAllChildren(GodOuter);

        Transform trans = GetGod(petSource.Icon);
        trans.parent = GodOuter;
        trans.localPosition = Vector3.zero;
        trans.localScale = Vector3.one;
        // StartCoroutine cannot run on an inactive object, so the voice, ambient sound and time
        // scale update are skipped while the view is hidden.
        if (isActiveAndEnabled)
            StartCoroutine(yieldLoadVoice(petSource));
    }

    /// <summary>
    /// Spreads the work over frames. It plays the detail voice, then swaps the ambient sound,
    /// stopping the previous one first so the two never overlap, then sets the time scale.
    /// </summary>
    IEnumerator yieldLoadVoice(PetSource petSource)
    {
        yield return null;
        PetHelper.TriggerUniqueVoice(petSource, VoiceTriggerType.Voice_God_Detail, 100, null, string.Empty, "God_Detail");
        yield return null;
        SoundManager.Instance.StopSoundByUnique(curAmbientSound);
        curAmbientSound = SoundManager.Instance.PlaySoundReturnUniqueByID(petSource.SoundID);
        yield return null;
        rennewGodStatus();
    }

    void rennewGodStatus()
    {
        // A time scale of 0 pauses time-scaled animation and timers while an unowned deity is
        // shown; OnDisable sets it back to 1.
        Time.timeScale = Pet == null ? 0 : 1;
    }

    void RenewGodIcon(PetSource petSource)
    {
    }


    void renewNameLevel()
    {
        // Each label is deactivated and reactivated so its disable and enable handling runs again
        // after its text changes.
        UnityHelper.SetGOActive(GodNameLabel, false);
        UnityHelper.SetGOActive(GodNameLabel, true);
        UnityHelper.SetGOActive(GodTitleTxt, false);
        UnityHelper.SetGOActive(GodTitleTxt, true);
        UnityHelper.SetGOActive(LevelLabel, false);
        UnityHelper.SetGOActive(LevelLabel, true);
    }

    void renewRedPoint(Pet pet)
    {
        if (pet == null)
            return;

        _FightObj.SetActive(true);
        Lbl_Fight.text = Pet.Fighting.ToString();
        redPointDestiny.RefreshPetDestiny(pet.PetID);
        redPointRune.RefreshPetRune(pet.PetID);
        // The upgrade animator plays Run only when the items suffice for a level up and neither
        // the novice lock nor the GodLevelUp system lock applies; otherwise it plays Idle.
        bool upgarde_active = PetHelper.HasEnoughItemToLevelUp(pet.PetID);
        upgarde_active = upgarde_active && !LocalCache.IsNoviceGodLocked;
        upgarde_active = upgarde_active && !SystemLockHelper.IsSystemLock(SystemType.GodLevelUp, false);
        levelUpAnm.enabled = true;
        levelUpAnm.Play(upgarde_active ? "Run" : "Idle");
        renewNameLevel();
    }

    IEnumerator yieldToHideEffect()
    {
        yield return new WaitForSeconds(lockEffectTime);
        UnityHelper.SetGOActive(UnlockEffectObj, false);
    }
    bool _islock;


    /// <summary>
    /// ContextMenu adds this toggle to the component's Inspector menu, alternating between
    /// ClientLock(true) and ClientLock(false).
    /// </summary>
    [ContextMenu("te")]
    public void LockGod()
    {
        _islock = !_islock;
        ClientLock(_islock);
    }

    /// <summary>
    /// Locking needs Pet to be set, since the locked board and tab are filled from Pet.Data.
    /// Unlocking only hides the locked board and starts the effect; the tabs and level return in
    /// clientYieldToHideEffect.
    /// </summary>
    public void ClientLock(bool isLock)
    {
        if (isLock)
        {
            listTabs.ForEach(t => t.Checked = false);
            NGUITools.SetActive(TabOuter, false);
            UnityHelper.SetGOActive(boardLocked, true);
            boardLocked.RenewData(Pet.Data);
            UnityHelper.SetGOActive(setBoard, false);
            UnityHelper.SetGOActive(LockedTabContent, true);
            LockedTabContent.SetData(Pet.Data);
            LevelLabel.text = string.Empty;
            levelUpAnm.Play("Idle");
        }
        else
        {
            UnityHelper.SetGOActive(UnlockEffectObj, true);
            StartCoroutine(clientYieldToHideEffect());
            UnityHelper.SetGOActive(boardLocked, false);
        }
    }

    IEnumerator clientYieldToHideEffect()
    {
        yield return new WaitForSeconds(lockEffectTime);
        UnityHelper.SetGOActive(UnlockEffectObj, false);
        // A locked deity shown meanwhile, or an active novice lock, keeps the locked view.
        if (Pet == null || LocalCache.IsNoviceGodLocked)
            yield break;
        UnityHelper.SetGOActive(boardLocked, false);
        UnityHelper.SetGOActive(TabOuter, true);
        UnityHelper.SetGOActive(setBoard, true);
        LevelLabel.text = Pet.Level.ToString();

        UnityHelper.SetGOActive(LockedTabContent, false);

        // After unlocking, the tab with Value 0 opens, not the one GetShowTabIndex would pick.
        listTabs.Find(t => t.Value == 0).Checked = true;
        renewRedPoint(Pet);
    }


    private Transform GetGod(string icon)
    {
        // The model prefab path is built from the source's Icon string.
        String path = "UI/Components/God/God_" + icon;
        GameObject ret = AssetBundleLoader.getInstance().CreateGameObject(path, 0, 0, 0);
        return ret.transform;
    }

    /// <summary>
    /// Built on the first read under TabRootTransform and registered with tab 1 through
    /// SetActivateObject; later reads return the same instance.
    /// </summary>
    public GodRuneTabContent RuneTabContent
    {
        get
        {
            if (_RuneTabContent == null)
            {
                var runeobj = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/God/GodRuneTabContent", 0, 0, 0);
                runeobj.transform.parent = TabRootTransform;
                runeobj.transform.localPosition = Vector3.zero;
                runeobj.transform.localScale = Vector3.one;
                _RuneTabContent = runeobj.GetComponent<GodRuneTabContent>();
                _RuneTabContent.SetController(_godWindowController);
                CollectionHelper.Get(listTabs, 1).SetActivateObject(_RuneTabContent.gameObject);
            }
            return _RuneTabContent;
        }
    }

    /// <summary>
    /// Built on first read in the same way as RuneTabContent, but registered with tab 2 and given
    /// this view's transform as TransContent.
    /// </summary>
    public GodDescTabContent DescTabContent
    {
        get
        {
            if (_godDescTabContent == null)
            {
                var descobj = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/God/GodDescTabContent", 0, 0, 0);
                descobj.transform.parent = TabRootTransform;
                descobj.transform.localPosition = Vector3.zero;
                descobj.transform.localScale = Vector3.one;
                _godDescTabContent = descobj.GetComponent<GodDescTabContent>();
                _godDescTabContent.TransContent = this.transform;
                CollectionHelper.Get(listTabs, 2).SetActivateObject(_godDescTabContent.gameObject);
            }
            return _godDescTabContent;
        }
    }


    [Observer(GameLogType.PetFightingChange)]
    public void HeroFightingChange(GameEvent evt)
    {
        // The arguments are unboxed as int, so each must be a boxed int. The label shows base plus
        // rune fighting, so 1200 + 300 gives 1500.
        int heroFighting = (int)evt.getArgs()[0];
        int runeFighting = (int)evt.getArgs()[1];
        int baseFighting = (int)CollectionHelper.Get<object>(evt.getArgs(), 2);

        _FightObj.SetActive(true);
        Lbl_Fight.text = (baseFighting + runeFighting).ToString();
    }
}
