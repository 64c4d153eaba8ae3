/*
 * Makes a follower NPC trail a followed transform and show timed speech bubbles. SetSource
 * supplies the target and the talk data, and until it is called Move does nothing. Each turn the
 * follower first jumps onto its target if it is more than 5 units away, then walks by nav until
 * within 3 units. Talk lines are split by trigger type into wanted and normal lists. Update fires
 * a bubble whenever the shared LocalCache.FollowerBubbleTime timer reaches cdTime, picking the
 * wanted line while a wanted unit exists and a normal line otherwise.
 */
namespace Destiny.Game
{
    using UnityEngine;
    using System.Collections.Generic;
    using Destiny.Framework;

    public class NPCFollowerController : MobController
    {
        /// <summary>
        /// Bubble interval in seconds, used until SetSource runs and whenever the source's TalkCD
        /// is 0.
        /// </summary>
        private const float defaultTime = 120f;

        #region 变量

        private float cdTime;
        /// <summary>
        /// Wanted talk is picked once in GetTalk and kept. Normal talk is picked again after each
        /// time it is shown.
        /// </summary>
        private int wantedTalkIndex;
        private List<string> wantedTalk;
        private string curWantedTalk;

        private int normalTalkIndex;
        private List<string> normalTalk;
        private string curNormalTalk;

        private Transform followedTransform;
        private FollowerSource followerSource;

        #endregion

        private void Awake()
        {
            this.AwakeInit();

            // Update can run before SetSource. The current talk strings are still null then, so
            // CreateBubble returns without showing anything.
            this.cdTime = defaultTime;
            this.wantedTalk = new List<string>();
            this.normalTalk = new List<string>();
        }

        /// <summary>
        /// Must be called before the follower moves or talks. A TalkCD of 0 falls back to 120
        /// seconds.
        /// </summary>
        public void SetSource(int followerID,Transform followed)
        {
            this.followedTransform = followed;
            this.followerSource = SourceCache<FollowerSource>.GetSource(followerID);
            this.cdTime = this.followerSource.TalkCD;
            if (this.cdTime == 0)
            {
                this.cdTime = defaultTime;
            }
            this.GetTalk();
        }

        protected override void Move()
        {
            // No target has been set yet, so the follower stays where it is.
            if (this.followedTransform == null)
            {
                return;
            }
            this.MoveImmediately();
            this.MoveByCurMoveDir();

        }

        /// <summary>
        /// If the target is more than 5 units away, the object is switched off, placed on the
        /// target and switched back on instead of walking there.
        /// </summary>
        private void MoveImmediately()
        {
            float distance = Vector3.Distance(this.followedTransform.position, this.myTransform.position);
            if (distance > 5.0f)
            {
                this.gameObject.SetActive(false);
                this.myTransform.position = this.followedTransform.position;
                this.gameObject.SetActive(true);
            }
        }

        protected override void MoveByCurMoveDir()
        {
            // The nav walks toward the target and stops 3 units short at speed 8. The animation
            // state follows whether nav is still moving.
            this.nav.SetVector(this.followedTransform.position, true, true);
            this.nav.stopDistance = 3.0f;
            this.nav.speed = 8;
            this.nav.DoMove(TurnManager.TIME_PERTURN * this.timeScale, false);
            if (this.nav.isMoving)
            {
                this.State = MobActionState.Walk;
            }
            else
            {
                this.State = MobActionState.Idle;
            }
        }

        /// <summary>
        /// The timer is kept in LocalCache.FollowerBubbleTime, not in this object, and is cleared
        /// to 0 after each bubble. With the default cdTime a bubble comes about every 120 seconds.
        /// </summary>
        private void Update()
        {
            LocalCache.FollowerBubbleTime += Time.deltaTime;
            if (LocalCache.FollowerBubbleTime >= this.cdTime)
            {
                if (WantedControl.HasWantedUnit)
                {
                    this.ShowWantedTalk();
                }
                else
                {
                    this.ShowNormalTalk();
                }
                LocalCache.FollowerBubbleTime = 0;
            }
        }

        private void ShowWantedTalk()
        {
            this.CreateBubble(this.curWantedTalk);
        }

        /// <summary>
        /// Shows the current normal line and then draws the next one, so repeated bubbles can vary.
        /// The wanted line stays fixed.
        /// </summary>
        private void ShowNormalTalk()
        {
            this.CreateBubble(this.curNormalTalk);
            this.GetNormalTalkIndex();
        }

        private void CreateBubble(string talk)
        {
            // Empty lists leave the current talk empty, so no bubble is made.
            if (string.IsNullOrEmpty(talk))
            {
                return;
            }
            Transform tran = DialogueFactory.CreateDialogue(DialogType.Bubble, this, talk, 0, this.myTransform.position, 30, false);
            BubbleDialogueControl diagCtrl = tran.GetComponent<BubbleDialogueControl>();
            // The bubble shows for 4 seconds and needs no click to close.
            diagCtrl.ShowTime = 4f;
            diagCtrl.SetNeedClick(false);
            diagCtrl.SameNext = false;
        }

        private void GetTalk()
        {
            int index = 0;
            int count = this.followerSource.TalkList.Count;
            for (; index < count; index++)
            {
                // Entries with empty text are skipped. Trigger types other than the two shown here
                // are ignored.
                if (string.IsNullOrEmpty(this.followerSource.TalkList[index].Talk))
                {
                    continue;
                }
                switch (this.followerSource.TalkList[index].TriggerType)
                {
                    case FollowerTriggerType.EnterTownHasWanted:
                        this.wantedTalk.Add(this.followerSource.TalkList[index].Talk);
                        break;
                    case FollowerTriggerType.Random:
                        this.normalTalk.Add(this.followerSource.TalkList[index].Talk);
                        break;
                    default:
                        break;
                }
            }
            this.GetWantedTalkIndex();
            this.GetNormalTalkIndex();
        }

        private void GetWantedTalkIndex()
        {
            // Random.Range with int bounds excludes the upper bound, so for 3 lines the index is 0
            // to 2. For an empty list it returns 0, which GetWantedTalk turns into an empty
            // string.
            this.wantedTalkIndex = Random.Range(0, this.wantedTalk.Count);
            if (this.wantedTalkIndex >= this.wantedTalk.Count)
            {
                this.wantedTalkIndex = 0;
            }
            this.GetWantedTalk();
        }

        private void GetWantedTalk()
        {
            if (this.wantedTalkIndex >= this.wantedTalk.Count)
            {
                this.curWantedTalk = string.Empty;
            }
            else
            {
                this.curWantedTalk = this.wantedTalk[this.wantedTalkIndex];
            }
        }

        private void GetNormalTalkIndex()
        {
            // Same selection as for wanted talk: an empty normal list leaves curNormalTalk empty.
            this.normalTalkIndex = Random.Range(0, this.normalTalk.Count);
            if (this.normalTalkIndex >= this.normalTalk.Count)
            {
                this.normalTalkIndex = 0;
            }
            this.GetNormalTalk();
        }

        private void GetNormalTalk()
        {
            if (this.normalTalkIndex >= this.normalTalk.Count)
            {
                this.curNormalTalk = string.Empty;
            }
            else
            {
                this.curNormalTalk = this.normalTalk[this.normalTalkIndex];
            }
        }
    }
}
