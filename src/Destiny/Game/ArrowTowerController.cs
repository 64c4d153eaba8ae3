/*
 * An arrow tower unit that the player can drag to aim, and that shoots bullets at targets in a
 * narrow cone in front of it. Start registers it with the core executor, which drives Execute, and
 * with the battle facade and unit container under the Item category. OnEvent turns DRAG and
 * RELEASE events into a drag state. While that state is set, Execute turns the tower toward the
 * drag point and shows its range. When Enable is set, Execute also scans for targets on a turn
 * counter, and the shoot clip's animation event spawns the bullet. Destroy plays a particle
 * animation and sinks the object before removing it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Destiny.Framework;

namespace Destiny.Game
{
    public class ArrowTowerController : MobController ,ISoundPlay
    {

        /// <summary>
        /// Drag lasts from a DRAG event for this tower until any RELEASE event; Null is the state
        /// at all other times.
        /// </summary>
        private enum DragState
        {
            Drag,
            Null
        }
        /// <summary>
        /// Shoot lasts from the moment a target is chosen until the clip O_4_02Run finishes. While
        /// the state is Idle, Execute plays the Idle clip every turn.
        /// </summary>
        private enum AnimateState
        {
            Idle,
            Shoot
        }


        private ArrowTowerController.DragState state;

        private ArrowTowerController.AnimateState animState;

        private bool onOperate = false;

        public Animator psAnimator;

        /// <summary>
        /// The world point from the last DRAG event's args[1]; only its horizontal offset from the
        /// tower is used.
        /// </summary>
        private Vector3 hitPoint;

        /// <summary>
        /// Multiplied by the per-turn time to give the Slerp fraction used while dragging.
        /// </summary>
        private float damping = 5;

        public Transform shootPos;

        public Transform destTransform;

        /// <summary>
        /// When false, Execute still handles drag turning but never counts turns or looks for
        /// targets.
        /// </summary>
        public bool Enable;

        public GameObject Range;

        public int Atk = 1000;

        /// <summary>
        /// The target picked by the last scan; the animation event fires at it, and does nothing
        /// while it is null.
        /// </summary>
        private Transform enemyTransform;

        private Ray ray = new Ray();

        private RaycastHit hit = new RaycastHit();

        private LayerMask mask;
        
        /// <summary>
        /// Counts up to atkTick (60) and is then reset by a scan, so scans run once every 61
        /// enabled Execute calls.
        /// </summary>
        private int curTurn;
		private int atkTick = 60;

        /// <summary>
        /// The maximum distance to a target; it is also passed to the bullet factory.
        /// </summary>
        private int rangeLength = 18;

        private List<BaseController> _EnemyList;

        private NavMeshAgent agent;


        public void PreLoadSound()
        {
            SoundManager sound = SoundManager.Instance;
            sound.CacheSound(95);
            sound.CacheSound(97);
        }

        void Awake()
        {
            // Gives the object a unique GUID name. OnEvent compares this name with args[2], so
            // only drags that name this tower steer it.
            base.name = Utils.getGUID();
            state = DragState.Null;
            animState = AnimateState.Idle;
            Range.SetActive(false);
            agent = GetComponent<NavMeshAgent>();

            // Registers an event at position 8 of the shoot clip. animator_OnEvent, hooked below,
            // fires the bullet when that event is raised.
            animator.AddEvent("O_4_02Run", 8);
            animator.OnAnimateFinish += animator_OnAnimateFinish;
            animator.OnEvent += animator_OnEvent;
            // The destruction particle animator stays paused and hidden until Destroy starts it.
            psAnimator.speed = 0;
            psAnimator.gameObject.SetActive(false);
            Category = FacadeCategoryEnum.Neutral;
            SetCategory();
        }

        void animator_OnEvent(string name)
        {
            if (enemyTransform == null)
            {   return;     }

            // Bullet from shootPos to the target, carrying Atk damage with HitChance -1, and with
            // rangeLength passed as its range.
            BulletBaseController bullet = BulletFactory.CreateBullet(shootPos, enemyTransform, 1, FacadeCategoryEnum.Neutral,
                new BattleDamage() { Damage = Atk,HitChance=-1 }, "Region1/Battle/Bullet/O_4_03_fly",
                rangeLength,-1,50);
            bullet.TakenAttackName = "C_1";
        }

        void animator_OnAnimateFinish(string name)
        {
            // Only the end of the shoot clip returns the tower to Idle.
            if (name == "O_4_02Run")
            {   animState = AnimateState.Idle;  }
        }

        void Start()
        {
            mask = 1 << Layer.Monster;
            GameControl.Instance.CoreExecutor.AddExecutable(this,false);
            BattleFacade.GetInstance().AddObserverToCategory(this, FacadeCategoryEnum.Item);
            UnitContainer.Instance.AddControllerToCategory(this, FacadeCategoryEnum.Item);
        }

        private bool IsDestroying;

		void FixedUpdate()
		{
			if (IsDestroying)
			{	transform.localPosition += new Vector3(0, -0.02f, 0);	}
		}
        public override void Execute(int turn)
        {
            if (GameControl.Instance.state == GameState.Story)
            { return; }
			if (state == DragState.Drag)
			{
				// Flattening y makes the tower only yaw. Each turn it closes a TIME_PERTURN *
				// damping share of the remaining angle.
				Vector3 direction = hitPoint - myTransform.position;
                direction.y = 0;
				Quaternion quaternion = Quaternion.LookRotation(direction);
				myTransform.rotation = Quaternion.Slerp(myTransform.rotation, quaternion, TurnManager.TIME_PERTURN * damping);

				Range.SetActive(true);
			}
			else
			{	Range.SetActive(false);	}

            if (!Enable)    
            {   return; }

            if (curTurn>=atkTick)
            {
                curTurn = 0;
                // Targets come from listTargetCategory. The first one in list order that is within
                // rangeLength and within 15 degrees of the tower's facing is chosen, not the
                // nearest.
                _EnemyList = UnitContainer.Instance.GetControllerFromCategorys(listTargetCategory, false, false);
                for (int i = 0; i < _EnemyList.Count; i++)
                {
                    if (Vector3.Distance(_EnemyList[i].transform.position, myTransform.position) > rangeLength)
                    { continue; }

                    if (Vector3.Angle(myTransform.forward, _EnemyList[i].transform.position - myTransform.position) > 15)
                    { continue; }

                    enemyTransform = _EnemyList[i].transform;
                    // Setting Shoot stops the Idle replay below from cutting off the clip; the
                    // bullet itself comes from the clip's event.
                    animator.Play("O_4_02Run");
                    animState = AnimateState.Shoot;
                    break;
                }
            }
            else
            {
                curTurn++;
            }

            if (animState == AnimateState.Idle)
            {
                animator.Play("Idle");
            }
        }

        /// <summary>
        /// args[1] carries the drag point and args[2] the dragged unit's name, and DRAG events for
        /// other units are ignored. RELEASE ends a drag whatever unit it names. Always returns
        /// true.
        /// </summary>
        public override bool OnEvent(Observable<BattleEvent> notifier, BattleEvent evet)
        {
            if (evet.eventName == BattleEventEnum.DRAG)
            {
                if (this != null && ((string)evet.args[2]) != base.name)
                {
                    return true;
                }
                hitPoint = (Vector3)evet.args[1];
                state = DragState.Drag;
            }
            else if (evet.eventName == BattleEventEnum.RELEASE)
            {
                state = DragState.Null;
            }
            return true;
        }

        //感知销毁
        public  void Destroy()
        {
            // Swaps the model for the running particle animation and removes the unit from battle.
            // It then starts the sinking in FixedUpdate and destroys the object after 5 seconds.
            psAnimator.gameObject.SetActive(true);
            psAnimator.speed = 1;
            animator.gameObject.SetActive(false);
            BattleManager.RemoveUnit(this);
            IsDestroying = true;
            UnityEngine.Object.Destroy(this.gameObject, 5);
        }
    }
}
