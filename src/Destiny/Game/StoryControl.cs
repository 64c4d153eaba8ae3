using System;
using System.Collections.Generic;
using System.Reflection;
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// One story (a list of steps) played by StoryManager. A step whose type names a class with
    /// Do(StoryControl) runs here; the other Mob_, Camera_ and dialogue steps are handed to the
    /// unit, camera or dialogue that asks for them, which reports back through StepFinish.
    /// </summary>
    public class StoryControl
    {
        // The Do(StoryControl) method of each step type, or null where the type has no class.
        static readonly Dictionary<StepType, MethodInfo> stepActions = new Dictionary<StepType, MethodInfo>();

        public List<Step> listDialogue;
        public int curIndex;
        public Step curStep;
        public bool isFinish;
        public bool DynamicStory;
        public bool ChangeMapStory;
        public bool CanJump = true;
        public bool AutoJump;
        public bool JumpJustnow;
        public Action OnStoryFinish;

        int storyIndex;
        Action<int> onChangeState;
        // The step already started or handed out, so it is not started twice.
        int doneIndex = -1;
        readonly List<MobController> stepMobs = new List<MobController>();
        float waitUntil;

        public void init(List<Step> steps, int index, Action<int> changeState)
        {
            listDialogue = steps;
            storyIndex = index;
            onChangeState = changeState;
            isFinish = false;
            ToStep(0);
        }

        public void SetDialogues(int index, List<Step> steps, Action<int> changeState)
        {
            init(steps, index, changeState);
            // Started in story state, the new story is the one played.
            if (!ChangeMapStory)
            {
                changeState(index);
            }
        }

        /// <summary>
        /// Makes the step at index the current one; past the last step the story is finished.
        /// </summary>
        public void ToStep(int index)
        {
            curIndex = index;
            doneIndex = -1;
            stepMobs.Clear();
            if (listDialogue == null || index >= listDialogue.Count)
            {
                curStep = null;
                Finish();
                return;
            }
            curStep = listDialogue[index];
        }

        /// <summary>
        /// Starts the next step while the current one goes on (a step with WithNext).
        /// </summary>
        public void Next()
        {
            ToStep(curIndex + 1);
        }

        /// <summary>
        /// Leaves the current step unplayed and moves to the next (skip).
        /// </summary>
        public void JumpToNextStep()
        {
            if (!isFinish)
            {
                ToStep(curIndex + 1);
            }
        }

        /// <summary>
        /// Ends step index. A step several units play ends with the last of them (false before);
        /// the current step's end moves the story to toIndex, or to the next step.
        /// </summary>
        public bool StepFinish(int index, int toIndex = -1, bool jump = false)
        {
            if (isFinish)
            {
                return false;
            }
            var counts = StoryManager.Instance.DicWithNextCount;
            if (counts.ContainsKey(index))
            {
                counts[index]--;
                if (counts[index] > 0)
                {
                    return false;
                }
                counts.Remove(index);
            }
            if (index == curIndex)
            {
                ToStep(toIndex >= 0 ? toIndex : curIndex + 1);
            }
            return true;
        }

        /// <summary>
        /// Starts the current step once, if it is one this control runs itself.
        /// </summary>
        public void Do()
        {
            if (isFinish || curStep == null || doneIndex == curIndex)
            {
                return;
            }
            if (CheckHasNormalStep())
            {
                ChangeStateToNormal();
            }
            MethodInfo action = GetStepAction(curStep.Type);
            string name = curStep.Type.ToString();
            if (action == null && (name.StartsWith("Mob_") || name.StartsWith("Camera_") || name.StartsWith("Dialogue_")))
            {
                return;
            }
            doneIndex = curIndex;
            if (action != null)
            {
                action.Invoke(null, new object[] { this });
            }
            else if (curStep.Type == StepType.Global_WaitSeconds)
            {
                waitUntil = Time.time + LinqHelper.GetFloat(curStep.ListData, 0, 0f);
            }
            else
            {
                // No code plays this step type: it ends at once.
                StepFinish(curIndex);
            }
        }

        public void DoPerFrame()
        {
            if (!isFinish && curStep != null && doneIndex == curIndex && curStep.Type == StepType.Global_WaitSeconds && Time.time >= waitUntil)
            {
                StepFinish(curIndex);
            }
        }

        /// <summary>
        /// Gives the mob the current step, if the step is one for it.
        /// </summary>
        public void DoFromMob(MobController mob)
        {
            Step step = GetStepFromMob(mob);
            if (step != null)
            {
                mob.curStep = step;
            }
        }

        /// <summary>
        /// The current unit step when it names this mob (by mob id and tag, or by category when
        /// both are empty) and the mob has not had it; the mob ends it through OnStepCallback.
        /// </summary>
        public Step GetStepFromMob(MobController mob)
        {
            if (isFinish || curStep == null || GetStepAction(curStep.Type) != null || !curStep.Type.ToString().StartsWith("Mob_") || stepMobs.Contains(mob))
            {
                return null;
            }
            var list = curStep.ListData;
            int mobID = LinqHelper.GetInt(list, 0, 0);
            string mobTag = LinqHelper.GetString(list, 1, string.Empty);
            bool isFor;
            if (mobID == 0 && mobTag == string.Empty)
            {
                var units = UnitContainer.Instance.GetControllerFromCategory(LinqHelper.GetEnum<FacadeCategoryEnum>(list, 3));
                isFor = units != null && units.Contains(mob);
            }
            else
            {
                var mobs = UnitContainer.Instance.GetControllerByMobIDTag(mobID, mobTag);
                isFor = mobs != null && mobs.Contains(mob);
            }
            if (!isFor)
            {
                return null;
            }
            stepMobs.Add(mob);
            doneIndex = curIndex;
            int index = curIndex;
            CollectionHelper.Increase(StoryManager.Instance.DicWithNextCount, index, 1);
            mob.OnStepCallback = (storyIndex, toIndex, jump) => StepFinish(index, toIndex, jump);
            return curStep;
        }

        /// <summary>
        /// The current camera step, once; the camera ends it through OnStoryCompleted.
        /// </summary>
        public Step GetStepFromCamera(CameraFollow camera)
        {
            if (isFinish || curStep == null || doneIndex == curIndex || GetStepAction(curStep.Type) != null || !curStep.Type.ToString().StartsWith("Camera_"))
            {
                return null;
            }
            doneIndex = curIndex;
            camera.curStoryIndex = curIndex;
            camera.OnStoryCompleted = StepFinish;
            return curStep;
        }

        /// <summary>
        /// The current step when it is of the dialogue's type, once; the dialogue ends it through
        /// OnDialogueCallback with the index kept in its listStoryIndex.
        /// </summary>
        public List<Step> GetStepFromDialogue(DialogueControl dialogue, StepType type)
        {
            List<Step> steps = new List<Step>();
            if (isFinish || curStep == null || doneIndex == curIndex || curStep.Type != type)
            {
                return steps;
            }
            doneIndex = curIndex;
            steps.Add(curStep);
            dialogue.listStoryIndex.Add(curIndex);
            dialogue.curStoryIndex = curIndex;
            dialogue.OnDialogueCallback = StepFinish;
            return steps;
        }

        /// <summary>
        /// Outside story state: takes the game back into it for this story, unless its current
        /// step waits on the play.
        /// </summary>
        public void CheckStory()
        {
            if (isFinish || curStep == null || CheckHasNormalStep())
            {
                return;
            }
            GameControl.Instance.state = GameState.Story;
            if (onChangeState != null)
            {
                onChangeState(storyIndex);
            }
        }

        /// <summary>
        /// Whether the current step waits on the play (a Wait step other than a timed one).
        /// </summary>
        public bool CheckHasNormalStep()
        {
            return curStep != null && curStep.Type != StepType.Global_WaitSeconds && curStep.Type.ToString().Contains("Wait");
        }

        public bool CheckCanJump()
        {
            return CanJump;
        }

        public void ChangeStateToNormal()
        {
            if (!ChangeMapStory)
            {
                GameControl.Instance.state = GameState.Normal;
            }
        }

        /// <summary>
        /// Plays the story again from its first step.
        /// </summary>
        public void ReDo()
        {
            isFinish = false;
            ToStep(0);
        }

        void Finish()
        {
            if (isFinish)
            {
                return;
            }
            isFinish = true;
            ChangeStateToNormal();
            if (OnStoryFinish != null)
            {
                OnStoryFinish();
            }
        }

        static MethodInfo GetStepAction(StepType type)
        {
            MethodInfo action;
            if (!stepActions.TryGetValue(type, out action))
            {
                Type stepClass = typeof(StoryControl).Assembly.GetType("Destiny.Game." + type);
                action = stepClass == null ? null : stepClass.GetMethod("Do", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(StoryControl) }, null);
                stepActions[type] = action;
            }
            return action;
        }
    }
}
