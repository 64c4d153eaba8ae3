/*
 * Runs a player-side unit's movement turn by turn on top of MobController. Move picks a path by
 * game state: story turns follow vecPaths and rotateDest, non-battle turns move by direction, and
 * battle turns use either MoveMode1 (lane movement in SmallAction, free touch movement in
 * BigAction) or MoveMode2 (a press/hold/release queue). MulRecord packs local input into Move
 * records for BattleSyncManager and rebuilds listOperatorAction from the record returned for this
 * category, which MoveMode2 consumes one entry per turn. Both modes end in MoveByCurMoveDir, which
 * turns curMoveDir (1 up, -1 down, 0 still) or destTarget into a nav destination, speed and state.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Destiny.Framework;
using Destiny;

namespace Destiny.Game
{
    /// <summary>
    /// curMoveDir, oldMoveDir, destTarget, destination, nav and len are inherited and shared by
    /// Move, both mode methods and MoveByCurMoveDir; len is reused as a scratch count by many
    /// methods here.
    /// </summary>
    public class HeroController : MobController
    {
        /// <summary>
        /// Speed correction computed by addjustMoveSpeed from the gap between the hero's
        /// formation-adjusted z and a camera anchor, then added to the base speed; it keeps its
        /// last value on turns where no case assigns it.
        /// </summary>
        private float offsetZ = 0; //随玩家距离距离改变
        /// <summary>
        /// Cached from UnitContainer by FindWalls in Awake, every 30 frames during battle, and
        /// whenever MoveStatusControl halts at a screen limit; transWallBottom is null-checked
        /// before the downward limit test.
        /// </summary>
        private Transform transWallTop, transWallBottom;

        /// <summary>
        /// Vector3.zero means no pending turn; story turns rotate toward it, while non-battle and
        /// battle turns clear it.
        /// </summary>
        public Vector3 rotateDest; //在战斗视角时玩家应当朝向的方向
        /// <summary>
        /// When true, rotateDest is cleared as soon as Turning returns true, so the hero turns
        /// once; when false it keeps turning toward the point on every story turn.
        /// </summary>
        public bool rotateOnce = false; //转身多次，不重置方向数据
        private float curRunTurn;
        private float norunCD;
        private float runHoldTurn;
        private float curNoRunTurn;
        private float walkToRunTurn = 0; //行走状态转跑步状态的转向临界角
        /// <summary>
        /// Lane origin for vertical movement: set from the spawn position in Awake, its x rewritten
        /// by ChangeFormation, and used as the destination x when MoveByCurMoveDir walks up or
        /// down.
        /// </summary>
        private Vector3 firstVector; 

        //英雄布阵位置
        [HideInInspector]
        public Vector3 offsetPos;
        /// <summary>
        /// Snapshot of the spawn position taken in Reset; ChangeFormation overwrites its x from the
        /// column spacing table, InitHeroPos moves the hero back to it, and
        /// ResetPositionAfterBattle and DoStoryInit use its x as the hero's column.
        /// </summary>
        private Vector3 originalFirstVector;
        /// <summary>
        /// Formation offset snapshot from Reset; when a column entry exists ChangeFormation
        /// rewrites x from the table and z as RowIndex * 3.5, so row 2 gives 7.
        /// </summary>
        private Vector3 originalOffsetPos;

        /// <summary>
        /// Ground point the hero lines up with after battle, filled by GetPetPos; only its z is
        /// read.
        /// </summary>
        Vector3 petPosition;
        /// <summary>
        /// Cached screen point of the pet UI slot; Vector3.zero means not yet computed, so PetInit
        /// fills it on first use.
        /// </summary>
        Vector3 petScreen;


        /// <summary>
        /// Release glide: each glide turn adds tweenDuration to curMoveInertia until it reaches
        /// moveInertia, so with 0.2 and 3 the hero keeps moving in oldMoveDir for about fifteen
        /// turns after a short press.
        /// </summary>
        float moveInertia = 3;
        protected float curMoveInertia = 0;
        float tweenDuration = 0.2f;
        /// <summary>
        /// When false (after a second release during a glide) the glide has no end count and
        /// continues in oldMoveDir until a click or a five-turn press cancels it.
        /// </summary>
        bool hasTween = true;

        /// <summary>
        /// Index into GameControl.Instance.vecPaths; FindPathIndex sets it from the spawn z and
        /// story turns move it, holding it between 1 and Length - 1 there.
        /// </summary>
        int curPathIndex = 0;
        /// <summary>
        /// Exactly one of bMouseDown, bMouseHold and bMouseUp is set on a turn that consumes a
        /// queued action; all three are cleared on a turn that finds the queue empty, so bMouseUp
        /// lasts a single turn.
        /// </summary>
        bool bMouseDown, bMouseHold;
        /// <summary>
        /// Set by a short release; MoveMode2 then runs the glide until the inertia count ends or a
        /// click or long press cancels it.
        /// </summary>
        bool tweenToStop = false; //在移动状态中放开鼠标指针的移动变化
        bool bMouseUp = false;

        /// <summary>
        /// When true, battle turns skip the operation-mode handling and move straight by
        /// curMoveDir.
        /// </summary>
        bool fallBehind = false; //玩家掉队了
        /// <summary>
        /// MoveByCurMoveDir only rebuilds destination from curMoveDir while this is true;
        /// ResetPositionAfterBattle clears it so its own destination survives until the hero
        /// arrives.
        /// </summary>
        bool isGettoPosition = true;
        /// <summary>
        /// Marks that the after-battle return has been armed; the first armed turn only flips the
        /// flags, and the walk starts on the next turn.
        /// </summary>
        bool isToPosition = false;
        /// <summary>
        /// Counts ResetPositionAfterBattle calls; the return waits until it reaches 30, and
        /// MoveMode1 sets it back to 0 whenever a target is found.
        /// </summary>
        int curToPositionTurn = 0;

        /// <summary>
        /// An x of -9999 means no touch; only x is tested, so clamping z in SetTouchVecOutside
        /// leaves the marker intact.
        /// </summary>
        Vector3 curTouchVec;

        /// <summary>
        /// Transform a non-leader hero chases in BigAction; SetLongFormationDest leaves it null in
        /// multiplayer, for index 0, or when nothing matches, and MoveMode1 retries while it is
        /// null.
        /// </summary>
        Transform longFormationDest;

        #region 回合战时使用的

        /// <summary>
        /// 纪录玩家的操作状态，如果上一帧（或数帧内）有操作且被释放了，
        /// 那么检查当前是否移动中，如果为静止中，则发送静止命令
        /// </summary>
        int operateState = 0;
        /// <summary>
        /// 在战斗回合的移动状态
        /// </summary>
        int operateDir = 0;
        /// <summary>
        /// 是否处于移动中，在检查当前是否触发了移动指令时候需要使用
        /// </summary>
        private bool inMoving = false;

        //回合战所使用的
        bool isMoving;
        float speedDelta; //速度变化
        int lastTweenTimes;
        /// <summary>
        /// Input queue rebuilt by MulRecord: a MouseDown first, MouseHold entries only when the
        /// direction changes, and a MouseUp last; MoveMode2 reads one entry per turn at
        /// lastOperatorIndex and clears it on MouseUp.
        /// </summary>
        List<OperatorActionModel> listOperatorAction = new List<OperatorActionModel>();
        /// <summary>
        /// Turns spent pressed or holding; at release, 20 or more counts as a long press that stops
        /// the hero at once, fewer starts a glide.
        /// </summary>
        int curOperatorTimesHoldTurn = 0;
        int doubleTouchTurn = 0;
        int doubleTouchTimes = 0;
        /// <summary>
        /// Set by a second release during a glide, except in no-battle mode; cleared by any other
        /// release, by a glide cancel, and when the hero goes idle.
        /// </summary>
        bool isSpeedUp = false;

        /// <summary>
        /// Turns pressed without a direction; it is zeroed while a hold carries movement, and
        /// reaching 5 cancels a glide.
        /// </summary>
        int holdOnMouseDownTurn = 0;

        /// <summary>
        /// True once a MouseHold has been consumed since the last press; a release with it still
        /// false counts as a click.
        /// </summary>
        bool isTouchMoving;
        bool isClicked;
        /// <summary>
        /// Next entry of listOperatorAction to consume; MulRecord sets it to 0 on a new press, and
        /// MoveMode2 and story turns set it to 0 when they clear the queue.
        /// </summary>
        int lastOperatorIndex;

        #endregion

        #region 长连接用

        /// <summary>
        /// 发送移动消息
        /// </summary>
        bool MoveSendMsg = false;

        /// <summary>
        /// 玩家移动中，以一定间隔发送/当停止移动的时候发送移动指令
        /// </summary>
        bool Moving = false;

        /// <summary>
        /// 玩家移动的时候计数
        /// </summary>
        float MoveTime = 0f;

        /// <summary>
        /// 第一次进入地图发送英雄移动命令
        /// </summary>
        bool FirstSendMoveMsg = false;

        #endregion

        /// <summary>
        /// Guards the one-time ChangeHeroIndex call, made in Reset for non-summons or else on the
        /// first Move, which also reapplies the formation right after.
        /// </summary>
        protected bool hasChangePos = false;
        /// <summary>
        /// Hides the inherited Awake; AwakeInit runs first, then spawn position, walls and the
        /// starting path index are captured before any Move turn.
        /// </summary>
        new void Awake()
        {
            base.AwakeInit();
            firstVector = myTransform.position;
            walkToRunTurn = 50; //转身力度超过50度的时候切换到行走状态
            FindWalls();
            FindPathIndex();
            nav.bUseChangeTarget = false; //如果玩家无法移动，那么不旋转角度，角色会朝向上一次移动方向而不是下次移动方向
            stopTurn = 999; //不允许停止；
            curTouchVec.x = -9999f; //设置成无触摸状态
        }
        void FindWalls()
        {
            transWallBottom = UnitContainer.Instance.transWallBottom;
            transWallTop = UnitContainer.Instance.transWallTop;
        }
        /// <summary>
        /// Finds the path segment whose z range (vecPaths[i].z, vecPaths[i+1].z] holds the hero and
        /// stores the upper point; with z values 0, 10, 20 and the hero at 12, curPathIndex becomes
        /// 2. A hero below the first point or above the last leaves curPathIndex unchanged, and the
        /// search only makes sense with z ascending along the array.
        /// </summary>
        void FindPathIndex()
        {
            len = GameControl.Instance.vecPaths.Length;
            for (int i = 0; i < len - 1; i++)
            {
                if ((myTransform.position.z> GameControl.Instance.vecPaths[i].z) && (myTransform.position.z <= GameControl.Instance.vecPaths[i+1].z))
                {
                    curPathIndex = i + 1;
                    break;
                }
            }
        }
        /// <summary>
        /// Snapshots position and offset before base.Reset runs, then sets the run counters to 0,
        /// 15, 30 and 0, adjusts attributes, and picks the follow target.
        /// </summary>
        public override void Reset()
        {
            //调整起始位置
            originalFirstVector = myTransform.position;
            originalOffsetPos = offsetPos;
            base.Reset();
            curRunTurn = 0;
            norunCD = 15;
            runHoldTurn = 30;
            curNoRunTurn = 0;

            // AttackRange is scaled by 0.01 elsewhere in this class, so above 300 means a reach of
            // over 3 units; such heroes get autoHAR turned off.
            if (MobModel.GetAttribute(AttributeType.AttackRange) > 300)
            {
                autoHAR = false;
            }

            //调整移动速度
            MobAttributeHelper.SetAttributeValue(MobModel, AttributeType.MoveSpeed, (int)(MobModel.GetAttribute(AttributeType.MoveSpeed) * 1.5f));

            // SetLongFormationDest depends only on index, category and battle mode, so the speed
            // change above does not affect it.
            SetLongFormationDest();

            if (!IsSummon && !hasChangePos)
            {
                //尝试换位置
                hasChangePos = true;
                // The flag is set before the call, so a hero that later enters Move does not swap
                // again.
                MobControllerHelper.ChangeHeroIndex();
            }

            if (BattleCache.GetInstance().BattleMode == (int)BattleModeEnum.Single)
            {
                //解决本地角色在机器人创建完成前进入碰撞的问题
                nav.SetObstacleAvoidance();
            }
        }
        /// <summary>
        /// 初始化英雄位置
        /// </summary>
        public void InitHeroPos()
        {
            // ChangeFormation first updates originalFirstVector.x from the column table, so the
            // hero is placed at its current column rather than the spawn x.
            ChangeFormation();
            myTransform.position = originalFirstVector;
        }
        /// <summary>
        /// Outside multiplayer and for an index other than 0: a pet follows the last controller in
        /// the Hero and Neutral list; a hero follows the HeroController just before the first
        /// HeroController with its own index. With heroes of index 0, 1, 2 in that order, index 2
        /// follows index 1. If the matching hero comes first, the field stays null unless a later
        /// entry repeats the index.
        /// </summary>
        void SetLongFormationDest()
        {
            longFormationDest = null;
            if (LocalCache.BattleMode == BattleModeEnum.Multiple)
                return;

            if (index != 0)
            {
                var list = UnitContainer.Instance.GetControllerFromCategorys(new List<FacadeCategoryEnum>() { FacadeCategoryEnum.Hero, FacadeCategoryEnum.Neutral }, false, false);
                len = list.Count;
                //如果该对象是灵宠，那么它的目标就是本队的最后一个单位
                if (Category == FacadeCategoryEnum.Pet)
                {
                    longFormationDest = list[len - 1].transform;
                    return;
                }
                // Collects the HeroControllers already passed, so its last element is the one
                // directly ahead.
                List<Transform> petList = new List<Transform>();
                for (int i = 0; i < len; i++)
                {
                    if (list[i] is HeroController)
                    {
                        if ((list[i] as MobController).index == index && petList.Count > 0)
                        {
                            longFormationDest = petList[petList.Count - 1].transform;
                            break;
                        }
                        petList.Add(list[i].transform);
                    }
                }
            }
        }
        /// <summary>
        /// Called every Move turn, so a formation switch made by Move in battle takes effect on the
        /// next turn. Without the column table it changes nothing.
        /// </summary>
        void ChangeFormation()
        {
            if(UnitContainer.Instance.ControlColSpaceHero == null)
            {
                return;
            }
            // Only when the row has an entry for ColIndex does the column x override the snapshot;
            // z becomes RowIndex * 3.5, so row 2 sits 7 units off.
            if (UnitContainer.Instance.ControlColSpaceHero[RowIndex].Count > ColIndex)
            {
                originalOffsetPos.x = UnitContainer.Instance.ControlColSpaceHero[RowIndex][ColIndex];
                originalOffsetPos.z = RowIndex * 3.5f;
                originalFirstVector.x = originalOffsetPos.x;
            }

            switch (BattleCache.GetInstance().moveFormation)
            {
                case (int)MoveFormationEnum.SmallAction:
                    // Logs the formation origin for the unit with this mobID; it changes no state.
                    if (MobModel.mobID == 327)
                    {
                        BattleSyncManager.LogD(originalFirstVector.x, ",", originalFirstVector.y, "," + originalFirstVector.z, ",", BattleCache.GetInstance().curMapIndex);
                    }
                    firstVector.x = originalFirstVector.x + BattleCache.GetInstance().curMapIndex * 0f;
                    offsetPos.x = originalOffsetPos.x;
                    offsetPos.z = MobControllerHelper.GetOffsetZByRow(MobSourceOriginal.Row, MobModel.BasicRoleID, RowIndex, 1); //阵法只改变相对坐标，正向与高度无影响
                    break;
                // BigAction forces MoveSpeed to 800 on every call (nav speed 8 after the /100
                // scaling used in this class), puts x at 0 and spaces heroes 3 units apart along z
                // by index, so index 2 sits at -6.
                case (int)MoveFormationEnum.BigAction:
                    MobAttributeHelper.SetAttributeValue(MobModel, AttributeType.MoveSpeed, 800);
                    firstVector.x = BattleCache.GetInstance().curMapIndex * 0f;
                    offsetPos.x = BattleCache.GetInstance().curMapIndex * 0f;
                    offsetPos.z = -index * 3f;
                    break;
            }
        }

        /// <summary>
        /// Adopts the first live target held by any controller of the same category and sets
        /// curMoveDir to 0, so MoveByCurMoveDir walks a standing hero to it; null entries and
        /// targets that are dying or destroyed are skipped. With no live target anywhere the game
        /// state drops to Normal, ending the fight.
        /// </summary>
        void FindOtherHeroDest()
        {
            List<BaseController> list = null;
            list = UnitContainer.Instance.GetControllerFromCategory(Category);
            len = list.Count;
            MobController mob;
            bool findDest = false;
            for (int i = 0; i < len; i++)
            {
                if (list[i] != null)
                {
                    mob = (MobController)list[i];
                    if (mob.destTarget != null)
                    {
                        MobController bc = BattleHelper.GetMobController(mob.destTarget);
                        if (bc != null && bc.State != MobActionState.Die && bc.State != MobActionState.Destroy)
                        {
                            findDest = true;
                            destTarget = mob.destTarget;
                            curMoveDir = 0;
                            break;
                        }
                    }
                }
            }
            //没有找到敌人，结束战斗
            if (!findDest)
            {
                GameControl.Instance.state = GameState.Normal;
            }
        }
        protected override void SaveRecord()
        {

        }
        protected override void LoadRecord()
        {

        }
        /// <summary>
        /// Runs the input round trip each turn. For heroes it first records local input into a Move
        /// record and lets BattleSyncManager decide when to send; then, for any category, it reads
        /// the Move record for this category and rebuilds listOperatorAction, with rl[0] 1 as
        /// press, 2 as hold with rl[1] as direction, and 3 as release.
        /// </summary>
        protected override void MulRecord()
        {
            if (Category == FacadeCategoryEnum.Hero)
            {
                List<BattleRecord> list = new List<BattleRecord>();
                // Any state other than 0 and 2 is recorded every time; a hold is recorded only
                // with a direction and while the last received record has not already marked the
                // hero moving, so a steady hold is not re-sent each turn.
                if (operateState != 0 && operateState != 2)
                {
                    list.Add(BattleRecordManager.Instance.PackageRecord(BattleRecordType.Move, new List<float>() { operateState, operateDir }));
                }
                else if (operateState == 2 && operateDir != 0 && !isMoving)
                {
                    list.Add(BattleRecordManager.Instance.PackageRecord(BattleRecordType.Move, new List<float>() { operateState, operateDir }));
                }
                if (list.Count > 0)
                {
                    BattleSyncManager.AddRecord(list); //记录数据
                }
                BattleSyncManager.CheckAndSendRecord(); //是否该发送数据了

                // Cleared after each pass so the same input is never packaged twice.
                operateState = 0;
                operateDir = 0;
            }

            var rls = BattleSyncManager.GetRecord(Category, BattleRecordType.CastSkill); //检查技能操作

            var rl = BattleSyncManager.GetRecord(Category, BattleRecordType.Move); //检查移动操作
            // A null record means no input arrived for this turn, and the queue is left as it is.
            if (rl != null)
            {
                List<OperatorActionModel> list = this.listOperatorAction;
                len = list.Count;
                OperatorActionModel oam = new OperatorActionModel();
                // A press always starts a fresh queue and rewinds lastOperatorIndex, discarding
                // unread entries.
                if (rl[0] == 1)
                {
                    oam.ActionType = OperatorActionType.MouseDown;
                    lastOperatorIndex = 0;
                    if (len == 0)
                    {
                        list.Add(oam);
                    }
                    else
                    {
                        list.Clear();
                        list.Add(oam);
                    }
                }
                else if (rl[0] == 2)
                {
                    oam.MoveDir = (int)rl[1];
                    oam.ActionType = OperatorActionType.MouseHold;
                    // A hold or release that arrives without a press gets a synthetic MouseDown
                    // with direction 0 first; len is raised so list[len - 1] below refers to it.
                    if (len == 0)
                    {
                        OperatorActionModel mouseDown = new OperatorActionModel();
                        mouseDown.MoveDir = 0;
                        mouseDown.ActionType = OperatorActionType.MouseDown;
                        list.Add(mouseDown);
                        len++;
                    }
                    // Repeated holds in the same direction are merged: ten hold records for
                    // direction 3 in a row add a single entry, and the first nonzero direction
                    // after the synthetic press is always added.
                    if (oam.MoveDir != 0)
                    {
                        if (list[len - 1].MoveDir != oam.MoveDir)
                        {
                            list.Add(oam);
                        }
                    }
                    // Tracks the last received hold or release, which limits the hold records
                    // packaged above.
                    isMoving = true;
                }
                else if (rl[0] == 3)
                {
                    oam.ActionType = OperatorActionType.MouseUp;
                    if (len == 0)
                    {
                        OperatorActionModel mouseDown = new OperatorActionModel();
                        mouseDown.MoveDir = 0;
                        mouseDown.ActionType = OperatorActionType.MouseDown;
                        list.Add(mouseDown);
                        len++;
                    }
                    list.Add(oam);
                    isMoving = false;
                }
            }
        }
        /// <summary>
        /// 战斗对话开始初始化数据
        /// </summary>
        protected override void DoStoryInit()
        {
            base.DoStoryInit();
            if (curStep.Type == StepType.Mob_MoveAll)
            {
                if (curStep.ListData[3] == "0")
                {
                    vecStoryPos = UnitContainer.Instance.GetPosition(curStep.ListData[1]).Position;
                    vecStoryPos.x += originalFirstVector.x;
                    vecStoryPos.z += offsetPos.z;
                }
            }
        }
        /// <summary>
        /// Per-turn movement entry. The first call may swap hero index and reapply formation;
        /// base.Move runs before the death, cast and story-death checks, and the formation is
        /// reapplied each turn before branching on the GameControl state.
        /// </summary>
        protected override void Move()
        {
            if (!hasChangePos)
            {
                hasChangePos = true;
                MobControllerHelper.ChangeHeroIndex();
                ChangeFormation();
            }
            //如果玩家死亡的话，不允许玩家移动；已后不恢复玩家的状态；在游戏状态为故事模式的情况下也不允许玩家移动
            base.Move();
            if (State == MobActionState.Die || State == MobActionState.CastSkill)
            {
                return;
            }
            if (hasStoryWhenDead)
            {
                return;
            }

            ChangeFormation();

            // Story turns only update the path index, touch marker and rotation here; this branch
            // issues no move.
            if (GameControl.Instance.state == GameState.Story)
            {
                curTouchVec.x = -9999;//重置触摸限制
                //下面检查路径，为位置索引赋值
                if (GameControl.Instance.vecPaths != null && GameControl.Instance.vecPaths.Length > 0)
                {
                    // Advances once the current point is within 1 unit in z or behind the hero:
                    // with points at z 0, 10, 20, index 1 and the hero at 9.5, the gap 0.5 moves
                    // the index to 2, clamped to the last point.
                    if (GameControl.Instance.vecPaths[curPathIndex].z - myTransform.position.z <= 1)
                    {
                        curPathIndex++;
                        if (curPathIndex >= GameControl.Instance.vecPaths.Length)
                            curPathIndex = GameControl.Instance.vecPaths.Length - 1;
                    }
                    else //如果大于1，那么检查是否小于第一个点
                    {
                        if (curPathIndex <= 0)
                            curPathIndex = 1;

                        // Steps back when the destination lies within 1 unit of the previous
                        // point, never below 1, so index - 1 stays valid.
                        if (destination.z - GameControl.Instance.vecPaths[curPathIndex - 1].z <= 1)
                        {
                            curPathIndex--;
                            if (curPathIndex <= 0)
                                curPathIndex = 1;
                        }
                    }
                }
                // Dropping the queue here means input received during the story is not replayed
                // when control returns.
                oldMoveDir = 0;
                lastOperatorIndex = 0;
                listOperatorAction.Clear();//清空健盘控制
                if (!rotateDest.Equals(Vector3.zero))
                {

                    if (Turning(rotateDest - myTransform.position, true))
                    {
                        if (rotateOnce)
                            rotateDest = Vector3.zero;
                    }
                }
                isGettoPosition = true; //可以直接跳过横向时候的位置回归校正
            }
            else if (GameControl.Instance.state == GameState.NoBattle)
            {
                destTarget = null; //在非战斗状态下，先暂时不让英雄找目标
                MoveByCurMoveDir();
                if (!rotateDest.Equals(Vector3.zero))
                {
                    rotateDest = Vector3.zero;
                }
            }
            else
            {
                //下面开始判断玩家行动
                //如果英雄处于攻击状态，那么无法移动
                if (State == MobActionState.CastSkill)
                {
                    return;
                }

                // Chooses the formation read by this turn's mode method; ChangeFormation applies
                // the matching offsets on the next turn.
                if (!BattleCache.GetInstance().showUI || BattleCache.GetInstance().isNoBattleMode) //非战斗屏幕
                {
                    BattleCache.GetInstance().moveFormation = (int)MoveFormationEnum.BigAction;
                }
                else
                {
                    BattleCache.GetInstance().moveFormation = (int)MoveFormationEnum.SmallAction;
                }

                //转身时候的略微调整，已后可以加入-先不调整攻击着单位
                if (!rotateDest.Equals(Vector3.zero))
                {
                    rotateDest = Vector3.zero;
                }

                //30帧检查一次
                if (Time.frameCount % 30 == 0)
                {
                    FindWalls();
                }

                //如果玩家掉队了，那么不影响移动
                if (fallBehind)
                {
                    MoveByCurMoveDir();
                }
                else //如果没有掉队的话
                {
                    //判断是否允许玩家行动
                    switch (BattleCache.GetInstance().operationMode)
                    {
                        // Any other operation mode value leaves the hero without movement this
                        // turn.
                        case (int)OperationModeEnum.SwitchMode://回合制模式
                            MoveMode1();
                            break;
                        case (int)OperationModeEnum.ActiveMode://动作游戏模式
                            MoveMode2();
                            break;
                    }
                }
            }
        }

        #region 操作模式1
        //这里是按下按键的移动方式
        void MoveMode1()
        {
            // Turns a leftover -1 from ResetPositionAfterBattle or MoveStatusControl back to 0, so
            // -1 acts as a one-turn order.
            if (curMoveDir == -1)
            {
                curMoveDir = 0;
            }
            // Lane battle: MoveStatusControl may override the direction first, then when standing
            // or moving up the hero looks for a target, and without one either keeps marching
            // forward under the HeroMoveUp rule or walks back to its reposition point.
            if (BattleCache.GetInstance().moveFormation == (int)MoveFormationEnum.SmallAction)
            {
                MoveStatusControl();
                //若移动向上或者不动
                if (curMoveDir == 0 || curMoveDir == 1)
                {
                    GetAtkTarget();
                    if (destTarget != null)
                    {
                        // Keeps the direction in oldMoveDir before stopping, enters BattleNoMove
                        // from Normal and resets the after-battle return so its 30-turn wait
                        // starts over.
                        oldMoveDir = curMoveDir;
                        curMoveDir = 0;

                        if (GameControl.Instance.state == GameState.Normal)
                        {
                            GameControl.Instance.state = GameState.BattleNoMove;
                        }
                        isToPosition = false;
                        isGettoPosition = true; //英雄已经到达了哪个点
                        curToPositionTurn = 0;
                    }
                    else //如果没有找到战斗目标的话
                    {
                        //说明没有战斗对象，那么仍然应该向左或者向右移动
                        FindOtherHeroDest();
                        // FindOtherHeroDest may already have set the state to Normal on this turn
                        // when no live target remains.
                        if (GameControl.Instance.state == GameState.Normal)
                        {
                            if (BattleCache.GetInstance().HeroMoveUp == true && BattleRuleManager.Instance.isWin == 0) //特殊玩法：持续前进，不动则不动，按下则移动
                            {
                                curMoveDir = 1;
                                isGettoPosition = true;
                            }
                            else
                            {
                                curMoveDir = 0;//不移动
                                ResetPositionAfterBattle();
                            }
                        }
                        else
                        {
                            isToPosition = false;
                            isGettoPosition = true;
                        }
                    }
                }
                // Runs on every SmallAction turn, including the -1 written by
                // ResetPositionAfterBattle.
                MoveByCurMoveDir(); //上面设置了方向后就移动
            }
            else if (BattleCache.GetInstance().moveFormation == (int)MoveFormationEnum.BigAction)
            {
                // Town movement: the first call force-sends the position once, then the timer and
                // the pending flag send any due update before this turn's movement.
                if (!FirstSendMoveMsg)
                {
                    FirstSendMoveMsg = true;
                    SendMoveMsg(true);
                }
                TimeToSendMove();
                SendMoveMsg();

                // No touch: the stop edge is flagged here and sent on the next call; the hero is
                // not steered.
                if (curTouchVec.x == -9999)
                {
                    StopMove();
                }
                else
                {
                    // Followers chase the unit ahead with a 3-unit stop distance while it is
                    // active, and fall back to the touch point when it is missing or inactive;
                    // only index 0 moves straight to the touch point.
                    if (index != 0)
                    {
                        if (longFormationDest == null)
                        {
                            SetLongFormationDest();
                        }
                        if (longFormationDest == null)
                        {
                            MoveOutsideControl(curTouchVec);
                        }
                        else if (longFormationDest.gameObject.activeSelf)
                        {
                            nav.stopDistance = 3f;
                            MoveOutsideControl(longFormationDest.position, 0, false, true);
                        }
                        else
                        {
                            MoveOutsideControl(curTouchVec);
                        }
                    }
                    else
                    {
                        // The z before and after this turn's move lets DoMoveInTownStory see the
                        // span covered, and the position is recorded after every leader move.
                        float prePosZ = myTransform.position.z;

                        MoveOutsideControl(curTouchVec);

                        // SetMove reads nav.isMoving after the move, so a stop detected here is
                        // sent by SendMoveMsg on the next call.
                        SetMove();
                        //城镇玩家移动后纪录位置信息
                        TownManager.RecordHeroPosition();

                        float curPosZ = myTransform.position.z;
                        StoryPreManager.DoMoveInTownStory(prePosZ, curPosZ);
                    }
                }
            }
        }

        /// <summary>
        /// 设置移动
        /// </summary>
        void SetMove()
        {
            // Edge detector on nav.isMoving: starting restarts the timer, and stopping flags one
            // final send so the resting position reaches the server.
            if (nav.isMoving)
            {
                if (!Moving)
                {
                    Moving = true;
                    MoveTime = 0;
                }
            }
            else
            {
                if (Moving)
                {
                    Moving = false;
                    MoveSendMsg = true;
                    MoveTime = 0;
                    //当停止的时候发送移动的数据    
                }
            }
        }
        /// <summary>
        /// 停止移动
        /// </summary>
        void StopMove()
        {
            // Same stop edge as SetMove, used when the touch is released; calling it while already
            // stopped does nothing.
            if (Moving)
            {
                Moving = false;
                MoveSendMsg = true;
                MoveTime = 0;
            }
        }

        /// <summary>
        /// 时间到了发送移动消息
        /// </summary>
        void TimeToSendMove()
        {
            // While moving, MoveTime grows by TIME_PERTURN per call and a send is flagged each
            // time it reaches 1, then restarts at 0; a step of 0.25 would send on every fourth
            // call.
            if (Moving)
            {
                MoveTime += TurnManager.TIME_PERTURN;

                if (MoveTime >= 1)
                {
                    MoveSendMsg = true;
                    MoveTime = 0;
                }
            }
        }

        /// <summary>
        /// 发送移动消息
        /// </summary>
        /// <param name="forceSend"></param>
        public void SendMoveMsg(bool forceSend = false)
        {
            // Sends only in a town (TownInfo present). An inactive object clears all pending
            // movement flags so nothing stale is sent after reactivation. Either the pending flag
            // or forceSend triggers one message with town id, map index, x and z, and the flag is
            // cleared after sending.
            if (BattleCache.GetInstance().TownInfo == null)
            {
                return;
            }

            if (!gameObject.activeSelf)
            {
                Moving = false;
                MoveSendMsg = false;
                MoveTime = 0;
                return;
            }

            if (MoveSendMsg || forceSend)
            {
                BattleMessageControl.GetInstance().SendTownMove(BattleCache.GetInstance().TownInfo.TownID, BattleCache.GetInstance().curMapIndex, myTransform.position.x, myTransform.position.z);
                MoveSendMsg = false;
            }
        }

        /// <summary>
        /// Stores the touch point then clamps it: in single-player outside story, x goes through
        /// GetInBoundaryOnX; z is capped 1 unit below the top wall and below WallBattleRule; the
        /// floor of 1 above the bottom wall is skipped in single mode while that wall is inactive.
        /// With the top wall at z 50, a touch at z 53 becomes 49.
        /// </summary>
        public void SetTouchVecOutside(Vector3 vec)
        {
            curTouchVec = vec;

            if (curTouchVec.x != -9999f && BattleCache.GetInstance().BattleMode == (int)BattleModeEnum.Single && GameControl.Instance.state != GameState.Story)  //多人小地图也是用原坐标
            {
                //距离这里几米的地方触摸，不管触摸点在四个角落的哪个位置，玩家的坐标始终不能超过上下左右区域
                curTouchVec = UnitContainer.Instance.GetInBoundaryOnX(curTouchVec);
            }


            if (curTouchVec.z >= (UnitContainer.Instance.transWallTop.position.z))
            {
                curTouchVec.z = UnitContainer.Instance.transWallTop.position.z - 1;
            }

            if (curTouchVec.z >= UnitContainer.Instance.WallBattleRule.position.z)     //Platform 在多人竞技场，判断石柱上边界
            {
                curTouchVec.z = UnitContainer.Instance.WallBattleRule.position.z - 1;
            }

            if ((BattleCache.GetInstance().BattleMode == (int)BattleModeEnum.Single && UnitContainer.Instance.transWallBottom.gameObject.activeSelf == false))
            {
                return;
            }

            if (curTouchVec.z <= UnitContainer.Instance.transWallBottom.position.z) //城镇边界错误
            {
                curTouchVec.z = UnitContainer.Instance.transWallBottom.position.z + 1;
            }
        }

        /// <summary>
        /// Computes the screen point of the pet slot on first use and reuses it afterwards.
        /// </summary>
        void PetInit()
        {
            if (petScreen.Equals(Vector3.zero))
            {
                petScreen = UIContainer.Instance.uiCamera.WorldToScreenPoint(UIContainer.Instance.PetPosition.transform.position);
            }
        }
        /// <summary>
        /// Chooses the return point in order: the live pet's position, then
        /// HeroRepositionTransData, then a terrain raycast from the pet slot's screen point. A
        /// raycast that misses within 100 units leaves petPosition at its previous value.
        /// </summary>
        void GetPetPos()
        {
            if (UnitContainer.Instance.Pet == null)
            {
                if (BattleCache.GetInstance().HeroRepositionTransData == null)
                {
                    if (!GameControl.Instance.cameraFollow.isFollowing)
                    {
                        PetInit();
                        Ray pickRay = UnityEngine.Camera.main.ScreenPointToRay(petScreen);
                        RaycastHit pickRayHit;
                        // Only the Terrain layer is hit; y is flattened so the point compares on
                        // the ground plane.
                        if (Physics.Raycast(pickRay, out pickRayHit, 100, 1 << Layer.Terrain))
                        {
                            petPosition = pickRayHit.point;
                            petPosition.y = 0;
                        }
                    }
                    else
                    {
                        // While the camera is still following, no point is taken and
                        // HeroReposition is turned off, so ResetPositionAfterBattle does nothing
                        // while it stays off.
                        BattleCache.GetInstance().HeroReposition = false; //此时因为还在滚动屏幕，那么取消位置回归
                    }
                }
                else
                {
                    petPosition = BattleCache.GetInstance().HeroRepositionTransData.Position;
                }
            }
            else
            {
                petPosition = UnitContainer.Instance.Pet.position;
            }
        }

        /// <summary>
        /// Walks the hero back into formation after a fight, one step per SmallAction turn with no
        /// target. After a 30-turn wait and only while HeroReposition is on and the hero stands
        /// still, the first pass arms the return; later passes target x from the column and z from
        /// the return point plus offsetPos.z, steer there with curMoveDir -1 until within 0.05,
        /// then snap and keep facing +z.
        /// </summary>
        void ResetPositionAfterBattle()//上次战斗结束后位置重置：x坐标重置，z坐标移动到鼠标点击屏幕时候的位置
        {
            if (BattleCache.GetInstance().isNoBattleMode == true)
                return;
            curToPositionTurn++;
            if (curToPositionTurn < 30) //等待30帧
                return;
            if (BattleCache.GetInstance().HeroReposition == true)
            {
                if (curMoveDir == 0)
                {
                    if (isToPosition == false)
                    {
                        isToPosition = true;
                        isGettoPosition = false;
                    }
                    else
                    {
                        if (isGettoPosition == false)
                        {
                            Vector3 v = myTransform.position;
                            v.x = originalFirstVector.x + BattleCache.GetInstance().curMapIndex * 0f;

                            GetPetPos();
                            // With the return point at z 10 and offsetPos.z -3.5 the hero heads
                            // for z 6.5.
                            v.z = petPosition.z + offsetPos.z;
                            if (Vector3.Distance(myTransform.position, v) > 0.05f)
                            {
                                BattleSyncManager.LogD("debug dest:", v);
                                destination = v;
                                // isGettoPosition is false here, so MoveByCurMoveDir keeps this
                                // destination instead of rebuilding one from the direction.
                                curMoveDir = -1;
                            }
                            else
                            {
                                // Snapping removes the last sub-0.05 gap and ends the return.
                                myTransform.position = v;
                                isGettoPosition = true;
                            }
                        }
                        else
                        {
                            Turning(new Vector3(0, 0, 1), true);
                        }
                    }
                }
                else
                {
                    // A moving hero counts as already in place, so the return never works against
                    // player input.
                    isGettoPosition = true;
                }
            }
        }
        #endregion

        #region 操作模式2
        //这里是长按状态的移动方式，默认设定：长按屏幕后，一定时间内（例如0.5秒）的移动都是长按时候的移动，一定时间内没有移动的话，那么长按结束后的移动也可以忽略
        void MoveMode2()
        {
            //如果玩家死亡的话，直接返回
            if (State == MobActionState.Die || State == MobActionState.CastSkill)
            {
                return;
            }

            //处理鼠标点症动作状态
            len = listOperatorAction.Count;
            // Consumes at most one queued action per turn. A queue of press, hold 3, hold 4,
            // release takes four turns: stop, move 3, move 4, then release and clear. When every
            // entry has been read and no release has come, the flags stay as they were and the
            // last hold direction stays in curMoveDir.
            if (len == 0)
            {
                curMoveDir = 0;
                bMouseDown = false;
                bMouseHold = false;
                bMouseUp = false;
                isTouchMoving = false;
                isClicked = false;
            }
            else
            {
                if (lastOperatorIndex < len)
                {
                    OperatorActionModel oam = listOperatorAction[lastOperatorIndex];
                    if (oam.ActionType == OperatorActionType.MouseDown)
                    {
                        lastOperatorIndex++;
                        curMoveDir = 0;
                        bMouseDown = true;
                        bMouseHold = false;
                        bMouseUp = false;
                        isTouchMoving = false;
                        isClicked = false;
                    }
                    else if (oam.ActionType == OperatorActionType.MouseHold)
                    {
                        lastOperatorIndex++;

                        isTouchMoving = true;

                        curMoveDir = oam.MoveDir;
                        oldMoveDir = curMoveDir;
                        bMouseDown = false;
                        bMouseHold = true;
                        bMouseUp = false;
                    }
                    else
                    {
                        // A release clears the queue so the next press starts from index 0.
                        listOperatorAction.Clear();
                        lastOperatorIndex = 0;
                        curMoveDir = 0;
                        bMouseDown = false;
                        bMouseHold = false;
                        bMouseUp = true;
                        if (!isTouchMoving) //如果在按下执行移动，那么也是点击
                        {
                            isClicked = true;
                        }
                        isTouchMoving = false;
                    }
                }
            }


            //动作状态控制：
            if (bMouseDown)
            {
                curOperatorTimesHoldTurn++;
                holdOnMouseDownTurn++;
            }
            else if (bMouseHold)
            {
                curOperatorTimesHoldTurn++;
                if (isTouchMoving)
                {
                    holdOnMouseDownTurn = 0;
                }
            }
            else if (bMouseUp)
            {
                // A second release while a glide is running counts as a double tap: the glide
                // restarts without an end count and the speed-up flag is set. Otherwise a release
                // after 20 or more turns stops at once, while a shorter one starts a glide.
                if (tweenToStop)
                {
                    curMoveInertia = 0;
                    if (isSpeedUp == false)
                    {
                        if (BattleCache.GetInstance().isNoBattleMode == false)//非战斗模式没有双击加速
                        {
                            isSpeedUp = true;
                        }
                        //加速度调用速度恒定
                        hasTween = false;
                    }
                }
                else
                {
                    if (curOperatorTimesHoldTurn >= 20)
                    {
                        speedDelta = 0;
                        curMoveInertia = 0;
                        curMoveDir = 0;
                        tweenToStop = false;
                        hasTween = true; //方便下次加速度运动
                    }
                    else
                    {
                        tweenToStop = true;
                    }
                    isSpeedUp = false;
                }
                curOperatorTimesHoldTurn = 0;
            }

            //这个开始处理第二次动画中对应的参数指定
            if (tweenToStop)
            {
                if (isClicked || holdOnMouseDownTurn >= 5)
                {
                    curMoveInertia = 0;
                    curMoveDir = 0;
                    tweenToStop = false;
                    hasTween = true; //方便下次加速度运动
                    isSpeedUp = false; //防止加速
                    //创建一个为自己在移动而做的动作位移
                    stopTurn = 999;
                }
                else
                {
                    if (hasTween)
                    {
                        //最好按照上一个方向动过速度为0过掉转身
                        if (curMoveInertia < moveInertia)//让摄像机继续移动
                        {
                            curMoveInertia += tweenDuration;
                            curMoveDir = oldMoveDir;
                        }
                        else //设置角色静止
                        {
                            curMoveInertia = 0;
                            curMoveDir = 0;
                            tweenToStop = false;
                            stopTurn = 0;
                        }
                    }
                    else
                    {
                        curMoveDir = oldMoveDir;
                    }
                }
            }




            //同步静态变量
            BattleCache.GetInstance().CurMoveDir = curMoveDir;
            // These copies are written before MoveStatusControl, so readers of BattleCache see the
            // direction from input, not any override made below.
            BattleCache.GetInstance().OldMoveDir = oldMoveDir;
            BattleCache.GetInstance().TweenToStop = tweenToStop;
            BattleCache.GetInstance().HasTween = hasTween;


            //开始状态控制：从基本状态维持转为特别状态时候，需要采用下面的代码
            MoveStatusControl();

            //在英雄静置时寻找战斗目标，并且在非战斗状态且找到目标的情况下进入战斗
            if (curMoveDir == 0)
            {

                // Target search runs only while the hero stands still after the overrides; a
                // target found in Normal state switches to BattleNoMove.
                GetAtkTarget();
                if (destTarget != null && GameControl.Instance.state == GameState.Normal)//找到目标的话
                {
                    //防止战斗中途退出战斗后重新进入战斗的问题，因为是在非战斗状态找目标的时候进入战斗的，所以调用下面函数是可行的
                    GameControl.Instance.state = GameState.BattleNoMove;
                }
            }
            //开始分析移动逻辑：
            MoveByCurMoveDir();
        }
        /// <summary>
        /// Applies two overrides to curMoveDir. While hitRun is set and the hero stands or moves
        /// up, a target closer than its attack reach minus one turn of travel turns the direction
        /// to -1; a farther target ends hitRun. Then the hero is stopped within 5 units of the
        /// current screen's limit.
        /// </summary>
        void MoveStatusControl()
        {
            if (curMoveDir == 0 || curMoveDir == 1)
            {
                if (hitRun && State != MobActionState.Atk && !attackTurning)
                {
                    if (destTarget == null)
                    {
                        GetAtkTarget();
                    }
                    if (destTarget != null)
                    {
                        // Reach is AttackRange * 0.01 plus both radii: range 300 with radii 0.5
                        // and 0.5 gives 4, and if one turn covers 0.5 the hero backs off when
                        // closer than 3.5.
                        if (TargetHelper.GetDistanceInBoundaryY(destTarget.position, myTransform.position) < MobModel.GetAttribute(AttributeType.AttackRange) * 0.01f + targetRadius + MobModel.radius - nav.speed * TurnManager.TIME_PERTURN)//目标小于控制对象寻路逼近距离
                        {
                            curMoveDir = -1; //攻击方向
                        }
                        else
                        {
                            hitRun = false;
                        }
                    }
                }
            }

            // With wallStartPosZ 0, CurrentScreen 2 and WallRowSpace 30 the limit is 60; moving up
            // adds one row to 90, so a hero at z 86 (gap 4) is stopped.
            float topLimit = MapFactory.wallStartPosZ + BattleCache.GetInstance().CurrentScreen * MapFactory.WallRowSpace;
            if (curMoveDir == 1)
            {
                topLimit += MapFactory.WallRowSpace;
                if (topLimit - myTransform.position.z < 5f)
                {
                    FindWalls();
                    curMoveDir = 0;
                    stopTurn = 0;
                    oldMoveDir = 0;
                    tweenToStop = false;
                }
            }
            else if (curMoveDir == -1 && transWallBottom != null)
            {
                // Moving down, the hero stops once its z is less than 5 above the unraised limit,
                // so with the limit at 60 it halts at z 64.
                if (myTransform.position.z - topLimit < 5f)
                {
                    FindWalls();
                    curMoveDir = 0;
                    stopTurn = 0;
                    oldMoveDir = 0;
                    tweenToStop = false;
                }
            }
        }
        /// <summary>
        /// Turns curMoveDir or destTarget into a nav move and animation state each turn. atkCDWait
        /// counts calls, and while it is below 10 after the increment the hero stays idle and
        /// nothing moves. A standing hero with a target gets a direction from the z gap, a moving
        /// hero heads for the end of vecPaths in that direction, and a standing hero otherwise
        /// walks to its target with the attack reach as stop distance.
        /// </summary>
        protected override void MoveByCurMoveDir()
        {
            atkCDWait++;
            if (atkCDWait < 10) //已后添加转身过度的设定
            {
                State = MobActionState.Idle;
                return;
            }
            //路线或者玩家的位置发生了改变，如果有攻击目标则重新选取方向,这个代码是为了找到方向的
            bool foundTarget = false;
            // Direction from the target: the z gap minus both radii must be at least 5; target z
            // 20, hero z 10 and radii 0.5 give 9, so the hero moves up, unless it is already
            // within attack reach. Targets with a stop-road controller are measured on z alone.
            if (destTarget != null)
            {
                if (curMoveDir == 0)//如果玩家没有走动，那么停止前进
                {
                    if (State != MobActionState.Atk)
                    {
                        float zDelta;

                        zDelta = destTarget.position.z - myTransform.position.z - targetRadius - MobModel.radius;
                        if (zDelta >= 5)
                        {
                            curMoveDir = 1;
                            foundTarget = true;
                        }
                        else
                        {
                            //向下走
                            zDelta = myTransform.position.z - destTarget.position.z - targetRadius - MobModel.radius;
                            if (zDelta >= 5)
                            {
                                curMoveDir = -1;
                                foundTarget = true;
                            }
                        }
                        if (foundTarget)
                        {
                            if (UnitContainer.Instance.GetStopRoadController(destTarget) != null)
                            {
                                distance = Mathf.Abs(destTarget.position.z - myTransform.position.z);
                            }
                            else
                            {
                                distance = TargetHelper.GetDistanceInBoundaryY(destTarget.position, myTransform.position);
                            }
                            if (distance <= MobModel.GetAttribute(AttributeType.AttackRange) * 0.01f + targetRadius + MobModel.radius)
                            {
                                curMoveDir = 0;
                            }
                        }
                    }
                }
            }
            // Any move while hitRun is off drops the target, including a direction derived from
            // the target above.
            if (curMoveDir != 0) //用上面找回来的方向进行移动
            {
                if (hitRun == false)
                {
                    destTarget = null;
                }
                // Destination keeps the hero's x and y, with z at the last path point for up or
                // the first for down.
                if (isGettoPosition == true) //达到后才开始移动
                {
                    destination = myTransform.position;
                    if (curMoveDir == 1)
                    {
                        destination.z = GameControl.Instance.vecPaths[GameControl.Instance.vecPaths.Length - 1].z;
                        BattleSyncManager.LogD(MobModel.mobID, " Hero Move Up ", destination, " len:", GameControl.Instance.vecPaths.Length - 1);
                    }
                    else if (curMoveDir == -1)
                    {
                        destination.z = GameControl.Instance.vecPaths[0].z;
                        BattleSyncManager.LogD(MobModel.mobID, " Hero Move Down ", destination, " len:", GameControl.Instance.vecPaths.Length - 1);
                    }

                    // When a stop-road hero lies less than 2 units ahead after subtracting both
                    // radii, x is set to 0; otherwise the hero returns to its lane x.
                    if (BattleCache.GetInstance().HasStopRoad)
                    {
                        var list = UnitContainer.Instance.GetControllerFromCategory(FacadeCategoryEnum.Hero);
                        var count = list.Count;
                        StopRoadController stop;
                        for (int i = 0; i < count; i++)
                        {
                            stop = UnitContainer.Instance.GetStopRoadController(list[i].transform);
                            if (stop != null)
                            {
                                if (stop.transform.position.z > myTransform.position.z)
                                {
                                    if (stop.transform.position.z - myTransform.position.z - stop.MobModel.radius - MobModel.radius < 2)
                                    {
                                        destination.x = 0;
                                    }
                                }
                            }
                        }
                        if (destination.x != 0)
                        {
                            destination.x = firstVector.x;
                        }
                    }
                    else
                    {
                        destination.x = firstVector.x;
                    }
                }
                if (MobModel.mobID == 327)
                {
                    BattleSyncManager.LogD(destination.x, ",", destination.y, ",", destination.z);
                }

                nav.SetVector(destination, false);

                // Plain direction moves get the anchor-adjusted speed, with a fixed HeroMoveSpeed
                // under the HeroMoveUp rule before a win; target-derived moves and hitRun use
                // MoveSpeed / 100, so 600 gives 6.
                if (!foundTarget && !hitRun)
                {
                    oldMoveDir = curMoveDir;

                    float speed = 0;
                    if (BattleCache.GetInstance().HeroMoveUp == true && BattleRuleManager.Instance.isWin == 0) //特殊玩法：持续前进，不动则不动，按下则移动
                    {
                        speed = BattleCache.GetInstance().HeroMoveSpeed;
                    }
                    addjustMoveSpeed(speed);
                }
                else
                {
                    nav.speed = MobModel.GetAttribute(AttributeType.MoveSpeed) / 100f;
                }

                // A zero speed leaves the hero idle without touching nav this turn.
                if (nav.speed == 0)
                {
                    State = MobActionState.Idle;
                    return;
                }

                //检查速度

                nav.SetMoveDir(curMoveDir);
                // Advances nav by one turn's time scaled by timeScale.
                nav.DoMove(TurnManager.TIME_PERTURN * timeScale);
                // hitRun ends once the hero has reached attack reach or lost its target, and the
                // direction is cleared.
                if (hitRun) //可以判断是否达到攻击距离
                {
                    //可能会找不到目标
                    if (destTarget == null)
                    {
                        hitRun = false;
                        curMoveDir = 0;
                        oldMoveDir = 0;
                        return;
                    }
                    distance = TargetHelper.GetDistanceInBoundaryY(destTarget.position, myTransform.position);
                    if (distance >= MobModel.GetAttribute(AttributeType.AttackRange) * 0.01f + targetRadius + MobModel.radius)
                    {
                        hitRun = false;
                        curMoveDir = 0;
                        oldMoveDir = 0;
                    }
                }

                // Starting to move interrupts an attack or cast; stopping sets Idle unless
                // attacking and ends any speed-up.
                if (nav.isMoving)
                {
                    if (State != MobActionState.Run)
                    {
                        if (State == MobActionState.Atk || State == MobActionState.CastSkill)
                        {
                            StopAbility();
                        }

                        lastState = State;
                        State = MobActionState.Walk;
                    }
                }
                else
                {
                    if (State != MobActionState.Atk)
                    {
                        lastState = State;
                        State = MobActionState.Idle;
                        isSpeedUp = false;
                    }
                }
            }
            else //如果玩家没有移动
            {
                // An attacking hero neither moves nor runs the wall check this turn.
                if (State == MobActionState.Atk)
                {
                    return;
                }

                oldMoveDir = curMoveDir;

                if (destTarget != null)
                {
                    destination = destTarget.position;
                    // Stop-road targets keep the hero's x and y so it only closes the z gap.
                    if (UnitContainer.Instance.GetStopRoadController(destTarget) != null)
                    {
                        destination.x = myTransform.position.x;
                        destination.y = myTransform.position.y;
                    }
                    nav.stopDistance = MobModel.GetAttribute(AttributeType.AttackRange) * 0.01f + targetRadius + MobModel.radius;
                    if (MobModel.mobID == 327)
                    {
                        BattleSyncManager.LogD(destination.x, ",", destination.y, ",", destination.z);
                    }
                    nav.SetVector(destination, true);
                    addjustMoveSpeed();

                    //目标尽量是在玩家移动的同一方向，否则玩家掉头不了
                    if (destination.z > myTransform.position.z)
                    {
                        nav.SetMoveDir(1);
                    }
                    else
                    {
                        nav.SetMoveDir(-1);
                    }

                    nav.DoMove(TurnManager.TIME_PERTURN * timeScale);

                    if (nav.isMoving)
                    {
                        if (State != MobActionState.Run)
                        {
                            lastState = State;
                            State = MobActionState.Walk;
                        }
                    }
                    else
                    {
                        if (State != MobActionState.Atk)
                        {
                            lastState = State;
                            State = MobActionState.Idle;
                            isSpeedUp = false;
                        }
                    }
                }
                else
                {
                    if (State != MobActionState.Atk)
                    {
                        lastState = State;
                        State = MobActionState.Idle;
                        isSpeedUp = false;
                    }
                }
            }
            // Passes localPosition, not world position, and is reached only when no early return
            // fired.
            UnitContainer.Instance.ChangeWallTopBottom(myTransform.localPosition); //路段移动了就检查
        }

        /// <summary>
        /// Base speed is MoveSpeed / 100 and is used as speed when 0 is passed. offsetZ is the gap
        /// between the anchor (MinPos in SmallAction, MaxPos in BigAction outside story) and the
        /// hero's formation-adjusted z, negated when moving down; a target zeroes it. The sum is
        /// then bounded: with base 6, offsetZ 0.3 gives 6.3, offsetZ 2 exceeds 6.5 and gives 9, and
        /// offsetZ -2 falls below 5.5 and gives 6.
        /// </summary>
        protected override void addjustMoveSpeed(float speed = 0)
        {
            float deltaSpeed = MobModel.GetAttribute(AttributeType.MoveSpeed) / 100f;
            if (speed == 0)
            {
                speed = deltaSpeed;
            }

            float bottomAnchorTemp = GameControl.Instance.heroAnchor.MinPos;
            float topAnchorTemp = GameControl.Instance.heroAnchor.MaxPos;

            switch (BattleCache.GetInstance().moveFormation)
            {
                case (int)MoveFormationEnum.SmallAction:
                    // Up or still: a hero whose formation z is behind MinPos gets a positive
                    // offset and speeds up; ahead of it, it slows.
                    if (curMoveDir == 1 || curMoveDir == 0)
                    {
                        offsetZ = bottomAnchorTemp - (myTransform.position.z - offsetPos.z);

                    }
                    else
                    {
                        offsetZ = -(bottomAnchorTemp - (myTransform.position.z - offsetPos.z));
                    }
                    break;
                case (int)MoveFormationEnum.BigAction:
                    // In BigAction with curMoveDir 0, or in story, offsetZ keeps its previous
                    // value.
                    if (GameControl.Instance.state != GameState.Story)
                    {
                        if (curMoveDir == 1)
                        {
                            offsetZ = topAnchorTemp - (myTransform.position.z - offsetPos.z);

                        }
                        else if (curMoveDir == -1)
                        {
                            offsetZ = -(topAnchorTemp - (myTransform.position.z - offsetPos.z));
                        }
                    }
                    break;
            }
            float percent = speed;
            if (destTarget != null)
            {
                offsetZ = 0;
            }
            nav.speed = percent + offsetZ;

            // Too slow resets to the raw MoveSpeed / 100, which differs from percent when a fixed
            // speed was passed.
            if (nav.speed < percent - 0.5f)
            {
                nav.speed = deltaSpeed;
            }

            if (nav.speed > percent + 0.5f)
            {
                nav.speed = percent * 1.5f;
            }
        }
        #endregion

        /// <summary>
        /// Created on first access of InputPoint, then reused.
        /// </summary>
        private MapInputPosition _inputPoint;

        #region 移动点x光标之类的点
        /// <summary>
        /// Lazily instantiates the map marker from the asset bundle, placed 3 units up and rotated
        /// 90 degrees on x so it lies flat.
        /// </summary>
        public MapInputPosition InputPoint
        {
            get
            {
                if (_inputPoint == null)
                {
                    GameObject gameObject = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Map/MapInputPosition", 0, 0, 0);
                    gameObject.transform.localPosition = new Vector3(0, 3, 0);
                    gameObject.transform.eulerAngles = new Vector3(90, 0, 0);
                    gameObject.transform.localScale = Vector3.one;
                    _inputPoint = gameObject.GetComponent<MapInputPosition>();
                }
                return _inputPoint;
            }
        }
        #endregion

        /// <summary>
        /// Enemy-category units show enemy-style floating numbers, all others the player style.
        /// </summary>
        protected override void ShowHudText(int hp, bool isCritical)
        {
            if (Category == FacadeCategoryEnum.Enemy)
            {
                roleHpFloatUp.ShowEnemy(hp, isCritical);
            }
            else
            {
                roleHpFloatUp.ShowPlayer(hp, isCritical);
            }
        }

        /// <summary>
        /// Consumes every DRAG event by returning true; it is ignored in SmallAction, when the unit
        /// cannot move, while casting or while entering a teleporter. Otherwise args[0], when a
        /// Vector3, becomes the clamped touch target, and on press the leader shows the marker at
        /// the unclamped point. Other events go to the base handler.
        /// </summary>
        public override bool OnEvent(Observable<BattleEvent> notifier, BattleEvent evet)
        {
            if (evet.eventName == BattleEventEnum.DRAG)
            {
                if (BattleCache.GetInstance().moveFormation == (int)MoveFormationEnum.SmallAction)
                {
                    return true;
                }
                if (CanMove == false)
                {
                    return true;
                }
                if (State == MobActionState.CastSkill)
                {
                    return true;
                }
                if (BattleCache.GetInstance().EnterringTeleporter == true)
                {
                    return true;
                }
                bool isPress = (bool)evet.args[1];
                bool isMoving = (bool)evet.args[2];
                
                if (evet.args[0] is Vector3)
                {
                    SetTouchVecOutside((Vector3)evet.args[0]);
                    if (isPress)
                    {
                        if (index == 0 && InputPoint != null)
                        {
                            InputPoint.Play((Vector3)evet.args[0]);
                        }
                    }
                }
                return true;
            }
            return base.OnEvent(notifier, evet);
        }
    }
}
