/*
 * Teleporter that, when clicked while active and with no dynamic story pending, gathers the
 * HeroControllers among hero-side units and walks them into itself. When all have entered, a
 * turn-driven sequence runs: fade to black, move everyone to ToPos on map ToMapIndex, refocus the
 * camera, fade back, and reset. Update shows or hides the model and collider to follow
 * BattleCache.TeleporterActive. Update also cancels a click if another object is clicked before
 * anyone enters. BattleCache.EnterringTeleporter stays set from the first entry until Reset,
 * blocking new clicks.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Destiny.Core;

namespace Destiny.Game
{
    public class TeleporterClickController : ClickBaseController
    {
        public GameObject[] Model;
        public BoxCollider Collider;

        List<HeroController> listMob;
        bool isShownDirection;
        public int ToMapIndex;
        public Vector3 ToPos;
        Vector3 pos1;
        Vector3 pos2;
        bool hasClicked;
        int enterCount;
        List<MobController> listReachedPos1;
        List<MobController> listReachedPos2;

        //传送状态
        bool isTransferring;
        int transferState = 0;//0播开黑幕动画 1等待播完开黑幕动画 2开始传送 3切摄像机回英雄 4播放关黑幕动画 5判断是否播完动画 6重置
        int blackScreenWaitTurn;//开黑幕、关黑幕后等待动画播完的回合数
        int currentTurn;


        int showCount;
        List<MobController> listReachedToPos;

        int mobIntervalTurn;
        public int Index { get; set; }

        protected override void AwakeInit()
        {
            base.AwakeInit();

            pos1 = myTransform.position;
            pos1.x = MapIndex * 0.0f;
            pos2 = myTransform.position;
            // Extra turns waited after each fade before the sequence moves on.
            blackScreenWaitTurn = 10;
            mobIntervalTurn = 15;
            listReachedPos1 = new List<MobController>();
            listReachedPos2 = new List<MobController>();
            listReachedToPos = new List<MobController>();
        }

        /// <summary>
        /// Returns to idle, clears the shared entering flag, and gives each gathered hero back
        /// normal movement. Needs listMob to be non-null.
        /// </summary>
        void Reset()
        {
            hasClicked = false;
            BattleCache.GetInstance().EnterringTeleporter = false;
            enterCount = 0;
            isTransferring = false;
            transferState = 0;
            currentTurn = 0;
            listReachedPos1.Clear();
            listReachedPos2.Clear();
            showCount = 0;
            listReachedToPos.Clear();

            int count = listMob.Count;
            for (int i = 0; i < count; i++)
            {
                listMob[i].SendMoveMsg(true);
                listMob[i].isMoveOutside = false;
            }
        }

        public bool CheckShownDirection()
        {
            return isShownDirection;
        }
        public void SetShownDirection(bool isShown)
        {
            isShownDirection = isShown;
        }

        /// <summary>
        /// Ignored while any teleporter entry is under way or a dynamic story is unfinished. Only
        /// HeroController instances among Hero, Neutral and Neutral3 units are gathered.
        /// </summary>
        protected override void DoClick()
        {
            if (BattleCache.GetInstance().EnterringTeleporter) return;
            // 添加判断，如果有剧情未结束，不会进入传送门
            var story = StoryManager.Instance.AllDynamicStoryFinished();
            if (!story) return;

            hasClicked = true;
            if (listMob == null)
            {
                listMob = new List<HeroController>();
            }
            listMob.Clear();

            List<BaseController> list = UnitContainer.Instance.GetControllerFromCategorys(new List<FacadeCategoryEnum>()
            {
                FacadeCategoryEnum.Hero,
                FacadeCategoryEnum.Neutral,
                FacadeCategoryEnum.Neutral3
            });

            list.ForEach((a) =>
            {
                if (a is HeroController)
                {
                    listMob.Add(a as HeroController);
                }
            });
        }

        void Update()
        {
            if (BattleCache.GetInstance().TeleporterActive)
            {
                // The model's first object stands for the whole set, which is toggled only when
                // the state changes.
                if (!Model[0].activeSelf)
                {
                    ModelSetActive(true);
                    Collider.enabled = true;
                }
            }
            else
            {
                if (Model[0].activeSelf)
                {
                    ModelSetActive(false);
                    Collider.enabled = false;
                }
            }

            if (!hasClicked) return;

            // When another object has been clicked, this click is dropped, but only before anyone
            // has started entering. After that, the sequence runs to completion.
            if (BattleCache.GetInstance().CurrentClickName != name)
            {
                if (listMob == null) return;
                if (BattleCache.GetInstance().EnterringTeleporter) return;
                Reset();
            }
        }

        void ModelSetActive(bool active)
        {
            int count = Model.Length;
            for (int i = 0; i < count; i++)
            {
                Model[i].SetActive(active);
            }
        }

        /// <summary>
        /// Each turn either keeps moving heroes in or, once all have entered, switches to the
        /// transfer sequence, which starts on the following turn.
        /// </summary>
        protected override void Do(int turn)
        {
            if (listMob == null) return;
            if (!hasClicked) return;

            // 添加判断，如果有剧情未结束，不会进入传送门
            var story = StoryManager.Instance.AllDynamicStoryFinished();
            if (!story) return;

            if (isTransferring)
            {
                Transferring();
            }
            else
            {
                int count = listMob.Count;
                // enterCount counts heroes that have vanished into the teleporter. Example: 3
                // heroes need enterCount 3 before transfer begins.
                if (enterCount < count)
                {
                    MoveMob();
                }
                else
                {
                    isTransferring = true;
                }
            }
        }

        void MoveMob()
        {
            //移动部分
            int count = listMob.Count;
            for (int i = 0; i < count; i++)
            {
                // Each active hero is steered to the teleporter. Within 1 unit, an effect plays
                // and the hero is deactivated.
                if (listMob[i].gameObject.activeSelf)
                {
                    listMob[i].SetTouchVecOutside(myTransform.position);
                    if (Vector3.Distance(listMob[i].transform.position, myTransform.position) <= 1.0f)
                    {
                        listMob[i].SendMoveMsg(true);
                        EffectFactory.CreateEffect(BattleEffectShowType.Effect, listMob[i].transform.position, "Region1/Battle/Effect/new/C_M_61_1");
                        listMob[i].gameObject.SetActive(false);
                    }
                }

                // Every inactive hero counts once, including one that was already inactive before
                // the click.
                if (!listMob[i].gameObject.activeSelf)
                {
                    if (!listReachedPos2.Contains(listMob[i]))
                    {
                        listReachedPos2.Add(listMob[i]);
                        enterCount++;
                    }
                    // The first entry sets the shared flag, which blocks new clicks and the cancel
                    // in Update.
                    BattleCache.GetInstance().EnterringTeleporter = true;

                    listMob[i].isMoveOutside = true;
                }
            }
        }

        void Transferring()
        {
            // One step per turn. States 1 and 5 each take 11 turns, because currentTurn counts up
            // to 10 before moving on. The whole sequence therefore lasts 27 turns.
            switch (transferState)
            {
                case 0:
                    GameControl.Instance.BlackScreen(10, false);
                    transferState = 1;
                    break;
                case 1:
                    if (currentTurn < blackScreenWaitTurn)
                    {
                        currentTurn++;
                    }
                    else
                    {
                        transferState = 2;
                        currentTurn = 0;
                    }
                    break;
                case 2:
                    ProcessTransfer();
                    transferState = 3;
                    break;
                case 3:
                    // The camera refocus and dialogue disposal happen on the turn after the heroes
                    // move.
                    GameControl.Instance.CameraMoveToHero();
                    DialogueFactory.OnDispose();
                    transferState = 4;
                    break;
                case 4:
                    GameControl.Instance.WhiteScreen(10, false);
                    transferState = 5;
                    break;
                case 5:
                    if (currentTurn < blackScreenWaitTurn)
                    {
                        currentTurn++;
                    }
                    else
                    {
                        transferState = 6;
                        currentTurn = 0;
                    }
                    break;
                case 6:
                    Reset();
                    break;
            }
        }

        void ProcessTransfer()
        {
            // The battle screen switches to the target map before the heroes are placed at ToPos.
            BattleManager.SetBattleScreenData(ToMapIndex, -1, true);

            int count = listMob.Count;
            int i;
            for (i = 0; i < count; i++)
            {
                listMob[i].transform.position = ToPos;
                listMob[i].gameObject.SetActive(true);
                // Each hero is reactivated at ToPos in the Idle state.
                listMob[i].State = MobActionState.Idle;

                listMob[i].SetTouchVecOutside(new Vector3(-9999, 0, 0));
            }
            showCount = 1;

            // The hero anchor is updated after every hero has been moved.
            GameControl.Instance.heroAnchor.SetPos();

            //NPC重置
            List<BaseController> listNPC = UnitContainer.Instance.GetControllerFromCategory(FacadeCategoryEnum.Neutral);
            count = listNPC.Count;
            NPCDialogueMoveController nc;
            for (i = 0; i < count; i++)
            {
                nc = listNPC[i] as NPCDialogueMoveController;
                if (nc != null)
                {
                    nc.ChangeMap();
                }
            }

        }

        void MoveToCenter()
        {
            int count = listMob.Count;
            for (int i = 0; i < count; i++)
            {
                listMob[i].isMoveOutside = false;
            }
            Reset();
        }
    }
}
