/*
 * Positions the battle camera each game turn: Execute runs DoPerTurn, which either plays a
 * scripted story step fetched from StoryManager or keeps a followed target inside a band defined
 * by two ground anchors. SetTarget must run first, since DoPerTurn does nothing while target is
 * null; it computes FOV-based margins, camera z limits from the top and bottom walls and the
 * starting screen. Screens are rows of MapFactory.WallRowSpace along z starting at
 * FirstScreenVec.z, and BattleCache.CurrentScreen is kept in step with the camera. Story steps
 * advance move, rotation and FOV in per-turn increments and finish only when all three flags are
 * set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Destiny.Core;
using Destiny;
using Destiny.Framework;
using Destiny.Game;

public class CameraFollow : MonoBehaviour,IExecutable
{
    /// <summary>
    /// Base z for screen 0 before Offset is added; screen n sits at FirstScreenVec.z + n *
    /// WallRowSpace, e.g. -46 + 2 * 36 = 26.
    /// </summary>
    UnityEngine.Vector3 FirstScreenVec = new UnityEngine.Vector3(0f, 47.4f, -46f);
    public delegate bool StoryCompletedDelegate(int curStoryIndex, int toIndex = -1, bool jump = false);
    public StoryCompletedDelegate OnStoryCompleted;
    //摄像机跟随
    public UnityEngine.Camera cameraSkill;
    public UnityEngine.Camera OverBattleDownUICamera;
    public UnityEngine.Camera UIEffectCamera;
    UnityEngine.Transform myTransform;
    UnityEngine.Vector3 rotateOriginal = new UnityEngine.Vector3(46, 0, 0);
    /// <summary>
    /// All three must be true before CheckStoryFinish ends a step; Start and StopStory set them,
    /// and each story step clears the ones it animates.
    /// </summary>
    bool bStoryMoveOK, bStoryTurnOK, bStoryFOVOK;//剧情镜头移动，旋转，视野改变完成否	
    bool bCameraMove;
    /// <summary>
    /// Screen index saved when a Camera_Move step starts, so a later Camera_Recover step can return
    /// to it.
    /// </summary>
    float lastMoveScreen;
    float destFOV;
    float speedFOV;
    UnityEngine.Vector3 storyPosition;
    float speedMove;
    float aSpeedMove;
    float speedRotate;
    /// <summary>
    /// Slerp fraction that grows by speedRotate each turn and is reset to 0 when a turn finishes.
    /// </summary>
    float rotateTurn = 0;
    UnityEngine.Quaternion storyRotation;
    bool isDoingStory = false;
    [HideInInspector]
    public int curStoryIndex;
    Step curStep = null;
    bool isfollowing = false;
    /// <summary>
    /// Every assignment, even of the same value, calls UnitContainer.SetBoundary.
    /// </summary>
    public bool isFollowing { get { return isfollowing; } set { isfollowing = value; UnitContainer.Instance.SetBoundary(); } }
    bool followHero = false;
    MobController followMob;
    /// <summary>
    /// Bottom and top margins from the walls as used at a field of view of 24; CalculationOffset
    /// adjusts them into bottomOffsetZ and topOffsetZ for other fields of view.
    /// </summary>
    float bottomOff24 = 30f;
    float topOff24 = 66f;          //正常上下空余（距离墙）
    /// <summary>
    /// These keep their existing values when the main camera already has a field of view of 24,
    /// because CalculationOffset then skips all work.
    /// </summary>
    public float bottomOffsetZ, topOffsetZ;
    /// <summary>
    /// Clamp range for the camera's target z, set in SetTarget and FindWalls; SetOffset and Move
    /// clamp to it.
    /// </summary>
    float maxPosZ;
    float minPosZ;
    UnityEngine.Transform transWallTop;             //上方墙（绝对坐标）
    UnityEngine.Transform transWallBottom;             //下方墙（绝对坐标）

    UnityEngine.Transform target;
    public Transform centerAnchor;
    public Transform bottomAnchor;
    public Transform centerAnchorTown;
    public Transform bottomAnchorTown;
    public Transform topAnchor;
    /// <summary>
    /// Camera position minus the center and bottom anchors; while the camera-to-target z gap stays
    /// between offsetUp.z and offsetDown.z the camera is not retargeted.
    /// </summary>
    UnityEngine.Vector3 offsetUp;
    UnityEngine.Vector3 offsetDown;

    public float minPosZNoWall;
    public float maxPosZNoWall;
    public UnityEngine.Vector3 Offset;

    /// <summary>
    /// Found lazily by name; their z gap sets MapFactory.WallRowSpace, with 36 as the lower limit.
    /// </summary>
    public UnityEngine.Transform TransDestiny0;
    public UnityEngine.Transform TransDestiny1;

    private void Awake()
    {
        myTransform = transform;
    }
    private void Start()
    {
        layMask = 1 << Layer.Terrain;
        bStoryFOVOK = true;
        bStoryMoveOK = true;
        bStoryTurnOK = true;
    }
    /// <summary>
    /// Order matters: CalculationOffset fills the margins that FindWalls subtracts, the default
    /// limits span screen 0 to three rows beyond (e.g. -46 to 62 with rows of 36) and stay when
    /// FindWalls returns early in BattleMode NONE, and SetToScreen finally overrides z with the
    /// cached current screen.
    /// </summary>
    public void SetTarget(UnityEngine.Transform pTransform)
    {
        target = pTransform;
        CalculationOffset();
        minPosZ = FirstScreenVec.z;
        maxPosZ = minPosZ + 3 * MapFactory.WallRowSpace;
        FindWalls();
        SetOffset();
        myTransform.position = targetCamPos + Offset;
        cameraSkill.fieldOfView = UnityEngine.Camera.main.fieldOfView;
        SetToScreen(BattleCache.GetInstance().CurrentScreen);
    }
    void CalculationOffset()
    {
        float fieldOfView = 24f;
        // Nothing is recalculated at a field of view of exactly 24, since the margins are defined
        // for that value.
        if (UnityEngine.Camera.main.fieldOfView != fieldOfView)
        {
            fieldOfView = UnityEngine.Camera.main.fieldOfView;
            UnityEngine.Camera.main.fieldOfView = 24;
            // Ray through the bottom-left corner of the viewport; its terrain hit gives the
            // nearest visible ground z. If any ray here misses, the matching value is left
            // unchanged.
            UnityEngine.Ray ray = UnityEngine.Camera.main.ScreenPointToRay(new UnityEngine.Vector3(0, UnityEngine.Camera.main.pixelRect.y, 0));
            UnityEngine.RaycastHit hit;
            if (UnityEngine.Physics.Raycast(ray, out hit, 100, 1 << Layer.Terrain))
            {
                float basebottomZ = hit.point.z;

                UnityEngine.Camera.main.fieldOfView = fieldOfView;
                ray = UnityEngine.Camera.main.ScreenPointToRay(new UnityEngine.Vector3(0, UnityEngine.Camera.main.pixelRect.y, 0));
                if (UnityEngine.Physics.Raycast(ray, out hit, 100, 1 << Layer.Terrain))
                {
                    float nowBottomZ = hit.point.z;
                    // The margin shrinks by how far the bottom edge moved at the real field of
                    // view: e.g. hits at z 10 at 24 and z 5 now give 30 - (10 - 5) = 25.
                    bottomOffsetZ = bottomOff24 - (basebottomZ - nowBottomZ);
                }
            }

            // Switch back to 24 because the bottom measurement restored the real field of view.
            UnityEngine.Camera.main.fieldOfView = 24;
            ray = UnityEngine.Camera.main.ScreenPointToRay(new UnityEngine.Vector3(0, UnityEngine.Camera.main.pixelRect.y + UnityEngine.Camera.main.pixelHeight, 0));
            if (UnityEngine.Physics.Raycast(ray, out hit, 100, 1 << Layer.Terrain))
            {
                float baseTopZ = hit.point.z;

                UnityEngine.Camera.main.fieldOfView = fieldOfView;
                ray = UnityEngine.Camera.main.ScreenPointToRay(new UnityEngine.Vector3(0, UnityEngine.Camera.main.pixelRect.y + UnityEngine.Camera.main.pixelHeight, 0));
                if (UnityEngine.Physics.Raycast(ray, out hit, 100, 1 << Layer.Terrain))
                {
                    float nowTopZ = hit.point.z;

                    // Same rule for the top edge: hits at 80 at 24 and 90 now give 66 - (80 - 90)
                    // = 76.
                    topOffsetZ = topOff24 - (baseTopZ - nowTopZ);
                }
            }
            UnityEngine.Camera.main.fieldOfView = fieldOfView;
            // With the real field of view restored, the left and right side walls are moved in x
            // to where the viewport's side edges, at half its height, meet the terrain.
            ray = UnityEngine.Camera.main.ScreenPointToRay(new UnityEngine.Vector3(UnityEngine.Camera.main.pixelRect.x, UnityEngine.Camera.main.pixelRect.height * 0.5f, 0));
            if (UnityEngine.Physics.Raycast(ray, out hit, 100, 1 << Layer.Terrain))
            {
                UnityEngine.Vector3 temp = UnitContainer.Instance.transWallLeft.position;
                temp.x = hit.point.x;
                UnitContainer.Instance.transWallLeft.position = temp;
            }

            ray = UnityEngine.Camera.main.ScreenPointToRay(new UnityEngine.Vector3(UnityEngine.Camera.main.pixelRect.x + UnityEngine.Camera.main.pixelRect.width, UnityEngine.Camera.main.pixelRect.height * 0.5f, 0));
            if (UnityEngine.Physics.Raycast(ray, out hit, 100, 1 << Layer.Terrain))
            {
                UnityEngine.Vector3 temp = UnitContainer.Instance.transWallRight.position;
                temp.x = hit.point.x;
                UnitContainer.Instance.transWallRight.position = temp;
            }
            OverBattleDownUICamera.fieldOfView = UnityEngine.Camera.main.fieldOfView;
            UIEffectCamera.fieldOfView = UnityEngine.Camera.main.fieldOfView;
        }
    }
    void SetOffset()
    {
        // Story mode measures the band against the town anchors, other modes against the battle
        // anchors.
        if (BattleCache.GetInstance().BattleMode == (int)BattleMode.STORY)
        {
            offsetUp = myTransform.position - centerAnchorTown.position;
            offsetDown = myTransform.position - bottomAnchorTown.position;
        }
        else
        {
            offsetUp = myTransform.position - centerAnchor.position;
            offsetDown = myTransform.position - bottomAnchor.position;
        }
        targetCamPos = myTransform.position;
        // Example with offsetUp.z -50 and offsetDown.z -30: camera z 0 and target z 60 give a gap
        // of -60, below -50, so the camera target becomes 60 - 50 = 10; a target between z 30 and
        // 50 leaves the camera where it is.
        if (this.myTransform.position.z - target.position.z < offsetUp.z)
        {
            targetCamPos = target.position + offsetUp;
        }
        else if (this.myTransform.position.z - target.position.z > offsetDown.z)
        {
            targetCamPos = target.position + offsetDown;
        }

        if (targetCamPos.z < minPosZ)
        {
            targetCamPos.z = minPosZ;
        }
        else if (targetCamPos.z > maxPosZ)
        {
            targetCamPos.z = maxPosZ;
        }
    }
    /// <summary>
    /// Drops each anchor onto the terrain along the line of sight from the camera, then rebuilds
    /// the offsets, so the band matches the camera's new pose after a story move.
    /// </summary>
    void SetAnchor()
    {
        if (BattleCache.GetInstance().BattleMode == (int)BattleMode.STORY)
        {
            GetAnchorPos(centerAnchorTown);
            GetAnchorPos(bottomAnchorTown);
        }
        else
        {
            GetAnchorPos(centerAnchor);
            GetAnchorPos(bottomAnchor);
        }
        GetAnchorPos(topAnchor);
        SetOffset();
    }
    void GetAnchorPos(Transform anchor)
    {
        UnityEngine.Ray ray = new UnityEngine.Ray(myTransform.position, anchor.position - myTransform.position);
        UnityEngine.RaycastHit hit;
        // A miss within 500 units leaves the anchor where it was.
        if (UnityEngine.Physics.Raycast(ray, out hit, 500, layMask))
        {
            anchor.position = hit.point;
        }
    }
    void FindWalls()
    {
        // BattleMode NONE keeps whatever limits were already set.
        if (BattleCache.GetInstance().BattleMode == (int)BattleMode.NONE)
        {
            return;
        }

        transWallBottom = UnitContainer.Instance.transWallBottom;
        transWallTop = UnitContainer.Instance.transWallTop;
        if (transWallBottom == null)
        {
            minPosZ = minPosZNoWall;
        }
        else
        {
            minPosZ = transWallBottom.position.z - bottomOffsetZ;
        }

        if (transWallTop == null)
        {
            maxPosZ = maxPosZNoWall;
        }
        else
        {
            maxPosZ = transWallTop.position.z - topOffsetZ;
        }
        // When the walls are too close for both margins, the range collapses to the single z
        // maxPosZ, pinning the camera there.
        if (maxPosZ < minPosZ)
        {
            minPosZ = maxPosZ;
        }
    }
    bool pausing = false;
    public bool IsPauseWhenGamePause
    { get { return pausing; } set { pausing = value; } }
    public void Pause()
    { }
    /// <summary>
    /// The turn number is not used; Execute is what drives the camera, and Pause and TimeScale do
    /// nothing.
    /// </summary>
    public void Execute(int turn)
    {
        DoPerTurn();
    }
    public void TimeScale(float t)
    { }
    UnityEngine.Vector3 targetCamPos;
    void DoPerTurn()
    {
        if (target != null)
        {
            // Walls are rescanned every 30th rendered frame, keyed on Time.frameCount rather than
            // on the turn.
            if (UnityEngine.Time.frameCount % 30 == 0)
            {
                FindWalls();
            }

            if (!isDoingStory)
            {
                // A new step is requested only between steps; WallRowSpace is reset to 36 while a
                // story runs.
                curStep = StoryManager.Instance.GetStepFromCamera(this);
                if (curStep != null)
                {
                    MapFactory.WallRowSpace = 36;
                    bCameraMove = true;
                    isDoingStory = true;
                    DoStoryInit();
                }
            }
            else
            {
                MoveInStory();
                TurningInStory();
                FOVChange();
                CheckStoryFinish();

                // Reports the camera's local position to GameControl on every story turn,
                // including the turn a step finishes.
                GameControl.Instance.SetCameraOriginal(myTransform.localPosition);
            }
            // Follow logic runs only with no active step; because CheckStoryFinish clears curStep,
            // it also runs on the turn a step ends. Move returns without moving unless isFollowing
            // is set.
            if (curStep == null)
            {
                if (myTransform.position.z - target.position.z < offsetUp.z)
                {
                    targetCamPos = target.position + offsetUp;
                    Move();
                }
                else if (myTransform.position.z - target.position.z > offsetDown.z)
                {
                    targetCamPos = target.position + offsetDown;
                    Move();
                }

                // Outside story state the row spacing is the z gap between the Destiny0 and
                // Destiny1 objects, floored at 36; e.g. z 10 and 50 give 40. If either object is
                // missing the method returns and WallRowSpace keeps its value.
                if (GameControl.Instance.state != GameState.Story)
                {                    
                    if (TransDestiny0 == null)
                    {
                        var o = GameObject.Find("Destiny0");
                        if (o == null)
                        {
                            return;
                        }
                        TransDestiny0 = o.transform;
                    }
                    if (TransDestiny1 == null)
                    {
                        var o = GameObject.Find("Destiny1");
                        if (o == null)
                        {
                            return;
                        }
                        TransDestiny1 = o.transform;
                    }
                    var dis = TransDestiny1.position.z - TransDestiny0.position.z;
                    if (dis > 36)
                    {
                        MapFactory.WallRowSpace = dis;
                    }
                    else
                    {
                        MapFactory.WallRowSpace = 36;
                    }
                }
                else
                {
                    MapFactory.WallRowSpace = 36;
                }
            }
        }
    }
    /// <summary>
    /// Clearing OnStoryCompleted before CheckStoryFinish ends the current step without invoking the
    /// callback.
    /// </summary>
    public void StopStory()
    {
        bStoryMoveOK = true;
        bStoryTurnOK = true;
        bStoryFOVOK = true;
        OnStoryCompleted = null;
        CheckStoryFinish();
    }
    public void OutMove()
    {
        if (BattleRuleManager.Instance.isWin != WinType.NONE)
        {
            return;
        }
        FindWalls();
        // Placing the camera at the fixed point (0, 47.4, -100) before the gap test makes the
        // result depend only on the target's z; either branch calls Move immediately, which snaps
        // rather than lerps.
        myTransform.position = new UnityEngine.Vector3(0, 47.4f, -100);
        if (this.myTransform.position.z - target.position.z < offsetUp.z)
        {
            targetCamPos = target.position + offsetUp;
            Move(true);
        }
        else if (this.myTransform.position.z - target.position.z > offsetDown.z)
        {
            targetCamPos = target.position + offsetDown;
            Move(true);
        }
    }
    public void SetToScreen(float screen)
    {
        UnityEngine.Vector3 pos = myTransform.position;
        // z is FirstScreenVec.z plus screen rows and x ends as 0 before Offset is added; a
        // fractional screen keeps its position, e.g. 1.5 with rows of 36 gives -46 + 54 = 8, while
        // CurrentScreen is stored floored as 1.
        pos.z = FirstScreenVec.z+screen * MapFactory.WallRowSpace;
        pos.x = BattleCache.GetInstance().curMapIndex * 0f;
        myTransform.position = pos + Offset;
        BattleCache.GetInstance().CurrentScreen = UnityEngine.Mathf.FloorToInt(screen);
    }
    private int layMask = 0;
    private void Move(bool moveImmediately = false)
    {
        if (BattleRuleManager.Instance.isWin != WinType.NONE)
        {
            return;
        }
        // Lerping requires following; only an immediate move works without it.
        if (moveImmediately == false && isFollowing == false)
        {
            return;
        }
        // Following a mob overrides whatever target position the caller computed, using the center
        // offset.
        if (isFollowing && followMob != null)
        {
            targetCamPos = followMob.transform.position + offsetUp;
        }
        if (targetCamPos.z < minPosZ)
        {
            targetCamPos.z = minPosZ;
        }
        else if (targetCamPos.z > maxPosZ)
        {
            targetCamPos.z = maxPosZ;
        }

        // x becomes 0 and y is kept, so only z follows the target.
        targetCamPos.x = BattleCache.GetInstance().curMapIndex * 0f;
        targetCamPos.y = myTransform.position.y;

        if (moveImmediately)
        {
            if (isFollowing == false)
            {
                // Finds which of the first four wall rows holds the target and snaps to that
                // screen; e.g. wallStartPosZ 0, rows of 36 and target z 50 give i = 1 and camera z
                // -46 + 36 = -10. A z on a boundary picks the lower row, and a target outside all
                // four rows leaves the camera and CurrentScreen unchanged.
                for (int i = 0; i < 4; i++)
                {
                    if (target.position.z >= MapFactory.wallStartPosZ + i * MapFactory.WallRowSpace
                        && target.position.z <= MapFactory.wallStartPosZ + (i + 1) * MapFactory.WallRowSpace)
                    {
                        targetCamPos.z = FirstScreenVec.z + (i + 0) * MapFactory.WallRowSpace;
                        myTransform.position = targetCamPos + Offset;
                        BattleCache.GetInstance().CurrentScreen = i;
                        // For rows 0 to 2 the snapped position is then refined by the same band
                        // and clamp rules as SetOffset; row 3 stays on its screen.
                        if (i < 3)
                        {
                            if (myTransform.position.z - target.position.z < offsetUp.z)
                            {
                                targetCamPos.z = target.position.z + offsetUp.z;
                                if (targetCamPos.z < minPosZ)
                                {
                                    targetCamPos.z = minPosZ;
                                }
                                else if (targetCamPos.z > maxPosZ)
                                {
                                    targetCamPos.z = maxPosZ;
                                }
                                myTransform.position = targetCamPos + Offset;
                            }
                            else if (myTransform.position.z - target.position.z > offsetDown.z)
                            {
                                targetCamPos.z = target.position.z + offsetDown.z;
                                if (targetCamPos.z < minPosZ)
                                {
                                    targetCamPos.z = minPosZ;
                                }
                                else if (targetCamPos.z > maxPosZ)
                                {
                                    targetCamPos.z = maxPosZ;
                                }
                                myTransform.position = targetCamPos + Offset;
                            }
                        }
                        break;
                    }
                }
            }
            else
            {
                myTransform.position = targetCamPos+Offset;
            }
        }
        else
        {

            // Smoothing factor is 5 * fixedDeltaTime per call, e.g. 0.1 with a fixed step of 0.02,
            // covering a tenth of the remaining distance each time.
            myTransform.position = UnityEngine.Vector3.Lerp(myTransform.position, targetCamPos + Offset, 5 * UnityEngine.Time.fixedDeltaTime);
        }
        // Within 7 units of the next screen's z the screen counter advances, e.g. from screen 0
        // with rows of 36 at camera z -15 against -10. This path only increases it.
        var screenZ = FirstScreenVec.z + (BattleCache.GetInstance().CurrentScreen + 1) * MapFactory.WallRowSpace;
        if (UnityEngine.Mathf.Abs(myTransform.position.z - screenZ) < 7)
        {
            BattleCache.GetInstance().CurrentScreen += 1;
        }
    }
    public void SetCameraFollow(bool pFollowing, bool pFollowHero, int pMobid, string pUnitTag)
    {
        isFollowing = pFollowing;
        followHero = pFollowHero;
        if (!followHero)
        {
            int pMobID = pMobid;
            string pTag = pUnitTag;
            List<MobController> list = UnitContainer.Instance.GetControllerByMobIDTag(pMobID, pTag);
            // If no mob matches the id and tag, followMob keeps its previous value.
            if (list != null && list.Count > 0)
            {
                followMob = list[0];
            }
        }
        else
        {
            followMob = null;
        }
    }
    void DoStoryInit()
    {
        destFOV = UnityEngine.Camera.main.fieldOfView;
        if (curStep.Type == StepType.Camera_Move)
        {
            #region 剧情镜头移动
            float storyIndex = 0;
            storyPosition = myTransform.position;
            storyRotation = myTransform.rotation;
            lastMoveScreen = BattleCache.GetInstance().CurrentScreen;
            // ListData[0] is a position written as x|y|z, a screen number whose z is used, or a
            // name resolved by UnitContainer.GetPosition, which also supplies the rotation.
            var s = LinqHelper.GetString(curStep.ListData, 0, string.Empty);
            if (s.IndexOf("|") >= 0)
            {
                var arrs = s.Split('|');
                storyPosition = new UnityEngine.Vector3(float.Parse(arrs[0]), float.Parse(arrs[1]), float.Parse(arrs[2]));
            }
            else if (float.TryParse(curStep.ListData[0], out storyIndex))
            {
                storyPosition.z = FirstScreenVec.z + storyIndex * MapFactory.WallRowSpace;
                BattleCache.GetInstance().CurrentScreen = storyIndex;
            }
            else
            {
                TransformData data = UnitContainer.Instance.GetPosition(curStep.ListData[0], -1);
                storyPosition = data.Position;
                storyRotation.eulerAngles = data.EulerAngles;
            }

            // Optional rotation in ListData[4] as x|y|z with speed in ListData[5]; without it
            // speedRotate keeps its value, which CheckStoryFinish resets to 0 after each step.
            var rotation = LinqHelper.GetString(curStep.ListData, 4, string.Empty);
            if (string.IsNullOrEmpty(rotation) == false && rotation.IndexOf("|") >= 0)
            {
                var arrs = rotation.Split('|');
                storyRotation.eulerAngles = new UnityEngine.Vector3(float.Parse(arrs[0]), float.Parse(arrs[1]), float.Parse(arrs[2]));
                var pSpeed = LinqHelper.GetFloat(curStep.ListData, 5, 0.0f);
                speedRotate = pSpeed * TurnManager.TIME_PERTURN * 0.1f;
            }

            bStoryMoveOK = false;
            // ListData[1] is distance per turn before scaling, 0 meaning 20; ListData[6] is an
            // acceleration added to the speed after each step of MoveInStory.
            speedMove = float.Parse(curStep.ListData[1]);
            if (speedMove == 0)
            {
                speedMove = 20;
            }
            speedMove *= TurnManager.TIME_PERTURN;

            var a = LinqHelper.GetFloat(curStep.ListData, 6, 0.0f);
            aSpeedMove = a * TurnManager.TIME_PERTURN;

            // Rotation is animated only when the Euler triples differ by more than 1; with no
            // given speed it is derived from the number of turns the move needs, distance divided
            // by speedMove.
            float dis = UnityEngine.Vector3.Distance(storyRotation.eulerAngles, myTransform.eulerAngles);
            if (dis > 1)
            {
                if (speedRotate == 0)
                {
                    float disMove = UnityEngine.Vector3.Distance(storyPosition, myTransform.position);
                    float time = disMove / speedMove;
                    speedRotate = time > 0 ? dis / time : 1;
                }
                bStoryTurnOK = false;
            }
            // A ListData[2] of "0" leaves the field of view alone; otherwise it is the target,
            // with speed ListData[3] where 0 means 15.
            if (curStep.ListData[2] != "0")
            {
                destFOV = float.Parse(curStep.ListData[2]);
                speedFOV = float.Parse(curStep.ListData[3]);
                if (speedFOV == 0)
                {
                    speedFOV = 15;
                }
                speedFOV *= TurnManager.TIME_PERTURN;
                bStoryFOVOK = false;
            }
            int isFullScreen = LinqHelper.GetInt(curStep.ListData, 7, 0);
            // A value of 1 in ListData[7] fires the completion callback at the start of the move
            // and clears it, so finishing the move does not fire it again.
            if (isFullScreen == 1)
            {
                if (OnStoryCompleted != null)
                {
                    OnStoryCompleted(curStoryIndex);
                }
                OnStoryCompleted = null;
            }
            #endregion
        }
        else if (curStep.Type == StepType.Camera_Recover)
        {
            #region 剧情镜头恢复
            // Returns to the screen saved by the last Camera_Move, at FirstScreenVec's x and y
            // with rotateOriginal; ListData[0] is the speed, and values at or below 1 become 20.
            storyPosition.x = FirstScreenVec.x;
            storyPosition.y = FirstScreenVec.y;
            storyPosition.z = FirstScreenVec.z + lastMoveScreen * MapFactory.WallRowSpace;
            BattleCache.GetInstance().CurrentScreen = lastMoveScreen;

            storyRotation.eulerAngles = rotateOriginal;

            bStoryMoveOK = false;
            speedMove =  LinqHelper.GetFloat(curStep.ListData, 0, 20);
            if (speedMove <= 1.0f)
            {
                speedMove = 20;
            }
            speedMove *= TurnManager.TIME_PERTURN;
            aSpeedMove = 0;

            float dis = UnityEngine.Vector3.Distance(storyRotation.eulerAngles, myTransform.eulerAngles);
            if (dis > 1.0f)
            {
                dis = UnityEngine.Vector3.Distance(storyPosition, myTransform.position);
                float time = dis / speedMove;
                float disRotate = UnityEngine.Vector3.Distance(storyRotation.eulerAngles, myTransform.eulerAngles);
                speedRotate = time > 0 ? disRotate / time : 1;
                bStoryTurnOK = false;
            }

            #endregion
        }
        else if (curStep.Type == StepType.Camera_Follow)
        {
            // ListData[0] is an integer where nonzero turns following on; all flags are set, so
            // the step ends in the next turn's CheckStoryFinish.
            isFollowing = Convert.ToBoolean(int.Parse(curStep.ListData[0]));
            followHero = LinqHelper.GetBool(curStep.ListData, 1, true);
            if (!followHero)
            {
                int pMobID = LinqHelper.GetInt(curStep.ListData, 2, 0);
                string pTag = LinqHelper.GetString(curStep.ListData, 3, string.Empty);
                List<MobController> list = UnitContainer.Instance.GetControllerByMobIDTag(pMobID, pTag);
                if (list != null && list.Count > 0)
                {
                    followMob = list[0];
                }
            }
            else
            {
                followMob = null;
            }
            bStoryMoveOK = true;
            bStoryTurnOK = true;
            bStoryFOVOK = true;
        }
        else if (curStep.Type == StepType.Camera_MoveNextScreen)
        {
            UnityEngine.Vector3 pos = myTransform.position;
            // Starts from the current screen's z; "0" moves one screen forward, "1" one back, and
            // any other value moves to the current screen's own z. UnitContainer.NextScreen gets
            // the same value parsed as an int.
            var zz = FirstScreenVec.z+BattleCache.GetInstance().CurrentScreen * MapFactory.WallRowSpace;
            pos.z = zz;
            if (curStep.ListData[0] == "0")//is next screen
            {
                BattleCache.GetInstance().CurrentScreen += 1;
                pos.z = pos.z + MapFactory.WallRowSpace;
            }
            else if (curStep.ListData[0] == "1")//is previous screen
            {
                BattleCache.GetInstance().CurrentScreen -= 1;
                pos.z = pos.z - MapFactory.WallRowSpace;
            }
            storyPosition = pos;
            UnitContainer.Instance.NextScreen(int.Parse(curStep.ListData[0]));
            bStoryMoveOK = false;
            speedMove = LinqHelper.GetInt(curStep.ListData, 1, 20);
            if (speedMove == 0)
            {
                speedMove = 20;
            }
            speedMove *= TurnManager.TIME_PERTURN;
        }
        else if (curStep.Type == StepType.Camera_ChangeFieldOfView)
        {
            destFOV = float.Parse(curStep.ListData[0]);
            speedFOV = float.Parse(curStep.ListData[1]);
            if (speedFOV == 0)
            {
                speedFOV = 0.5f;
            }

            speedFOV *= TurnManager.TIME_PERTURN;
            bStoryFOVOK = false;
        }
    }
    void MoveInStory()
    {
        if (bStoryMoveOK)
        {
            return;
        }
        // A zero target position counts as no move and ends the movement at once.
        if (storyPosition.Equals(UnityEngine.Vector3.zero))
        {
            bStoryMoveOK = true;
            return;
        }
        float dis = UnityEngine.Vector3.Distance(storyPosition, myTransform.position);
        // speedMove is a distance per turn; the last step snaps to the target, then SetAnchor
        // re-projects anchors and offsets for the new pose.
        if (dis <= speedMove)
        {
            myTransform.position = storyPosition;
            bStoryMoveOK = true;
            SetAnchor();
        }
        else
        {
            UnityEngine.Vector3 t = storyPosition - myTransform.position;
            myTransform.position += t.normalized * speedMove;
            speedMove += aSpeedMove;
            // Deceleration is floored at 0.01 per turn so movement never stalls.
            if (speedMove <= 0)
            {
                speedMove = 0.01f;
            }
        }
    }
    void TurningInStory()
    {
        if (bStoryTurnOK)
        {
            return;
        }
        // Each turn slerps from the current rotation by a growing fraction, so turning speeds up;
        // reaching fraction 1 or the exact rotation snaps and ends it.
        rotateTurn += speedRotate;
        if (rotateTurn > 1)
        {
            rotateTurn = 1;
        }
        myTransform.rotation = UnityEngine.Quaternion.Slerp(myTransform.rotation, storyRotation, rotateTurn);
        if (rotateTurn>=1||myTransform.rotation == storyRotation)
        {
            myTransform.rotation = storyRotation;
            bStoryTurnOK = true;
            rotateTurn = 0;
        }
    }
    void FOVChange()
    {
        if (bStoryFOVOK)
        {
            return;
        }
        // Linear steps of speedFOV per turn, snapping when within one step. CalculationOffset runs
        // after every change so margins and side walls follow the field of view.
        if (UnityEngine.Mathf.Abs(UnityEngine.Camera.main.fieldOfView - destFOV) <= speedFOV)
        {
            UnityEngine.Camera.main.fieldOfView = destFOV;
            OverBattleDownUICamera.fieldOfView = UnityEngine.Camera.main.fieldOfView;
            UIEffectCamera.fieldOfView = UnityEngine.Camera.main.fieldOfView;
            bStoryFOVOK = true;
            CalculationOffset();
            return;
        }
        if (UnityEngine.Camera.main.fieldOfView > destFOV)
        {
            UnityEngine.Camera.main.fieldOfView -= speedFOV;
        }
        else if (UnityEngine.Camera.main.fieldOfView < destFOV)
        {
            UnityEngine.Camera.main.fieldOfView += speedFOV;
        }
        cameraSkill.fieldOfView = UnityEngine.Camera.main.fieldOfView;
        OverBattleDownUICamera.fieldOfView = UnityEngine.Camera.main.fieldOfView;
        UIEffectCamera.fieldOfView = UnityEngine.Camera.main.fieldOfView;
        CalculationOffset();
    }
    void CheckStoryFinish()
    {
        // When all three parts are done, walls are rescanned with the new margins, completion is
        // reported, and the speeds are zeroed so the next step's derivations start from 0.
        if (bStoryMoveOK && bStoryTurnOK && bStoryFOVOK)
        {
            FindWalls();
            if (OnStoryCompleted != null)
            {
                OnStoryCompleted(curStoryIndex);
            }

            if (curStep != null && curStep.Type == StepType.Camera_Recover)
            {
                // bCameraMove is cleared only when a recover step completes.
                bCameraMove = false;
            }
            isDoingStory = false;
            curStep = null;
            speedMove = 0;
            aSpeedMove = 0;
            speedRotate = 0;
        }
    }
}
