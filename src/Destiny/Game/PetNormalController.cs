/*
 * Drives a pet unit that stands on the ground under a fixed UI anchor and, once its energy is
 * full, lets the player aim and release a skill by dragging. OnEvent turns a RELEASE into a
 * bullet-time window with a darkened scene and sets prepared, then queues DRAG hold and release
 * points in listOperatorAction. Each Execute turn the pet either runs story steps, or follows its
 * anchor and calls ShowLine, which reads the queue through SetOperator, draws the aim line and, on
 * release, sets working so that later turns call Do. TimeScale later restores the scene layers
 * and, if no release happened, clears the charge through FinishWork.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Destiny.Framework;
using System.Linq;
namespace Destiny.Game
{
    public class PetNormalController : MobController
    {
        protected MobActionState state;
        public PetEnergyController EnergyControl;
        public int AbilityID;
        public string TakenAttackModel;

        /// <summary>
        /// Ground point under the UI anchor, written by GetPosition with y forced to 0.
        /// </summary>
        protected Vector3 destPosition;
        private Transform petTrans;
        private Camera uiCamera;
        private Camera mainCamera;
        private Vector3 screenPosition;
        /// <summary>
        /// Screen point of the anchor after Init lifts it 150 local units; GetPosition aims through
        /// it instead of screenPosition while energy is full.
        /// </summary>
        private Vector3 screenPosition_FullEnergy;
        private int laymaskTerrain;
        private Ray ray;
        private RaycastHit rayhit;
        private Vector3 dirDefault;
        private int mobid;
        protected float speed;
        /// <summary>
        /// 每回合的移动速度，=speed*UpdateInterval
        /// </summary>
        protected float speedPerTurn;
        protected LineRenderer line;
        /// <summary>
        /// Drag input queued by OnEvent, normally a MouseHold entry with a MouseUp appended after
        /// it; SetOperator clears it once a MouseUp is read.
        /// </summary>
        protected List<OperatorActionModel> listOperatorAction;
        protected bool bMouseHold;
        protected bool bMouseUp;
        protected Vector3 touchPosition;
        /// <summary>
        /// True from a drag release until FinishWork or a story; while set, Execute calls Do
        /// instead of following the anchor, and RELEASE and DRAG events are ignored.
        /// </summary>
        protected bool working;
        private int layerMaskBattleMap;
        private float bulletTime;
        private List<GameObject> listSkillChangeLayer;
        private List<int> listSkillDefaultLayer;
        /// <summary>
        /// Set when a RELEASE starts bullet time; DRAG input is queued and ShowLine acts only while
        /// it is true.
        /// </summary>
        protected bool prepared;
        /// <summary>
        /// Filled in Start from GetComponentsInChildren, which includes the pet's own transform, so
        /// SetBackgroundBlack skips that entry.
        /// </summary>
        protected List<Transform> transChildren=new List<Transform>();
        protected Vector3 targetPos;
        protected int curIdleType;
        protected int lastChangeIdleTurn;
        [HideInInspector]
        private bool hasStory;
        protected GameObject fullEnergyEffect;

        public void Init(int petid)
        {
            petTrans = UIContainer.Instance.PetPosition.transform;
            uiCamera = UIContainer.Instance.uiCamera;
            mainCamera = Camera.main;
            laymaskTerrain = (1 << Layer.Terrain);
            // The anchor's screen point is read before and after lifting it 150 local units,
            // giving the two points GetPosition chooses between.
            screenPosition = uiCamera.WorldToScreenPoint(petTrans.position);
            petTrans.localPosition = petTrans.localPosition + new Vector3(0, 150, 0);
            screenPosition_FullEnergy = uiCamera.WorldToScreenPoint(petTrans.position);
            // While EnergyControl is still null, as on the first call, GetPosition aims through
            // screenPosition.
            GetPosition();
            dirDefault = new Vector3(0, 0, 1);
            listOperatorAction = new List<OperatorActionModel>();
            working = false;
            layerMaskBattleMap = 1 << Layer.BattleMap;
            isDoingStory = false;

            // Stores petid in the mobid field and sets speed 12 and its per-turn share; FinishWork
            // calls resetData again with that field.
            resetData(petid);
            var petSource = SourceCache<PetSource>.GetSource(petid);
            // This local mobid is the model id from the pet's table entry and is separate from the
            // mobid field.
            int mobid = petSource.MobID;
            animator.InitByModelID(mobid);
            myTransform.position = destPosition;
            AddEvent();
            SetCategory();
            EnergyControl = new PetEnergyController();

            var mobModelSource = SourceCache<MobModelSource>.GetSource(mobid);
            this.TakenAttackModel = mobModelSource.TakenAttackModel;
        }

        protected virtual void Start()
        {
            transChildren.AddRange(base.GetComponentsInChildren<Transform>().ToList());
        }

        private void resetData(int pmobid)
        {
            mobid = pmobid;
            speed = 12f;
            speedPerTurn = speed * TurnManager.TIME_PERTURN;
        }

        private void AddEvent()
        {
            if (this.animator != null)
            {
                this.animator.OnEvent += DispatchAnimatorEvent;
                this.animator.OnAnimateFinish += DispatchAnimatorFinishEvent;
            }
        }
        /// <summary>
        /// Acts only when t - 1 is below 0.01. It restores the layers SetBackgroundBlack changed;
        /// if the drag was never released, PetReset and FinishWork cancel the charge, which also
        /// empties energy.
        /// </summary>
        public override void TimeScale(float t)
        {
            if ((t-1f)<0.01f)
            {
                RevertBackground();
                if (!working)
                {
                    PetReset();
                    FinishWork();
                }
            }
        }
        /// <summary>
        /// Called once per turn. Story turns stop any work without calling FinishWork; battle turns
        /// either idle, tracking the anchor and reading drag input, or run Do while working.
        /// </summary>
        public override void Execute(int turn)
        {
            if (GameControl.Instance.state == GameState.Story)
            {
                if (working)
                {
                    PetReset();
                    working=false;
                }
                if (!isDoingStory)
                {
                    // A pending curStep starts the story once; without one the pet keeps tracking
                    // its anchor unless a story already ran in this Story state.
                    if (curStep != null)
                    {
                        isDoingStory = true;
                        DoStoryInit();
                        hasStory = true;
                    }else if(!hasStory)
                    {
                        GetPosition();
                        this.Move();
                    }
                }
                else
                {
                    DoStory();
                }

                EnergyControl.needHide = true;
            }
            else
            {
                // Outside stories the pet's visibility follows BattleCache showUI.
                if (!BattleCache.GetInstance().showUI)
                {
                    if (base.gameObject.activeSelf)
                    {
                        base.gameObject.SetActive(false);
                    }
                }
                else
                {
                    if (!base.gameObject.activeSelf)
                    {
                        base.gameObject.SetActive(true);
                    }
                }

                hasStory = false;

                if (!working)
                {
                    if (LocalCache.BattleMode == BattleModeEnum.Normal)
                    {
                        SaveRecord();
                    }
                    else if (LocalCache.BattleMode == BattleModeEnum.Record)
                    {
                        LoadRecord();
                    }
                    GetPosition();
                    this.Move();
                    // ShowLine may set working, so Do first runs on the next turn.
                    ShowLine();
                    EnergyControl.DoPerTurn();
                }
                else
                {
                    Do();
                }
            }
            // Animation is updated every turn, whichever branch ran.
            PlayAnim();
        }

        protected virtual void PetReset() { }

        private void Drag()
        {
            int listCount = listOperatorAction.Count;
            if (listCount == 0)
            {
                bMouseHold = false;
                bMouseUp = false;
            }
            else if (listCount == 1)
            {
                var m = listOperatorAction[0];
                if (m.ActionType == OperatorActionType.MouseHold)
                {
                    touchPosition = m.MousePosition;
                    touchPosition.y = 0.1f;
                    bMouseHold = true;
                    bMouseUp = false;
                }
                else if (m.ActionType == OperatorActionType.MouseUp)
                {
                    touchPosition = m.MousePosition;
                    touchPosition.y = 0;
                    listOperatorAction.Clear();
                    bMouseHold = false;
                    bMouseUp = true;
                }

            }
            else
            {
                var m = listOperatorAction[1];
                if (m.ActionType == OperatorActionType.MouseUp)
                {
                    touchPosition = m.MousePosition;
                    touchPosition.y = 0;
                    listOperatorAction.Clear();
                    bMouseHold = false;
                    bMouseUp = true;
                }
            }
            if (bMouseHold)
            {
                myTransform.position = touchPosition;
            }
            else if (bMouseUp)
            {
                working = true;
            }
        }
        /// <summary>
        /// Turns listOperatorAction into bMouseHold, bMouseUp and touchPosition. A lone MouseHold
        /// stays queued so later holds update it, while a MouseUp at index 0 or 1 empties the
        /// queue. With two or more entries only index 1 is read; if it is not a MouseUp, the flags
        /// keep their last values. Hold points get y 0.1 and release points y 0.
        /// </summary>
        protected void SetOperator()
        {
            int c = listOperatorAction.Count;
            if (c == 0)
            {
                bMouseHold = false;
                bMouseUp = false;
            }
            else if (c == 1)
            {
                var m = listOperatorAction[0];
                if (m.ActionType == OperatorActionType.MouseHold)
                {
                    touchPosition = m.MousePosition;
                    touchPosition.y = 0.1f;
                    bMouseHold = true;
                    bMouseUp = false;
                }
                else if (m.ActionType == OperatorActionType.MouseUp)
                {
                    touchPosition = m.MousePosition;
                    touchPosition.y = 0;
                    listOperatorAction.Clear();
                    bMouseHold = false;
                    bMouseUp = true;
                }

            }
            else
            {
                var m = listOperatorAction[1];
                if (m.ActionType == OperatorActionType.MouseUp)
                {
                    touchPosition = m.MousePosition;
                    touchPosition.y = 0;
                    listOperatorAction.Clear();
                    bMouseHold = false;
                    bMouseUp = true;
                }
            }
        }
        /// <summary>
        /// Runs each non-working battle turn. While held, it draws the line from the touch point to
        /// one unit above the pet; on release it stores the target, starts work, hides the energy
        /// UI, turns to face the target at once and ends bullet time.
        /// </summary>
        protected virtual void ShowLine()
        {
            SetOperator();
            if (!prepared)return;
            if (bMouseHold)
            {
                line.SetPosition(1, myTransform.position + new Vector3(0, 1f, 0));
                line.SetPosition(0, touchPosition);
                if (!line.enabled)
                {
                    line.enabled = true;
                }
            }
            else if (bMouseUp)
            {
                targetPos = touchPosition;
                line.enabled = false;
                working = true;
                EnergyControl.ToHideUI();
                TurnImmediately(targetPos-myTransform.position);
                var coreExecutor = GameControl.Instance.CoreExecutor;
                coreExecutor.SetBulletEnd();
            }
        }
        protected virtual void Do() { }
        private bool Turn(Vector3 v)
        {
            if (!object.Equals(v, Vector3.zero))
            {
                newRotation = Quaternion.LookRotation(v);
                float angle = Quaternion.Angle(myTransform.rotation, newRotation);
                if (angle < 5)
                {
                    myTransform.rotation = newRotation;
                    return true;
                }
                else
                {
                    float val = (1000 / angle) * Time.deltaTime;
                    myTransform.rotation = Quaternion.Slerp(myTransform.rotation, newRotation, val);
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Casts a ray from the main camera through the chosen screen point, at most 100 units and
        /// against the terrain layer only; on a miss destPosition keeps its previous value.
        /// </summary>
        private void GetPosition()
        {
            ray = mainCamera.ScreenPointToRay((EnergyControl!=null&&EnergyControl.FullEnergy) ? screenPosition_FullEnergy : screenPosition);
            if (Physics.Raycast(ray, out rayhit, 100, laymaskTerrain))
            {
                destPosition = rayhit.point;
                destPosition.y =0;
            }
        }
        /// <summary>
        /// Builds a BattleActionInstance with this pet as caster, takes targets from the ability's
        /// own targeting rules and runs its effect list on them.
        /// </summary>
        protected void CastAbility(int abilityId, BattleTriggerType type = BattleTriggerType.None)
        {
            AbilitySource source = SourceCache<AbilitySource>.GetSource(abilityId);
            BattleActionInstance data = new BattleActionInstance();
            data.CasterUnit = this;
            data.CastAbility = new BattleAbility(source.AbilityID);
            List<MobController> targetList = null;
            if (targetList == null)
            {
                targetList = BattleAbilityHelper.GetTargetsByAbilitySource(source, this, 0, true);
            }
            
            // The pet turns toward the first target unless that target's name equals its own,
            // which is how a self-target is recognised.
            if (targetList.Count>0&&targetList[0].name!=this.name)
            {
                TurnImmediately(targetList[0].transform.position - myTransform.position);
            }

            data.TargetList = targetList;
            // Effect list keys are converted to int for EffectHelper.Excute.
            EffectHelper.Excute(source.BattleEffectList.ToDictionary(a => (int)a.Key, b => b.Value), type, targetList, data, 0);
            targetList = null;
        }
        /// <summary>
        /// Returns the pet to idle: clears the input flags, hides the line, drops prepared,
        /// restores speed through resetData and empties energy, so the next skill needs a full
        /// recharge.
        /// </summary>
        protected void FinishWork()
        {
            working = false;
            bMouseHold = false;
            bMouseUp = false;
            line.enabled = false;
            prepared = false;
            resetData(mobid);
            EnergyControl.ClearEnergy();
        }
        /// <summary>
        /// Always returns true. A RELEASE is ignored during a story, while working, without full
        /// energy or when bullet time is already running; otherwise it starts bullet time with this
        /// pet as the only executable, darkens the scene and sets prepared.
        /// </summary>
        public override bool OnEvent(Observable<BattleEvent> notifier, BattleEvent evet)
        {
            if(evet.eventName == BattleEventEnum.RELEASE)
            {
                if (GameControl.Instance.state == GameState.Story)
                {
                    return true;
                }
                if (working)
                {
                    return true;
                }
                if (!EnergyControl.FullEnergy)
                {
                    return true;
                }
                if (GameControl.Instance.CoreExecutor.InBulletTime())
                {
                    return true;
                }
                var coreExecutor = GameControl.Instance.CoreExecutor;
                coreExecutor.SetBulletTime(90, new List<IExecutable> { this });
                //OPEN 开启背景变黑设置
                SetBackgroundBlack();
                prepared = true;
            }
            else if (evet.eventName == BattleEventEnum.DRAG)
            {
                if (!prepared)
                {
                    return true;
                }
                if (GameControl.Instance.state == GameState.Story)
                {
                    return true;
                }
                if (working)
                {
                    return true;
                }
                if (!EnergyControl.FullEnergy)
                {
                    return true;
                }
                // DRAG passes the same guards and also needs prepared; args[0] is the point,
                // args[3] marks a hold and args[2] a release.
                int n = listOperatorAction.Count;
                var m = new OperatorActionModel();
                m.MousePosition = (UnityEngine.Vector3)(evet.args[0]);
                if ((bool)evet.args[3])
                {
                    m.ActionType = OperatorActionType.MouseHold;
                    // A repeated hold moves the single stored entry in place; with more than one
                    // entry the queue restarts from this hold.
                    if (n > 0)
                    {
                        if (n > 1)
                        {
                            listOperatorAction.Clear();
                            listOperatorAction.Add(m);
                        }
                        else
                        {
                            listOperatorAction[0].MousePosition = (UnityEngine.Vector3)(evet.args[0]);
                        }
                    }
                    else
                    {
                        listOperatorAction.Add(m);
                    }
                }
                else if ((bool)evet.args[2])
                {
                    m.ActionType = OperatorActionType.MouseUp;
                    // A release with nothing queued is dropped, so a MouseUp is only queued after
                    // a hold.
                    if (n > 0)
                    {
                        listOperatorAction.Add(m);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Switches the camera to skill view, spawns a mask effect at the pet and moves the pet's
        /// children and animator onto the HeroSkill layer, saving each child's old layer at the
        /// same index of a parallel list for RevertBackground.
        /// </summary>
        private void SetBackgroundBlack()
        {
            GameControl.Instance.CameraShowSkill();
            listSkillChangeLayer = new List<GameObject>();
            listSkillDefaultLayer = new List<int>();
            EffectFactory.CreateEffect(BattleEffectShowType.MaskSkill, myTransform.position
                    , "", Layer.HeroSkill);
            int c = transChildren.Count;
            for (int i = 0; i < c; i++)
            {
                if (transChildren[i] == this.transform)
                {
                    continue;
                }
                listSkillDefaultLayer.Add(transChildren[i].gameObject.layer);
                listSkillChangeLayer.Add(transChildren[i].gameObject);
                transChildren[i].gameObject.layer = Layer.HeroSkill;
            }
            animator.ChangeGameObjectLayer(Layer.HeroSkill);
        }
        /// <summary>
        /// Puts the animator on Default and restores each saved child layer by index, skipping
        /// children destroyed meanwhile; the lists are then set to null, so every call needs a
        /// SetBackgroundBlack before it.
        /// </summary>
        private void RevertBackground()
        {
            animator.ChangeGameObjectLayer(Layer.Default);
            {
                int c = listSkillChangeLayer.Count;
                for (int i = 0; i < c; i++)
                {
                    if(listSkillChangeLayer[i]!=null)
                    {
                    listSkillChangeLayer[i].layer = listSkillDefaultLayer[i];

                    }
                }
            }
            listSkillDefaultLayer.Clear();
            listSkillDefaultLayer = null;
            listSkillChangeLayer.Clear();
            listSkillChangeLayer = null;
            GameControl.Instance.CameraHideSkill();
        }
    }
}
