/*
 * Drives the captain's final-ability button, which joins the core executor so that Execute runs
 * each turn. After loading, Init does its setup once and DoPerFrame then runs. DoPerFrame replays
 * recorded or synced casts, fills the button from the local main unit's Rage against maxRage, and
 * marks the button ready or switches it to the dead state. Releasing the button, or auto mode,
 * packages a final-ability record. In multiplayer the record is sent and waitToCast blocks further
 * casts until LoadSyncRecord gets it back; otherwise CastFinalAbility runs at once and the record
 * is stored. Pressing shows the tip panel.
 */
using UnityEngine;
using System.Collections.Generic;
using Destiny.Game;
using Destiny.Framework;
using Destiny;

public class BattleFinalAbilityUI : MonoBehaviour,Destiny.Game.IExecutable
{
    public UISprite SpriteIcon;
    public UISlider SliderIcon;
    public UISprite SpriteBg;

    public GameObject Tip;
    public UILabel HeroTitle;
    public UILabel HeroDesc;

    public UILabel GodTitle;
    public UILabel GodDesc;

    public UISprite SpriteType;

    public UILabel LabelDeadText;

    public ButtonBase btnSkill;

    public GameObject GoLock;

    public GameObject GoReady;

    /// <summary>
    /// Set when Rage reaches maxRage and the unit can cast its special skill; cleared by SetEnergy
    /// and by a local cast. While it is set, DoPerFrame stops refreshing the fill.
    /// </summary>
    private bool canCast;
    /// <summary>
    /// True from sending a multiplayer cast record until that record comes back for the local gamer
    /// in LoadSyncRecord; while true, a second release sends nothing.
    /// </summary>
    private bool waitToCast;
    /// <summary>
    /// Guards Init so its setup runs only on the first Execute after loading finishes.
    /// </summary>
    private bool inited;

    /// <summary>
    /// Read from the main unit's MaxRage in Init and used as the divisor of the fill percent.
    /// </summary>
    public int maxRage;

    /// <summary>
    /// Latched by MainUnitDead; once set, DoPerFrame stops after the replay steps and releases cast
    /// nothing.
    /// </summary>
    private bool mainUnitDead;

    /// <summary>
    /// Set only in Awake, when the captain ability is system-locked or manual skills are not
    /// allowed.
    /// </summary>
    private bool isLock;

    /// <summary>
    /// Icon name of the main unit's current form, compared each frame to spot a form change.
    /// </summary>
    private string CurrentIcon;

    void Awake()
    {
        canCast = false;
        waitToCast = false;
        inited = false;
        // A fill of 1 means no rage gathered yet, because DoPerFrame shows 1 minus the rage ratio.
        SpriteBg.fillAmount = 1;
        SliderIcon.value = 1;

        mainUnitDead = false; 
        HeroTitle.text = string.Empty;
        GodTitle.text = string.Empty;
        btnSkill.PressFunc = OnClickButton;
        LabelDeadText.text = TextLocation.GetText("T0025");

        if (GameControl.Instance != null)
        {
            GameControl.Instance.CoreExecutor.AddExecutable(this);
        }

        // isLock makes DoPerFrame return before any charging logic, but the replay steps above
        // that check still run.
        if (SystemLockHelper.IsSystemLock(SystemType.BattleCaptainAbility) ||
            !BattleCache.GetInstance().CanUseSkillManual)
        {
            GoLock.SetActive(true);
            isLock = true;
            SpriteType.gameObject.SetActive(false);
        }
    }

