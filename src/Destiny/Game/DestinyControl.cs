/*
 * Runs the battle's destiny-stone panel: up to three stone items in left, center and right slots,
 * a cooldown label with two fill sprites, an ability description popup and a ready effect. Start
 * triggers the pets' god abilities, registers with the core executor and lays the stones out from
 * DestinyManager's data. From then on the executor calls Execute each turn. Execute loads record
 * data, stops on visibility, story mode or battle result, and advances each stone's per-frame
 * state. It then counts currentTurn up to DestinyManager.WaitTurn and raises
 * DestinyManager.CanUse; when WaitTurn is -1 and nothing is animating, it unregisters itself.
 */
using Destiny.Core;
using Destiny.Framework;
using System.Collections.Generic;
using UnityEngine;

namespace Destiny.Game
{
    public class DestinyControl : MonoBehaviour, IExecutable
    {
        /// <summary>
        /// Stone slots: 0 is left, 1 is center and 2 is right. SetDestinyData, CheckShowDestiny and
        /// OnDisable index 0 to 2 directly, so the array needs at least three entries.
        /// </summary>
        public BattleDestinyItem[] DestinyItem;
        /// <summary>
        /// Per-level particle objects. When a cooldown completes at capped level L, only
        /// PsDestiny[L-1] is turned on and the rest are turned off.
        /// </summary>
        public GameObject[] PsDestiny;
        public Animator Boom;
        public UILabel lblAbilityName;
        public UILabel lblCD;
        public UISprite SpriteCD1;
        public UISprite SpriteCD2;
        public UILabel lblAbilityDes;
        public GameObject goDescription;
        public UISprite SpriteGod;
        /// <summary>
        /// Entry count from the last SetDestinyData call. CheckShowDestiny uses it to rebuild slot
        /// visibility, and ShowBoom uses it to pick the entry animation.
        /// </summary>
        private int destinyAmount;

        public int CurrentTurn
        {
            get
            {
                return currentTurn;
            }
        }

        public UISprite spriteDestiny;
        public GameObject GoAutoBtn;
        public GameObject GoBuffBtn;
        /// <summary>
        /// Turns counted into the current cooldown. Execute increments it while StartCD is set and
        /// resets it when the cooldown completes or the panel hides.
        /// </summary>
        private int currentTurn;
        /// <summary>
        /// Shrink step handed to each stone's Scaling while DestinyManager.IsScaling is set. Awake
        /// sets it to 0.1 times scaleSpeed 2, which gives 0.2 on each axis.
        /// </summary>
        private Vector3 reduceScale;
        private float scaleSpeed;
        private Color stepColor;
        private float stepColorFloat;
        /// <summary>
        /// Whether the panel is currently shown. CheckShowDestiny restores the stones only when
        /// this changes from hidden to shown. It starts true, so the first shown turn skips the
        /// restore.
        /// </summary>
        private bool isShowing;

        public GameObject CanUseEffect;
        public UISprite SpriteQualityBG;
        /// <summary>
        /// Popup positions chosen by DestinyManager.AbilityIndex: 0 uses leftInfoPos, 1 uses
        /// centerInfoPos and 2 uses rightInfoPos.
        /// </summary>
        private Vector3 centerInfoPos = new Vector3(0f, 247f, 0f);
        private Vector3 leftInfoPos = new Vector3(-134f, 194f, 0f);
        private Vector3 rightInfoPos = new Vector3(134f, 194f, 0f);

        private void Awake()
        {
            // An empty name label is one of the conditions Execute checks before it unregisters
            // this control.
            lblAbilityName.text = string.Empty;
            scaleSpeed = 2f;
            reduceScale = new Vector3(0.1f, 0.1f, 0.1f) * scaleSpeed;
            goDescription.SetActive(false);
            stepColorFloat = 0.05f;
            stepColor = new Color(stepColorFloat, stepColorFloat, stepColorFloat);
            isShowing = true;
        }

        private void Start()
        {
            // God abilities are triggered once, here, before this control joins the executor.
            DoGodAbility();
            GameControl.Instance.CoreExecutor.AddExecutable(this);
            // Passing isStart true lets a zero-stone battle hide the stone sprite and both
            // buttons, and lets a two-stone battle play its entry animation.
            SetDestinyData(true);
            SetDestinySpriteName(0);
            // Level particles start hidden and stay hidden until a cooldown completes.
            HidePsDestiny();
            // GodID is appended straight onto the sprite name prefix.
            SpriteGod.spriteName = "god_core_0" + DestinyManager.GodID;
        }

