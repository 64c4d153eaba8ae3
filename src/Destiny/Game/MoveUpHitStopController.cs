/*
 * Walks a mob toward the top wall along its spawn x at the hero anchor's speed. It switches to the
 * inherited attack movement whenever GetAtkTarget leaves a target. Its own ChooseTargetByDistance
 * accepts only Neutral and Neutral3 units that are not behind it along z, and only within attack
 * range. Picking a Neutral target records that target's z in stoproadVec. Later Neutral3
 * candidates qualify only near that z and near x 0. Unlike MoveUpHitController, it never changes
 * nav collision.
 */
using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// 向上移动攻击停控制器  停住炮台
    /// </summary>
    public class MoveUpHitStopController : MobController
    {
        /// <summary>
        /// 0 means walking the lane, 1 means fighting via the base class. Move recomputes it every
        /// turn.
        /// </summary>
        private int actionState = 0;
        MobController targetMobCon;
        /// <summary>
        /// The spawn x saved in Reset. Walking turns steer back to it.
        /// </summary>
        private float firstXpos;
        Transform tmpV;
        /// <summary>
        /// The best edge gap found in the current targeting pass.
        /// </summary>
        float minDistanceFromTarget = 0;
        /// <summary>
        /// Only z is used: it holds the z of the last Neutral target picked. It starts at zero, and
        /// Reset leaves it as it is.
        /// </summary>
        private Vector3 stoproadVec;

        public MoveUpHitStopController()
        {
        }

        private void Awake()
        {
            name = Utils.getGUID();
            AwakeInit();
        }

        public override void Reset()
        {
            base.Reset();
            firstXpos = myTransform.position.x;
            ResetDest();
        }

        private void ResetDest()
        {
            destination = myTransform.position;
            destination.x = firstXpos;
            // The destination is one unit below the farthest wall z.
            destination.z = UnitContainer.Instance.GetMaxWallPosZ() - 1;
            nav.SetVector(destination, false);
        }

        protected override void Move()
        {
            base.Move();

            if (State == MobActionState.Die || State == MobActionState.Destroy || State == MobActionState.CastSkill)
            {
                return;
            }

            if (State == MobActionState.SpecialAnimate)
            {
                return;
            }

            if (hasStoryWhenDead)
            {
                return;
            }

            if (GameControl.Instance.state != GameState.Story)
            {
                // No timeout applies; the mode follows destTarget each turn.
                GetAtkTarget();
                if (destTarget == null)
                {
                    actionState = 0;
                }
                else
                {
                    actionState = 1;
                }

                MoveByCurMoveDir();
            }
        }

        protected override void MoveByCurMoveDir()
        {
            if (actionState == 1)
            {
                base.MoveByCurMoveDir();
                return;
            }

            // Walking speed copies the hero anchor each walking turn.
            nav.speed = GameControl.Instance.heroAnchor.Speed;
            ResetDest();
            nav.DoMove(TurnManager.TIME_PERTURN, true);
            if (nav.isMoving)
            {
                lastState = State;
                State = MobActionState.Walk;
            }
            else
            {
                lastState = State;
                State = MobActionState.Idle;
            }
        }

        protected override void DispatchDie()
        {
            base.DispatchDie();
        }

        protected override void ShowHudText(int hp, bool isCritical)
        {
            roleHpFloatUp.ShowEnemy(hp, isCritical);
            // A negative value while walking switches to fighting until the next Move re-evaluates
            // it.
            if (actionState == 0 && hp < 0)
            {
                actionState = 1;
            }
        }

        /// <summary>
        /// 选择离自己距离最近的目标或者自己的攻击目标
        /// </summary>
        protected override void ChooseTargetByDistance(int type = 0)
        {
            len = targetController.Count;
            // The first in-range candidate always beats float.MaxValue.
            minDistanceFromTarget = float.MaxValue;
            for (i = 0; i < len; i++)
            {
                if (targetController[i] == null)
                {
                    continue;
                }

                targetMobCon = targetController[i];
                if (targetMobCon != null)
                {
                    // 目标死亡跳过
                    if (!targetMobCon.CanBeAttacked ||
                        targetMobCon.State == MobActionState.Die ||
                        targetMobCon.State == MobActionState.Destroy)
                    {
                        // A pruned slot is skipped by later passes as well.
                        targetController[i] = null;
                        continue;
                    }
                }

                if (BeTaunted)
                {
                    // A taunted mob accepts only the caster, matched by name, and ignores category
                    // and position.
                    if (targetController[i].name == tauntStatus.CasterUnitID)
                    {
                        destTarget = targetController[i].transform;
                        break;
                    }
                }
                else
                {
                    // 不是中立怪直接跳过
                    if (targetMobCon == null || (targetMobCon.Category != FacadeCategoryEnum.Neutral && targetMobCon.Category != FacadeCategoryEnum.Neutral3))
                    {
                        // Other categories are removed from the shared list permanently.
                        targetController[i] = null;
                        continue;
                    }

                    tmpV = targetController[i].transform;
                    // Candidates with a smaller z than this mob are treated as behind it and
                    // removed permanently.
                    if (tmpV.position.z < myTransform.position.z)
                    {
                        targetController[i] = null;
                        continue;
                    }
                    // Neutral3 units are skipped but not pruned, so they can qualify later. With
                    // stoproadVec.z at 10, a unit at x 1, z 12 passes. A unit at z 14 or at x 2.5
                    // is skipped.
                    if (targetMobCon.Category == FacadeCategoryEnum.Neutral3)
                    {
                        if (tmpV.position.x < -2f || tmpV.position.x > 2f)
                        {
                            continue;
                        }
                        if (tmpV.position.z < stoproadVec.z - 3 || tmpV.position.z > stoproadVec.z + 3)
                        {
                            continue;
                        }
                    }
                    // The centre distance minus both radii gives the edge gap used below.
                    distance = TargetHelper.GetDistanceInBoundaryY(tmpV.position, myTransform.position);
                    // 是否在攻击距离
                    if (distance - targetMobCon.MobModel.radius - this.MobModel.radius <
                        this.MobModel.GetAttribute(AttributeType.AttackRange) * 0.01f)
                    {
                        // AttackRange is scaled by 0.01. A later candidate displaces the current
                        // pick only if its gap is more than 2 smaller.
                        if (minDistanceFromTarget > distance - targetMobCon.MobModel.radius - this.MobModel.radius + 2f)
                        {
                            destTarget = targetMobCon.transform;
                            targetRadius = targetMobCon.MobModel.radius;
                            minDistanceFromTarget = distance - targetMobCon.MobModel.radius - this.MobModel.radius;

                            //炮台停下
                            if (targetMobCon.Category == FacadeCategoryEnum.Neutral)
                            {
                                // Neutral targets earlier in the list can move stoproadVec within
                                // the same pass, which changes how later Neutral3 entries are
                                // filtered.
                                stoproadVec.z = destTarget.position.z;
                            }
                        }
                    }
                }
            }
        }
    }
}
