using System.Collections.Generic;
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

        protected virtual void DispatchDie()
        {
        }

        protected virtual void MoveByCurMoveDir()
        {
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

        protected virtual void Attack()
        {
        }

        public virtual void AddjustHp(BattleDamage damage, BaseController damageFrom, DamageType dt, bool isCritical = false,
            bool isNormalAttack = false, bool showNumber = true, bool justShow = false, int showHP = 0)
        {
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
    }
}
