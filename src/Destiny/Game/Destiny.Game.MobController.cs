using System.Collections.Generic;
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// Base of the battle units' controllers: a unit's model, HP, movement, animation and abilities.
    /// </summary>
    public class MobController : BaseController
    {
        public MobModel MobModel;
        public MobSource MobSourceOriginal;
        public string GamerID;
        public string OriginalGamerID;
        public BattleHeroRole HeroRole;
        public AIEnum AI;
        public MobActionState State;
        protected MobActionState lastState;
        public List<BattleAbility> AbilityList = new List<BattleAbility>();
        public List<BattleStatus> StatusList = new List<BattleStatus>();
        public BattleStatus tauntStatus;
        public bool BeTaunted;
        public Dictionary<VoiceTriggerType, List<string>> DictVoiceTriggerPara = new Dictionary<VoiceTriggerType, List<string>>();
        public BattleDropItemData battleDropItemData;

        /// <summary>
        /// Who summoned this unit (a summon's numbers go to its owner), and the same before a
        /// side change.
        /// </summary>
        public bool IsSummon;
        public bool IsSummonOriginal;
        public string OwnerGamerID;
        public string OwnerGamerIDOriginal;
        public int OwnerMobID;
        public int OwnerMobIDOriginal;
        public string OwnerMobKey;
        public string OwnerMobKeyOriginal;
        public string OwnerName;
        public string OwnerNameOriginal;
        public FacadeCategoryEnum OwnerCategory;
        public FacadeCategoryEnum OwnerCategoryOriginal;
        public int OwnerAbilityID;
        public int OwnerAbilityIDOriginal;
        public int OwnerAbilityLv;
        public int OwnerAbilityLvOriginal;
        public int OwnerStoneID;
        public int OwnerStoneIndex;
        public List<MobController> ListSummon = new List<MobController>();

        public Transform myTransform;
        public Transform TransformTakeAttack;
        public Transform fire;
        public string takeAttackName;
        public AnimatorEx animator;
        public NavMeshAgentExtend nav;
        public RoleHpFloatUp roleHpFloatUp;
        public string DefaultAnimateType;
        public string AbilityActionName;
        public float initChildScale = 1;
        public List<GameObject> ListEffect = new List<GameObject>();
        public bool IsShowName = true;

        /// <summary>
        /// Its place in the formation and on the battle's maps.
        /// </summary>
        public int index;
        public int RowIndex;
        public int ColIndex;
        public int MapIndex;
        public int curMoveDir;
        protected int oldMoveDir;
        public Transform destTarget;
        public Vector3 destination;
        public Quaternion newRotation;
        public Transform skillTarget;
        public List<MobController> targetController = new List<MobController>();
        public float targetRadius;
        public bool CanMove = true;
        public bool attackTurning;
        public bool hitRun;
        public bool isMoveOutside;
        public Vector3 DriveOffVector;
        public float DriveOffSpeed;
        public Vector3 ForceMoveDest;
        public float ForceMoveSpeed;
        public Vector3 MarchForwardDest;
        public float MarchForwardSpeed;
        public float timeScale = 1;

        public int CurDuration;
        public int DestDuration;
        public int DeadDuration;
        public int stopTurn;
        public int atkCDWait;
        public float lastBeatenTime;
        public bool bNull;
        public bool IsLast;
        public bool CanBeAttacked = true;
        public bool CanSkillAttack = true;
        public bool NoSelectByFriend;
        public bool IsInvincible;
        public bool ImmunityBreak;
        public bool CannotDieInStory;
        public bool StopAttack;
        public bool LockAbility;
        public bool LockSkillToAutoCast;
        public bool IsCastingSkill;
        public bool needCastSkill;
        public bool isFullEnergy;
        public bool autoHAR;

        /// <summary>
        /// The story step it plays, and where the story puts it.
        /// </summary>
        public Step curStep;
        public bool isDoingStory;
        public bool hasStoryWhenDead;
        public Vector3 vecStoryPos;

        protected virtual void Move()
        {
        }

        public virtual void Reset()
        {
        }

        protected virtual void ShowHudText(int hp, bool isCritical)
        {
        }

        /// <summary>
        /// Counts the death of a monster for the battle's rules.
        /// </summary>
        protected virtual void DispatchDie()
        {
            if (OriginalCategory != FacadeCategoryEnum.Enemy) return;
            BattleCache.GetInstance().CurrentDeadMonsterAmount++;
            CollectionHelper.Increase(BattleCache.GetInstance().DicDeadMobIDAmount, MobModel.mobID, 1);
        }

        /// <summary>
        /// Walks towards the attack target until it is in reach.
        /// </summary>
        protected virtual void MoveByCurMoveDir()
        {
            if (destTarget == null || !CanMove || State == MobActionState.Atk || InAttackReach(destTarget)) return;
            State = MobActionState.Run;
            MoveOutsideControl(destTarget.position, 0, true);
        }

        protected virtual void ChooseTargetByDistance(int type = 0)
        {
        }

        protected virtual void PlayDefaultAnimator()
        {
        }

        protected virtual void PlayAnim()
        {
        }

        public virtual void Drag(int index, int count, Vector3 vec)
        {
        }

        public virtual void DragEnd()
        {
        }

        protected virtual void DoStoryInit()
        {
        }

        /// <summary>
        /// On the target in reach, once the attack interval has passed: the unit's skill when its
        /// cooldown is over, else a normal attack.
        /// </summary>
        protected virtual void Attack()
        {
            MobController target = targetController.Count > 0 ? targetController[0] : null;
            if (StopAttack || GameControl.Instance.state == GameState.Story || target == null || !target.CheckMobIsCreated() || !InAttackReach(target.transform))
            {
                if (State == MobActionState.Atk) State = MobActionState.Idle;
                return;
            }
            State = MobActionState.Atk;
            TurnImmediately(target.transform.position - myTransform.position);
            int turn = GameControl.Instance.CoreExecutor.GetTurn();
            if (turn < nextAttackTurn) return;
            int speed = MobModel.GetAttribute(AttributeType.AttackSpeed);
            nextAttackTurn = turn + (speed > 0 ? TurnManager.TurnPerSeconds * 100 / speed : TurnManager.TurnPerSeconds);
            BattleAbility skill = GetSkill();
            if (skill != null && CheckCanCastSkill() && turn >= nextSkillTurn)
            {
                MobAbility mobAbility = MobSourceOriginal.AbilityList.Find(ability => ability.AbilityID == skill.AbilityID);
                nextSkillTurn = turn + (int)(mobAbility.AbilityCD * TurnManager.TurnPerSeconds);
                PlayAbilityAnimation(mobAbility.AnimateTypeToString);
                CastAbilityInPosition(skill.AbilityID, new List<MobController> { target }, string.Empty);
                return;
            }
            if (animator != null) animator.Play("Attack", true, true);
            BattleDamage damage = MobModel.CastNormalAttack();
            // The hit is credited to this unit (its gamer and mob), as an ability's is.
            damage.SetAbilityIDorStatusID(new BattleActionInstance { CasterUnit = this });
            target.GetHurtDamage(damage, this);
        }

        private int nextAttackTurn;
        private int nextSkillTurn;

        /// <summary>
        /// Within the unit's attack range of the target (the two bodies' radii added).
        /// </summary>
        protected bool InAttackReach(Transform target)
        {
            float reach = MobModel.GetAttribute(AttributeType.AttackRange) * 0.01f + targetRadius + MobModel.radius;
            return (target.position - myTransform.position).magnitude <= reach;
        }

        /// <summary>
        /// A turn of the unit: it moves as its AI says, then attacks what is in reach.
        /// </summary>
        public override void Execute(int turn)
        {
            if (State == MobActionState.Die || State == MobActionState.Destroy || bNull) return;
            Move();
            Attack();
        }

        /// <summary>
        /// The unit's model from its battle data: the mob's attributes at its rank, at full HP, its
        /// abilities, and the sides it fights.
        /// </summary>
        public void InitData(BattleUnitData data)
        {
            MobSource source = SourceCache<MobSource>.GetSource(data.MobID);
            MobSourceOriginal = source;
            MobModel.mobID = data.MobID;
            MobModel.unitTag = data.unitTag;
            MobModel.SystemUniqueTag = data.SystemUniqueTag;
            MobModel.level = data.level;
            MobModel.rank = data.rank;
            MobModel.AbilityLevel = data.AbilityLevel;
            MobModel.ModelHeight = data.Height;
            MobModel.radius = source.Model == null ? 0 : source.Model.Radius;
            MobModel.AtkType = source.AttackType;
            MobModel.Hatred = source.Hatred;
            MobModel.CurrentMobSource = source;
            foreach (AttributeValue value in source.AttributeTable.GetRankAttributeList(data.rank))
            {
                MobModel.AttributeTable[(int)value.Type] = value;
            }
            MobModel.AttributeTable[(int)AttributeType.HitPoint] = new AttributeValue(AttributeType.HitPoint, MobModel.GetAttribute(AttributeType.MaxHitPoint));
            MobModel.CalculateReductionCoefficient();
            for (int i = 0; i < source.AbilityList.Count; i++)
            {
                AbilityList.Add(new BattleAbility(source.AbilityList[i].AbilityID));
            }
            SetCategory();
        }

        /// <summary>
        /// Changes the unit's HP by damage.Damage (negative: lost), within its maximum, shows the
        /// number, and ends the unit at 0. justShow only shows showHP.
        /// </summary>
        public virtual void AddjustHp(BattleDamage damage, BaseController damageFrom, DamageType dt = DamageType.Physical, bool isCritical = false,
            bool isNormalAttack = false, bool showNumber = true, bool justShow = false, int showHP = 0)
        {
            if (justShow)
            {
                if (showNumber) ShowHudText(showHP, isCritical);
                return;
            }
            int change = damage.Damage < 0 && IsInvincible ? 0 : damage.Damage;
            MobModel.ChangeAttributeWithLimit(AttributeType.HitPoint, AttributeType.MaxHitPoint, change);
            if (change < 0 && GameControl.Instance != null) lastBeatenTime = GameControl.Instance.CoreExecutor.GetTime();
            if (showNumber) ShowHudText(change, isCritical);
            // The battle statistics take it on this unit (AddData leaves out what SetNoStatistic marked).
            damage.GamerIDTo = GamerID;
            damage.MobIDTo = MobModel.mobID;
            BattleStatisticControl.Instance.AddData(damage);
            if (MobModel.GetAttribute(AttributeType.HitPoint) <= 0 && !(CannotDieInStory && isDoingStory)) Die();
        }

        protected virtual void addjustMoveSpeed(float speed = 0)
        {
        }

        public virtual void SetSummonPos()
        {
        }

        protected virtual void SaveRecord()
        {
        }

        protected virtual void MulRecord()
        {
        }

        protected virtual void LoadRecord()
        {
        }

        protected virtual void DispatchAnimatorEvent(string name)
        {
        }

        protected virtual void DispatchAnimatorFinishEvent(string name)
        {
        }

        public virtual void ChangePropertyPerTurn()
        {
        }
    

        /// <summary>
        /// The cast it runs now, the loop path it walks, and what the unit refuses.
        /// </summary>
        public BattleActionInstance CurrentAction;
        public bool CannotControl;
        public bool ShowRolePropertyItem = true;
        public bool needCastSkillSync;
        public List<Vector3> listMoveLoop = new List<Vector3>();
        protected int moveLoopIndex;
        protected int moveLoopLeft;
        protected int moveLoopDelay;
        protected float moveLoopSpeed;
        private readonly List<Material> listMaterial = new List<Material>();
        private readonly Dictionary<string, GameObject> dictAlwaysEffect = new Dictionary<string, GameObject>();

        /// <summary>
        /// The unit's set-up once it is created; subclasses add their own.
        /// </summary>
        protected virtual void AwakeInit()
        {
            myTransform = transform;
            if (MobModel == null) MobModel = new MobModel();
            if (animator == null) animator = GetComponent<AnimatorEx>();
            // The unit's own mover: it moves the unit's transform.
            nav = GetComponent<NavMeshAgentExtend>();
            State = MobActionState.Idle;
            SetCategory();
        }

        public void SetMapIndex(int index)
        {
            MapIndex = index;
        }

        public bool CheckMobIsCreated()
        {
            return this != null && MobModel != null && !bNull && State != MobActionState.Destroy;
        }

        public bool IsCastingAbility()
        {
            return IsCastingSkill || CurrentAction != null;
        }

        /// <summary>
        /// Units that can be hit show an HP bar; summons that cannot be attacked show none.
        /// </summary>
        public bool NeedShowHpSlider()
        {
            return CanBeAttacked && MobModel != null && MobModel.GetAttribute(AttributeType.MaxHitPoint) > 0;
        }

        public void SetToCastSkill(bool cast)
        {
            needCastSkill = cast;
        }

        public bool CheckCanCastSkill()
        {
            return CanSkillAttack && !LockAbility && !IsCastingAbility() && State != MobActionState.Die && State != MobActionState.Destroy;
        }

        public bool CheckCanCastSpecialSkill()
        {
            return CheckCanCastSkill() && GetSkill() != null;
        }

        /// <summary>
        /// The unit's active skill: its first ability that is not passive.
        /// </summary>
        public BattleAbility GetSkill()
        {
            return AbilityList.Find(ability => !ability.IsPassive);
        }

        /// <summary>
        /// Casts the ability at the position ("x,y,z"), on the given targets or the unit's own.
        /// </summary>
        public void CastAbilityInPosition(int abilityID, List<MobController> targets, string position)
        {
            BattleAbility ability = AbilityList.Find(item => item.AbilityID == abilityID) ?? new BattleAbility(abilityID);
            BattleActionInstance instance = new BattleActionInstance();
            instance.CasterUnit = this;
            instance.CastAbility = ability;
            string[] values = position.Split(',');
            if (values.Length == 3) instance.Direction = new Vector3(float.Parse(values[0]), float.Parse(values[1]), float.Parse(values[2]));
            CurrentAction = instance;
            ability.Trigger(this, instance, BattleTriggerType.UnitAbilityBefore, targets ?? targetController);
            CurrentAction = null;
        }

        /// <summary>
        /// Stops the cast the unit runs; false when it ran none. The ids say who interrupted it.
        /// </summary>
        public bool StopAbility(bool stopAnimation = true, bool backToIdle = true, bool interrupted = false, string gamerID = "", int mobId = 0,
            int abilityId = 0, int abilityLevel = 0, int stoneId = 0)
        {
            bool wasCasting = IsCastingAbility();
            IsCastingSkill = false;
            CurrentAction = null;
            if (stopAnimation && animator != null) animator.Play(DefaultAnimateType, false, true);
            if (backToIdle && (State == MobActionState.Atk || State == MobActionState.CastSkill)) State = MobActionState.Idle;
            return wasCasting;
        }

        /// <summary>
        /// Turns towards the direction by a step a turn (two with fast); true once it faces it.
        /// </summary>
        protected bool Turning(Vector3 direction, bool fast = false)
        {
            direction.y = 0;
            if (direction == Vector3.zero) return true;
            Quaternion target = Quaternion.LookRotation(direction);
            float angle = Quaternion.Angle(transform.rotation, target);
            float step = (fast ? 30f : 15f) * timeScale;
            transform.rotation = angle <= step ? target : Quaternion.Slerp(transform.rotation, target, step / angle);
            return angle <= step;
        }

        /// <summary>
        /// Faces the direction at once (on the ground plane).
        /// </summary>
        public void TurnImmediately(Vector3 direction)
        {
            direction.y = 0;
            if (direction == Vector3.zero) return;
            newRotation = Quaternion.LookRotation(direction);
            transform.rotation = newRotation;
        }

        /// <summary>
        /// Moves the unit a turn's step towards dest outside its AI (speed 0: its move speed);
        /// true on arrival. keepDirection moves without turning.
        /// </summary>
        public bool MoveOutsideControl(Vector3 dest, float speed = 0, bool run = false, bool keepDirection = false)
        {
            if (speed <= 0) speed = MobModel.GetAttribute(AttributeType.MoveSpeed) * 0.01f;
            dest.y = transform.position.y;
            Vector3 offset = dest - transform.position;
            if (!keepDirection) Turning(offset, true);
            float step = speed * timeScale * TurnManager.TIME_PERTURN;
            if (offset.magnitude <= step)
            {
                transform.position = dest;
                return true;
            }
            transform.position += offset.normalized * step;
            if (animator != null) animator.Play(run ? "Run" : "Walk");
            return false;
        }

        /// <summary>
        /// Picks the nearest living unit of a hostile category as the attack target.
        /// </summary>
        protected MobController GetAtkTarget()
        {
            MobController nearest = null;
            float best = float.MaxValue;
            List<BaseController> list = UnitContainer.Instance.GetControllerFromCategorys(listTargetCategory);
            for (int i = 0; i < list.Count; i++)
            {
                MobController mob = list[i] as MobController;
                if (mob == null || !mob.CanBeAttacked || !mob.CheckIsTarget()) continue;
                float distance = (mob.transform.position - transform.position).sqrMagnitude;
                if (distance < best)
                {
                    best = distance;
                    nearest = mob;
                }
            }
            targetController.Clear();
            if (nearest != null)
            {
                targetController.Add(nearest);
                destTarget = nearest.transform;
            }
            return nearest;
        }

        /// <summary>
        /// Takes the hit: the model works out what gets through, which comes off the unit's HP.
        /// The damage keeps the amount taken.
        /// </summary>
        public void GetHurtDamage(BattleDamage damage, BaseController damageFrom = null, bool cacheDamage = false)
        {
            if (State == MobActionState.Die || State == MobActionState.Destroy) return;
            MobModel.VictimTakingDamage(damage, damage.IsCritical);
            if (!damage.IsHit) return;
            BattleDamage hurt = damage.Clone();
            hurt.Damage = -damage.Damage;
            AddjustHp(hurt, damageFrom, damage.Type, damage.IsCritical, damage.IsNormalAttack);
        }

        /// <summary>
        /// Ends the unit: out of the battle's lists and turns; without keepBody the model goes too.
        /// </summary>
        public void Die(bool keepBody = false, bool silent = false)
        {
            if (State == MobActionState.Die || State == MobActionState.Destroy) return;
            State = MobActionState.Die;
            CanBeAttacked = false;
            IsCastingSkill = false;
            CurrentAction = null;
            BattleManager.RemoveUnit(this, true);
            // A gamer's hero ends its time in the battle statistics.
            if (!string.IsNullOrEmpty(GamerID)) BattleStatisticControl.Instance.Die(GamerID, MobModel.mobID);
            if (!silent) DispatchDie();
            if (!keepBody) Destroy(gameObject);
        }

        public void PlaySpecialAnimation(string animationName, bool isLoop, MobActionState state)
        {
            State = state;
            if (animator != null) animator.Play(animationName, !isLoop, true);
        }

        public void PlayAbilityAnimation(string actionName)
        {
            if (animator != null) animator.Play(actionName, true, true);
        }

        public void StopAnimator(bool stop)
        {
            if (animator != null) animator.enabled = !stop;
        }

        /// <summary>
        /// Shows or hides the model's appendix (its child named "Appendix").
        /// </summary>
        public void ShowAppendix(bool show)
        {
            Transform appendix = transform.Find("Appendix");
            if (appendix != null) appendix.gameObject.SetActive(show);
        }

        public void ShowModel()
        {
            SetRenderersEnabled(true);
        }

        public void HideModel()
        {
            SetRenderersEnabled(false);
        }

        private void SetRenderersEnabled(bool enabled)
        {
            Renderer[] renderers = GetComponentsInChildren<Renderer>(true);
            for (int i = 0; i < renderers.Length; i++)
            {
                renderers[i].enabled = enabled;
            }
        }

        /// <summary>
        /// Puts on the model of the path, or of the mob (and fashion), hiding the old one with
        /// hideOld; direction turns the new model (degrees).
        /// </summary>
        public void SwitchModel(bool hideOld, int direction, string resourcesPath, bool isFashion, int mobID, int fashionID)
        {
            string path = resourcesPath;
            if (string.IsNullOrEmpty(path) && mobID > 0)
            {
                MobSource source = SourceCache<MobSource>.GetSource(mobID);
                path = source.Model.Model;
            }
            if (string.IsNullOrEmpty(path)) return;
            if (hideOld) HideModel();
            GameObject model = PreLoadControl.Instance.GetBattleModel(path.Replace(".prefab", string.Empty), transform.position);
            if (model == null) return;
            model.transform.SetParent(transform);
            model.transform.localPosition = Vector3.zero;
            model.transform.localEulerAngles = new Vector3(0, direction, 0);
            if (isFashion) MobModel.FashionID = fashionID;
        }

        public void DestroyShadow()
        {
            Transform shadow = transform.Find("Shadow");
            if (shadow != null) Destroy(shadow.gameObject);
        }

        /// <summary>
        /// Keeps the shadow on the ground under the unit.
        /// </summary>
        protected void SetShadowPos()
        {
            Transform shadow = transform.Find("Shadow");
            if (shadow != null) shadow.position = new Vector3(transform.position.x, 0.01f, transform.position.z);
        }

        public void AddMaterials(Material[] materials)
        {
            if (materials != null) listMaterial.AddRange(materials);
        }

        public List<Material> GetMaterials()
        {
            return listMaterial;
        }

        public Color[] GetOriginalColor()
        {
            Color[] colors = new Color[Mathf.Max(1, listMaterial.Count)];
            for (int i = 0; i < colors.Length; i++)
            {
                colors[i] = i < listMaterial.Count ? listMaterial[i].GetColor("_Color") : Color.white;
            }
            return colors;
        }

        public float GetBright()
        {
            return listMaterial.Count > 0 && listMaterial[0].HasProperty("_BrightnessAmount") ? listMaterial[0].GetFloat("_BrightnessAmount") : 1f;
        }

        /// <summary>
        /// Tints the model in the colour of the damage type (back to its own colour at the end).
        /// </summary>
        public void SetColorByDamageType(DamageType damageType, bool recover)
        {
            MobShaderController shader = GetComponent<MobShaderController>() ?? gameObject.AddComponent<MobShaderController>();
            Vector3 color = damageType == DamageType.Fire ? new Vector3(1f, 0.4f, 0.3f)
                : damageType == DamageType.Ice ? new Vector3(0.5f, 0.8f, 1f)
                : damageType == DamageType.Toxic ? new Vector3(0.5f, 1f, 0.4f)
                : new Vector3(1f, 1f, 1f);
            shader.SetData(color, Vector3.zero, recover, 1f, 10);
        }

        /// <summary>
        /// Whether the lasting effect of the path is already on the unit.
        /// </summary>
        public bool CheckAlwaysEffect(string path)
        {
            GameObject effect;
            return dictAlwaysEffect.TryGetValue(path, out effect) && effect != null;
        }

        public void AddAlwaysEffect(string path, GameObject effect)
        {
            dictAlwaysEffect[path] = effect;
        }

        /// <summary>
        /// Moves the unit to another side (for a gamer), and back to its own.
        /// </summary>
        public void ChangeCategory(FacadeCategoryEnum category, string gamerID)
        {
            BattleFacade.GetInstance().RemoveObserverFromCategory(this, Category);
            UnitContainer.Instance.ChangeCategory(this, Category, category);
            BattleFacade.GetInstance().AddObserverToCategory(this, category);
            Category = category;
            GamerID = gamerID;
            SetCategory();
        }

        public void RecoverCategory()
        {
            ChangeCategory(OriginalCategory, OriginalGamerID);
        }

        /// <summary>
        /// A dropped summon falls a step a turn from where SetSummonPos put it; on the ground it
        /// joins the battle again (turns, side and events). True once it has landed.
        /// </summary>
        public bool DoSummon(int turn)
        {
            Vector3 pos = transform.position;
            pos.y = Mathf.Max(0, pos.y - 1.6665f);
            transform.position = pos;
            if (pos.y > 0) return false;
            SetExecuteState(1);
            GameControl.Instance.CoreExecutor.AddExecutable(this);
            UnitContainer.Instance.AddControllerToCategory(this, Category, MobModel.mobID, MobModel.unitTag, MobModel.SystemUniqueTag);
            BattleFacade.GetInstance().AddObserverToCategory(this, Category);
            return true;
        }

        /// <summary>
        /// The unit's story step in the story, turned towards pos.
        /// </summary>
        public void DoStoryInit_Rotate(Step step, Vector3 pos, int storyIndex)
        {
            curStep = step;
            isDoingStory = true;
            vecStoryPos = pos;
            TurnImmediately(pos - transform.position);
            if (OnStepCallback != null) OnStepCallback(storyIndex);
        }

        protected void DoStory()
        {
            if (curStep == null) return;
            isDoingStory = true;
            DoStoryInit();
        }

        /// <summary>
        /// Walks the path ("x,y,z;x,y,z...") loopNum times (0: for ever) after delay turns.
        /// </summary>
        public void SetMoveLoop(string path, float speed, int loopNum, int delay)
        {
            listMoveLoop.Clear();
            string[] points = path.Split(';');
            for (int i = 0; i < points.Length; i++)
            {
                string[] values = points[i].Split(',');
                if (values.Length == 3) listMoveLoop.Add(new Vector3(float.Parse(values[0]), float.Parse(values[1]), float.Parse(values[2])));
            }
            moveLoopIndex = 0;
            moveLoopSpeed = speed;
            moveLoopLeft = loopNum;
            moveLoopDelay = delay;
        }

        protected void DoMoveLoop()
        {
            if (moveLoopDelay > 0)
            {
                moveLoopDelay--;
                return;
            }
            if (!MoveOutsideControl(listMoveLoop[moveLoopIndex], moveLoopSpeed)) return;
            moveLoopIndex++;
            if (moveLoopIndex < listMoveLoop.Count) return;
            moveLoopIndex = 0;
            if (moveLoopLeft > 0 && --moveLoopLeft == 0) listMoveLoop.Clear();
        }

        /// <summary>
        /// The skill's close-up is over: the unit casts.
        /// </summary>
        public void FinishSkillStunt(bool cast)
        {
            IsCastingSkill = cast;
            needCastSkill = false;
        }

        /// <summary>
        /// Sets whether the unit runs with the turns (1) or stands aside (otherwise).
        /// </summary>
        public void SetExecuteState(int state)
        {
            CanMove = state == 1;
            StopAttack = state != 1;
        }

        /// <summary>
        /// Counters and the last distance the subclasses' AI loops share.
        /// </summary>
        protected int len;
        protected int i;
        protected float distance;
    

        /// <summary>
        /// The sounds the unit plays now.
        /// </summary>
        public List<string> ListSound = new List<string>();

        /// <summary>
        /// Finds the model's fire point ("fire") and the point it is hit at (takeAttackName, else
        /// "Hit"), the unit itself where the model has none.
        /// </summary>
        protected void FindWithTag()
        {
            myTransform = transform;
            fire = myTransform.FindChindTransformByName("fire") ?? myTransform;
            TransformTakeAttack = myTransform.FindChindTransformByName(string.IsNullOrEmpty(takeAttackName) ? "Hit" : takeAttackName) ?? myTransform;
        }

        /// <summary>
        /// Plays the action on the model's appendix too (once, or looped).
        /// </summary>
        public void PlayAppendix(string actionName, bool playOnce)
        {
            Transform appendix = transform.Find("Appendix");
            AnimatorEx appendixAnimator = appendix == null ? null : appendix.GetComponent<AnimatorEx>();
            if (appendixAnimator != null) appendixAnimator.Play(actionName, playOnce, true);
        }

        public void RemoveAllStatusByType(BattleStatusType type)
        {
            List<BattleStatus> statuses = StatusList.FindAll(status => status.Data != null && status.Data.Type == type);
            for (int index = 0; index < statuses.Count; index++)
            {
                BattleStatusHelper.RemoveStatus(this, statuses[index]);
            }
        }
    }
}
