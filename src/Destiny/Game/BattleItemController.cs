/*
 * A base for battle units driven once per turn, where Execute dispatches on excuteState: 1 runs
 * Do, 2 runs Land, 3 runs Summon, and 0 does nothing. A summoned item is placed at height 8 by
 * SetSummonPos, lowered by Land until it reaches the ground, and then held by Summon for
 * DestDuration turns. After that wait it switches to state 1, its colliders are re-enabled, and
 * DeadDuration becomes its lifetime. In state 1, Do counts that lifetime down and calls Die, which
 * removes the unit from BattleManager and destroys its object. Subclasses extend AwakeInit and Do,
 * and override SetColorAlpha.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using Destiny.Framework;

namespace Destiny.Game
{
    public class BattleItemController : BaseController
    {
        public int MapIndex;
        protected bool canDo;
        /// <summary>
        /// Execute has no case for other values such as -1, which Do and ArtilleryController
        /// assign, so an item in such a state stops acting altogether.
        /// </summary>
        int excuteState; // 0死, 1正常执行, 2起飞状态, 3等待状态
        protected List<string> listParams;
        protected List<string> listParams2;
        protected Transform myTransform;
        /// <summary>
        /// This is the turn on which landing finished, and Summon measures its wait from it.
        /// </summary>
        int landStartWaitTurn=0;
        /// <summary>
        /// In state 3 this is the wait length in turns, and after Summon it holds the remaining
        /// lifetime, with zero meaning no time limit in Do.
        /// </summary>
        public int DestDuration = 0;
        public int CurDuration = 0;
        public int DeadDuration;

        BoxCollider[] boxCollider;

        public bool SummonDestroy = false;

        #region Mono
        void Awake()
        {
            AwakeInit();
        }

        protected virtual void AwakeInit()
        {
            // Each item gets a unique name, which ClickBaseController compares against drag event
            // arguments to tell which item was touched.
            name = Utils.getGUID();
            myTransform = transform;
            excuteState = 1;
            // Only the BoxColliders on this object itself are gathered, and only once at Awake.
            boxCollider = GetComponents<BoxCollider>();
        }
        #endregion

        #region 初始化参数接口
        // 初始化其他各个参数
        public virtual void SetParams(string strPara, string strPara2)
        {
            listParams = new List<string>();
            // Split keeps empty entries, so "a||b" gives three items and an empty string gives one
            // empty item.
            string[] strs = strPara.Split(new char[] { '|' });
            int length = strs.Length;
            for (int i = 0; i < length; i++)
            {
                listParams.Add(strs[i]);
            }

            listParams2 = new List<string>();
            strs = strPara2.Split(new char[] { '|' });
            length = strs.Length;
            for (int i = 0; i < length; i++)
            {
                listParams2.Add(strs[i]);
            }
        }
        #endregion
        void EnableCollider(bool enabled)
        {
            if (boxCollider != null)
            {
                int length = boxCollider.Length;
                for (int i = 0; i < length; i++)
                {
                    boxCollider[i].enabled = enabled;
                }
            }
        }
        #region Execute & Do
        // 每turn执行。
        public override void Execute(int turn)
        {
            switch (excuteState)
            {
                case 0:
                    break;
                case 2:
                    Land(turn);
                    break;
                case 3:
                    Summon(turn);
                    break;
                case 1:
                    Do(turn);
                    break;
            }
        }

        public void SetExecuteState(int pState)
        {
            excuteState = pState;
            // Any state other than 1 turns the colliders off, and only Summon's transition back to
            // state 1 turns them on again.
            if (excuteState != 1)
            {
                EnableCollider(false);
            }
            if (excuteState == 0)
            {
                // State 0 also fades the item to half alpha through the subclass hook.
                SetColorAlpha(0.5f);
            }
        }

        void Summon(int turn)
        {
            CurDuration++;

            // For example, landing on turn 100 with DestDuration 50 activates the item on turn
            // 150, while CurDuration counts up during the wait.
            if (turn - landStartWaitTurn >= DestDuration)
            {
                excuteState = 1;
                // The wait length is replaced by the lifetime, so Do now counts CurDuration down
                // from DeadDuration.
                DestDuration = DeadDuration;
                CurDuration = DestDuration;
                EnableCollider(true);
            }
        }
        void Land(int turn)
        {
            Vector3 pos = myTransform.position;
            // From the summon height of 8 this takes five turns: 6.3335, 4.667, 3.0005, 1.334, and
            // then a negative value that is clamped to 0.
            pos.y -= 1.6665001f;
            if (pos.y <= 0)
            {
                pos.y = 0;
                excuteState = 3;
                landStartWaitTurn = turn;
                CurDuration = 0;
            }
            myTransform.position = pos;
        }

        /// <summary>
        /// 开局设定为不可用状态 飞机
        /// </summary>
        public void SetSummonPos()
        {
            excuteState = 2;
            Vector3 pos = myTransform.position;
            // This is the starting height that Land descends from.
            pos.y = 8;
            myTransform.position = pos;
            SetColorAlpha(1);
        }

        public void DragEnd()
        {
            if (SummonDestroy)
                Die();
            else
            {
                // The drop position is recorded before the mode check, so it is stored in every
                // mode, although only single-player saves the record.
                Destiny2Manager.BattleRecordTemp.ArrPara.Vec = myTransform.position;
                if (LocalCache.BattleMode == BattleModeEnum.SinglePlayer)
                {
                    Destiny2Manager.SaveRecord();
                }

                if (LocalCache.BattleMode == BattleModeEnum.Multiple)
                {
                    Die();
                }
                else
                {
                    // Outside multiplayer the item is lifted again to replay the landing, and the
                    // ability is reported as finished for the current index.
                    SetSummonPos();
                    GameEvent e = new GameEvent();
                    e.addArgs(Destiny2Manager.CurUseIndex);
                    ClientNotifier.GetInstance().Notify<Destiny2Control>(GameLogType.DestinyAbilityFinish, e);
                }
            }
        }

        public void Die()
        {
            BattleManager.RemoveUnit(this, false, true);
            DestroyImmediate(gameObject);
        }

        public void Drag(int index, int count, Vector3 vec)
        {
            // Spreads count items 2 units apart around vec.x. With count 4,
            // index 0..3 gives offsets -3, -1, 1, 3.
            vec.x += 2 * index - (count - 1);
            myTransform.position = vec;
        }

        protected virtual void SetColorAlpha(float alpha)
        {
        }

        protected virtual void Do(int turn)
        {
            // Only a positive DestDuration gives a lifetime, and with zero the item lives until it
            // is removed some other way.
            if (DestDuration > 0)
            {
                CurDuration--;
                if (CurDuration <= 0)
                {
                    CurDuration = 0;
                    excuteState = -1; // 执行完毕
                    Die();
                }


            }
        }

        public void SetMyCategory(FacadeCategoryEnum category)
        {
            // Category is assigned before SetCategory runs so that the call sees the new value.
            Category = category;
            SetCategory();
        }
        #endregion
    }
}
