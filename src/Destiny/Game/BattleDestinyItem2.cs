/*
 * Runs one draggable skill slot in the battle bar, from cooldown to cast. SetData loads a
 * DestinyData and arms a cooldown in ticks. DoInCoreExcutable counts it down and marks the slot
 * usable in the shared Destiny2Manager.CanUse array. DoPerFrame runs the idle state or the
 * post-cast shrink. The OnPress, OnDrag and OnDragEnd callbacks turn a long press or a drag into
 * target previews (CastAbility, CastReadyEffect) and then a cast (ConfirmCastAbility). Slots
 * coordinate through static Destiny2Manager fields indexed by index, such as CanUse, StartCD,
 * CastFinished, DragOut and CurDragIndex, so one slot's cast blocks the others until CastFinished
 * is set again.
 */
using UnityEngine;
using Destiny;
using Destiny.Core;
using Destiny.Framework;
using System.Collections.Generic;

namespace Destiny.Game
{
    public class BattleDestinyItem2 : MonoBehaviour
    {
        public UISprite SpriteIcon;
        public UISprite SpriteType;
        public UILabel LblCD;
        /// <summary>
        /// Cooldown cover whose fillAmount is set to 1 while the slot is cooling down or busy and
        /// to 0 once it is ready; every fillAmount change here sets TypeDark to the same value.
        /// </summary>
        public UISprite SpriteDark;
        public UISprite TypeDark;
        public Animator Anim;
        /// <summary>
        /// Ready highlight for an ordinary slot; a slot in temp state 2 shows GoEffectBuff or
        /// GoEffectDebuff instead, as ShowCanCastEffect chooses.
        /// </summary>
        public GameObject GoEffectCanUse;
        public GameObject GoEffectDrag;
        public UISprite CastReady;

        public GameObject GoEffectUse;
        public Animator AnimEffectUse;

        /// <summary>
        /// Created the first time SetData reaches it, parented under this slot, then kept and
        /// re-initialised on each SetData; it is shown only by the non-range branch of
        /// CastReadyEffect and hidden by FinishEffect.
        /// </summary>
        AbilityNameShowUI abilityNameShow;

        /// <summary>
        /// The UISprite on this GameObject itself; its depth is lifted and restored together with
        /// the icon's.
        /// </summary>
        private UISprite borderSprite;//边框
        /// <summary>
        /// Every UISprite on this object and its children, border included; ShowDestiny toggles
        /// them all at once so the slot can vanish while its world-space preview is up.
        /// </summary>
        private UISprite[] sprites;

        public UISprite[] SpriteStoneItems;

        /// <summary>
        /// A copy of the DestinyData given to SetData; while it is null, the input handlers and
        /// CheckLowToReset return at once.
        /// </summary>
        public DestinyData data;
        /// <summary>
        /// Rebuilt on every SetData from the copied IDs and written into the battle record as the
        /// cast payload.
        /// </summary>
        private DestinyOperatorData OperatorData;
        private string abilityName;
        private string abilityDes;
        const float darkAlpha = 0.706f;
        /// <summary>
        /// Local units moved per Fly call; Fly snaps the slot home once it is closer than this.
        /// </summary>
        const float flySpeed = 400f;//飞回去的速度
        /// <summary>
        /// Threshold on local y: at or above it a drag counts as out of the bar, both for previews
        /// and for the default ValidateDestinyOut.
        /// </summary>
        const float castOverPos = 115;//施法的时候拖拽到此处则可以施法
        /// <summary>
        /// Home position captured in Awake before any drag moves the slot; Fly, Reposition and the
        /// watchdogs return the slot here.
        /// </summary>
        private Vector3 originalVec;
        /// <summary>
        /// Position of this slot in the Destiny2Manager arrays; it also picks the frame sprite
        /// (index 0 uses skillFrame_1) and the ready sound.
        /// </summary>
        private int index;
        /// <summary>
        /// Remaining cooldown in ticks; DoInCoreExcutable removes one per call, and only that
        /// method takes it to 0, which triggers the ready handling, because CoolDownFinish never
        /// lowers it below 1.
        /// </summary>
        private int curTurn;//目前的TurnPerSecond
        private int totalCD;
        /// <summary>
        /// Set by OnPress on any press of a loaded slot and cleared by release, CancelCast,
        /// ConfirmCastAbility and the pause, focus and story aborts.
        /// </summary>
        private bool draging = false;
        /// <summary>
        /// When true, DoStatus0 calls Fly each frame until the slot reaches home.
        /// </summary>
        private bool isFlying = false;
        /// <summary>
        /// Selection markers spawned on targets by CastReadyEffect; RecoverColor despawns every one
        /// of them and empties the list.
        /// </summary>
        private List<GameObject> ListChoose;//选择特效列表

        // 是否能拖拽，如果设置为不能拖，则每个脚本每一轮都不能执行拖动。
        private bool dragWhenCan = false;

        /// <summary>
        /// Editor depths captured in Awake; ChangeDepthToTop swaps in fixed values and RecoverDepth
        /// puts these back.
        /// </summary>
        private int borderDepth;
        private int iconDepth;
        private int darkDepth;
        private int typeDarkDepth;
        private int typeDepth;
        /// <summary>
        /// Looked up by ability ID in SetData; its SelectOperator decides which preview branch,
        /// record position and caster lookup apply, and DestinyUnit returns null while it is unset.
        /// </summary>
        AbilitySource source;

        /// <summary>
        /// Number of DoPerFrame calls in status 1 before DestinyScaleFinish is sent; Multiple mode
        /// starts the count at this value.
        /// </summary>
        const int scaleTurn = 40;
        /// <summary>
        /// Used as three separate counts of 30: frames of the auto-battle delay before a ready slot
        /// becomes usable, the minimum cooldown enforced by OnDestinyCD, and the tick interval for
        /// refreshing a drag-line preview during a long press.
        /// </summary>
        const int autoDelay = 30;
        /// <summary>
        /// Static, so one rule is shared by every slot; OnDragEnd calls it with this slot's
        /// transform to decide whether a release casts, and Awake installs the default when nothing
        /// has set it.
        /// </summary>
        public static System.Func<Transform, bool> ValidateDestinyOut;
        /// <summary>
        /// Spawned once in Reset and reused; CheckLowToReset treats either line being active as a
        /// sign that a drag-line preview is showing.
        /// </summary>
        LineRendererControl lineGreen;
        LineRendererControl lineRed;
        /// <summary>
        /// True when SetIcon leaves the type sprite named type_tactics; such slots open TacticsUI
        /// in CastReadyEffect instead of marking targets.
        /// </summary>
        bool isTactics = false;
        public BattleTacticsUI TacticsUI;

        /// <summary>
        /// With the default rule, a release at local y 120 casts and one at 100 cancels.
        /// </summary>
        public static void SetDefaultValidateDestinyOut()
        {
            ValidateDestinyOut = (trans) => { return trans.localPosition.y >= castOverPos; };
        }

