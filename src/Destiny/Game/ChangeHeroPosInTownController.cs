/*
 * Moves every hero controller to a new town position behind a screen fade. ChangePos collects the
 * heroes and arms the state machine, and each core-executor tick then advances it one step: black
 * screen, a short wait, teleport, camera move and dialogue disposal, white screen, another wait,
 * then the component destroys itself. Awake registers with the executor and leaves state at -1, so
 * ticks do nothing until ChangePos is called. OnDestroy unregisters it again.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Destiny.Game
{
    class ChangeHeroPosInTownController : MonoBehaviour, IExecutable
    {
        /// <summary>
        /// Step of the transfer: -1 idle or finished, 0 to 5 the fade, wait, move, camera, fade and
        /// wait steps in DoPerFrame.
        /// </summary>
        private int state;

        /// <summary>
        /// Tick counter for the two wait steps; it is reset to 0 when a wait ends so the second
        /// wait starts from zero.
        /// </summary>
        private int currentTurn;

        private Vector3 toPos;

        private int mapIndex;

        /// <summary>
        /// Heroes captured at ChangePos time; units that appear later are not moved.
        /// </summary>
        private List<HeroController> listMob;

        public void ChangePos(Vector3 pos, int pMapIndex)
        {
            toPos = pos;
            mapIndex = pMapIndex;
            if (listMob == null)
            {
                listMob = new List<HeroController>();
            }
            // Clearing means a repeated ChangePos replaces the earlier target list instead of
            // adding to it.
            listMob.Clear();
            List<BaseController> listRaw;
            List<FacadeCategoryEnum> selectListingList = new List<FacadeCategoryEnum>();
            selectListingList.Add(FacadeCategoryEnum.Hero);
            selectListingList.Add(FacadeCategoryEnum.Neutral);
            selectListingList.Add(FacadeCategoryEnum.Neutral3);
            // Heroes, Neutral and Neutral3 units are queried, but only controllers that are
            // HeroController instances are kept.
            listRaw = UnitContainer.Instance.GetControllerFromCategorys(selectListingList);
            listRaw.ForEach(a =>
            {
                if (a is HeroController)
                {
                    listMob.Add(a as HeroController);
                }
            });
            // Setting state 0 here is what starts the sequence on the next Execute.
            state = 0;
        }

        private void DoPerFrame()
        {
            if (state == 0)
            {
                GameControl.Instance.BlackScreen(10, false);
                state = 1;
            }
            else if (state == 1)
            {
                // Starting from 0, ticks raise the counter to 10 and the following tick leaves the
                // step, so each wait takes 11 ticks.
                if (currentTurn < 10)
                {
                    currentTurn++;
                }
                else
                {
                    state = 2;
                    currentTurn = 0;
                }
            }
            else if (state == 2)
            {
                // The move happens only after the black-screen wait, so the jump itself is hidden
                // behind the fade.
                ProcessTransfer();
                state = 3;
            }
            else if (state == 3)
            {
                GameControl.Instance.CameraMoveToHero();
                DialogueFactory.OnDispose();
                state = 4;
            }
            else if (state == 4)
            {
                GameControl.Instance.WhiteScreen(10, false);
                state = 5;
            }
            else if (state == 5)
            {
                if (currentTurn < 10)
                {
                    currentTurn++;
                }
                else
                {
                    // State goes back to -1 before Destroy, so any tick delivered before the
                    // component is gone does nothing.
                    state = -1;
                    currentTurn = 0;
                    Destroy(this);
                }
            }
        }

        private void ProcessTransfer()
        {
            // Battle screen data is set for the target map before any hero is placed.
            BattleManager.SetBattleScreenData(mapIndex);
            int i, count = listMob.Count;
            for (i = 0; i < count; i++)
            {
                listMob[i].gameObject.SetActive(false);//为了让线索到位
                listMob[i].transform.position = toPos;
                listMob[i].gameObject.SetActive(true);
                // Each hero is left idle with its touch vector set to x -9999, so no earlier move
                // order carries over to the new spot.
                listMob[i].State = MobActionState.Idle;
                listMob[i].SetTouchVecOutside(new Vector3(-9999, 0, 0));
            }
            // The hero anchor is repositioned only after all heroes have moved, so it takes the
            // new location.
            GameControl.Instance.heroAnchor.SetPos();
            List<BaseController> listController = UnitContainer.Instance.GetControllerFromCategory(FacadeCategoryEnum.Neutral);
            count = listController.Count;
            for (i = 0; i < count; i++)
            {
                // Only Neutral units that are NPCDialogueMoveController get ChangeMap; other
                // neutrals are skipped by the null check.
                NPCDialogueMoveController move = listController[i] as NPCDialogueMoveController;
                if (move != null)
                {
                    move.ChangeMap();
                }
            }
        }

        #region IExecuter 成员
        bool pausing = true;
        /// <summary>
        /// 是否其它应用暂定时候，暂停工作
        /// </summary>
        public bool IsPauseWhenGamePause
        {
            get
            {
                return pausing;
            }
            set
            {
                pausing = value;
            }
        }


        /// <summary>
        /// 暂定
        /// </summary>
        public virtual void Pause()
        {
        }

        /// <summary>
        /// 执行方法
        /// </summary>
        public virtual void Execute(int turn)
        {
            // The turn number is ignored; each call advances the state machine by exactly one
            // step.
            DoPerFrame();
        }

        /// <summary>
        /// 游戏时间流逝速度
        /// </summary>
        /// <param name="t"></param>
        public virtual void TimeScale(float t)
        {

        }
        #endregion

        private void Awake()
        {
            // Registration happens at creation, but with state -1 DoPerFrame is a no-op until
            // ChangePos runs.
            GameControl.Instance.CoreExecutor.AddExecutable(this);
            state = -1;
        }

        private void OnDestroy()
        {
            // GameControl can already be destroyed during teardown, so removal is skipped then.
            if (GameControl.Instance != null)
            {
                GameControl.Instance.CoreExecutor.RemoveExecutable(this);
            }
        }

    }
}