        /// <summary>
        /// Turns off every level particle. It runs at start and whenever ShowBoom starts a new
        /// entry animation.
        /// </summary>
        private void HidePsDestiny()
        {
            for (int i = 0; i < PsDestiny.Length; i++)
            {
                PsDestiny[i].SetActive(false);
            }
        }

        private void SetDestinySpriteName(int state)
        {
            if (!spriteDestiny.gameObject.activeSelf)
            {
                return;
            }
            if (DestinyManager.UseMaxSpecial())
            {
                return;
            }
        }

        /// <summary>
        /// The null check covers the case where GameControl is already gone when this object is
        /// destroyed.
        /// </summary>
        private void OnDestroy()
        {
            if (GameControl.Instance != null)
            {
                GameControl.Instance.CoreExecutor.RemoveExecutable(this);
            }
        }

        /// <summary>
        /// Maps the destiny list onto the three slots by count. One entry takes the center. Two
        /// entries take left and right, with the center hidden. With three, the first entry goes to
        /// the center and the second and third go left and right. Counts above three match no case
        /// and leave the slots as they were. On the first layout, zero entries also hide the stone
        /// sprite and both buttons.
        /// </summary>
        private void SetDestinyData(bool isStart)
        {
            List<DestinyData> destinyData = DestinyManager.GetDestinyData();
            int destinyDataAmount = destinyData.Count;
            destinyAmount = destinyDataAmount;
            switch (destinyDataAmount)
            {
                case 0:
                    DestinyItem[0].gameObject.SetActive(false);
                    DestinyItem[1].gameObject.SetActive(false);
                    DestinyItem[2].gameObject.SetActive(false);
                    if (isStart)
                    {
                        spriteDestiny.gameObject.SetActive(false);
                        GoAutoBtn.SetActive(false);
                        GoBuffBtn.SetActive(false);
                    }
                    break;
                case 1:
                    DestinyItem[0].gameObject.SetActive(false);
                    DestinyItem[1].SetData(destinyData[0], 1);
                    DestinyItem[1].gameObject.SetActive(true);
                    DestinyItem[2].gameObject.SetActive(false);
                    break;
                case 2:
                    DestinyItem[0].SetData(destinyData[0], 0);
                    DestinyItem[1].gameObject.SetActive(false);
                    DestinyItem[2].SetData(destinyData[1], 2);
                    if (isStart)
                    {
                        Boom.Play("Stone_In_2");
                    }
                    break;
                case 3:
                    DestinyItem[0].SetData(destinyData[1], 0);
                    DestinyItem[1].SetData(destinyData[0], 1);
                    DestinyItem[2].SetData(destinyData[2], 2);
                    break;
            }
        }