    void Init()
    {
        if (inited)
        {
            return;
        }
        inited = true;

        // In battle mode 1 the widget hides itself and leaves the executor, so Execute is no
        // longer called.
        if (BattleCache.GetInstance().BattleMode == 1)
        {
            gameObject.SetActive(false);
            if (GameControl.Instance != null)
            {
                GameControl.Instance.CoreExecutor.RemoveExecutable(this);
            }
            return;
        }

        SliderIcon.value = 1;
        GoReady.SetActive(false);

        // Repeats Awake's lock check; on this path it only clears the icon.
        if (SystemLockHelper.IsSystemLock(SystemType.BattleCaptainAbility) ||
            !BattleCache.GetInstance().CanUseSkillManual)
        {
            UIHelper.SetIcon(SpriteIcon, string.Empty, string.Empty);
        }
        else if (Destiny2Manager.MainUnits != null && Destiny2Manager.MainUnits.ContainsKey(LocalCache.Gamer.GamerID))
        {
            // Example: with MaxRage 100 and Rage 25, DoPerFrame later sets the fill to 1 - 25/100
            // = 0.75.
            maxRage = Destiny2Manager.MainUnits[LocalCache.Gamer.GamerID].MobModel.GetAttribute(AttributeType.MaxRage);
            BasicRoleSource source = SourceCache<BasicRoleSource>.GetSource(Destiny2Manager.MainUnits[LocalCache.Gamer.GamerID].MobModel.BasicRoleID);
            // The sprite suffix is RoleType plus one, so a RoleType of 0 gives
            // formationHeroType_1.
            UIHelper.SetIcon(SpriteType, "formationHeroType_" + ((int)source.RoleType + 1), "formationHeroType_1");

            CurrentIcon = Destiny2Manager.MainUnits[LocalCache.Gamer.GamerID].MobModel.CurrentMobSource.Icon;
            // The captain icon is the form's icon name with "_Captain" appended;
            // CheckIconNeedToChange applies the same rule when the form changes.
            UIHelper.SetIcon(SpriteIcon, CurrentIcon + "_Captain");
        }
        else
        {
            // No local main unit: the lock shows but isLock stays false, so the next DoPerFrame
            // reaches MainUnitDead.
            GoLock.SetActive(true);
            SpriteType.gameObject.SetActive(false);
            UIHelper.SetIcon(SpriteIcon, string.Empty, string.Empty);
        }
    }

    void OnDestroy()
    {
        if (GameControl.Instance != null)
        {
            GameControl.Instance.CoreExecutor.RemoveExecutable(this);
        }
    }

    /// <summary>
    /// The body runs once. It swaps the type icon for a dead marker, shows the dead text, hides the
    /// ready marker and resets both fills to 1.
    /// </summary>
    void MainUnitDead()
    {
        if (mainUnitDead == false)
        {
            UIHelper.SetIcon(SpriteType, "icon_dead", "icon_dead");
            SpriteType.width = 36;
            SpriteType.height = 38;
            SpriteType.transform.localPosition = new Vector3(-71.8f, -52.5f, 0);
            LabelDeadText.gameObject.SetActive(true);

            GoReady.SetActive(false);
           
            SpriteBg.fillAmount = 1;
            SliderIcon.value = 1;
            mainUnitDead = true;
        }

    }


