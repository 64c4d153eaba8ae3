/*
 * Clickable tower that becomes active when the battle's special-rule counter equals its position
 * among stun towers. When clicked, it stuns every current enemy and destroys itself two seconds
 * later. A DRAG event carrying this object's name counts as the click, but only while the tower is
 * active.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Destiny.Core;
using UnityEngine;

namespace Destiny.Game
{
    public class StunTowerClickController : BaseController
    {
        public GameObject effect;
        public Transform head;

        private int curIndex;
        private bool canClick;
        private bool hasClicked;

        private BattleStatus status;
        private BattleActionInstance instance;
        private const int StatusID = 11;

        /// <summary>
        /// The position is 1 plus the number of stun towers the container lists as items when this
        /// one wakes.
        /// </summary>
        void Awake()
        {
            curIndex = 1;
            name = "Item_" + Utils.getGUID();
            List<BaseController> list = UnitContainer.Instance.GetControllerFromCategory(FacadeCategoryEnum.Item, false, false, false, false);
            int count = list.Count;
            StunTowerClickController controller = null;
            for (int i = 0; i < count; i++)
            {
                controller = list[i] as StunTowerClickController;
                if (controller != null)
                {
                    curIndex++;
                }
            }
            instance = new BattleActionInstance();
        }

        void DoClick()
        {
            // Clearing canClick and setting hasClicked first means a repeated event cannot click
            // again.
            canClick = false;
            hasClicked = true;
            BattleCache.GetInstance().RuleCorrectCount++;
            List<BaseController> list = UnitContainer.Instance.GetControllerFromCategory(FacadeCategoryEnum.Enemy, false, false, false, false);
            int count = list.Count;
            MobController mControl;
            for (int i = 0; i < count; i++)
            {
                mControl = list[i] as MobController;

                // Creates a line effect for each enemy, stretched from head to the enemy's
                // TransformTakeAttack position.
                Transform tfEffect = EffectFactory.CreateEffect(BattleEffectShowType.Effect, transform.position, "Region1/Battle/Effect/C_26_shandian_", 0,  60, 1.0f, null, true);
                if (tfEffect != null)
                {
                    LineEffect lEffect = tfEffect.GetComponent<LineEffect>();
                    lEffect.Postion1 = null;
                    lEffect.Postion2 = null;
                    lEffect.VectorPosition1 = head.position;
                    Vector3 pos = mControl.TransformTakeAttack.position;
                    lEffect.VectorPosition2 = pos;
                    lEffect.Resize();
                }

                //眩晕
                status = StatusFactory.CreateStatus(StatusID, 60, null, null, mControl, 1, 0, instance.CastAbility.AbilityID, instance.CastAbility.StoneID, 1);
                BattleStatusHelper.AddStatus(instance, instance.CasterUnit, mControl, status, status.Duration);

            }
            StartCoroutine(ToDestroy());
        }

        IEnumerator ToDestroy()
        {
            yield return new WaitForSeconds(2.0f);
            Destroy(gameObject);
        }

        /// <summary>
        /// Each turn until the click, this checks whether the special-rule counter has reached
        /// curIndex. When it has, the tower is armed and its effect is shown; after the click,
        /// nothing happens.
        /// </summary>
        public override void Execute(int turn)
        {
            if (!hasClicked)
            {
                if (!canClick)
                {
                    if (BattleCache.GetInstance().SpecialRuleCount == curIndex)
                    {
                        canClick = true;
                        effect.SetActive(true);
                    }
                }
            }
        }

        public override bool OnEvent(Observable<BattleEvent> notifier, BattleEvent evet)
        {
            if (evet.eventName == BattleEventEnum.DRAG)
            {
                if (!canClick)
                {
                    return true;
                }

                if (!evet.args[2].Equals(name))
                {
                    return true;
                }
                DoClick();
            }

            return true;
        }

    }
}
