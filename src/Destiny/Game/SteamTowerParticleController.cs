/*
 * Draggable tower that, after being dropped, casts a ray forward at monsters each turn and sends
 * periodic attack events to enemies. DRAG events aim it by turning it toward the drag point. A
 * DropItem event for this object starts the particle, hides the range display and disables
 * navigation. Drag and drop events are matched by name, which Awake sets to a fresh GUID.
 */
using UnityEngine;
using Destiny.Core;

namespace Destiny.Game
{
    public class SteamTowerParticleController : BaseController
    {
        private enum State
        {
            Ready,
            Drag,
            Null,
        }

        /// <summary>
        /// Ready means not yet moved and doing nothing. Drag means turning toward hitPoint. Null
        /// means fixed in place.
        /// </summary>
        private State state;
        private bool onOperate;
        private Transform myTransform;
        private Vector3 hitPoint;

        public Transform shootPos;
        public GameObject particle;
        private Ray ray;
        private RaycastHit hit;
        private LayerMask mask;
        private int curTurn;
        /// <summary>
        /// With curTurn counting up from 0, the first hit lands on the 11th consecutive turn the
        /// ray touches a monster. curTurn then resets, so hits repeat every 11 turns. Turns without
        /// a ray hit do not advance the count.
        /// </summary>
        private int atkTick = 10;
        private SkillRangeEffect rangeEffect;
        private NavMeshAgent agent;

        private float damping = 5.0f;

        void Awake()
        {
            name = Utils.getGUID();
            state = State.Ready;
            myTransform = transform;
            particle.SetActive(false);
            agent = GetComponent<NavMeshAgent>();
            rangeEffect = GetComponent<SkillRangeEffect>();
        }

        void Start()
        {
            // Mask holding only the monster layer.
            mask = 1 << Layer.Monster;
        }

        public override void Execute(int turn)
        {
            if (GameControl.Instance.state == GameState.Story)
            {
                return;
            }

            if (state == State.Ready)
            {
                return;
            }
            if (state == State.Drag)
            {
                // Zeroing y makes the tower only turn around the vertical axis. The Slerp factor
                // is the per-turn time multiplied by damping, so the tower eases toward the target
                // over several turns.
                Vector3 dir = hitPoint - myTransform.position;
                dir.y = 0;

                Quaternion rotation = Quaternion.LookRotation(dir);
                myTransform.rotation = Quaternion.Slerp(myTransform.rotation, rotation, TurnManager.TIME_PERTURN * damping);
            }

            // The ray has a range of 10 units along shootPos.forward and also fires while the
            // tower is being dragged.
            if (Physics.Raycast(shootPos.position, shootPos.forward, out hit, 10, mask))
            {
                if (curTurn >= atkTick)
                {
                    MobController controller = BattleHelper.GetMobController(hit.transform);
                    // Damage is 1% of the target's hit point attribute, truncated and raised to at
                    // least 1. Example: 250 gives 2, and 50 gives 0, which becomes 1.
                    int dam = (int)(controller.MobModel.GetAttribute(AttributeType.HitPoint) * 0.01f);
                    if (dam < 1)
                    {
                        dam = 1;
                    }
                    BattleDamage damage = new BattleDamage()
                    {
                        Damage = dam,
                        HitChance = -1
                    };
                    // The event arguments carry the hit object's name, the damage and this tower,
                    // and only Enemy observers receive it.
                    BattleFacade.GetInstance().DispatchEvent(new BattleEvent(BattleEventEnum.ATTACK, new object[] { hit.transform.name, damage, this }), FacadeCategoryEnum.Enemy);
                    curTurn = 0;
                }
                else
                {
                    curTurn++;
                }
            }

        }

        public override bool OnEvent(Observable<BattleEvent> notifier, BattleEvent evet)
        {
            if (evet.eventName == BattleEventEnum.DRAG)
            {
                // For DRAG, args[1] is the point and args[2] is the dragged object's name; drags
                // of other objects are ignored. RELEASE below changes state without any name
                // check.
                if ((string)evet.args[2] != name)
                {
                    return true;
                }

                hitPoint = (Vector3)evet.args[1];
                state = State.Drag;
            }
            else if (evet.eventName == BattleEventEnum.RELEASE)
            {
                state = State.Null;
            }
            else if (evet.eventName == BattleEventEnum.DropItem)
            {
                if ((string)evet.args[0] != name)
                {
                    return true;
                }

                // Once dropped, the tower stops turning, starts its particle, and has navigation
                // switched off.
                state = State.Null;
                particle.SetActive(true);
                rangeEffect.Hide();

                //关闭导航
                agent.enabled = false;
            }
            return true;
        }

    }

}