        /// <summary>
        /// Captures the home position and original depths before any drag changes them, and binds
        /// this object with ClientNotifier; OnDestroy makes the matching Unbind call.
        /// </summary>
        void Awake()
        {
            originalVec = transform.localPosition;
            borderSprite = GetComponent<UISprite>();
            sprites = GetComponentsInChildren<UISprite>();
            ListChoose = new List<GameObject>();
            ClientNotifier.GetInstance().Bind(this);
            borderDepth = borderSprite.depth;
            iconDepth = SpriteIcon.depth;
            darkDepth = SpriteDark.depth;
            typeDepth = SpriteType.depth;
            typeDarkDepth = TypeDark.depth;
            if (ValidateDestinyOut == null)
                SetDefaultValidateDestinyOut();
        }
        /// <summary>
        /// Puts the slot back in idle status 0 at full size with both covers full, spawning the two
        /// line renderers on first use. curDelay 999 sits above autoDelay, so the auto-delay count
        /// in DoStatus0 stays idle until OnDestinyStartAuto or IfAutoToDelay sets it to 0. It also
        /// empties the shared ListDragLineDefendDestiny in BattleCache, which affects every slot.
        /// </summary>
        public void Reset()
        {
            status = 0;
            transform.localScale = Vector3.one;
            SpriteDark.fillAmount = 1f;
            TypeDark.fillAmount = 1f;
            if (AnimEffectUse.enabled)
            {
                AnimEffectUse.enabled = false;
            }
            if (lineGreen == null)
            {
                GameObject obj = AssetFactory.CreateFromSpawn("Battle/Common/Effect/DestinyLineGreen");
                lineGreen = obj.GetComponent<LineRendererControl>();
                lineGreen.gameObject.SetActive(false);
            }
            if (lineRed == null)
            {
                GameObject obj = AssetFactory.CreateFromSpawn("Battle/Common/Effect/DestinyLineRed");
                lineRed = obj.GetComponent<LineRendererControl>();
                lineRed.gameObject.SetActive(false);
            }
            touchForce = 0;
            curDelay = 999;
            BattleCache.GetInstance().ListDragLineDefendDestiny.Clear();
            RecoverDepth();
        }
        /// <summary>
        /// Lifts the five slot sprites to fixed depths 88 to 92 while dragging; the icon-depth
        /// check turns repeat calls from every OnDrag event into no-ops.
        /// </summary>
        void ChangeDepthToTop()
        {
            if (SpriteIcon.depth != 88)
            {
                SpriteIcon.depth = 88;
                borderSprite.depth = 89;
                SpriteDark.depth = 90;
                SpriteType.depth = 91;
                TypeDark.depth = 92;
            }
        }
        /// <summary>
        /// Undoes ChangeDepthToTop; only the icon's depth is checked, so the five depths are always
        /// restored together.
        /// </summary>
        void RecoverDepth()
        {
            if (SpriteIcon.depth != iconDepth)
            {
                SpriteIcon.depth = iconDepth;
                borderSprite.depth = borderDepth;
                SpriteDark.depth = darkDepth;
                SpriteType.depth = typeDepth;
                TypeDark.depth = typeDarkDepth;
            }
        }
        void ResetStoneItemAnim()
        {
            SpriteStoneItems[0].transform.localPosition = Vector3.zero;
            SpriteStoneItems[1].transform.localPosition = new Vector3(0, -10, 0);
            SpriteStoneItems[2].transform.localPosition = new Vector3(0, -20, 0);
            SpriteStoneItems[0].transform.localScale = Vector3.one;
            SpriteStoneItems[2].alpha = 1;
            LblCD.alpha = 1;
            SpriteType.alpha = 1;
        }

        /// <summary>
        /// Replays the intro animation on re-enable, but only while Anim is still enabled
        /// (DoInCoreExcutable disables it when a cooldown ends) and the slot is not sitting at
        /// local y 0.
        /// </summary>
        void OnEnable()
        {
            if (Anim.enabled)
            {
                if (transform.localPosition.y != 0)
                {
                    Anim.Play("StoneItem_In");
                }
            }
        }

        /// <summary>
        /// Rebuilds the slot for new data. A null pData only hides the type sprite and returns
        /// before data, source or the cooldown are touched. Otherwise it arms the cooldown, loads
        /// icon, texts and type, and marks the slot unusable. It leaves the countdown to
        /// DoInCoreExcutable, which runs only while Destiny2Manager.StartCD for this index is set.
        /// </summary>
        public void SetData(DestinyData pData, int pIndex)
        {
            //清单,重置
            Reset();
            tempDestinyState = 0;
            UIHelper.SetIcon(borderSprite, string.Format("skillFrame_{0}", pIndex + 1));
            borderSprite.alpha = 1;
            borderSprite.transform.localPosition = Vector3.zero;
            borderSprite.transform.localEulerAngles = Vector3.zero;
            borderSprite.transform.localScale = Vector3.one;

            this.index = pIndex;
            if (pData == null)
            {
                SpriteType.gameObject.SetActive(false);
                return;
            }

            // No-cooldown path: curTurn 1 means the next DoInCoreExcutable tick reaches 0 and runs
            // the ready handling. When destinies are disallowed or stones forbidden, the covers
            // are hidden instead of cleared.
            if (Destiny2Manager.firstNoCD || !BattleCache.GetInstance().CanUseDestiny || BattleCache.GetInstance().BattleInfo.Var.ForbidStone || pData.CoolDown == 0)
            {
                LblCD.text = string.Empty;
                curTurn = 1;
                totalCD = curTurn;
                if (!BattleCache.GetInstance().CanUseDestiny || BattleCache.GetInstance().BattleInfo.Var.ForbidStone)
                {
                    SpriteDark.gameObject.SetActive(false);
                    TypeDark.gameObject.SetActive(false);
                }
                else
                {
                    SpriteDark.fillAmount = 0f;
                    TypeDark.fillAmount = 0f;
                }
            }
            else
            {
                // The label shows whole seconds truncated by the division, while curTurn keeps the raw
                // turn count. For example, a CoolDown of 90 at 30 turns per second shows "3" and
                // counts down 90 ticks.
                int turn = pData.CoolDown / TurnManager.TurnPerSeconds;
                LblCD.text = turn.ToString();
                curTurn = pData.CoolDown;
                // Only a negative CoolDown can reach this branch, since 0 takes the first one; it
                // is clamped to a single tick.
                if (curTurn <= 0)
                {
                    curTurn = 1;
                }
                totalCD = curTurn;
            }

            data = pData.Copy();
            OperatorData = new DestinyOperatorData { AbilityID = data.AbilityID, ID = data.ID, Index = data.Index };
            UIHelper.SetIcon(SpriteIcon, data.Icon, "skill_00");
            source = SourceCache<AbilitySource>.GetSource(data.AbilityID);
            abilityName = source.Name;
            abilityDes = UIHelper.GetAbilityDescription(source.Description, data.Level);

            var stone = SourceCache<StoneSource>.GetSource(data.ID);
            UIHelper.SetIcon(SpriteType, UIHelper.GetDestinyTypeSpriteName(stone.EffectType), "type_tactics");
            // The type sprite's final name is the only test for a tactics stone.
            if (SpriteType.spriteName == "type_tactics")
            {
                isTactics = true;
            }
            else
            {
                isTactics = false;
            }

            ShowDestiny(true);
            dragWhenCan = true;
            // Every load starts unusable; CanUse becomes true only through the countdown
            // (IfAutoToDelay) or the auto delay in DoStatus0.
            Destiny2Manager.CanUse[this.index] = false;

            HideCanCastEffect();

            if (CastReady.gameObject.activeSelf)
            {
                CastReady.gameObject.SetActive(false);
            }
            if (abilityNameShow == null)
            {
                Transform trans = BattleUIFactory.CreateBattleUI(BattleUIEnum.UIAbilityName, Vector3.zero);
                abilityNameShow = trans.GetComponent<AbilityNameShowUI>();
                abilityNameShow.transform.parent = transform;
                abilityNameShow.transform.localScale = Vector3.one;
            }
            // The name popup is initialised once per load and kept hidden until a drag preview
            // shows it.
            abilityNameShow.Init(null, data.ColorType, abilityName, source.BriefText, transform, 100, source, true);
            abilityNameShow.gameObject.SetActive(false);
        }

        /// <summary>
        /// 设置启动的技能数据
        /// </summary>
        /// <param name="mob"></param>
        public void SetTempDestinyData(MobController mob)
        {
            // State 2 means the stored unit casts this stone. The temp type picks the buff or
            // debuff highlight in ShowCanCastEffect. Reads data.Data, so SetData must have loaded
            // this slot first.
            tempDestinyState = 2;
            TempCastUnit = mob;
            tempType = data.Data.TempType;
            hasPassive = data.Data.HasPassive;

            // The looping StoneItem_Continue animation stays on because DoPerFrame disables
            // AnimEffectUse only while tempDestinyState is 0.
            if (hasPassive)
            {
                AnimEffectUse.enabled = true;
                AnimEffectUse.Play("StoneItem_Continue");
            }
        }
        /// <summary>
        /// 抽中技能时，不显示特效，墨然设置状态为ready
        /// </summary>
        /// <param name="mob"></param>
        public void SetTempDestinyReady(MobController mob)
        {
            // State 1 records the caster without effects; while in it, OnDrag cancels drags,
            // except during a novice step. ConfirmCastAbility and CastAbility still cast through
            // TempCastUnit because they test for a state above 0.
            tempDestinyState = 1;
            TempCastUnit = mob;
        }
        /// <summary>
        /// 获取tempDestinyState 
        /// </summary>
        /// <returns></returns>
        public int GetTempDestinyState()
        {
            return tempDestinyState;
        }

