/*
 * Flies a boomerang projectile to its target and back to its launcher, re-aiming at the current
 * target position every turn. In state 0 it homes on Target and, unless it pierces, strikes it on
 * arrival; it then retargets UnitFrom as state 1, and arriving in state 1 ends it. With AttackPath
 * set, each turn every target-category mob within Range that has not been struck on the current
 * leg gets BULLET_HIT and ATTACK events. The struck list clears at the turnaround, so the return
 * leg can strike again. OnEvent turns a BULLET_HIT carrying this bullet's ID into a BulletHit
 * trigger, and Die fires BulletDestroy before it unregisters and destroys the object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// 回旋镖法术
    /// </summary>
    public class ReturnBulletController : BulletBaseController
    {
        private Transform myTransform;
        private Vector3 direction;

        /// <summary>
        /// 0 while flying out to the target, and 1 while returning to UnitFrom.
        /// </summary>
        private int state;

        /// <summary>
        /// Piercing mode: mobs along the path are struck, and the direct strike on arrival is
        /// skipped.
        /// </summary>
        public bool AttackPath;
        /// <summary>
        /// Extra reach beyond each mob's model radius for piercing hits.
        /// </summary>
        public float Range;

        /// <summary>
        /// Mobs already struck on the current leg. A mob that stays in range for many turns is
        /// struck once per leg.
        /// </summary>
        private List<MobController> listHasAttacked;

        private void Awake()
        {
            myTransform = transform;
            IsPauseWhenGamePause = true;
            listHasAttacked = new List<MobController>();
            state = 0;
        }

        public override void SetTargetList()
        {
            SetCategory();
        }

        public override void Execute(int turn)
        {
            if(Target == null || gameObject == null)
            {
                Die();
                return;
            }

            if(!gameObject.activeSelf)
            {
                gameObject.SetActive(true);
            }

            Vector3 position = Vector3.zero;

            //有穿刺效果
            if(AttackPath)
            {
                var list = UnitContainer.Instance.GetControllerFromCategorys(listTargetCategory);
                if(list != null)
                {
                    int length = list.Count;
                    float dis = 0;
                    for(int i = 0; i < length; i++)
                    {
                        if(list[i] == null)
                        {
                            continue;
                        }

                        var target = list[i] as MobController;
                        if(target == null)
                        {
                            continue;
                        }

                        if(listHasAttacked.Contains(target))
                        {
                            continue;
                        }

                        position = target.transform.position;
                        if(target.TransformTakeAttack != null)
                        {
                            position = target.TransformTakeAttack.position;
                        }

                        dis = Vector3.Distance(position, myTransform.position);
                        // Distance is measured to the mob's attack point and reduced by its
                        // radius. For example, distance 3, radius 1 and Range 2 give 2, which
                        // counts as a hit.
                        if( dis - target.MobModel.radius <= Range)
                        {
                            listHasAttacked.Add(target);

                            BattleEvent evetFacade = new BattleEvent(BattleEventEnum.BULLET_HIT, new object[]
                            {
                                target.transform,
                                ID
                            });
                            BattleFacade.GetInstance().DispatchEvent(evetFacade, FacadeCategoryEnum.Bullet);

                            BattleEvent evet = new BattleEvent(BattleEventEnum.ATTACK, new object[]
                            {
                                target.name,
                                Damage,
                                UnitFrom
                            });
                            BattleFacade.GetInstance().DispatchEvent(evet, listTargetCategory.ToArray());
                        }
                    }
                }
            }

            // The piercing loop overwrote position, so it is reset to the current target's attack
            // point before the movement step.
            position = Target.position;
            if(TargetMob != null && TargetMob.TransformTakeAttack != null)
            {
                position = TargetMob.TransformTakeAttack.position;
            }

            float range = Vector3.Distance(position, myTransform.position);
            // Arrival means the target is closer than one full step. For example, speed 10,
            // timeScale 1 and a turn length of 0.1 give a step of 1, so a distance of 0.8 counts
            // as arrival instead of overshooting.
            if (range < speed * timeScale * TurnManager.TIME_PERTURN)
            {
                // A direct strike needs the target to still have a mob controller, and only the
                // outbound leg deals it.
                if (BattleHelper.GetMobController(Target) != null && !AttackPath)
                {
                    //击中
                    if (state == 0)
                    {
                        BattleEvent evetFacade = new BattleEvent(BattleEventEnum.BULLET_HIT, new object[]
                        {
                            Target,
                            ID
                        });
                        BattleFacade.GetInstance().DispatchEvent(evetFacade, FacadeCategoryEnum.Bullet);

                        BattleEvent evet = new BattleEvent(BattleEventEnum.ATTACK, new object[]
                        {
                            Target.name,
                            Damage,
                            UnitFrom
                        });
                        BattleFacade.GetInstance().DispatchEvent(evet, listTargetCategory.ToArray());
                    }
                }

                if (state == 0)
                {
                    // Without a launcher there is nowhere to return, so the projectile ends at the
                    // target.
                    if (UnitFrom == null)
                    {
                        if (ActionInstance != null && ActionInstance.CastAbility != null)
                        {
                            ActionInstance = null;
                        }
                        Die();
                        return;
                    }

                    //触发撞击2打启回旋之法
                    myTransform.position = position;
                    state = 1;
                    Target = UnitFrom.transform;
                    TargetMob = BattleHelper.GetMobController(Target);

                    listHasAttacked.Clear();
                }
                else
                {
                    if(ActionInstance != null && ActionInstance.CastAbility != null)
                    {
                        ActionInstance = null;
                    }
                    Die();
                }
            }
            else
            {
                direction = position - myTransform.position;
                // The step length is speed times time scale times turn duration. The direction is
                // recomputed each turn, so the projectile follows a moving target.
                myTransform.position += direction.normalized * speed * timeScale * TurnManager.TIME_PERTURN;
                myTransform.rotation = Quaternion.LookRotation(direction);   // 子弹指向目标
            }
        }

        private void Die()
        {
            AbilityTrigger(true, BattleTriggerType.BulletDestroy, null);

            BattleManager.RemoveUnit(this);
            BattleFacade.GetInstance().RemoveObserverFromCategory(this, FacadeCategoryEnum.Bullet);

            if(this != null)
            {
                Destroy(gameObject);
            }
        }

        public override bool OnEvent(Observable<BattleEvent> notifier, BattleEvent evet)
        {
            if(evet.eventName == BattleEventEnum.BULLET_HIT)
            {
                if (ID != (string)evet.args[1])
                {
                    return true;
                }

                List<MobController> listTarget = new List<MobController>();
                listTarget.Add(BattleHelper.GetMobController(evet.args[0] as Transform));
                AbilityTrigger(false, BattleTriggerType.BulletHit, listTarget);
            }

            return true;
        }

        public override void SetOriginPosition(Vector3 orgPosition)
        {
            myTransform.position = orgPosition;
        }

        public override void SetTargetPosition(Vector3 targetPosition)
        {
            
        }
    }
}