        /// <summary>
        /// Runs every stone's per-frame work each executed turn and shrinks the stones while
        /// IsScaling is set. If any stone reports a data update, scaling stops, the slots are
        /// rebuilt from fresh data and the ready effect is turned off. In multiple mode the rebuild
        /// waits until StartCD is set.
        /// </summary>
        public void ChangeDestinyItemState()
        {
            bool isFirstToNext = false;
            // The loop does not stop at the first updated stone, so every stone still gets its
            // per-frame step and its scaling this turn.
            for (int i = 0; i < DestinyItem.Length; i++)
            {
                DestinyItem[i].DoPerFrame();

                if (DestinyItem[i].CheckDataUpdate())
                {
                    isFirstToNext = true;
                }

                if (DestinyManager.IsScaling)
                {
                    DestinyItem[i].Scaling(reduceScale);
                }
            }
            if (isFirstToNext)
            {
                DestinyManager.IsScaling = false;
                if (LocalCache.BattleMode == BattleModeEnum.Multiple && !DestinyManager.StartCD)
                {
                    return;
                }
                SetDestinyData(false);
                SetDestinySpriteName(0);
                if (CanUseEffect.activeSelf)
                {
                    CanUseEffect.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Plays the stone entry animation once per cooldown, using Boom.enabled as the
        /// already-played flag; Execute clears that flag when the cooldown ends. The background
        /// colour level is CurrentLevel-1, capped at MaxLevel: with MaxLevel 3, CurrentLevel 2
        /// gives 1 and CurrentLevel 5 gives 3.
        /// </summary>
        private void ShowBoom()
        {
            if (!Boom.enabled)
            {
                Boom.enabled = true;
                if (destinyAmount == 2)
                {
                    Boom.Play("Stone_In_2");
                }
                else
                {
                    Boom.Play("Stone_In");
                }

                int level = DestinyManager.CurrentLevel - 1;
                if (DestinyManager.CurrentLevel > DestinyManager.MaxLevel)
                {
                    level = DestinyManager.MaxLevel;
                }
                SpriteQualityBG.color = UIHelper.GetDestinyColor(level);

                // Particles left over from the previous ready state are hidden while the new
                // countdown runs.
                HidePsDestiny();
            }
        }

        /// <summary>
        /// Fills the popup only while the description label is empty. A new description therefore
        /// shows only after Destiny2Manager.AbilityDes has gone empty and cleared the label. An
        /// AbilityIndex outside 0 to 2 keeps the popup's previous position.
        /// </summary>
        private void AbilityNameControl()
        {
            if (Destiny2Manager.AbilityDes == string.Empty)
            {
                goDescription.SetActive(false);
                lblAbilityDes.text = string.Empty;
            }
            else
            {
                if (lblAbilityDes.text == string.Empty)
                {
                    switch (DestinyManager.AbilityIndex)
                    {
                        case 0:
                            goDescription.transform.localPosition = leftInfoPos;
                            break;
                        case 1:
                            goDescription.transform.localPosition = centerInfoPos;
                            break;
                        case 2:
                            goDescription.transform.localPosition = rightInfoPos;
                            break;
                    }
                    lblAbilityDes.text = Destiny2Manager.AbilityDes;
                    lblAbilityName.text = Destiny2Manager.AbilityName;
                    lblAbilityName.color = UIHelper.GetRarityColor(DestinyManager.AbilityColorType);
                    goDescription.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Called every executed turn while DestinyManager.CanUse is set. The activeSelf check
        /// avoids re-activating the effect, and each stone is switched to its usable look.
        /// </summary>
        public void DoWhenCanUse()
        {
            if (!CanUseEffect.activeSelf)
            {
                CanUseEffect.SetActive(true);
            }

            for (int index = 0; index < DestinyItem.Length; index++)
            {
                DestinyItem[index].ChangeToCanUse();
            }
        }

        /// <summary>
        /// Only in auto battle: keeps drawing a slot from DestinyManager.DestinyRandom until the
        /// draw lands on an active stone, then confirms that stone's cast.
        /// </summary>
        private void AutoUseDestiny()
        {
            if (!BattleCache.GetInstance().IsAuto)
            {
                return;
            }
            while (true)
            {
                int random = MathHelper.GetRandom(0, 2, DestinyManager.DestinyRandom);
                if (DestinyItem[random].gameObject.activeSelf)
                {
                    DestinyItem[random].ConfirmCastAbility();
                    break;
                }
            }
        }

        /// <summary>
        /// For each battle group, triggers its pet's abilities on that gamer's destiny unit. Group
        /// 1, or an empty GamerID, looks the unit up in DictDestinyUnit. Every other group looks it
        /// up in DictEnemyDestinyUnit.
        /// </summary>
        private void DoGodAbility()
        {
            int startIndex = 1;
            BattleInfo battleInfo = BattleCache.GetInstance().BattleInfo;
            for (int i = 0; i < battleInfo.GroupList.Count; i++)
            {
                BattleGroupInfo info = battleInfo.GroupList[i];
                if (info.Group == startIndex || string.IsNullOrEmpty(info.GamerID))
                {
                    TriggerGodAbility(info.Pet.AbilityList, UnitContainer.Instance.DictDestinyUnit[info.GamerID]);
                }
                else
                {
                    TriggerGodAbility(info.Pet.AbilityList, UnitContainer.Instance.DictEnemyDestinyUnit[info.GamerID]);
                }
            }
        }

        /// <summary>
        /// Builds a fresh BattleAbility for each entry, in list order, applies the stored level and
        /// fires its start trigger on the given unit.
        /// </summary>
        private void TriggerGodAbility(List<Ability> listAbility, MobController mob)
        {
            int abilityCount = listAbility.Count;
            for (int k = 0; k < abilityCount; k++)
            {
                BattleAbility ability = new BattleAbility(listAbility[k].AbilityID);
                ability.SetLevel(listAbility[k].Level);
                ability.TriggerStart(mob);
            }
        }

        /// <summary>
        /// Returns whether the stones should show this turn. On the hidden-to-shown edge it
        /// restores the stones in use, including any left shrunk mid-animation. On the
        /// shown-to-hidden edge it hides them and resets the cooldown count.
        /// </summary>
        private bool CheckShowDestiny()
        {
            if (Destiny2Manager.isShowDestiny)
            {
                if (!isShowing)
                {
                    // Slot visibility matches the SetDestinyData layout. For example,
                    // destinyAmount 2 turns on slots 0 and 2 and turns off slot 1, and
                    // destinyAmount 1 turns on only slot 1.
                    DestinyItem[0].gameObject.SetActive(destinyAmount >= 2);
                    DestinyItem[1].gameObject.SetActive(destinyAmount == 1 || destinyAmount >= 3);
                    DestinyItem[2].gameObject.SetActive(destinyAmount >= 2);

                    spriteDestiny.gameObject.SetActive(true);
                    GoAutoBtn.SetActive(true);
                    GoBuffBtn.SetActive(true);
                    SetDestinySpriteName(0);
                    isShowing = true;
                    // Snaps back stones left shrunk by an interrupted scaling. Slot 0's x scale is
                    // the test for all three slots. The positions are the same home positions that
                    // OnDisable restores.
                    if (DestinyItem[0].transform.localScale.x < 1f)
                    {
                        DestinyItem[0].transform.localPosition = new Vector3(-132f, 86f, 0f);
                        DestinyItem[0].transform.localScale = Vector3.one;

                        DestinyItem[1].transform.localPosition = new Vector3(0, 140, 0);
                        DestinyItem[1].transform.localScale = Vector3.one;

                        DestinyItem[2].transform.localPosition = new Vector3(132, 86, 0);
                        DestinyItem[2].transform.localScale = Vector3.one;
                    }

                    if (DestinyManager.CanUse)
                    {
                        Boom.enabled = false;
                    }
                    else
                    {
                        Boom.enabled = false;
                    }
                }
                return true;
            }
            else
            {
                isShowing = false;
                // The hide work runs once, guarded by the stone sprite being active. Clearing
                // currentTurn means the countdown restarts from zero when the panel shows again.
                if (spriteDestiny.gameObject.activeSelf)
                {
                    DestinyItem[0].gameObject.SetActive(false);
                    DestinyItem[1].gameObject.SetActive(false);
                    DestinyItem[2].gameObject.SetActive(false);
                    spriteDestiny.gameObject.SetActive(false);
                    GoAutoBtn.SetActive(false);
                    GoBuffBtn.SetActive(false);
                    currentTurn = 0;
                    lblCD.text = string.Empty;
                }
                return false;
            }
        }

        private void LoadRecord()
        {
        }

        /// <summary>
        /// Returns every stone to its reset state and home position and turns off the ready effect.
        /// The null checks let this run even when a slot or the effect is unassigned or already
        /// destroyed.
        /// </summary>
        private void OnDisable()
        {
            if (DestinyItem != null)
            {
                if (DestinyItem[0] != null)
                {
                    DestinyItem[0].Reset();
                    DestinyItem[0].transform.localPosition = new Vector3(-132f, 86f, 0f);
                    DestinyItem[0].transform.localScale = Vector3.one;
                }
                if (DestinyItem[1] != null)
                {
                    DestinyItem[1].Reset();
                    DestinyItem[1].transform.localPosition = new Vector3(0, 140, 0);
                    DestinyItem[1].transform.localScale = Vector3.one;
                }
                if (DestinyItem[2] != null)
                {
                    DestinyItem[2].Reset();
                    DestinyItem[2].transform.localPosition = new Vector3(132, 86, 0);
                    DestinyItem[2].transform.localScale = Vector3.one;
                }
            }
            if (CanUseEffect != null)
            {
                CanUseEffect.SetActive(false);
            }
        }

        /// <summary>
        /// Defaults to true and is reported through IsPauseWhenGamePause.
        /// </summary>
        private bool pausing = true;

        public bool IsPauseWhenGamePause { get => pausing; set => pausing = value; }

        public virtual void Pause()
        {

        }

        /// <summary>
        /// The executor calls this once per turn. Record or sync data is loaded first, so the
        /// checks below see this turn's values. A hidden panel, story mode without destiny, or a
        /// decided battle (isWin not 0) then ends the turn before any stone or countdown work.
        /// </summary>
        public virtual void Execute(int turn)
        {
            if (LocalCache.BattleMode == BattleModeEnum.Record)
            {
                Destiny2Manager.LoadRecord(LocalCache.Gamer.GamerID);
            }
            if (LocalCache.BattleMode == BattleModeEnum.Multiple)
            {
                Destiny2Manager.LoadSyncRecord(LocalCache.Gamer.GamerID);
            }

            if (!CheckShowDestiny())
            {
                return;
            }
            if (GameControl.Instance.state == GameState.Story && !BattleCache.GetInstance().DestinyActiveInStoryMode)
            {
                return;
            }
            if (BattleRuleManager.Instance.isWin != 0)
            {
                return;
            }

            ChangeDestinyItemState();
            AbilityNameControl();

            if (DestinyManager.CanUse)
            {
                DoWhenCanUse();
                AutoUseDestiny();
            }

            // With WaitTurn at -1 the countdown is skipped. Once nothing is scaling and no ability
            // name shows, the control removes itself and gets no more Execute calls.
            if (DestinyManager.WaitTurn == -1)
            {
                lblCD.text = string.Empty;
                if (!DestinyManager.IsScaling && lblAbilityName.text == string.Empty)
                {
                    GameControl.Instance.CoreExecutor.RemoveExecutable(this);
                }

                return;
            }

            // While a stone is usable the countdown does not advance. This branch only restores
            // any stone left shrunk to full size and its home position.
            if (DestinyManager.CanUse)
            {
                if (DestinyItem[0].transform.localScale.x < 1f)
                {
                    DestinyItem[0].transform.localPosition = new Vector3(-132f, 86f, 0f);
                    DestinyItem[0].transform.localScale = Vector3.one;

                    DestinyItem[1].transform.localPosition = new Vector3(0, 140, 0);
                    DestinyItem[1].transform.localScale = Vector3.one;

                    DestinyItem[2].transform.localPosition = new Vector3(132, 86, 0);
                    DestinyItem[2].transform.localScale = Vector3.one;
                }
                return;
            }

            // The countdown does not advance while the stones are scaling.
            if (DestinyManager.IsScaling)
            {
                return;
            }
            if (DestinyManager.StartCD)
            {
                if (!DestinyManager.IsScaling)
                {
                    ShowBoom();
                }
                // The label shows (WaitTurn - currentTurn) / TurnPerSeconds + 1. For example,
                // WaitTurn 90, currentTurn 30 and TurnPerSeconds 30 give 60/30+1 = 3.
                lblCD.text = ((DestinyManager.WaitTurn - currentTurn)/TurnManager.TurnPerSeconds + 1).ToString();
                // Each fill sprite rises from 0 to 0.5 over the cooldown. At 45 of 90 turns each
                // is at 0.25.
                SpriteCD1.fillAmount = currentTurn * 0.5f / DestinyManager.WaitTurn;
                SpriteCD2.fillAmount = currentTurn * 0.5f / DestinyManager.WaitTurn;
                // On completion the level is capped as in ShowBoom. Level 2 turns on PsDestiny[1]
                // and hides the others, while level 0 changes no particle.
                if (currentTurn >= DestinyManager.WaitTurn)
                {
                    int level = DestinyManager.CurrentLevel - 1;
                    if (DestinyManager.CurrentLevel > DestinyManager.MaxLevel)
                    {
                        level = DestinyManager.MaxLevel;
                    }

                    if (level > 0)
                    {
                        for (int i = 0, ie = PsDestiny.Length; i < ie; i++)
                        {
                            if (i == (level - 1))
                            {
                                PsDestiny[i].SetActive(true);
                            }
                            else
                            {
                                PsDestiny[i].SetActive(false);
                            }
                        }
                    }

                    Boom.enabled = false;
                    // Raising CanUse sends the following turns into the usable branch above. The
                    // drag flags in Destiny2Manager are reset for the next cast.
                    DestinyManager.CanUse = true;
                    SetDestinySpriteName(1);
                    currentTurn = 0;
                    lblCD.text = string.Empty;

                    Destiny2Manager.DragOut = false;
                    Destiny2Manager.DragEnd = false;
                }
                // The increment comes after the reset, so after completion the count stands at 1
                // when the next cooldown starts.
                currentTurn++;
            }
        }

        public virtual void TimeScale(float t)
        {

        }
    }
}