        //技能槽的显示
        void ShowDestiny(bool show)
        {
            // Hides or shows every slot sprite plus the cooldown label together; showing also
            // clears any markers, lines and drag effect through RecoverColor.
            for (int i = 0, imax = sprites.Length; i < imax; ++i)
            {
                sprites[i].enabled = show;
            }
            LblCD.enabled = show;
            if (show)
                RecoverColor();
        }

        /// <summary>
        /// Pausing mid-drag abandons the drag: the slot is made visible, sent flying home by
        /// DoStatus0, and the shared tooltip fields are cleared so the tooltip does not linger.
        /// </summary>
        void OnApplicationPause(bool isPause)
        {
            if (draging)
            {
                if (isPause && data != null)
                {
                    ShowDestiny(true);
                    draging = false;
                    isFlying = true;
                    Destiny2Manager.AbilityDes = string.Empty;
                    Destiny2Manager.AbilityName = string.Empty;
                    Destiny2Manager.StoneID = 0;
                    base.transform.localScale = Vector3.one;
                }
            }
        }
        /// <summary>
        /// Losing focus mid-drag takes the same abandon path as pausing.
        /// </summary>
        void OnApplicationFocus(bool focusStatus)
        {
            if (draging)
            {
                if (!focusStatus && data != null)
                {
                    ShowDestiny(true);
                    draging = false;
                    isFlying = true;
                    Destiny2Manager.AbilityDes = string.Empty;
                    Destiny2Manager.AbilityName = string.Empty;
                    Destiny2Manager.StoneID = 0;
                    base.transform.localScale = Vector3.one;
                }
            }
        }
        void OnDestroy()
        {
            ClientNotifier.GetInstance().Unbind(this);
        }

