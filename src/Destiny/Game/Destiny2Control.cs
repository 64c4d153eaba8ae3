/*
 * Runs the battle UI for three destiny stone slots, indexed 0 to 2, in step with the core executor
 * and game events. Execute waits for loading to finish; the first loaded tick runs Init, which
 * either unregisters the component for no-battle or mode-1 battles, or fires pre-battle pet
 * abilities and fills the slots. Later ticks load record data, update every item, hide the UI in
 * story mode or once the battle is decided, drive the description panel, auto-cast after turn 280
 * and run each slot's per-tick work. Observer methods refill, cool down or replace slots as events
 * arrive. Much of the state is shared through Destiny2Manager's static fields.
 */
using Destiny;
using Destiny.Framework;
using Destiny.Game;
using System.Collections.Generic;
using UnityEngine;

namespace Destiny.Game
{
    public class Destiny2Control : MonoBehaviour, IExecutable
    {
        public Animator[] Animators;
        public BattleDestinyItem2[] DestinyItem;
        public BattleDestinyItem2Show[] DestinyItemShow;
        public GameObject GoGod;
        public GameObject BtnAuto;
        public UILabel lblAbilityName;
        public UILabel lblAbilityDes;
        public UISprite SpriteType;
        public UISprite SpriteGod;
        public UILabel lblCD;
        public GameObject goDescription;
        public UISprite SpriteIcon;
        public UISprite SpriteBorder;

        /// <summary>
        /// Tracks the last shown state so CheckShowDestiny activates objects only on a change.
        /// Starting at true assumes the slot objects begin active.
        /// </summary>
        private bool isShowing;
        /// <summary>
        /// Lets Execute run Init once, on the first tick after loading finishes.
        /// </summary>
        private bool hasInit;

        public Destiny2Control()
        {
            pausing = true;
        }

        private void Awake()
        {
            goDescription.SetActive(false);
            lblAbilityName.text = string.Empty;
            // Bound here and unbound in OnDestroy, so the Observer methods below receive events
            // only while this object lives.
            ClientNotifier.GetInstance().Bind(this);
            isShowing = true;
            hasInit = false;
            // Without a GameControl the component is never registered, so Execute, and therefore
            // Init, never runs.
            if (GameControl.Instance != null)
            {
                GameControl.Instance.CoreExecutor.AddExecutable(this);
            }
        }

        private void Init()
        {
            // Set before the early return, so the unregister path is not retried and the slots are
            // never filled in those modes.
            hasInit = true;
            if (BattleCache.GetInstance().isNoBattleMode || BattleCache.GetInstance().BattleMode == 1)
            {
                if (GameControl.Instance != null)
                {
                    GameControl.Instance.CoreExecutor.RemoveExecutable(this);
                }
                return;
            }
            // Pre-battle abilities fire only when stones are usable and not forbidden; slot data
            // is filled either way.
            if (BattleCache.GetInstance().CanUseDestiny && !BattleCache.GetInstance().BattleInfo.Var.ForbidStone)
            {
                DoGodAbility();
            }
            SetDestinyData();
            lblAbilityDes.text = string.Empty;
        }

