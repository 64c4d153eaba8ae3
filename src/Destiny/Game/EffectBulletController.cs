/*
 * Runs an area effect whose sphere trigger applies an ability hit to each unit of a targeted
 * category that it touches. SetData recenters the object, sets the radius from the given range,
 * clears the hit record and disables the collider. FixedUpdate enables the collider only after the
 * collider's transform has left that recorded local start position. OnTriggerStay then handles
 * each collider once per SetData, calling the cast ability with BulletHit for units whose category
 * is targeted.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace Destiny.Game
{
    /// <summary>
    /// 溅射法术等
    /// </summary>
    [RequireComponent(typeof(ParticleSystem))]
    public class EffectBulletController : MonoBehaviour
    {
        private List<FacadeCategoryEnum> listTargetCategory;
        private BattleActionInstance _instance;

        public float colliderRangeRate;

        public SphereCollider sphereCollider;
        private Vector3 startPos;

        private List<Collider> hitList = new List<Collider>();

        public void SetData(List<FacadeCategoryEnum> enemyTypes, BattleActionInstance instance, float range)
        {
            transform.localPosition = Vector3.zero;
            startPos = transform.localPosition;

            sphereCollider.enabled = false;

            hitList.Clear();
            listTargetCategory = enemyTypes;
            _instance = instance;
            // The radius scales the ability range by the inspector-set rate. For example, range 4
            // at rate 0.5 gives 2.
            sphereCollider.radius = range * colliderRangeRate;
        }

        private void FixedUpdate()
        {
            if (!sphereCollider.enabled)
            {
                // Nothing can be hit until the collider's transform moves off the recorded start.
                if (!startPos.Equals(sphereCollider.transform.localPosition))
                {
                    sphereCollider.enabled = true;
                }
            }
        }

        private void OnDisable()
        {
            // Disabling on deactivation means a reused object starts with its collider off until
            // SetData and movement enable it again.
            sphereCollider.enabled = false;
        }

        void OnTriggerStay(Collider collider)
        {
            if (hitList.Contains(collider))
            {
                return;
            }

            var control = collider.gameObject.GetComponent<BaseController>();

            if (control != null)
            {
                if (listTargetCategory.Contains(control.Category))
                {
                    hitList.Add(collider);
                    if (_instance != null && _instance.CastAbility != null)
                    {
                        List<MobController> listTarget = new List<MobController>();
                        listTarget.Add(control.GetComponent<MobController>());
                        _instance.CastAbility.Trigger(_instance.CasterUnit, _instance, BattleTriggerType.BulletHit, listTarget);
                    }
                }
                else
                {
                    // Colliders that are not targets, or have no controller, are recorded too.
                    // Later stay callbacks then skip them without repeating the lookups.
                    hitList.Add(collider);
                }
            }
            else
            {
                hitList.Add(collider);
            }
        }
    }
}