        /// <summary>
        /// Seconds counter shared by both Update watchdogs; the final else branch resets it
        /// whenever neither watchdog condition holds.
        /// </summary>
        float waitTime = 0;
        /// <summary>
        /// Runs two watchdogs and the long-press detector. While the slot is usable, a drag-out
        /// left flagged with the mouse button up for one second is forced home through OnDragEnd. A
        /// press held for three Update frames with no other drag or cast in progress enters
        /// touch-cast mode. While unusable, a cast that never reported finished is force-finished
        /// after three seconds and the slot is reloaded.
        /// </summary>
        void Update()
        {
            if (Destiny2Manager.CanUse != null && Destiny2Manager.CanUse[index])
            {
                // Catches a drag whose release event never arrived: DragOut is still set although
                // no button is held.
                if (Destiny2Manager.DragOut && !Input.GetMouseButton(0))
                {
                    waitTime += Time.deltaTime;
                    if (waitTime >= 1)
                    {
                        transform.localPosition = originalVec;
                        this.ShowDestiny(true);
                        this.OnDragEnd();
                        waitTime = 0;
                    }
                }
                else
                {
                    waitTime = 0;
                }
                // touchForce counts Update frames, not time; Reset and a release set it back to 0.
                if (buttonDown)
                {
                    touchForce++;
                }
                // The guards below return from Update without changing anything, so the check runs
                // again on the next frame while the press continues.
                if (buttonDown && !touchCanCast && touchForce >= 3)
                {
                    if (!canDoTouch)
                    {
                        return;
                    }
                    if (Destiny2Manager.DragOut)
                    {
                        return;
                    }
                    if (index != Destiny2Manager.CurDragIndex)
                    {
                        return;
                    }
                    if (!Destiny2Manager.CastFinished)
                    {
                        return;
                    }
                    if (GameControl.Instance.state == GameState.Story && !BattleCache.GetInstance().DestinyActiveInStoryMode)
                    {
                        return;
                    }
                    if (Destiny2Manager.CanUse[this.index] == false)
                    {
                        return;
                    }

                    // Once touchCanCast is set, this block cannot fire again, and the eventual
                    // release confirms the cast in OnPress.
                    Destiny2Manager.AbilityDes = string.Empty;
                    Destiny2Manager.AbilityName = string.Empty;
                    touchCanCast = true;
                    Destiny2Manager.TouchCanCast = true;

                    // SetPosition drops the slot's drag unit onto the terrain under the slot.
                    // Because DragOut was checked false just above, ReadyShow goes to CastAbility,
                    // which starts the preview.
                    SetPosition();
                    ReadyShow();
                }
            }// 防止拖出去施法这个状态没重置
            else if (!Input.GetMouseButton(0) && !Destiny2Manager.CastFinished && data != null && LblCD.text == string.Empty)
            {
                waitTime += Time.deltaTime;
                if (waitTime >= 3)
                {
                    // Releases the cast lock for every slot, restarts this slot's cooldown flag
                    // and reloads the same data, which re-arms its full cooldown.
                    Destiny2Manager.CastFinished = true;
                    Destiny2Manager.StartCD[index] = true;
                    Destiny2Manager.DragEnd = false;
                     
                    SetData(data, index);
                }
            }
            else
            {
                waitTime = 0;
            }
        }
        /// <summary>
        /// 状态0
        /// </summary>
        void DoStatus0()
        {
            if (Destiny2Manager.CanUse[index])
            {
                if (Destiny2Manager.CastFinished == false)
                {
                    // In Multiple mode the cover returns to full while any cast is pending.
                    if (LocalCache.BattleMode == BattleModeEnum.Multiple)
                    {
                        //多人观战
                        if (SpriteDark.fillAmount != 1f)
                        {
                            SpriteDark.fillAmount = 1f;
                            TypeDark.fillAmount = 1f;
                        }
                        HideCanCastEffect();
                    }
                }
                else
                {
					// Re-shows a slot that ShowDestiny(false) hid for a range preview, once no
					// drag-out is active.
					if (Destiny2Manager.DragOut == false && SpriteIcon.enabled == false)
                    {
						ShowDestiny(true);
                    }
                    if (SpriteDark.fillAmount != 0f)
                    {
                        SpriteDark.fillAmount = 0f;
                        TypeDark.fillAmount = 0f;
                    }
                    if (!draging)
                    {
                        ShowCanCastEffect();
                    }
                }
                CheckLowToReset();
            }
            else
            {
                // Auto-battle delay: IfAutoToDelay or OnDestinyStartAuto set curDelay to 0, and
                // once the countdown is at 0 each call adds 1. On the 30th call the slot becomes
                // usable, its drag unit is placed, and curDelay is parked at 999.
                if (curDelay < autoDelay && curTurn == 0)
                {
                    curDelay++;
                    if (curDelay >= autoDelay)
                    {
                        curDelay = 999;
                        Destiny2Manager.CanUse[index] = true;
                        SetPosition();
                    }
                }
                else
                {
                    if (GoEffectDrag.activeSelf)
                    {
                        GoEffectDrag.SetActive(false);
                    }
                    HideCanCastEffect();
                }
            }
            // Aborts a drag the moment story mode blocks destinies: the slot snaps home without
            // flying and the shared drag state is released for all slots.
            if (GameControl.Instance.state == GameState.Story && draging && !BattleCache.GetInstance().DestinyActiveInStoryMode)
            {
                transform.localPosition = originalVec;
                isFlying = false;
                Destiny2Manager.AbilityDes = string.Empty;
                Destiny2Manager.AbilityName = string.Empty;
                Destiny2Manager.StoneID = 0;
                draging = false;
                ShowDestiny(true);
                Destiny2Manager.DragOut = false;
                Destiny2Manager.CurDragIndex = -1;
                Destiny2Manager.DragEnd = false;
                Destiny2Manager.StartCD[index] = true;
                if (GoEffectDrag.activeSelf)
                {
                    GoEffectDrag.SetActive(false);
                }
                if (!SpriteType.gameObject.activeSelf)
                {
                    SpriteType.gameObject.SetActive(true);
                }
            }
            else if (isFlying)
            {
                Fly();
            }
        }
        /// <summary>
        /// Moves the slot toward home by flySpeed each call and snaps once within it. For example,
        /// from 1000 units away it steps to 600, then 200, then snaps and restores depths, the type
        /// sprite and the ready or drag effects.
        /// </summary>
        void Fly()
        {
            if (Vector3.Distance(transform.localPosition, originalVec) < flySpeed)
            {
                RecoverDepth();
                transform.localPosition = originalVec;
                isFlying = false;
                if (!SpriteType.gameObject.activeSelf)
                {
                    SpriteType.gameObject.SetActive(true);
                }
                if (Destiny2Manager.CanUse[index])
                {
                    ShowCanCastEffect();
                }
                if (GoEffectDrag.activeSelf)
                {
                    GoEffectDrag.SetActive(false);
                }
            }
            else
            {
                transform.localPosition = transform.localPosition + (originalVec - transform.localPosition).normalized * flySpeed;
            }
        }
        /// <summary>
        /// Clears a drag-line preview left behind after the slot drops below the cast line while
        /// neither a long press nor a drag is active. The cleared state is the shared drag-out
        /// flag, the current drag index and the cooldown flag. Lines are only spawned in Reset, so
        /// Reset must have run first.
        /// </summary>
        void CheckLowToReset()
        {
            if (data == null)
            {
                return;
            }
            if (lineGreen.gameObject.activeSelf || lineRed.gameObject.activeSelf)
            {
                if (transform.localPosition.y < castOverPos && !touchCanCast && !draging)
                {
                    FinishEffect();
                    Destiny2Manager.DragOut = false;
                    Destiny2Manager.CurDragIndex = -1;
                    ShowDestiny(true);
                    Destiny2Manager.StartCD[index] = true;
                    if (GoEffectDrag.activeSelf)
                    {
                        GoEffectDrag.SetActive(false);
                    }
                    if (GoEffectDrag.activeSelf)
                    {
                        GoEffectDrag.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Immediate version of Fly's arrival handling: puts the slot home at once and restores
        /// depth, the type sprite and the ready or drag effects.
        /// </summary>
        public void Reposition()
        {
            if(this.transform == null)
            {
                return;
            }
            RecoverDepth();
            transform.localPosition = originalVec;
            isFlying = false;
            if (SpriteType != null && !SpriteType.gameObject.activeSelf)
            {
                SpriteType.gameObject.SetActive(true);
            }
            if (Destiny2Manager.CanUse != null && Destiny2Manager.CanUse[index])
            {
                ShowCanCastEffect();
            }
            if (GoEffectDrag.activeSelf)
            {
                GoEffectDrag.SetActive(false);
            }
        }

        /// <summary>
        /// Per-frame state switch: status 0 runs DoStatus0, and status 1 counts the post-cast
        /// shrink. From the 40th call on, the size is restored and DestinyScaleFinish is sent with
        /// this slot's index. Nothing here sets status back to 0; Reset does.
        /// </summary>
        public void DoPerFrame()
        {
            switch (status)
            {
                case 0:
                    DoStatus0();
                    break;
                case 1:
                    curScaleTurn++;
                    if (curScaleTurn >= scaleTurn)
                    {
                        if (GoEffectUse.activeSelf)
                        {
                            GoEffectUse.SetActive(false);
                        }
                        // A temp destiny keeps its looping animation, so the use animator is
                        // switched off only when tempDestinyState is 0.
                        if (tempDestinyState == 0 && AnimEffectUse.enabled)
                        {
                            AnimEffectUse.enabled = false;
                        }
                        transform.localScale = Vector3.one;
                        GameEvent evt = new GameEvent();
                        evt.addArgs(index);
                        ClientNotifier.GetInstance().Notify<Destiny2Control>(GameLogType.DestinyScaleFinish, evt);
                    }

                    break;
            }
        }

        /// <summary>
        /// 启动缩放
        /// </summary>
        public void Scale()
        {
            // Enters status 1 with a fresh count; in Multiple mode the count starts at scaleTurn,
            // so the next DoPerFrame finishes at once.
            status = 1;
            curScaleTurn = 0;
            scaleSpeed = 0.025f;
            if (LocalCache.BattleMode == BattleModeEnum.Multiple)
            {
                curScaleTurn = scaleTurn;
            }
        }

        /// <summary>
        /// 0 is idle, handled by DoStatus0; 1 is the post-cast shrink started by Scale.
        /// </summary>
        int status;
        float scaleSpeed;
        int curScaleTurn;

        /// <summary>
        /// Frames into the auto-battle delay; 999 means not counting.
        /// </summary>
        int curDelay;//现在的时间
        /// <summary>
        /// Set on press and cleared by release or by OnDrag, so a press that turns into a drag
        /// never becomes a long press.
        /// </summary>
        bool buttonDown = false;
        float touchForce = 0;
        /// <summary>
        /// True once a long press has started targeting; the next release confirms the cast through
        /// OnPress.
        /// </summary>
        bool touchCanCast = false;
        /// <summary>
        /// CancelCast sets this false, which stops the long-press check in Update until the next
        /// release sets it back to true.
        /// </summary>
        bool canDoTouch = true;
        /// <summary>
        /// Counts DoInCoreExcutable ticks during a long press so a drag-line preview is rebuilt
        /// every autoDelay ticks.
        /// </summary>
        int selectOtherTurn;//如果不进释放才重释放区域

        int tempDestinyState = 0;//0：没有启动 1：启动但是无法释放 2：启动且可以释放；
        MobController TempCastUnit;
        public GameObject GoEffectDebuff;
        public GameObject GoEffectBuff;
        StoneTempType tempType;
        bool hasPassive;
        /// <summary>
        /// Handles the press and release on the slot. A press claims Destiny2Manager.CurDragIndex
        /// and publishes the tooltip fields, unless another slot already holds it. A release by the
        /// holder, or while nobody holds it, confirms a long-press cast. It then clears the shared
        /// fields and sets CurDragIndex to -1 so other slots can be pressed.
        /// </summary>
        void OnPress(bool isDown)
        {
            if (data == null)
            {
                return;
            }
            if (GameControl.Instance == null)
            {
                return;
            }
            if (!GameControl.Instance.LoadFinished)
            {
                return;
            }
            if (GameControl.Instance.state == GameState.Story && !BattleCache.GetInstance().DestinyActiveInStoryMode)
            {
                return;
            }

            // Set before the ownership checks, so pressing this slot while another slot holds the
            // drag still marks this one as dragging.
            draging = true;

            if (isDown)
            {
                if (index != Destiny2Manager.CurDragIndex && Destiny2Manager.CurDragIndex != -1)
                {
                    return;
                }
                Destiny2Manager.AbilityDes = abilityDes;
                Destiny2Manager.AbilityName = abilityName;
                Destiny2Manager.AbilityColorType = data.ColorType;
                Destiny2Manager.AbilityIndex = index;
                Destiny2Manager.StoneID = data.ID;

                Destiny2Manager.CurDragIndex = index;
                buttonDown = true;
            }
            else
            {
                if (index != Destiny2Manager.CurDragIndex && Destiny2Manager.CurDragIndex != -1)
                {
                    return;
                }
                buttonDown = false;
                touchForce = 0;
                if (touchCanCast)
                {
                    ConfirmCastAbility();
                }
                  
                Destiny2Manager.AbilityDes = string.Empty;
                Destiny2Manager.AbilityName = string.Empty;
                Destiny2Manager.AbilityColorType = 0;
                Destiny2Manager.AbilityIndex = 0;
                Destiny2Manager.StoneID = 0;
                Destiny2Manager.CurDragIndex = -1;
                draging = false;
                touchCanCast = false;
                canDoTouch = true;
                selectOtherTurn = 0;
            }
        }
        /// <summary>
        /// Starts targeting through CastAbility when no drag-out is active. When one is, only
        /// drag-line abilities refresh here, and only while no target is locked: either no
        /// SystemUniqueTag is recorded, or no unit matches it any more.
        /// </summary>
        void ReadyShow()
        {
            if (!Destiny2Manager.DragOut)
            {
                CastAbility();
            }
            else
            {
                //如果找的到则不显示释放范围。找不到时显示释放范围
                if (source.SelectOperator == SelectOperatorEnum.DragLine)
                {
                    bool canShowReady = false;
                    if (Destiny2Manager.BattleRecordTemp.ArrPara.SystemUniqueTag != string.Empty)
                    {
                        List<MobController> listTarget = UnitContainer.Instance.GetControllerBySystemUniqueTag(Destiny2Manager.BattleRecordTemp.ArrPara.SystemUniqueTag);
                        if (listTarget == null || listTarget.Count == 0)
                        {
                            canShowReady = true;
                        }
                    }
                    else
                    {
                        canShowReady = true;
                    }

                    if (canShowReady == true)
                        CastReadyEffect();
                }
            }
        }

        /// <summary>
        /// Called on each drag event. Record mode, disallowed destinies and forbidden stones ignore
        /// it, and time scale below 0.5 cancels. Outside novice steps, blocked checks also set
        /// dragWhenCan false to lock out the rest of the drag. Dragging after a long press has
        /// started cancels that press. Otherwise, in Normal and Multiple modes, the slot follows
        /// the pointer and shows or clears the preview depending on the cast line.
        /// </summary>
        void OnDrag()
        {
            if (data == null)
            {
                return;
            }
            if (LocalCache.BattleMode == BattleModeEnum.Record)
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
            if (Time.timeScale < 0.5f)
            {
                CancelCast();
                return;
            }
            // SetCanUse is checked even during novice steps, unlike the checks inside the
            // following block.
            if (!Destiny2Manager.SetCanUse[index])
            {
                Logger.Log("设置为了不可用");
                dragWhenCan = false;
                return;
            }
            if (!BattleCache.GetInstance().NoviceStep)
            {
                if (index != Destiny2Manager.CurDragIndex && Destiny2Manager.CurDragIndex != -1)
                {
                    return;
                }
                if (tempDestinyState == 1)
                {
                    this.CancelCast();
                    return;
                }

                if (!Destiny2Manager.CastFinished)
                {
                    Logger.Log("施放没有完成");
                    dragWhenCan = false;
                    return;
                }
                if (GameControl.Instance.state == GameState.Story && !BattleCache.GetInstance().DestinyActiveInStoryMode)
                {
                    Logger.Log("剧情状态不能用");
                    dragWhenCan = false;
                    return;
                }
                if (!Destiny2Manager.CanUse[index])
                {
                    Logger.Log("直接不可用");
                    dragWhenCan = false;
                    return;
                }
                if (!draging)
                {
                    Logger.Log("标识为不可拖动");
                    dragWhenCan = false;
                    return;
                }
                // 如果不能拖拽则直接返回
                if (!dragWhenCan)
                {
                    return;
                }
            }
            // Cancelling buttonDown here keeps Update from treating a drag as a long press.
            buttonDown = false;
            // A drag after a long press has started targeting cancels that cast, but draging stays
            // true so the remaining drag events are still handled.
            if (Destiny2Manager.TouchCanCast == true)
            {
                CancelCast();
                //因为这个也应该是拖动状态
                this.draging = true;
                return;
            }
            if (LocalCache.BattleMode == BattleModeEnum.Normal || LocalCache.BattleMode == BattleModeEnum.Multiple)
            {
                Destiny2Manager.AbilityDes = string.Empty;
                Destiny2Manager.AbilityName = string.Empty;
                Destiny2Manager.StoneID = 0;
                isFlying = false;
                // Converts the pointer's screen position into world space through the UI camera; z
                // is zeroed so only x and y follow the pointer.
                Vector3 touchPos = UIContainer.Instance.uiCamera.ScreenToWorldPoint(Input.mousePosition);
                touchPos.z = 0;
                base.transform.position = touchPos;
                ChangeDepthToTop();

                if (SpriteType.gameObject.activeSelf)
                {
                    SpriteType.gameObject.SetActive(false);
                }
                HideCanCastEffect();
                // The drag unit is moved to the terrain under the slot before the preview reads
                // its position.
                SetPosition();
                // With castOverPos at 115, a local y of 130 shows the preview and 80 clears it
                // along with the drag-out flag.
                if (transform.localPosition.y >= castOverPos)
                {
                    ReadyShow();
                }
                else
                {
                    FinishEffect();
                    Destiny2Manager.DragOut = false;
                    ShowDestiny(true);
                    Destiny2Manager.StartCD[index] = true;
                    if (GoEffectDrag.activeSelf)
                    {
                        GoEffectDrag.SetActive(false);
                    }
                }
            }
        }
        /// <summary>
        /// Handles a release after a drag; Update's watchdog also calls it. It returns at once when
        /// another slot holds the drag. Before its checks it always clears the preview and depth
        /// and sets dragWhenCan back to true. A release is cancelled when time is slowed, story
        /// mode blocks it, the slot is unusable, or, outside novice steps, another cast is pending.
        /// It casts when ValidateDestinyOut accepts the slot's transform. Otherwise it cancels only
        /// in Normal and Multiple modes.
        /// </summary>
        void OnDragEnd()
        {
            if (data == null)
            {
                return;
            }
            if (index != Destiny2Manager.CurDragIndex && Destiny2Manager.CurDragIndex != -1)
            {
                return;
            }
            FinishEffect();
            RecoverDepth();

            dragWhenCan = true;

            if (Time.timeScale < 0.5f)
            {
                CancelCast();
                return;
            }
            if (GameControl.Instance.state == GameState.Story && !BattleCache.GetInstance().DestinyActiveInStoryMode)
            {
                this.CancelCast();
                return;
            }
            if (!Destiny2Manager.CanUse[index])
            {
                this.CancelCast();
                return;
            }
            if (!BattleCache.GetInstance().NoviceStep  && !Destiny2Manager.CastFinished)
            {
                this.CancelCast();
                return;
            }

            if ((ValidateDestinyOut(transform)))
            {
                ConfirmCastAbility();
            }
            else if (LocalCache.BattleMode == BattleModeEnum.Normal || LocalCache.BattleMode == BattleModeEnum.Multiple)
            {
                CancelCast();
            }
        }
        /// <summary>
        /// Abandons the current targeting: previews are cleared, the slot is sent flying home and
        /// the shared drag-out and tooltip state is released. canDoTouch false blocks another long
        /// press until the pointer is released. When this slot is the local gamer's operation mob,
        /// that mob's unit drag is also ended.
        /// </summary>
        public void CancelCast()
        {
            canDoTouch = false;
            touchCanCast = false;
            Destiny2Manager.TouchCanCast = false;
            FinishEffect();
            Destiny2Manager.DragOut = false;
            ShowDestiny(true);
            Destiny2Manager.StartCD[index] = true;
            if (GoEffectDrag.activeSelf)
            {
                GoEffectDrag.SetActive(false);
            }
            draging = false;
            isFlying = true;
            Destiny2Manager.AbilityDes = string.Empty;
            Destiny2Manager.AbilityName = string.Empty;
            Destiny2Manager.StoneID = 0;

            if (GameControl.Instance.DictOperationMob[LocalCache.Gamer.GamerID].Index == index)
            {
                Destiny2Manager.TouchCanCast = false;
                GameControl.Instance.DictOperationMob[LocalCache.Gamer.GamerID].AllUnitDragEnd(true);
            }
        }
        /// <summary>
        /// Hides the cast-ready sprite, the name popup and every target marker and line; a tactics
        /// slot also lets TacticsUI hide.
        /// </summary>
        void FinishEffect()
        {
            if (isTactics == true)
            {
                TacticsUI.CanHidden = true;
            }
            RecoverColor();
            if (CastReady.gameObject.activeSelf)
            {
                CastReady.gameObject.SetActive(false);
            }
            if (abilityNameShow != null && abilityNameShow.gameObject.activeSelf)
            {
                abilityNameShow.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Commits the cast. In Multiple mode it returns without any cleanup unless the
        /// cross-server connection is up. It then rechecks story mode, usability, the pending-cast
        /// lock and the presence of a caster. It marks the slot unusable and sets CastFinished
        /// false, which blocks every slot's drags until the cast finishes. It fills the battle
        /// record and casts from TempCastUnit whenever tempDestinyState is above 0.
        /// </summary>
        public void ConfirmCastAbility()
        {
            if (LocalCache.BattleMode == BattleModeEnum.Multiple)
            {
                if (Destiny.Framework.GameClient.Instance().SocketClient_CrossServer == null ||
                   Destiny.Framework.GameClient.Instance().SocketClient_CrossServer.Connection == null ||
                  !Destiny.Framework.GameClient.Instance().SocketClient_CrossServer.Connection.Connected)
                { return; }
            }

            FinishEffect();
            //剧情状态不能释放
            if (GameControl.Instance.state == GameState.Story && !BattleCache.GetInstance().DestinyActiveInStoryMode)
            {
                return;
            }
            if (!Destiny2Manager.CanUse[index])
            {
                return;
            }
            if (!BattleCache.GetInstance().NoviceStep && !Destiny2Manager.CastFinished)
            {
                return;
            }
            if (DestinyUnit == null)
            {
                return;
            }
            // Nothing past this point returns early, so the slot is committed from here on.
            draging = false;
            Destiny2Manager.CanUse[index] = false;
            HideCanCastEffect();
            if (GoEffectDrag.activeSelf)
            {
                GoEffectDrag.SetActive(false);
            }
            if (!SpriteType.gameObject.activeSelf)
            {
                SpriteType.gameObject.SetActive(true);
            }
            Destiny2Manager.AbilityDes = string.Empty;
            Destiny2Manager.AbilityName = string.Empty;
            Destiny2Manager.StoneID = 0;
            // Auto battle drops any target tag locked during preview.
            if (BattleCache.GetInstance().IsAuto)
            {
                Destiny2Manager.BattleRecordTemp.ArrPara.SystemUniqueTag = string.Empty;
            }
            Destiny2Manager.CastFinished = false;
            Destiny2Manager.BattleRecordTemp.GamerID = LocalCache.Gamer.GamerID;
            Destiny2Manager.BattleRecordTemp.ArrPara.Category = DestinyUnit.Category;
            Destiny2Manager.BattleRecordTemp.ArrPara.Data = OperatorData;
            Destiny2Manager.BattleRecordTemp.ArrPara.Level = data.Level;
            if (source.SelectOperator == SelectOperatorEnum.DragLine)
            {
                // For a drag-line ability, the record position comes from this slot's drag unit,
                // keyed by gamer ID and index, for example "1001_2" for slot 2 of gamer 1001.
                // DestinyUnit returned non-null above, so the key exists and holds a unit.
                Destiny2Manager.BattleRecordTemp.ArrPara.Vec = UnitContainer.Instance.DictUseDestiny[LocalCache.Gamer.GamerID + "_" + index].transform.position;
            }
            else
            {
                Destiny2Manager.BattleRecordTemp.ArrPara.Vec = Vector3.zero;
            }
            Destiny2Manager.CurUseIndex = index;
            Destiny2Manager.DragEnd = true;
            bool isSent = true;
            // In Multiple mode the cast helper is told not to send.
            if (LocalCache.BattleMode == BattleModeEnum.Multiple)
            {
                isSent = false;
            }
            if (tempDestinyState > 0)
            {
                BattleAbilityHelper.CastDestinyAbility(TempCastUnit, data.AbilityID, data.Level, data.ColorType, index, isSent, data.ID);
            }
            else
            {
                BattleAbilityHelper.CastDestinyAbility(DestinyUnit, data.AbilityID, data.Level, data.ColorType, index, isSent, data.ID);
            }
            BattleCache.GetInstance().battleResult.UseDestinyTimes++;
            // Only Normal mode triggers the destiny effect, records the last ability and plays the
            // stone's sound; the buff or debuff target is passed only in state 2.
            if (LocalCache.BattleMode == BattleModeEnum.Normal)
            {
                if (tempDestinyState == 2)
                {
                    Destiny2Manager.TriggerDestiny(index, data.EffectType, DestinyUnit, data.ID, TempCastUnit);
                }
                else
                {
                    Destiny2Manager.TriggerDestiny(index, data.EffectType, DestinyUnit, data.ID, null);
                }
                Destiny2Manager.LastAbilityID = data.AbilityID;
                SoundManager.Instance.PlaySoundReturnUniqueByID(data.SoundID, false);
            }
        }
        /// <summary>
        /// Runs once a cast has been saved: clears the drag and ready visuals and always plays the
        /// StoneItem use animation. In Normal mode it also spawns the ready indicator for a
        /// non-null instance and sends DestinyAbilityFinish. It then records the last stone ID and
        /// plays its sound.
        /// </summary>
        public void AfterDestinyAbilitySave(BattleActionInstance instance)
        {
            if (GoEffectDrag.activeSelf)
            {
                GoEffectDrag.SetActive(false);
            }
            if (CastReady.gameObject.activeSelf)
            {
                CastReady.gameObject.SetActive(false);
            }
            if (LocalCache.BattleMode == BattleModeEnum.Normal)
            {
                if (instance != null)
                {
                    GameObject go = AssetBundleLoader.getInstance().CreateGameObject("Battle/Common/Item/AbilityReady");
                    BattleAbilityReady baReady = go.GetComponent<BattleAbilityReady>();
                    // The indicator gets ReadyTime + 1, so a ReadyTime of 2 is passed as 3.
                    baReady.SetData(source.ReadyTime + 1, instance, instance.TargetList, source.ReadyEffectPath, source.ReadyEffectTime);
                }

                GameEvent evt = new GameEvent();
                evt.addArgs(index);
                ClientNotifier.GetInstance().Notify<Destiny2Control>(GameLogType.DestinyAbilityFinish, evt);
                Destiny2Manager.LastStoneID = data.ID;
                //播放音效
                DestinyHelper.PlaySound(OperatorData);
            }
            
            GoEffectUse.SetActive(true);
            AnimEffectUse.enabled = true;
            AnimEffectUse.Play("StoneItem");
        }

        /// <summary>
        /// 点击后准备施法，显示释放范围
        /// </summary>
        public void CastAbility()
        {
            // Starts targeting without committing. After the same guards as a cast, it clears the
            // locked target tag, draws the preview, fills the battle record and sets DragOut.
            // Later ReadyShow calls then only refresh the preview. The cast helper is called with
            // send set to false.
            if (GameControl.Instance.state == GameState.Story && !BattleCache.GetInstance().DestinyActiveInStoryMode)
            {
                return;
            }
            if (!Destiny2Manager.CanUse[index])
            {
                return;
            }
            if (!Destiny2Manager.CastFinished)
            {
                return;
            }
            if (DestinyUnit == null)
            {
                return;
            }
            BattleSyncManager.LogD("CastAbility:", data.AbilityID);
            Destiny2Manager.BattleRecordTemp.ArrPara.SystemUniqueTag = string.Empty;
            CastReadyEffect();
            Destiny2Manager.AbilityDes = string.Empty;
            Destiny2Manager.AbilityName = string.Empty;
            Destiny2Manager.StoneID = 0;
            Destiny2Manager.BattleRecordTemp.GamerID = LocalCache.Gamer.GamerID;
            Destiny2Manager.BattleRecordTemp.ArrPara.Category = DestinyUnit.Category;
            Destiny2Manager.BattleRecordTemp.ArrPara.Data = OperatorData;
            Destiny2Manager.BattleRecordTemp.ArrPara.Level = data.Level;
            if (source.SelectOperator == SelectOperatorEnum.DragLine)
            {
                Destiny2Manager.BattleRecordTemp.ArrPara.Vec = UnitContainer.Instance.DictUseDestiny[LocalCache.Gamer.GamerID + "_" + index].transform.position;
            }
            else
            {
                Destiny2Manager.BattleRecordTemp.ArrPara.Vec = Vector3.zero;
            }
            Destiny2Manager.DragOut = true;
            MobController caster = tempDestinyState > 0 ? TempCastUnit : DestinyUnit;
            BattleAbilityHelper.CastDestinyAbility(caster, data.AbilityID, data.Level, data.ColorType, index, false, data.ID);
        }

        /// <summary>
        /// Chooses the caster. A drag-line ability uses this slot's own drag unit. In PVP, when
        /// MyGroup is not 1, the local gamer's entry in the enemy-side dictionary is used.
        /// Otherwise the gamer's normal destiny unit is used. It returns null when source is unset
        /// or no entry exists.
        /// </summary>
        MobController DestinyUnit
        {
            get
            {
                if (source == null)
                {
                    return null;
                }
                if (source.SelectOperator == SelectOperatorEnum.DragLine)
                {
                    if (UnitContainer.Instance.DictUseDestiny.ContainsKey(LocalCache.Gamer.GamerID + "_" + index))
                    {
                        return UnitContainer.Instance.DictUseDestiny[LocalCache.Gamer.GamerID + "_" + index];
                    }
                    return null;
                }
                else if (BattleCache.GetInstance().IsPVP && BattleCache.GetInstance().MyGroup != 1)
                {
                    if (UnitContainer.Instance.DictEnemyDestinyUnit.ContainsKey(LocalCache.Gamer.GamerID))
                    {
                        return UnitContainer.Instance.DictEnemyDestinyUnit[LocalCache.Gamer.GamerID];
                    }
                    return null;
                }
                else
                {
                    if (UnitContainer.Instance.DictDestinyUnit.ContainsKey(LocalCache.Gamer.GamerID))
                    {
                        return UnitContainer.Instance.DictDestinyUnit[LocalCache.Gamer.GamerID];
                    }
                    return null;
                }
            }
        }
        /// <summary>
        /// 设置位置，计算赋值给拖出来的物体
        /// </summary>
        void SetPosition()
        {
            // Skipped after a confirmed cast has set DragEnd, unless the battle is on auto.
            if (!Destiny2Manager.DragEnd || BattleCache.GetInstance().IsAuto)
            {
                // The slot's position is taken to screen space through the UI camera, then cast as
                // a ray from the main camera into the scene.
                Vector3 worldPos = UIContainer.Instance.uiCamera.WorldToScreenPoint(transform.position);
                Ray ray = Camera.main.ScreenPointToRay(worldPos);
                RaycastHit hit;

                // The mask 1 << Layer.Terrain restricts the 100-unit ray to the terrain layer;
                // without a hit the unit stays where it was.
                if (Physics.Raycast(ray, out hit, 100, 1 << Layer.Terrain))
                {
                    if (UnitContainer.Instance.DictUseDestiny.ContainsKey(LocalCache.Gamer.GamerID + "_" + index)
                        && UnitContainer.Instance.DictUseDestiny[LocalCache.Gamer.GamerID + "_" + index] != null)
                    {
                        UnitContainer.Instance.DictUseDestiny[LocalCache.Gamer.GamerID + "_" + index].transform.position = hit.point;
                    }
                }
            }
        }

        /// <summary>
        /// 施放准备效果
        /// </summary>
        void CastReadyEffect()
        {
            // Draws the targeting preview. Range, Direction and Summon abilities hide the slot
            // itself once it is above the cast line. Below the line during a long press they show
            // CastReady, green for Summon and red otherwise. Every other operator shows the drag
            // effect and name popup, then either opens TacticsUI or marks targets found for the
            // caster.
            if (source.SelectOperator == SelectOperatorEnum.Range || source.SelectOperator == SelectOperatorEnum.Direction || source.SelectOperator == SelectOperatorEnum.Summon)
            {
                Vector3 vec = transform.localPosition;
                if (vec.y >= castOverPos)
                {
                    ShowDestiny(false);
                    if (GoEffectDrag.activeSelf)
                    {
                        GoEffectDrag.SetActive(false);
                    }
                    if (CastReady.gameObject.activeSelf)
                    {
                        CastReady.gameObject.SetActive(false);
                    }
                }
                else
                {
                    if (touchCanCast && !CastReady.gameObject.activeSelf)
                    {
                        if (source.SelectOperator == SelectOperatorEnum.Summon)
                        {
                            CastReady.spriteName = "select_green";
                        }
                        else
                        {
                            CastReady.spriteName = "select_red";
                        }
                        CastReady.gameObject.SetActive(true);
                    }
                }
            }
            else
            {
                if (!GoEffectDrag.activeSelf)
                {
                    GoEffectDrag.SetActive(true);
                }
                //选中之前要先还原刚开始的
                RecoverColor();
                if (!abilityNameShow.gameObject.activeSelf)
                {
                    abilityNameShow.gameObject.SetActive(true);
                }
                // A tactics slot stops after opening the panel, so no targets are marked and
                // CastReady is not shown.
                if (isTactics == true)
                {
                    if (!TacticsUI.gameObject.activeSelf)
                    {
                        TacticsUI.CanHidden = false;
                        TacticsUI.gameObject.SetActive(true);
                    }
                    return;
                }
                if(DestinyUnit == null)
                {
                    return;
                }
                MobController pUnit = DestinyUnit;
                if (tempDestinyState > 0)
                    pUnit = TempCastUnit;
                List<MobController> listTarget = null;
                // A Destiny select type takes every controller in the caster's target categories,
                // skipping nulls.
                if (source.SelectType == SelectAIEnum.Destiny)
                {
                    listTarget = new List<MobController>();
                    List<BaseController> listBase = UnitContainer.Instance.GetControllerFromCategorys(pUnit.listTargetCategory);
                    listBase.ForEach((controller) =>
                    {
                        if (controller != null)
                        {
                            listTarget.Add(controller as MobController);
                        }
                    });
                }
                else
                {
                    float searchRange = 0;
                    if (source.SelectOperator == SelectOperatorEnum.DragLine)
                    {
                        // The range value is not passed on in this branch; the drag-line helper
                        // picks the targets.
                        searchRange = 9999;
                        listTarget = BattleAbilityHelper.GetTargetForDragLine(source, pUnit);
                    }
                    else
                    {
                        // The attack-range attribute is scaled by 0.01, so 350 becomes a search
                        // range of 3.5.
                        searchRange = pUnit.MobModel.GetAttribute(AttributeType.AttackRange) * 0.01f;
                        listTarget = BattleAbilityHelper.GetTargetsByAbilitySource(source, pUnit, searchRange, false);
                    }
                }
                if (listTarget != null && listTarget.Count > 0)
                {
                    //是否是友方
                    bool isFriend = false;
                    //有效果贴图的code
                    int code = 5;
                    // The first target alone decides friend or foe: friends get marker code 4 and
                    // a green ready sprite, foes code 5 and red.
                    if (pUnit.listFriendCategory.Contains(listTarget[0].Category))
                    {
                        isFriend = true;
                        code = 4;
                        CastReady.spriteName = "select_green";
                    }
                    else
                    {
                        CastReady.spriteName = "select_red";
                    }
                    int maxindex = listTarget.Count;
                    // A drag-line ability marks only the first target and draws one line to it
                    // from this slot's drag unit; other operators mark every non-null target.
                    if (source.SelectOperator == SelectOperatorEnum.DragLine)
                    {
                        //首先画线
                        GameObject chooseEffect = MobControllerHelper.AddChooseEffect(listTarget[0].transform, code, 1f);
                        ListChoose.Add(chooseEffect);
                        // Line width follows the marker's scale multiplied by its parent's scale.
                        float scaleX = chooseEffect.transform.localScale.x * chooseEffect.transform.parent.localScale.x;
                        if (isFriend)
                        {
                            lineGreen.gameObject.SetActive(true);
                            lineGreen.SetData(UnitContainer.Instance.DictUseDestiny[LocalCache.Gamer.GamerID + "_" + index].transform, listTarget[0].transform, scaleX);
                        }
                        else
                        {
                            lineRed.gameObject.SetActive(true);
                            lineRed.SetData(UnitContainer.Instance.DictUseDestiny[LocalCache.Gamer.GamerID + "_" + index].transform, listTarget[0].transform, scaleX);
                        }
                        // Storing the target's tag locks it, so ReadyShow stops redrawing while
                        // that unit can still be found.
                        Destiny2Manager.BattleRecordTemp.ArrPara.SystemUniqueTag = listTarget[0].MobModel.SystemUniqueTag;

                        BattleSyncManager.LogD(false, false, "Destiny SystemUniqueTag", Destiny2Manager.BattleRecordTemp.ArrPara.SystemUniqueTag);
                    }
                    else
                    {
                        for (int i = 0; i < maxindex; i++)
                        {
                            if (listTarget[i] != null)
                            {
                                GameObject go = MobControllerHelper.AddChooseEffect(listTarget[i].transform, code, 1f);
                                ListChoose.Add(go);
                            }
                        }
                    }
                }
                if (!CastReady.gameObject.activeSelf)
                {
                    CastReady.gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Despawns every marker in ListChoose and hides both lines and the drag effect; the line
        /// fields are null until Reset first spawns them, hence the checks.
        /// </summary>
        void RecoverColor()
        {
            int iMax = ListChoose.Count;
            for (int i = 0; i < iMax; i++)
            {
                if (ListChoose[i] != null)
                {
                    AssetFactory.Despawn(ListChoose[i]);
                }
            }
            ListChoose.Clear();
            if (lineGreen != null && lineGreen.gameObject.activeSelf)
            {
                lineGreen.gameObject.SetActive(false);
            }
            if (lineRed != null && lineRed.gameObject.activeSelf)
            {
                lineRed.gameObject.SetActive(false);
            }
            if (GoEffectDrag.activeSelf)
            {
                GoEffectDrag.SetActive(false);
            }
        }

        /// <summary>
        /// 技能CD
        /// </summary>
        /// <param name="evt"></param>
        [Observer(GameLogType.DestinyCD)]
        public void OnDestinyCD(GameEvent evt)
        {
            // Enforces a minimum cooldown of autoDelay ticks: a curTurn of 5 is raised to 30, one
            // of 120 is left alone; the slot becomes unusable either way.
            if (curTurn < autoDelay)
            {
                curTurn = autoDelay;
                SpriteDark.fillAmount = 1f;
                TypeDark.fillAmount = 1f;
                totalCD = curTurn;
            }
            Destiny2Manager.CanUse[index] = false;
            HideCanCastEffect();
        }

        /// <summary>
        /// 一帧
        /// </summary>
        public void DoInCoreExcutable()
        {
            // One battle tick. While the cooldown is started and the slot is unusable, curTurn
            // drops by one, except during novice steps, which freeze it. Otherwise, during a long
            // press, the drag unit is re-placed each tick. The temp caster is checked on every
            // call.
            if (Destiny2Manager.StartCD[index] && !Destiny2Manager.CanUse[index])
            {
                if (curTurn > 0)
                {
                    if (!BattleCache.GetInstance().NoviceStep)
                    {
                        curTurn--;
                        // The label rounds up, so with 30 ticks per second 89 ticks show 3, 31
                        // show 2 and 1 shows 1.
                        int turn = Mathf.CeilToInt(curTurn * 1f / TurnManager.TurnPerSeconds);
                        LblCD.text = turn.ToString();

                        // Reaching 0 readies the slot: the covers clear, an auto battle starts the
                        // delay and a manual one makes the slot usable at once. The label empties,
                        // the intro animator is disabled and the ready sound is played. Only
                        // indices 0 to 2 have a sound.
                        if (curTurn == 0)
                        {
                            SpriteDark.fillAmount = 0f;
                            TypeDark.fillAmount = 0f;
                            IfAutoToDelay();
                            LblCD.text = string.Empty;
                            Anim.enabled = false;
                            ShowCanCastEffect();
                            switch (index)
                            {
                                case 0:
                                    SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.Destiny1Ready);
                                    break;
                                case 1:
                                    SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.Destiny2Ready);
                                    break;
                                case 2:
                                    SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.Destiny3Ready);
                                    break;
                            }
                        }
                    }
                }
            }
            else
            {
                if (Destiny2Manager.CanUse[index] && touchCanCast)
                {
                    selectOtherTurn++;
                    SetPosition();
                    // Every 30th tick of a long press rebuilds a drag-line preview so the line
                    // follows targets that move.
                    if (selectOtherTurn >= autoDelay)
                    {
                        if (source.SelectOperator == SelectOperatorEnum.DragLine)
                        {
                            CastReadyEffect();
                        }
                        selectOtherTurn = 0;
                    }
                }
            }
            if (tempDestinyState > 0)
            {
                // If the temp caster is gone, dead or destroyed, the slot returns to normal
                // casting and DestinyAbilityFinish is sent with its index.
                if (TempCastUnit == null ||
                    TempCastUnit.State == MobActionState.Die ||
                    TempCastUnit.State == MobActionState.Destroy)
                {
                    tempDestinyState = 0;
                    TempCastUnit = null;
                    GameEvent evt = new GameEvent();
                    evt.addArgs(index);
                    ClientNotifier.GetInstance().Notify<Destiny2Control>(GameLogType.DestinyAbilityFinish, evt);
                }
            }
        }
        [Observer(GameLogType.DestinyStartAuto)]
        public void OnDestinyStartAuto(GameEvent evt)
        {
            // Starts the auto delay from 0; DoStatus0 counts it only once the countdown has
            // reached 0.
            curDelay = 0;
            Destiny2Manager.CanUse[index] = false;
        }
        void IfAutoToDelay()
        {
            // Chooses between the auto-battle delay and immediate use at the end of a countdown.
            if (BattleCache.GetInstance().IsAuto)
            {
                curDelay = 0;
            }
            else
            {
                Destiny2Manager.CanUse[index] = true;
            }
        }

        /// <summary>
        /// 减少时间
        /// </summary>
        /// <param name="reduceTime"></param>
        public void CoolDownFinish(float reduceTime, bool isTempDestiny)
        {
            // A temp-destiny reduction is ignored for the slot that was cast last.
            if (Destiny2Manager.CurUseIndex == index)
            {
                if (isTempDestiny)
                {
                    return;
                }
            }
            // Shortens a running cooldown. A reduceTime of 0 sets curTurn to 1 so the
            // DoInCoreExcutable call below finishes it at once. Otherwise whole seconds times the
            // tick rate are removed, floored at 1. At 30 ticks per second, 100 ticks cut by 2
            // seconds become 40, then 39 after the call.
            if (Destiny2Manager.StartCD[index] && !Destiny2Manager.CanUse[index])
            {
                if (curTurn > 0)
                {
                    if (reduceTime == 0)
                    {
                        curTurn = 1;
                    }
                    else
                    {
                        int pTurn = (int)(reduceTime * TurnManager.TurnPerSeconds);
                        curTurn -= pTurn;
                        if (curTurn < 1)
                        {
                            curTurn = 1;
                        }
                    }

                    DoInCoreExcutable();
                }
            }
        }

        /// <summary>
        /// Turns off all three ready highlights, whichever one was on.
        /// </summary>
        void HideCanCastEffect()
        {
            if (GoEffectCanUse.activeSelf)
            {
                GoEffectCanUse.SetActive(false);
            }
            if (GoEffectBuff.activeSelf)
            {
                GoEffectBuff.SetActive(false);
            }
            if (GoEffectDebuff.activeSelf)
            {
                GoEffectDebuff.SetActive(false);
            }
        }
        /// <summary>
        /// State 2 shows only the highlight matching tempType, so a temp type that is neither Buff
        /// nor Debuff shows nothing; any other state shows the ordinary ready effect.
        /// </summary>
        void ShowCanCastEffect()
        {
            if (tempDestinyState == 2)
            {
                if (!GoEffectBuff.activeSelf && tempType == StoneTempType.Buff)
                {
                    GoEffectBuff.SetActive(true);
                }
                if (!GoEffectDebuff.activeSelf && tempType == StoneTempType.Debuff)
                {
                    GoEffectDebuff.SetActive(true);
                }
            }
            else
            {
                if (!GoEffectCanUse.activeSelf)
                {
                    GoEffectCanUse.SetActive(true);
                }
            }
        }
    }
}
