/*
 * Plays a list of dialogue steps in a left or right speech bubble. Do stores the list and starts
 * at step 0. GetData parses the current step and, for position type 0, finds the speaking unit.
 * DoStep hides the previous bubble and fills the chosen one, and AnimatorFinish types the text out
 * with DoNext as the completion callback. DoNext asks OnDialogueCallback, passing the story index
 * paired with the current step, whether to stop; if not, it advances and repeats. Finish clears
 * both lists and hides the bubble.
 */
using System.Collections;
using System.Collections.Generic;
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// 剧情对白
    /// </summary>
    public class TalkControl : MonoBehaviour
    {
        /// <summary>
        /// Returning true ends the dialogue; DoNext passes only the story index, so toIndex keeps
        /// its default of -1.
        /// </summary>
        public delegate bool DialogueDelegate(int curStoryIndex, int toIndex = -1);
        public DialogueDelegate OnDialogueCallback;

        public TalkItem TalkLeft;
        public TalkItem TalkRight;

        public Animator AnimatorLeft;
        public Animator AnimatorRight;

        /// <summary>
        /// The collider is enabled while a line is being shown and disabled again in DoNext.
        /// </summary>
        private Collider boxCollider;
        /// <summary>
        /// Portrait cache keyed by mob ID; Finish does not clear it, so portraits persist across
        /// dialogues on this component.
        /// </summary>
        private Dictionary<int, Texture> dicTexture;
        /// <summary>
        /// Parallel to listDialogue: DoNext reads the entry at the same index as the current step,
        /// so it needs an entry for every step reached.
        /// </summary>
        public List<int> listStoryIndex;
        List<Step> listDialogue;
        private int curIndex; //保存当前对白的索引    

        private TextShowComponent txtComponent;

        private TalkItem curTalkItem;
        Animator curAnimator;

        private Step curStep;
        private int mobID;
        private string content;
        private int nameColor;
        private int positionType;
        private string unitTag;
        /// <summary>
        /// A value of -1 means no line has been shown yet, so the first line always counts as a
        /// change of side.
        /// </summary>
        private int lastPositionType;
        private MobController lastMob;
        private MobController curMob;

        private bool isAnimating = false; //是否在播放动画

        void Awake()
        {
            // The object needs a BoxCollider, since it is disabled straight away;
            // TextShowComponent is optional and null-checked later.
            boxCollider = GetComponent<BoxCollider>();
            txtComponent = GetComponent<TextShowComponent>();
            listStoryIndex = new List<int>();
            boxCollider.enabled = false;
            dicTexture = new Dictionary<int, Texture>();

            listDialogue = new List<Step>();
            lastPositionType = -1;
            lastMob = null;
            curAnimator = null;
            isAnimating = false;
        }

        /// <summary>
        /// A null list is ignored; a non-null list must hold at least one step, because GetData
        /// reads index 0.
        /// </summary>
        public void Do(List<Step> list)
        {
            listDialogue = list;
            if (listDialogue != null)
            {
                curIndex = 0;
                GetData();
                DoStep();
            }
        }

        private void GetData()
        {
            curStep = listDialogue[curIndex];
            // int.Parse throws on a missing or non-numeric first entry, whereas the other fields
            // fall back to defaults.
            mobID = int.Parse(curStep.ListData[0]);
            content = curStep.ListData[1];
            positionType = LinqHelper.GetInt(curStep.ListData, 3, 0);
            nameColor = LinqHelper.GetInt(curStep.ListData, 4,0);
            unitTag = LinqHelper.GetString(curStep.ListData, 5, string.Empty);

            // Cleared so a speaker found for an earlier line is never reused when this line's
            // lookup fails or is skipped.
            curMob = null;

            if (positionType == 0)
            {
                GetMob();
            }
        }

        private void GetMob()
        {
            List<MobController> list = null;
            // 优先按tag查找怪物
            if (unitTag == string.Empty)
            {
                list = UnitContainer.Instance.GetControllerByMobID(mobID);
            }
            else
            {
                list = UnitContainer.Instance.GetControllerByTag(unitTag);
            }

            if (list != null && list.Count > 0)
            {
                curMob = list[0];
            }
        }

        private void DoStep()
        {
            if (curTalkItem != null)
            {
                curTalkItem.lblContent.text = string.Empty;
                curTalkItem.gameObject.SetActive(false);
            }
            curTalkItem = null;

            // Index 2 defaults to "0"; any other value hides the speaker's name, which TalkItem
            // then shows as "？？？？".
            string voice = LinqHelper.GetString(curStep.ListData, 2, "0");
            bool hideName = voice == "0" ? false : true;

            if (positionType == 0)//在怪物身上
            {
                if (curMob != null)//此怪物存在
                {
                    lastMob = curMob;
                    //获取Mob头像
                    Texture tex;
                    // A portrait is loaded only the first time a mob ID speaks and is read from
                    // the cache afterwards.
                    if (dicTexture.ContainsKey(mobID))
                    {
                        tex = dicTexture[mobID];
                    }
                    else
                    {
                        var path = UIHelper.GetImgString(mobID);
                        var t = TextureLoadManager.GetTexture(path);
                        tex = t;
                        dicTexture.Add(mobID, t);
                    }

                    //获取mob头顶3D坐标转化为UI坐标
                    Vector3 uiVec = BattleUIHelper.GetUIPosByWorld(curMob.roleHpFloatUp.head.position);

                    // A head at or left of UI x 0 uses the left bubble, so x -0.3 goes left and x
                    // 0.5 goes right.
                    if (uiVec.x <= 0)
                    {
                        curTalkItem = TalkLeft;
                        curAnimator = AnimatorLeft;
                    }
                    else
                    {
                        curTalkItem = TalkRight;
                        curAnimator = AnimatorRight;
                    }
                    curTalkItem.SetData(curMob, uiVec, content, tex, hideName, positionType, 0, nameColor);
                }
                else
                {
                    //该Mob不存在，继续下一对白
                    DoNext();
                    return;
                }
            }
            else
            {
                // Fixed slots alternate sides, so position type 2 uses the right bubble and 3 the
                // left; TalkItem also derives the vertical slot from this value.
                if (positionType % 2 == 0)
                {
                    curTalkItem = TalkRight;
                    curAnimator = AnimatorRight;
                }
                else
                {
                    curTalkItem = TalkLeft;
                    curAnimator = AnimatorLeft;
                }
                // No unit or portrait is passed, only mobID, which TalkItem uses to look up the
                // name.
                curTalkItem.SetData(null, Vector3.zero, content, null, hideName, positionType, mobID, nameColor);
            }

            AnimatorFinish();
        }

        /// <summary>
        /// Marks an animation as running for 0.2 seconds, then shows the text.
        /// </summary>
        IEnumerator AfterBeginAnimator()
        {
            isAnimating = true;
            yield return new WaitForSeconds(0.2f);
            AnimatorFinish();
            isAnimating = false;
        }

        IEnumerator AfterEndAnimator()
        {
            isAnimating = true;
            yield return new WaitForSeconds(0.2f);
            DoStep();
            isAnimating = false;
        }

        /// <summary>
        /// Waits until no animation is flagged, stops every coroutine on this component, then
        /// restarts the dialogue from its first step.
        /// </summary>
        IEnumerator Waiting()
        {
            while (isAnimating)
            {
                yield return null;
            }
            StopAllCoroutines();
            curIndex = 0;
            GetData();
            DoStep();
        }
        

        private void AnimatorFinish()
        {
            //播放动画完成后打字机字体效果显示对白
            boxCollider.enabled = true;
            if (txtComponent != null)
            {
                // Text is typed into the active bubble's label; when it finishes, DoNext runs to
                // move on.
                txtComponent.SetText(content, curTalkItem.lblContent, true, true);
                txtComponent.OnShowCompleted = DoNext;
            }
        }

        /// <summary>
        /// 点击下一对白
        /// </summary>
        protected void DoNext()
        {
            // Stays off until AnimatorFinish enables it for the next line.
            boxCollider.enabled = false;
            if (OnDialogueCallback != null)
            {
                bool end = OnDialogueCallback(listStoryIndex[curIndex]);
                if (end)
                   Finish(); 
                else
                {
                    // The callback must return true by the last step, since GetData then reads
                    // listDialogue at the new index.
                    curIndex++; //索引加1
                    GetData();

                    // When the side changes, lastPositionType is updated, and DoStep runs whether
                    // or not an animator has already been chosen.
                    if (lastPositionType != positionType || (positionType == 0 && lastMob != curMob))//前后左右任意变化。需要重新播放收回
                    {
                        lastPositionType = positionType;
                        DoStep();
                    }
                    else
                    {
                        DoStep();
                    }
                }
            }
            else
            {
                Finish();
            }
        }

        /// <summary>
        /// 对白结束
        /// </summary>
        protected virtual void Finish()
        {
            if (listDialogue != null)
            {
                // Do keeps the caller's list reference, so clearing it here empties the caller's
                // list as well.
                listDialogue.Clear();
            }
            if (listStoryIndex != null)
            {
                listStoryIndex.Clear();
            }
            if (curAnimator != null)
            {
                curAnimator = null;
            }
            // Reset so the next dialogue treats its first line as a change of side and speaker.
            lastPositionType = -1;
            lastMob = null;
                              
            if (curTalkItem != null)
            {
                curTalkItem.lblContent.text = string.Empty;
                curTalkItem.gameObject.SetActive(false);
            }
            isAnimating = false;

        }

        /// <summary>
        /// Hides the bubble 0.2 seconds after starting, with the animation flag set during the
        /// wait.
        /// </summary>
        IEnumerator WaitAnimatorEnd()
        {
            isAnimating = true;
            yield return new WaitForSeconds(0.2f);

            if (curTalkItem != null)
            {
                curTalkItem.lblContent.text = string.Empty;
                curTalkItem.gameObject.SetActive(false);
            }
            isAnimating = false;
        }
    }
}
