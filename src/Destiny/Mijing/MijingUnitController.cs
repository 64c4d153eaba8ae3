/*
 * Base behaviour for movable secret-realm units. Awake caches the navmesh agent and the first
 * child animator; Start sets story state, idle animation, speed and radius. Each frame, a
 * Controllable unit counts its moving time and raises bSendMove every 0.5 s, then runs the
 * subclass hooks and plays the run or idle animation chosen by Move.
 */
using System.Collections.Generic;
using Destiny.Game;
using Destiny.Framework;
using UnityEngine;
using Destiny.Core;

namespace Destiny.Mijing
{
    public class MijingUnitController : MonoBehaviour
    {
        public string gamerID = string.Empty;

        protected Transform myTransform;
        protected MijingUnitEnum state;
        protected float radius;

        protected NavMeshAgentExtend nav;
        protected AnimatorEx animator;
        protected MijingAnimateEnum animateState;
        protected bool moving;
        private float moveTime;
        protected bool bSendMove;
        private float lastSendMoveTime;

        void Awake()
        {
            this.nav = this.GetComponent<NavMeshAgentExtend>();
            AnimatorEx[] arrAnimator = GetComponentsInChildren<AnimatorEx>();
            // Requires at least one AnimatorEx among the children; the first one found drives
            // animation.
            animator = arrAnimator[0];
            myTransform = this.transform;

            animator.DriveSelf = true;

            this.nav.CalAngle(true);
            this.nav.SetColliderGroup(new List<NavMeshAgentExtend>(), 1 << Layer.ItemObstacle);
        }

        void Start()
        {
            state = MijingUnitEnum.Story;
            animateState = MijingAnimateEnum.Idle;
            this.nav.speed = MijingConfig.MoveSpeed;

            radius = MijingUnitHelper.GetRadius(this.gameObject);
        }

        public virtual void SetData(string strGameID, Destiny.Game.HPHero pHero)
        {
            gamerID = strGameID;
        }

        void Update()
        {
            // Nothing updates, not even animation, while the realm is being left.
            if(MijingCache.Instance.Leaving)
            {
                return;
            }

            switch (state)
            {
                case MijingUnitEnum.Controllable:
                    if (moving)
                    {
                        moveTime += Time.deltaTime;
                        // A position update is requested every 0.5 s of movement, so 1.2 s of
                        // steady walking raises the flag twice.
                        if (moveTime >= 0.5f)
                        {
                            bSendMove = true;
                            moveTime = 0;
                        }
                    }
                    ControllableUpdate();
                    break;
            }

            DoInUpdate();

            PlayAnimate();
        }

        protected virtual void DoInUpdate()
        {
        }

        protected virtual void ControllableUpdate()
        {
        }

        /// <summary>
        /// Steps the agent only while the gap beyond stopDistance exceeds one frame's travel. At
        /// speed 5 and 0.02 s the unit moves 0.1 per frame, so a target 2.05 away with stopDistance
        /// 2 counts as reached. Stopping always raises bSendMove so the final position is reported.
        /// </summary>
        protected virtual void Move(Vector3 vecDest, float stopDistance)
        {
            float move = nav.speed * Time.deltaTime;
            float distance = Vector3.Distance(vecDest, myTransform.position);
            if (distance - stopDistance > move)
            {
                nav.stopDistance = stopDistance;
                nav.SetVector(vecDest, true, true);
                nav.DoMove(Time.deltaTime, true);

                if (nav.isMoving)
                {
                    animateState = MijingAnimateEnum.Run;
                    if (!moving)
                    {
                        moving = true;
                        moveTime = 0;
                    }
                }
                else
                {
                    animateState = MijingAnimateEnum.Idle;
                    if (moving)
                    {
                        bSendMove = true;
                        moving = false;
                        moveTime = 0;
                    }
                }
            }
            else
            {
                animateState = MijingAnimateEnum.Idle;
                if (moving)
                {
                    bSendMove = true;
                    moving = false;
                    moveTime = 0;
                }
            }
        }

        private void PlayAnimate()
        {
            switch (animateState)
            {
                case MijingAnimateEnum.Idle:
                    animator.Play("Idle", false, false, true);
                    break;
                case MijingAnimateEnum.Run:
                    animator.Play("Run", false, false, true);
                    break;
            }
        }

        /// <summary>
        /// Clears the flag for every unit, but only the local gamer sends a request, carrying the
        /// realm's unique ID and the x and z of its position.
        /// </summary>
        protected void SendMoveMessage()
        {
            bSendMove = false;
            if(gamerID != LocalCache.Gamer.GamerID)
            {
                return;
            }

            this.lastSendMoveTime = Time.realtimeSinceStartup;
            ClientHelper.SendRequest(this, GameRequestType.MiJingMove, MijingCache.Instance.MijingInfo.UniqueID, myTransform.position.x, myTransform.position.z);
        }
    }
}