    void DoPerFrame()
    {
        if (BattleCache.GetInstance().BattleMode == 1)
        {
            return;
        }

        if (LocalCache.Gamer.GamerID == null)
        {
            return;
        }

        //这行要保留
        if (LocalCache.BattleMode == BattleModeEnum.Record)
        {
            // Replay runs ahead of the lock and death checks below, so recorded casts by any gamer
            // are applied even when the local button is locked or its captain is dead.
            LoadRecord();
        }
        if (LocalCache.BattleMode == BattleModeEnum.Multiple)
        {
            LoadSyncRecord();
        }

        if (isLock)
        {
            return;
        }

        if (mainUnitDead)
        {
            return;
        }

        if(Destiny2Manager.MainUnits == null || !Destiny2Manager.MainUnits.ContainsKey(LocalCache.Gamer.GamerID))
        {
            MainUnitDead();
            return;
        }

        // A dying or destroyed main unit is treated the same as a missing one.
        if (Destiny2Manager.MainUnits[LocalCache.Gamer.GamerID].State == MobActionState.Die 
            || Destiny2Manager.MainUnits[LocalCache.Gamer.GamerID].State == MobActionState.Destroy)
        {
            MainUnitDead();
            return;
        }

        // During story state the tip is hidden and charging is frozen.
        if (GameControl.Instance.state == GameState.Story)
        {
            if (Tip.activeSelf)
            {
                Tip.SetActive(false);
            }
            return;
        }

        // Once ready, the fill is no longer updated. In auto mode the cast fires as soon as the
        // unit reports it can cast, unless the unit has LockSkillToAutoCast set, in which case the
        // charging branch keeps running.
        if (canCast && !Destiny2Manager.MainUnits[LocalCache.Gamer.GamerID].LockSkillToAutoCast)
        {
            //自动释放超级技能
            if (BattleCache.GetInstance().IsAuto)
            {
                if (!Destiny2Manager.MainUnits[LocalCache.Gamer.GamerID].CheckCanCastSkill())
                { return; }
                // isDown false takes the release path, and clickedButtonManual false records the
                // cast as automatic.
                OnClickAbility(false,false);
            }
        }
        else
        {
            CheckIconNeedToChange();
            // Rage is copied into the shared FinalAbilityEnergy each frame while charging.
            BattleCache.GetInstance().FinalAbilityEnergy = Destiny2Manager.MainUnits[LocalCache.Gamer.GamerID].MobModel.GetAttribute(AttributeType.Rage);
            // Example: Rage 30 of maxRage 120 gives 1 - 0.25 = 0.75; at Rage 120 the percent
            // reaches 0 and the ready path below is taken.
            float percent = 1 - BattleCache.GetInstance().FinalAbilityEnergy / maxRage;
            SpriteBg.fillAmount = percent;
            SliderIcon.value = percent;
            if (percent <= 0)
            {


                // Full rage is not enough. If the living main unit says it cannot cast its special
                // skill, the method returns without marking the button ready and tries again next
                // frame.
                if (Destiny2Manager.MainUnits != null && Destiny2Manager.MainUnits.ContainsKey(LocalCache.Gamer.GamerID)
               && Destiny2Manager.MainUnits[LocalCache.Gamer.GamerID] != null && Destiny2Manager.MainUnits[LocalCache.Gamer.GamerID].State != MobActionState.Die
               && Destiny2Manager.MainUnits[LocalCache.Gamer.GamerID].State != MobActionState.Destroy
               && !Destiny2Manager.MainUnits[LocalCache.Gamer.GamerID].CheckCanCastSpecialSkill())
                {
                    return;
                }

                if (GoReady.activeSelf == false)
                {
                    GoReady.SetActive(true);
                }
                SpriteBg.fillAmount = 0;
                SliderIcon.value = 0;
                canCast = true;
                SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.GodAbilityReady, false);
            }
            else
            {
                if (GoReady.activeSelf == true)
                {
                    GoReady.SetActive(false);
                }
            }
        }
    }

    private void CheckIconNeedToChange()
    {
        if (Destiny2Manager.MainUnits != null && Destiny2Manager.MainUnits.ContainsKey(LocalCache.Gamer.GamerID)
          && CurrentIcon != Destiny2Manager.MainUnits[LocalCache.Gamer.GamerID].MobModel.CurrentMobSource.Icon )
        {
            //不同形态的情况下则需要刷新图标
            CurrentIcon = Destiny2Manager.MainUnits[LocalCache.Gamer.GamerID].MobModel.CurrentMobSource.Icon;
            UIHelper.SetIcon(SpriteIcon, CurrentIcon + "_Captain");
        }
    }


    /// <summary>
    /// Resets the shared energy and clears canCast, so the next DoPerFrame goes back to charging
    /// from the unit's Rage.
    /// </summary>
    public void SetEnergy(float current)
    {
        BattleCache.GetInstance().FinalAbilityEnergy = current;
        canCast = false;
    }


    void OnClickButton(bool isDown)
    {
        // Manual clicks go through OnClickAbility with clickedButtonManual true.
        OnClickAbility(isDown, true);
    }

    /// <summary>
    /// A release (isDown false) attempts the cast; a press opens the tip panel.
    /// </summary>
    void OnClickAbility(bool isDown,bool clickedButtonManual)
    {
        if (LocalCache.BattleMode == BattleModeEnum.Record)
        {
            return;
        }
        //如果变身技没有触发过就返回
        if (Destiny2Manager.SetCanUse == null || !Destiny2Manager.SetCanUse[3])
        {
            return;
        }

        if (isDown == false)
        {
                if (Tip.activeSelf)
                {
                    Tip.SetActive(false);
                }

             // Closing the tip comes before the lock and death checks, so a release always hides
             // it.
             if (SystemLockHelper.IsSystemLock(SystemType.BattleCaptainAbility) ||
              !BattleCache.GetInstance().CanUseSkillManual)
             {
                 return;
             }

             if (mainUnitDead)
             {
                 return;
             }

             if (canCast)
            {
                if (waitToCast)
                {
                    return;
                }
                
                // Kept in BattleCache so that CastFinalAbility can pass it to SetToCastSkill.
                BattleCache.GetInstance().HasClickedFinalAbilityButton = clickedButtonManual;
                int id = BattleCache.GetInstance().FinalAbility.AbilityID;
                int level = BattleCache.GetInstance().FinalAbility.Level;
                List<BattleRecord> listRecord = new List<BattleRecord>();
                // The record value holds ability id, level and the local group in that order;
                // LoadRecord and LoadSyncRecord read them back at indexes 0, 1 and 2.
                BattleRecord br = BattleRecordManager.Instance.PackageRecord(BattleRecordType.FinalAbility,new List<float>() { id, level, BattleCache.GetInstance().MyGroup });
                listRecord.Add(br);

                // In multiplayer nothing is cast here. The record is queued and sent, and the cast
                // happens when LoadSyncRecord receives it back, which also clears waitToCast.
                if (LocalCache.BattleMode == BattleModeEnum.Multiple)
                {
                    BattleSyncManager.AddRecord(listRecord);
                    BattleSyncManager.CheckAndSendRecord();
                    waitToCast = true;
                }
                else
                {
                    // Outside multiplayer the cast happens at once, and the same values are then
                    // recorded so a replay can repeat them.
                    CastFinalAbility(id, level, UnitContainer.Instance.DictGodUnit[LocalCache.Gamer.GamerID],LocalCache.Gamer.GamerID);
                    BattleRecordManager.Instance.Record(LocalCache.Gamer.GamerID, BattleRecordType.FinalAbility, br.Value);
                }
            }
            
        }
        else
        {
            //弹出说明面板
            if (Tip.activeSelf == false)
            {
                if (SystemLockHelper.IsSystemLock(SystemType.BattleCaptainAbility,true) ||
                  !BattleCache.GetInstance().CanUseSkillManual)
                {
                    return;
                }
                Tip.SetActive(true);

                // Title and description are filled only the first time the tip opens. The shown
                // level is skill.Level minus 5, so level 7 displays as 2.
                if (HeroTitle.text == string.Empty)
                {
                    if (Destiny2Manager.MainUnits != null && Destiny2Manager.MainUnits.ContainsKey(LocalCache.Gamer.GamerID))
                    {
                        BattleAbility skill = Destiny2Manager.MainUnits[LocalCache.Gamer.GamerID].GetSkill();
                        AbilitySource ability = skill.Data;
                        HeroTitle.text = string.Format(TextLocation.GetText("T0022"), ability.Name, skill.Level - 5);
                        string desc = UIHelper.GetAbilityDescription(ability.Description, skill.Level);
                        HeroDesc.text = desc;
                    }
                }
              
            }
        }
    }

    /// <summary>
    /// Casts every pending final-ability record. The unit is looked up among friendly, then enemy,
    /// god units by the record's gamer ID; if neither has it, mob stays null, while
    /// CastFinalAbility checks the gamer in MainUnits on its own.
    /// </summary>
    void LoadRecord()
    {
        List<BattleRecord> listRecord = BattleRecordManager.Instance.GetRecordData(BattleRecordType.FinalAbility);
        // A null list means there are no pending records.
        if (listRecord == null)
        {
            return;
        }
        for (int i = 0; i < listRecord.Count; i++)
        {
            BattleRecord br = listRecord[i];
            if (br != null)
            {
                int id = (int)br.Value[0];
                int level = (int)br.Value[1];
                int group = (int)br.Value[2];

                MobController mob = null;
                if (UnitContainer.Instance.DictGodUnit.ContainsKey(br.GamerID))
                {
                    mob = UnitContainer.Instance.DictGodUnit[br.GamerID];
                }
                else if (UnitContainer.Instance.DictEnemyGodUnit.ContainsKey(br.GamerID))
                {
                    mob = UnitContainer.Instance.DictEnemyGodUnit[br.GamerID];
                }
                
                BattleCache.GetInstance().HasClickedFinalAbilityButton = true;
                CastFinalAbility(id, level, mob, br.GamerID);


            }
        }
    }

    /// <summary>
    /// Works like LoadRecord but reads records from the sync manager.
    /// </summary>
    void LoadSyncRecord()
    {
        List<BattleRecord> listRecord = BattleSyncManager.GetRecord(BattleRecordType.FinalAbility);
        for (int i = 0; i < listRecord.Count; i++)
        {
            BattleRecord br = listRecord[i];
            if (br != null)
            {
                int id = (int)br.Value[0];
                int level = (int)br.Value[1];
                int group = (int)br.Value[2];

                MobController mob = null;
                if (UnitContainer.Instance.DictGodUnit.ContainsKey(br.GamerID))
                {
                    mob = UnitContainer.Instance.DictGodUnit[br.GamerID];
                }
                else if (UnitContainer.Instance.DictEnemyGodUnit.ContainsKey(br.GamerID))
                {
                    mob = UnitContainer.Instance.DictEnemyGodUnit[br.GamerID];
                }
                BattleCache.GetInstance().HasClickedFinalAbilityButton = true;
                CastFinalAbility(id, level, mob, br.GamerID);


                // Only the local gamer's own record ends the wait set in OnClickAbility and allows
                // the next cast.
                if (br.GamerID == LocalCache.Gamer.GamerID)
                {
                    waitToCast = false;
                }
            }
        }
    }

    /// <summary>
    /// Casts only when the gamer's main unit exists and is neither dying nor destroyed. For the
    /// local gamer it also zeroes the shared energy and clears canCast so charging restarts; the
    /// clicked flag from BattleCache goes to SetToCastSkill.
    /// </summary>
    void CastFinalAbility(int abilityID,int level, MobController mob,string gamerid)
    {

        if (Destiny2Manager.MainUnits != null && Destiny2Manager.MainUnits.ContainsKey(gamerid)
            && Destiny2Manager.MainUnits[gamerid]!=null && Destiny2Manager.MainUnits[gamerid].State != MobActionState.Die 
            && Destiny2Manager.MainUnits[gamerid].State != MobActionState.Destroy)
        {

            int count = BattleCache.GetInstance().BattleInfo.GroupList.Count;
            for (int j = 0; j < count; j++)
            {
                BattleGroupInfo group = BattleCache.GetInstance().BattleInfo.GroupList[j];
                if (group.GamerID == gamerid)
                {
                    break;
                }
            }

            if (gamerid == LocalCache.Gamer.GamerID)
            {
                BattleCache.GetInstance().FinalAbilityEnergy = 0;
                canCast = false;
            }
            Destiny2Manager.MainUnits[gamerid].SetToCastSkill(BattleCache.GetInstance().HasClickedFinalAbilityButton);
        }

    }



    #region IExecutable 成员
    /// <summary>
    /// Defaults to true and is exposed to the executor through IsPauseWhenGamePause.
    /// </summary>
    private bool pausing = true;
    public bool IsPauseWhenGamePause
    {
        get
        {
            return pausing;
        }
        set
        {
            pausing = value;
        }
    }

    public virtual void Pause()
    {
    }

    /// <summary>
    /// Does nothing until loading finishes; after the first call, Init returns at once.
    /// </summary>
    public virtual void Execute(int turn)
    {
        if (GameControl.Instance.LoadFinished)
        {
            Init();
        }
        else { return; }
        DoPerFrame();
    }

    public virtual void TimeScale(float t)
    {
    }
    #endregion
}
