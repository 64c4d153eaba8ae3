/*
 * Plays a random animation from a list for an NPC in story scenes, switching to another random one
 * after an interval between 3 and 10 seconds. Awake names the unit and sets the first interval,
 * and Update counts time until it is due. InitActionList must supply the list before the first
 * interval runs out, since ChangeAction indexes into it.
 */
using System;
using UnityEngine;
using Destiny.Framework;

namespace Destiny.Game
{
    public class StoryNPCController : MobController
    {
        private string[] actions;
        private float curTime = 0;
        private float changeTime;
        private string curActionName;

        private void Awake()
        {
            this.name = Utils.getGUID();
            this.AwakeInit();
            ChangeTurnData();
        }

        /// <summary>
        /// 传入经编辑器保存好的Action字符串
        /// </summary>
        /// <param name="strAction"></param>
        public void InitActionList(string strAction)
        {
            
            // For example "idle;wave" becomes two action names.
            actions = strAction.Split(';');
            this.lastState = this.State;
            this.State = MobActionState.Default;
            this.ChangeAction();
        }

        private void Update()
        {
            curTime += Time.deltaTime;
            if (curTime >= changeTime)
            {
                ChangeAction();
                ChangeTurnData();
            }
        }

        private void ChangeAction()
        {
            int actionIndex = MathHelper.GetRandom(0, actions.Length - 1);
            curActionName = actions[actionIndex];
            animator.Play(curActionName);

        }

        private void ChangeTurnData()
        {
            curTime = 0;
            changeTime = MathHelper.GetRandom(3f, 10f);
        }

        /// <summary>
        /// Overrides the base PlayAnim so only the shadow position is updated; animation changes
        /// come from ChangeAction instead.
        /// </summary>
        protected override void PlayAnim()
        {
            SetShadowPos();
        }

    }
}