        private void OnDestroy()
        {
            ClientNotifier.GetInstance().Unbind(this);
            if (GameControl.Instance != null)
            {
                GameControl.Instance.CoreExecutor.RemoveExecutable(this);
            }
        }
        /// <summary>
        /// 释放战斗开始Before类技能
        /// </summary>
        private void DoGodAbility()
        {
            // One ability-ID list per group number; several GroupList entries with the same Group
            // append to the same list.
            Dictionary<int, List<int>> listGroupAbility = new Dictionary<int, List<int>>();
            BattleInfo battleInfo = BattleCache.GetInstance().BattleInfo;
            for (int j = 0; j < battleInfo.GroupList.Count; j++)
            {
                BattleGroupInfo gourpInfo = battleInfo.GroupList[j];
                if (!listGroupAbility.ContainsKey(gourpInfo.Group))
                {
                    listGroupAbility.Add(gourpInfo.Group, new List<int>());
                }
                MobController mob = null; ;
                MobController useDestinyController = null;
                MobController useDestinyController2 = null;
                MobController useDestinyController3 = null;
                // Groups 0 and 1 look in DictDestinyUnit first; any other group, or a 0/1 group
                // missing there, falls through to DictEnemyDestinyUnit.
                if ((gourpInfo.Group == 0 || gourpInfo.Group == 1) && UnitContainer.Instance.DictDestinyUnit.ContainsKey(gourpInfo.GamerID))
                {
                    mob = UnitContainer.Instance.DictDestinyUnit[gourpInfo.GamerID];
                    // Use-destiny controllers are keyed by gamer ID, an underscore and slot, e.g.
                    // gamer 12 gives "12_0", "12_1" and "12_2"; missing keys leave that controller
                    // null.
                    if (UnitContainer.Instance.DictUseDestiny.ContainsKey(gourpInfo.GamerID + "_" + 0))
                        useDestinyController = UnitContainer.Instance.DictUseDestiny[gourpInfo.GamerID + "_" + 0];
                    if (UnitContainer.Instance.DictUseDestiny.ContainsKey(gourpInfo.GamerID + "_" + 1))
                        useDestinyController2 = UnitContainer.Instance.DictUseDestiny[gourpInfo.GamerID + "_" + 1];
                    if (UnitContainer.Instance.DictUseDestiny.ContainsKey(gourpInfo.GamerID + "_" + 2))
                        useDestinyController3 = UnitContainer.Instance.DictUseDestiny[gourpInfo.GamerID + "_" + 2];
                }
                else if (UnitContainer.Instance.DictEnemyDestinyUnit.ContainsKey(gourpInfo.GamerID))
                {
                    mob = UnitContainer.Instance.DictEnemyDestinyUnit[gourpInfo.GamerID];
                    if (UnitContainer.Instance.DictUseDestiny.ContainsKey(gourpInfo.GamerID + "_" + 0))
                        useDestinyController = UnitContainer.Instance.DictUseDestiny[gourpInfo.GamerID + "_" + 0];
                    if (UnitContainer.Instance.DictUseDestiny.ContainsKey(gourpInfo.GamerID + "_" + 1))
                        useDestinyController2 = UnitContainer.Instance.DictUseDestiny[gourpInfo.GamerID + "_" + 1];
                    if (UnitContainer.Instance.DictUseDestiny.ContainsKey(gourpInfo.GamerID + "_" + 2))
                        useDestinyController3 = UnitContainer.Instance.DictUseDestiny[gourpInfo.GamerID + "_" + 2];
                }

                if (mob != null)
                {
                    // The group's own unit triggers every pet ability unfiltered, while the
                    // use-destiny controllers below pass checkStatus true and are filtered.
                    this.TriggerGodAbility(gourpInfo.Pet.AbilityList, mob, listGroupAbility[gourpInfo.Group], false);
                }

                if (useDestinyController != null)
                {
                    TriggerGodAbility(gourpInfo.Pet.AbilityList, useDestinyController, listGroupAbility[gourpInfo.Group], true);
                }
                if (useDestinyController2 != null)
                {
                    TriggerGodAbility(gourpInfo.Pet.AbilityList, useDestinyController2, listGroupAbility[gourpInfo.Group], true);
                }
                if (useDestinyController3 != null)
                {
                    TriggerGodAbility(gourpInfo.Pet.AbilityList, useDestinyController3, listGroupAbility[gourpInfo.Group], true);
                }
            }
        }
        /// <summary>
        /// 触发战斗开始Before类技能
        /// </summary>
        private void TriggerGodAbility(List<Ability> listAbility, MobController mob, List<int> listAbilityID, bool checkStatus)
        {
            int count = listAbility.Count;
            for (int i = 0; i < count; i++)
            {
                BattleAbility ability = new BattleAbility(listAbility[i].AbilityID);
                if (checkStatus)
                {
                    // When filtering, an ability is skipped if it has an effect under key 2 whose
                    // EffectID is not 9; one with no key 2, or with EffectID 9 there, still
                    // triggers.
                    if (ability.BattleEffectList.ContainsKey(2) && ability.BattleEffectList[2].EffectID != 9)
                    {
                        continue;
                    }
                }
                // The level is applied before TriggerStart so the ability starts at its configured
                // level.
                ability.SetLevel(listAbility[i].Level);
                ability.TriggerStart(mob);
                // Only abilities that were actually triggered are recorded in the group's list.
                listAbilityID.Add(listAbility[i].AbilityID);
            }
        }
        /// <summary>
        /// 重置信物释放信息
        /// </summary>
        private void SetDestinyData()
        {
            // Each slot gets its next castable data and its display data. The animators stay off
            // until a scale finish enables them, and firstNoCD is cleared after the initial fill.
            DestinyItem[0].SetData(Destiny2Manager.GetNextDestinyData(0), 0);
            DestinyItemShow[0].SetData(Destiny2Manager.GetDestinyDataShow(0), 0);
            DestinyItem[1].SetData(Destiny2Manager.GetNextDestinyData(1), 1);
            DestinyItemShow[1].SetData(Destiny2Manager.GetDestinyDataShow(1), 1);
            DestinyItem[2].SetData(Destiny2Manager.GetNextDestinyData(2), 2);
            DestinyItemShow[2].SetData(Destiny2Manager.GetDestinyDataShow(2), 2);
            Animators[0].enabled = false;
            Animators[1].enabled = false;
            Animators[2].enabled = false;
            Destiny2Manager.firstNoCD = false;
        }
        /// <summary>
        /// 改变信物状态
        /// </summary>
        public void ChangeDestinyItemState()
        {
            // Unlike the fixed 0 to 2 calls elsewhere, this loops over however many items the
            // array holds.
            int i, count = DestinyItem.Length;
            for (i = 0; i < count; i++)
            {
                DestinyItem[i].DoPerFrame();
            }
        }

