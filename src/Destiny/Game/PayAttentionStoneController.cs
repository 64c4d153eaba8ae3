/*
 * Controls a draggable stone that periodically hurts nearby enemies. OnEvent stores the drag point
 * from a DRAG event naming this object, and clears dragging on RELEASE. While dragging, Execute
 * moves the stone to that point's x and z. Every tickTurn + 1 turns it spawns the particle from
 * the BattleSpawn pool and sends each enemy within atkRange an ATTACK event worth 10% of that
 * enemy's HitPoint attribute.
 */
using System.Collections.Generic;
using Destiny.Framework;
using PathologicalGames;
using UnityEngine;

namespace Destiny.Game
{
    public class PayAttentionStoneController : BaseController
    {
        enum State
        {
            Null,
            Drag,
        }

        public GameObject particle;

        private Vector3 hitPoint;

        /// <summary>
        /// curTurn climbs from 0 to 100 before firing and is reset to 0, so an attack happens every
        /// 101 turns.
        /// </summary>
        private int tickTurn = 100;

        private int curTurn;

        //目标列表
        private List<BaseController> listTarget;

        //自己
        private Transform myTransform;

        //攻击距离
        private float atkRange = 5f;

        private int len;

        private int i;

        private State state;

        void Awake()
        {
            state = State.Null;
            myTransform = transform;
            // A GUID name lets DRAG events address this exact instance through args[2].
            name = Utils.getGUID();
        }

        private void FindTarget()
        {
            listTarget = UnitContainer.Instance.GetControllerFromCategory(FacadeCategoryEnum.Enemy, false);
        }

        public override void Execute(int turn)
        {
            if (GameControl.Instance.state == GameState.Story)
                return;

            if (state == State.Drag)
            {
                // Only x and z follow the drag, so the stone keeps its own height.
                transform.position = new Vector3(hitPoint.x, transform.position.y, hitPoint.z);
            }

            if (curTurn >= tickTurn)
            {
                
                FindTarget();

                len = listTarget.Count;

                // The particle comes from the pooled BattleSpawn set and is parented to the stone
                // at its origin.
                SpawnPool spwanPool = PoolManager.Pools["BattleSpawn"];

                Transform t = spwanPool.Spawn(particle);
                t.parent = myTransform;
                t.localPosition = Vector3.zero;

                for (i = 0; i < len; i++)
                {
                    if (listTarget[i] == null)
                        continue;

                    // Distance is full 3D, so height difference counts against atkRange.
                    if (Vector3.Distance(myTransform.position, listTarget[i].transform.position) <= atkRange)
                    {
                        //攻击
                        MobController mc = listTarget[i] as MobController;

                        // For example, HitPoint 250 gives 25 damage, while HitPoint 5 gives 0.5,
                        // which truncates to 0 and is then raised to 1.
                        int finalDamage = (int)(mc.MobModel.GetAttribute(AttributeType.HitPoint) * 0.1f);

                        if (finalDamage < 1)
                            finalDamage = 1;

                        BattleDamage d = new BattleDamage();
                        d.Damage = finalDamage;
                        d.HitChance = -1;

                        BattleEvent evt = new BattleEvent(BattleEventEnum.ATTACK, listTarget[i].name, d, this);
                        BattleFacade.GetInstance().DispatchEvent(evt, FacadeCategoryEnum.Enemy); 
                    }
                }

                curTurn = 0;
            }
            else
            {
                curTurn++;
            }
        }

        public override bool OnEvent(Observable<BattleEvent> notifier, BattleEvent evet)
        {
            if (evet.eventName == BattleEventEnum.DRAG)
            {
                if ((string)evet.args[2] != name)
                    return true;

                hitPoint = (Vector3) evet.args[1];
                state = State.Drag;
            }
            else if (evet.eventName == BattleEventEnum.RELEASE)
            {
                // RELEASE is not checked against the name, so any release stops dragging.
                state = State.Null;
            }

            return true;
        }
    }
}
