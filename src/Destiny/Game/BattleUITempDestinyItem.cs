/*
 * Animates a temporary destiny icon through a state sequence. SetData sets the icons and effect,
 * plays the entry animation and sets state 1. Update does nothing in state 1 until an outside call
 * to AnimFinish sets state 2 and fixes the travel direction. In state 2 the icon spins and moves
 * in world space toward destPos; on arrival it stops spinning, plays the drop animation and enters
 * state 3. When the drop clip has played through, state 4 asks TempDestinyControl to replace the
 * destiny data and destroys the object, and state 5 stops all further work.
 */
using System;
using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// 临时命运条目
    /// </summary>
    public class BattleUITempDestinyItem : MonoBehaviour
    {
        /// <summary>
        /// 边框
        /// </summary>
        public UISprite SpriteBorder;
        /// <summary>
        /// 图标
        /// </summary>
        public UISprite SpriteIcon;
        /// <summary>
        /// 移动速度
        /// </summary>
        public float MoveSpeed;
        /// <summary>
        /// 旋转速度
        /// </summary>
        public float RotateSpeed;
        /// <summary>
        /// 出现动画
        /// </summary>
        public Animator animMoveRight;
        /// <summary>
        /// 落下动画
        /// </summary>
        public Animator animMoveDown;
        /// <summary>
        /// 动画触发
        /// </summary>
        public AnimatorKeyTrigger keyTrigger;

        public GameObject GoEffectBuff;
        public GameObject GoEffectDebuff;

        /// <summary>
        /// 状态
        /// </summary>
        private int state;

        private Vector3 destPos;
        /// <summary>
        /// 位置
        /// </summary>
        private Transform myTransform;

        /// <summary>
        /// The unit direction is worked out once in AnimFinish, so the icon travels in a straight
        /// line from where the entry animation left it.
        /// </summary>
        private Vector3 dir;

        public void SetData(DestinyData destinyData, Vector3 pos)
        {
            // The frame sprite uses the destiny's Index plus one, so Index 0 gives "skillFrame_1".
            UIHelper.SetIcon(SpriteBorder, string.Format("skillFrame_{0}", destinyData.Index + 1), string.Empty, 0, 0);
            UIHelper.SetIcon(SpriteIcon, destinyData.Icon, "skill_00", 0, 0);

            myTransform = transform;
            state = 1;
            destPos = pos;
            // 播放出场动画
            animMoveRight.Play("TempDestinyOut_In",0,0f);
            this.animMoveDown.enabled = false;

            // Only the Buff temp type lights the buff effect; every other type lights the debuff
            // effect.
            StoneTempType type = destinyData.Data.TempType;
            if (type == StoneTempType.Buff)
            {
                this.GoEffectBuff.SetActive(true);
            }
            else
            {
                this.GoEffectDebuff.SetActive(true);
            }
        }

		protected void Update()
        {
            if (state >= 5)
                return;

            switch (state)
            {
                case 2:// 移动中
                    Rotate();
                    this.Move();
                    break;
                case 3:// 动画结束
                    AnimatorStateInfo downInfo = animMoveDown.GetCurrentAnimatorStateInfo(0);
                    // A normalizedTime of 1 or more means the drop clip has played through once.
                    if (downInfo.IsName("TempDestiny_Down") && downInfo.normalizedTime >= 1f)
                        AnimDownFinish();
                    break;
                case 4:
                    // 完成
                    TempDestinyControl.Instance.ReplaceDestinyData();
                    GameObject.Destroy(this.gameObject);

                    // State 5 makes the early return at the top of Update skip everything, so
                    // ReplaceDestinyData runs only once.
                    state = 5;
                    break;
            }
        }

        /// <summary>
        /// 移动
        /// </summary>
        private void Move()
        {
            float max = MoveSpeed * Time.deltaTime;
            Vector3 d = dir * max;

            // When this frame's step would reach or pass the target, the icon snaps onto it; for
            // example a step of 4 at a distance of 3 lands exactly on destPos.
            float distance = Vector3.Distance(myTransform.position, destPos);
            // 最后一步
            if (max >= distance)
            {
                myTransform.position = destPos;
                state = 3;

                // Clears the spin built up by Rotate so the drop animation starts with no
                // rotation.
                myTransform.localEulerAngles = Vector3.zero;
                this.animMoveDown.enabled = true;
                animMoveDown.Play("TempDestiny_Down", 0, 0f);
            }
            else
            {
                myTransform.position += d;
            }
        }

        private void Rotate()
        {
            myTransform.Rotate(new Vector3(0, 0, RotateSpeed * Time.deltaTime));
        }

        /// <summary>
        /// Movement starts only after this call; the direction is taken from the position at this
        /// moment.
        /// </summary>
        public void AnimFinish()
        {
            state = 2;
            dir = (destPos - myTransform.position).normalized;

            this.animMoveRight.enabled = false;
        }

        public void AnimDownFinish()
        {
            state = 4;
            this.animMoveDown.enabled = false;
        }
    }
}
