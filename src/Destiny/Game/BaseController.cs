/*
 * Abstract base for battle units that the executor runs each turn and the battle facade notifies
 * of events. It also works out which faction categories count as friends and which as targets,
 * using the unit's Category and the current battle's camp relations. Subclasses override Execute,
 * Pause, TimeScale and OnEvent, whose defaults do nothing. The default OnEvent returns true, so
 * dispatch goes on to the next observer. Remove takes the unit out of the battle manager and then
 * destroys its GameObject.
 */
using UnityEngine;

using System.Collections.Generic;
using System;
using Destiny.Core;

namespace Destiny.Game
{
    public abstract class BaseController : MonoBehaviour, IObserver<BattleEvent>, IExecutable
    {
        /// <summary>
        /// Signature for story step callbacks. toIndex defaults to -1 and jump defaults to false.
        /// </summary>
        public delegate bool StepCallbackHandler(int curStoryIndex, int toIndex = -1, bool jump = false);

        public StepCallbackHandler OnStepCallback;

        public FacadeCategoryEnum Category;
        public FacadeCategoryEnum OriginalCategory;

        public string ItemTag;

        public List<FacadeCategoryEnum> listFriendCategory = new List<FacadeCategoryEnum>();
        public List<FacadeCategoryEnum> listTargetCategory = new List<FacadeCategoryEnum>();

        /// <summary>
        /// Starts true, so by default the executor calls Pause instead of Execute on this unit
        /// while the executor is paused.
        /// </summary>
        private bool pausing = true;

        public bool IsPauseWhenGamePause
        {
            get { return pausing; }
            set { pausing = value; }
        }

        public virtual void Pause()
        {
        }

        public virtual void Execute(int turn)
        {
        }

        public virtual void TimeScale(float t)
        {
        }

        /// <summary>
        /// Rebuilds both lists from scratch. All five non-pet categories start as friends, and each
        /// hostile pair then moves one category from friends to targets. Example: an Enemy unit in
        /// a battle with no camp relations ends with friends Hero, Enemy, Neutral and Neutral2, and
        /// with the single target Neutral3.
        /// </summary>
        protected void SetCategory()
        {
            listFriendCategory.Clear();
            listTargetCategory.Clear();

            listFriendCategory.Add(FacadeCategoryEnum.Hero);
            listFriendCategory.Add(FacadeCategoryEnum.Enemy);
            listFriendCategory.Add(FacadeCategoryEnum.Neutral);
            listFriendCategory.Add(FacadeCategoryEnum.Neutral2);
            listFriendCategory.Add(FacadeCategoryEnum.Neutral3);

            // Enemy and Neutral3 are always hostile to each other, whatever the relation table
            // holds.
            if (Category == FacadeCategoryEnum.Enemy)
            {
                listFriendCategory.Remove(FacadeCategoryEnum.Neutral3);
                listTargetCategory.Add(FacadeCategoryEnum.Neutral3);
            }
            else if (Category == FacadeCategoryEnum.Neutral3)
            {
                listFriendCategory.Remove(FacadeCategoryEnum.Enemy);
                listTargetCategory.Add(FacadeCategoryEnum.Enemy);
            }

            //判断自己是否是宠物
            bool isPet = false;
            // A pet takes its owner's category for the relation lookup below, because the table is
            // matched against Category.
            if (Category == FacadeCategoryEnum.Pet)
            {
                isPet = true;
                Category = FacadeCategoryEnum.Hero;
            }
            else if (Category == FacadeCategoryEnum.EnemyPet)
            {
                isPet = true;
                Category = FacadeCategoryEnum.Enemy;
            }

            if (BattleCache.GetInstance().CurrentBattleSource == null) return;

            List<CampRelative> listRelative = BattleCache.GetInstance().CurrentBattleSource.CampRelativeList;
            if (listRelative == null) return;

            int count = listRelative.Count;
            // Each relation works both ways: when Category matches either side, the other side
            // becomes a target.
            for (int i = 0; i < count; i++)
            {
                if (Category == listRelative[i].Category)
                {
                    listFriendCategory.Remove(listRelative[i].TargetCategory);
                    listTargetCategory.Add(listRelative[i].TargetCategory);
                }
                else if (Category == listRelative[i].TargetCategory)
                {
                    listFriendCategory.Remove(listRelative[i].Category);
                    listTargetCategory.Add(listRelative[i].Category);
                }
            }

            // Gives the pet back the category that was changed above.
            if (isPet)
            {
                if (Category == FacadeCategoryEnum.Hero)
                {
                    Category = FacadeCategoryEnum.Pet;
                }
                else if (Category == FacadeCategoryEnum.Enemy)
                {
                    Category = FacadeCategoryEnum.EnemyPet;
                }
            }
        }

        public virtual bool OnEvent(Observable<BattleEvent> notifier, BattleEvent evet)
        {
            return true;
        }

        /// <summary>
        /// The unit leaves the battle manager's registry before its GameObject is destroyed.
        /// </summary>
        public void Remove()
        {
            BattleManager.RemoveUnit(this);
            DestroyImmediate(gameObject);
        }
    }
}
