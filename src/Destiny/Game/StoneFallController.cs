/*
 * Rolling stone item that moves toward a destination each turn. It knocks back and damages each
 * target unit that comes within reach, at most once per unit. Init must be called after the target
 * categories are set, because it records the live units in listTargetCategory. The stone destroys
 * itself on arrival or when a story starts.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Destiny.Core;

namespace Destiny.Game
{
    class StoneFallController : BattleItemController
    {
        /// <summary>
        /// Time scale set by the executor (for example 0.1 in bullet time) and passed to the
        /// movement call.
        /// </summary>
        float timeScale;

        AnimatorEx animator;
        NavMeshAgentExtend nav;
        float speed;
        BattleDamage damage;
        bool isDying;
        Vector3 dest;
        List<MobController> listTarget;
        List<MobController> listCollided;
        BattleAbility ability;
        BattleActionInstance instance;

        protected override void AwakeInit()
        {
            base.AwakeInit();

            timeScale = 1;
 
            animator = GetComponentInChildren<AnimatorEx>();
            nav = GetComponent<NavMeshAgentExtend>();
        }

        public void Init(BattleAbility pAbility, BattleActionInstance pInstance, float pSpeed, Vector3 pDestPos)
        {
            ability = pAbility;
            instance = pInstance;
            speed = pSpeed;
            isDying = false;

            listTarget = new List<MobController>();
            listCollided = new List<MobController>();

            // The target list is recorded once, so units spawned later are never hit. Controllers
            // that are not MobController become null entries, which Trigger skips.
            List<BaseController> list = UnitContainer.Instance.GetControllerFromCategorys(listTargetCategory);
            list.ForEach(a =>
            {
                listTarget.Add(a as MobController);
            });
            dest = pDestPos;
        }

        public override void TimeScale(float t)
        {
            timeScale = t;
        }

        protected override void Do(int turn)
        {
            base.Do(turn);

            if (animator == null) return;
            // Stops further work on the turns between Destroy and the actual removal.
            if (isDying) return;

            if (GameControl.Instance.state == GameState.Story)
            {
                isDying = true;
                MonoBehaviour.Destroy(gameObject);
                return;
            }

            // Collisions are only checked while movement continues. On the turn Move reports no
            // movement, the stone is destroyed without a check.
            bool needMove = MobControllerHelper.Move(nav, dest, 0, speed, timeScale);
            if (needMove)
            {
                Trigger();
                animator.Play("Loop");
            }
            else
            {
                isDying = true;
                MonoBehaviour.Destroy(gameObject);
            }
        }

        void Trigger()
        {
            int count = listTarget.Count;
            for (int i = 0; i < count; i++)
            {
                if (listTarget[i] == null) continue;
                if (listCollided.Contains(listTarget[i])) continue;
                //碰撞到
                // 计算两点半径距离相减，得到实际距离
                if (Vector3.Distance(myTransform.position, listTarget[i].transform.position) - listTarget[i].MobModel.radius <= 2)
                {
                    // 如果当前怪物被推着走，继续穿透
                    if (listTarget[i].DriveOffVector != Vector3.zero)
                    {
                        // A unit already being pushed is skipped and not recorded, so it can still
                        // be hit later in the stone's path.
                        continue;
                    }

                    // Recording the unit here keeps it from being hit twice by the same stone.
                    listCollided.Add(listTarget[i]);

                    //目标以石块为中心向外弹开
                    Vector3 driveOffDirection = (listTarget[i].transform.position - myTransform.position).normalized;
                    // The knockback destination is 3 units beyond the target, along the line from
                    // the stone through the target, at speed 50.
                    listTarget[i].DriveOffVector = listTarget[i].transform.position + driveOffDirection * 3;
                    listTarget[i].DriveOffSpeed = 50;

                    //执行伤害
                    listTarget[i].GetHurtDamage(instance.damage);
                    // After the damage, the ability's drop trigger fires for this one target.
                    ability.Trigger(instance.CasterUnit, instance, BattleTriggerType.自身技能掉落激活, new List<MobController>() { listTarget[i] }, false);

                }
            }
        }

    }
}
