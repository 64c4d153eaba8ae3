/*
 * Controls a tower that aims at the player's drag point and fires a laser. Execute does nothing in
 * Ready state. A DropItem event naming the tower sets it to Null, enables the LineRenderer, hides
 * the range effect and disables the NavMeshAgent. DRAG events naming it set a target point and
 * Drag state, and RELEASE returns it to Null. Each active turn the laser is drawn from shootPos up
 * to 10 units forward. When it hits a Monster-layer collider, that mob takes 1% of its HitPoint
 * every atkTick + 1 hit turns.
 */
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
    public class SteamTowerController : BaseController
    {
        enum State
        {
            Ready,
            Drag,
            Null,
        }

        //状态
        private State state;

        //是否在操作中
        private bool onOperate;

        //自己的位置
        private Transform myTransform;

        //点击位置
        private Vector3 hitPoint;

        //旋转速度
        private float damping = 5f;

        //发射源
        public Transform shootPos;

        //激光
        private LineRenderer lineRenderer;

        private Ray ray;

        private RaycastHit hit;

        private LayerMask mask;

        private int curTurn;
        /// <summary>
        /// curTurn advances only on turns when the ray hits and resets after an attack, so damage
        /// lands on every 11th hitting turn.
        /// </summary>
        private int atkTick = 10;

        private SkillRangeEffect rangeEffect;

        private NavMeshAgent agent; 

        void Awake()
        {
            // A GUID name lets DRAG (args[2]) and DropItem (args[0]) events address this instance.
            name = Utils.getGUID();
            state = State.Ready;
            myTransform = transform;
            lineRenderer = GetComponent<LineRenderer>();
            lineRenderer.enabled = false;
            agent = GetComponent<NavMeshAgent>();
            rangeEffect = GetComponent<SkillRangeEffect>();
        }

        void Start()
        {
            // The raycast checks only the Monster layer.
            mask = 1 << Layer.Monster;
        }

        public override void Execute(int turn)
        {
            if (GameControl.Instance.state == GameState.Story)
                return;

            if (state == State.Ready)
                return;

            if (state == State.Drag)
            {
                //处理朝向
                Vector3 desDir = hitPoint - myTransform.position;
                // y is zeroed so the tower only turns about the vertical axis.
                desDir.y = 0;
                Quaternion headTilt = Quaternion.LookRotation(desDir);
                // Each turn the rotation moves the fraction TIME_PERTURN * damping of the
                // remaining angle toward the target. For example, 0.05 * 5 covers a quarter of the
                // gap.
                myTransform.rotation = Quaternion.Slerp(myTransform.rotation, headTilt,
                    TurnManager.TIME_PERTURN * damping);
            }

             lineRenderer.SetPosition(0, shootPos.position);

            if (Physics.Raycast(shootPos.position, shootPos.forward, out hit, 10f, mask))
            {
                lineRenderer.SetPosition(1, hit.point);

                if (curTurn >= atkTick)
                {
                    //攻击
                    MobController mc = BattleHelper.GetMobController(hit.transform);

                    // For example, HitPoint 500 gives 5 damage; any HitPoint below 100 truncates
                    // to 0 and is raised to 1.
                    int finalDamage = (int)(mc.MobModel.GetAttribute(AttributeType.HitPoint) * 0.01f);

                    if (finalDamage < 1)
                        finalDamage = 1;

                    BattleDamage d = new BattleDamage();
                    d.Damage = finalDamage;
                    d.HitChance = -1;

                    // The ATTACK event is addressed by the hit object's name.
                    BattleEvent evt = new BattleEvent(BattleEventEnum.ATTACK, hit.transform.name, d, this);
                    BattleFacade.GetInstance().DispatchEvent(evt, FacadeCategoryEnum.Enemy);

                    curTurn = 0;
                }
                else
                {
                    curTurn++;
                }
            }
            else
            {
                // On a miss the beam is drawn at its full 10-unit length.
                lineRenderer.SetPosition(1, shootPos.position + shootPos.forward * 10f);
            }
        }

        public override bool OnEvent(Observable<BattleEvent> notifier, BattleEvent evet)
        {
            if (evet.eventName == BattleEventEnum.DRAG)
            {
                if ((string)evet.args[2] != name)
                    return true;

                hitPoint = (Vector3)evet.args[1];
                state = State.Drag;
            }
            else if (evet.eventName == BattleEventEnum.RELEASE)
            {
                // RELEASE only stops turning; in Null state Execute keeps firing.
                state = State.Null;
            }
            else if (evet.eventName == BattleEventEnum.DropItem)
            {
                if((string)evet.args[0] != name)
                    return true;

                state = State.Null;

                lineRenderer.enabled = true;

                rangeEffect.Hide();

                // The NavMeshAgent is disabled once the tower is dropped.
                agent.enabled = false;
            }

            return true;
        }
    }
}