        private void AbilityNameControl()
        {
            // An empty AbilityDes hides the panel and clears the label; the label clear is what
            // later allows the panel to be filled again.
            if (string.IsNullOrEmpty(Destiny2Manager.AbilityDes))
            {
                if (goDescription.activeSelf)
                {
                    goDescription.SetActive(false);
                    lblAbilityDes.text = string.Empty;
                }
            }
            else
            {
                // The panel is filled only while it is hidden with an empty label, so a new
                // AbilityDes while it is shown does not refresh it until AbilityDes is cleared
                // first.
                if (lblAbilityDes.text == string.Empty && !goDescription.activeSelf)
                {
                    lblAbilityDes.text = Destiny2Manager.AbilityDes;
                    lblAbilityName.text = Destiny2Manager.AbilityName;
                    StoneSource source = SourceCache<StoneSource>.GetSource(Destiny2Manager.StoneID);

                    UIHelper.SetIcon(SpriteType, UIHelper.GetDestinyTypeSpriteName(source.EffectType), "type_tactics");
                    // The god sprite shows only for Special stones; the activeSelf checks skip
                    // SetActive calls that would change nothing.
                    if (source.Type == StoneType.Special)
                    {
                        if (!SpriteGod.gameObject.activeSelf)
                        {
                            SpriteGod.gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        if (SpriteGod.gameObject.activeSelf)
                        {
                            SpriteGod.gameObject.SetActive(false);
                        }
                    }
                    UIHelper.SetIcon(SpriteIcon, source.Icon, string.Empty);
                    // The border sprite follows AbilityIndex: index 0 gives "skillFrame_1", index
                    // 2 gives "skillFrame_3".
                    UIHelper.SetIcon(SpriteBorder, string.Format("skillFrame_{0}", Destiny2Manager.AbilityIndex + 1), string.Empty);
                    lblCD.text = source.Cooldown.ToString();
                    goDescription.SetActive(true);
                }
            }
        }

        private void AutoUseDestiny()
        {
            if (!BattleCache.GetInstance().IsAuto)
            {
                return;
            }
            if (!BattleCache.GetInstance().CanUseDestiny)
            {
                return;
            }
            if (BattleCache.GetInstance().BattleInfo.Var.ForbidStone)
            {
                return;
            }

            // A slot is a candidate when Destiny2Manager allows it and its temporary destiny state
            // is not 1.
            List<int> listSelect = new List<int>();
            if (Destiny2Manager.CanUse[0] && DestinyItem[0].GetTempDestinyState() != 1)
            {
                listSelect.Add(0);
            }
            if (Destiny2Manager.CanUse[1] && DestinyItem[1].GetTempDestinyState() != 1)
            {
                listSelect.Add(1);
            }
            if (Destiny2Manager.CanUse[2] && DestinyItem[2].GetTempDestinyState() != 1)
            {
                listSelect.Add(2);
            }

            if (listSelect.Count > 0)
            {
                // Bounds 0 and Count-1 plus Destiny2Manager.DestinyRandom go to MathHelper; e.g.
                // with slots 0 and 2 eligible, listSelect is [0, 2] and the picked index maps to
                // one of those slots.
                int index = MathHelper.GetRandom(0, listSelect.Count - 1, Destiny2Manager.DestinyRandom);
                DestinyItem[listSelect[index]].ConfirmCastAbility();
                ClientNotifier.GetInstance().Notify<BattleDestinyItem2>(GameLogType.DestinyStartAuto);
            }
        }

        public void ForceCastDestiny(int index)
        {
            // Any pending cast is cancelled first, and IsAuto is set true only around
            // ConfirmCastAbility; afterwards it is left false whatever it was before.
            DestinyItem[index].CancelCast();
            BattleCache.GetInstance().IsAuto = true;
            DestinyItem[index].ConfirmCastAbility();
            BattleCache.GetInstance().IsAuto = false;
        }

        private bool CheckShowDestiny()
        {
            if (Destiny2Manager.isShowDestiny)
            {
                // Activation happens only on a change from hidden to shown, tracked by isShowing.
                if (!isShowing)
                {
                    Animators[0].gameObject.SetActive(true);
                    Animators[1].gameObject.SetActive(true);
                    Animators[2].gameObject.SetActive(true);
                    GoGod.SetActive(true);
                    BtnAuto.SetActive(true);
                    isShowing = true;
                }
                return true;
            }
            isShowing = false;
            // Hiding is gated on slot 0's object, and all five objects are switched off together.
            if (Animators[0].gameObject.activeSelf)
            {
                Animators[0].gameObject.SetActive(false);
                Animators[1].gameObject.SetActive(false);
                Animators[2].gameObject.SetActive(false);
                GoGod.SetActive(false);
                BtnAuto.SetActive(false);
            }
            return false;
        }

        #region Observer
        [Observer(GameLogType.DestinyReset)]
        public void OnDestinyReset(GameEvent evt)
        {
            SetDestinyData();
        }

        [Observer(GameLogType.DestinyAbilitySave)]
        public void OnDestinyAbilitySave(GameEvent evt)
        {
            // Event arguments: slot index at 0, the saved battle action at 1.
            int i = evt.GetInt(0);
            BattleActionInstance ai = evt.GetObj<BattleActionInstance>(1);
            DestinyItem[i].AfterDestinyAbilitySave(ai);
        }

        [Observer(GameLogType.DestinyAbilityFinish)]
        public void OnDestinyAbilityFinish(GameEvent evt)
        {
            int i = evt.GetInt(0);
            // Drag state is cleared and CastFinished set so a new cast can start, while the slot
            // plays its scale step, which leads to DestinyScaleFinish.
            Destiny2Manager.DragEnd = false;
            Destiny2Manager.DragOut = false;
            Destiny2Manager.CurDragIndex = -1;
            DestinyItem[i].Scale();
            Destiny2Manager.CastFinished = true;
        }

        [Observer(GameLogType.DestinyScaleFinish)]
        public void OnDestinyScaleFinish(GameEvent evt)
        {
            int i = evt.GetInt(0);
            // After the scale the slot starts its cooldown, replays its intro animation from time
            // 0 and loads its next data.
            Destiny2Manager.StartCD[i] = true;
            Animators[i].enabled = true;
            Animators[i].Play("StoneItem_In", 0, 0f);
            DestinyItem[i].SetData(Destiny2Manager.GetNextDestinyData(i), i);
            DestinyItemShow[i].SetData(Destiny2Manager.GetDestinyDataShow(i), i);
            // The novice trigger receives the slot index as a string, e.g. "1" for slot 1.
            if (NoviceManager.Controller != null)
            {
                NoviceManager.Controller.NoviceTrigger(NoviceTriggerType.DestinyUseFinish, i.ToString());
            }
        }

        [Observer(GameLogType.DestinyCDFinish)]
        public void OnDestinyCDFinish(GameEvent evt)
        {
            // Index 0 finishes cooldown on every slot; any other value targets slot index-1, e.g.
            // 2 means slot 1.
            float time = evt.GetFloat(0);
            int index = evt.GetInt(1);
            int i, count = DestinyItem.Length;
            for (i = 0; i < count; i++)
            {
                if (index == 0 || (index - 1) == i)
                {
                    DestinyItem[i].CoolDownFinish(time, false);
                }
            }
        }

        [Observer(GameLogType.DestinyReplace)]
        public void OnDestinyReplace(GameEvent evt)
        {
            int i = evt.GetInt(0);
            // Arguments are cast directly: a DestinyData at 1 and a MobController at 2.
            DestinyData dd = (DestinyData)(evt.getArgs()[1]);
            MobController mob = (MobController)(evt.getArgs()[2]);
            Destiny2Manager.StartCD[i] = true;
            DestinyItem[i].CancelCast();
            // The cooldown is finished with time 0 before the new data and temporary unit are set.
            DestinyItem[i].CoolDownFinish(0, true);
            DestinyItem[i].SetData(dd, i);
            DestinyItem[i].SetTempDestinyData(mob);
        }

        [Observer(GameLogType.DestinyCancelByTempActive)]
        public void OnDestinyCancelByTempActive(GameEvent evt)
        {
            int i = evt.GetInt(0);
            MobController mob = (MobController)(evt.getArgs()[1]);
            Destiny2Manager.StartCD[i] = true;
            DestinyItem[i].CancelCast();
            DestinyItem[i].CoolDownFinish(0, true);
            DestinyItem[i].SetTempDestinyReady(mob);
            // After the slot is readied, each enemy that is a CastAbilityByCDController plays its
            // voice; a null list ends the handler early.
            List<BaseController> list = UnitContainer.Instance.GetControllerFromCategory(FacadeCategoryEnum.Enemy);
            if (list == null)
            {
                return;
            }
            for (int x = 0, count = list.Count; x < count; x++)
            {
                if (list[x] != null)
                {
                    if (list[x] is CastAbilityByCDController)
                    {
                        CastAbilityByCDController mon = list[x] as CastAbilityByCDController;
                        mon.PlayVoiceWhenTempDestinyActive();
                    }
                }
            }
        }
        #endregion

        #region IExecutor
        bool pausing = true;
        /// <summary>
        /// 是否暂定游戏后停止
        /// </summary>
        public bool IsPauseWhenGamePause
        {
            set { pausing = value; }
            get { return pausing; }
        }

        /// <summary>
        /// 暂停
        /// </summary>
        public virtual void Pause() { }


        /// <summary>
        /// Order matters: nothing runs before loading finishes, and the first loaded tick runs only
        /// Init.
        /// </summary>
        public virtual void Execute(int turn)
        {
            if (GameControl.Instance.LoadFinished)
            {
                if (!hasInit)
                {
                    Init();
                    return;
                }
            }
            else
            {
                return;
            }
            if (!BattleCache.GetInstance().CanUseDestiny)
            {
                return;
            }
            if (BattleCache.GetInstance().BattleInfo.Var.ForbidStone)
            {
                return;
            }
            // Record and multiplayer battles load the local gamer's stone record on every tick
            // before the items update.
            if (LocalCache.BattleMode == BattleModeEnum.Record)
            {
                Destiny2Manager.LoadRecord(LocalCache.Gamer.GamerID);
            }
            if (LocalCache.BattleMode == BattleModeEnum.Multiple)
            {
                Destiny2Manager.LoadSyncRecord(LocalCache.Gamer.GamerID);
            }
            // Items update before the story, victory and visibility checks, so they keep ticking
            // even when those steps return early.
            ChangeDestinyItemState();
            if (GameControl.Instance.state == GameState.Story)
            {
                // When destinies are inactive in story mode, the panel is hidden once and the
                // shared ability fields are reset, so it does not reappear with stale text.
                if (!BattleCache.GetInstance().DestinyActiveInStoryMode)
                {
                    if (goDescription.activeSelf)
                    {
                        goDescription.SetActive(false);
                        lblAbilityDes.text = string.Empty;
                        Destiny2Manager.AbilityDes = string.Empty;
                        Destiny2Manager.AbilityName = string.Empty;
                        Destiny2Manager.AbilityColorType = 0;
                        Destiny2Manager.AbilityIndex = 0;
                        Destiny2Manager.StoneID = 0;
                    }
                    return;
                }
            }
           
            // Once isWin is non-zero, the visibility, panel and cast steps stop.
            if (BattleRuleManager.Instance.isWin != 0)
            {
                return;
            }
            CheckShowDestiny();
            if (!Destiny2Manager.isShowDestiny)
            {
                return;
            }
            AbilityNameControl();
            // Auto cast is tried only from turn 281 on.
            if (turn > 280)
            {
                AutoUseDestiny();
            }
            DestinyItem[0].DoInCoreExcutable();
            DestinyItem[1].DoInCoreExcutable();
            DestinyItem[2].DoInCoreExcutable();
        }

        public virtual void TimeScale(float t)
        {

        }
        #endregion
    }
}
