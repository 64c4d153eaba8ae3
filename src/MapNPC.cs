/*
 * Drives one NPC on the zone map. SetData loads its model, collider, carving obstacle and the
 * name, icon and pointer widgets that track its head bone, and RefreshNPCHeadState picks the head
 * icon from its quests and campaigns. Each frame, Update advances any straight-line or NavMesh
 * move begun by StartMove, updates the off-screen arrow and pointer, and bobs the head widgets.
 * While escort data is set, UpdateGuardState takes over and the normal facing logic is skipped.
 * Escort positions come from server time measured against start times in
 * LocalCache.CurrentNPCGuardData, which SetGuardState stamps and UpdateGuardState advances leg by
 * leg.
 */
using UnityEngine;
using Destiny;
using System;
using Destiny.Framework;
using Destiny.Core;
using System.Collections;
using Destiny.Game;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Awake configures the NavMeshAgent without a null check and MoveWithPath drives it, so the agent
/// must be present. SetData also expects a CapsuleCollider on the same object.
/// </summary>
[RequireComponent(typeof(NavMeshAgent))]
public class MapNPC : MonoBehaviour
{
    /// <summary>
    /// Selection radius. SetData sets it to the collider radius scaled again by SelectRangeModify;
    /// the default of 1 holds until then.
    /// </summary>
    public float Radius = 1;
    public UISprite HeadIcon;
    public UILabel HeadName;
    public UILabel HeadTitle;
    public MapEventUnitBG eventBG;
    public GameObject Pointer;
    /// <summary>
    /// Vertical UI offset of the head icon above the head bone. Update adds a bob of ±2 to it each
    /// frame, and the escort states raise it from 70 to 85.
    /// </summary>
    private float HeadIconBasePos = 70;
    [HideInInspector]
    public bool IsFirst = false;

    [HideInInspector]
    public NavMeshAgent playerAgent;
    [HideInInspector]
    public Animator playerAni;
    [HideInInspector]
    public AnimatorEx unitAnimator;
    [HideInInspector]
    public int NPCID;
    [HideInInspector]
    public int Depth;
    /// <summary>
    /// False when the NPC source disables turning. The NPC then keeps its configured facing even
    /// while it is the current action NPC.
    /// </summary>
    private bool _NPCCanTurn = true;
    public ZoneContent _ZoneContent;
    ZoneController _controller;
    int layer;

    private Vector3 targetPoint;
    private Transform myTransform;
    //是否處於運動狀態
    private bool isRunning;
    //是否按路徑尋路
    private bool isPathing;
    //是否按直線運動
    private bool isLining;
    //移動速度
    private float speed;
    private Renderer[] avtarRenders;
    private Transform[] allTransforms;
    private bool hasDialog = false;
    /// <summary>
    /// Starts true, so the first Near call does nothing and the first Far call fades the name out.
    /// </summary>
    private bool isNearing = true;
    float distance;
    private Vector3 direction;
    private bool hasAudio = false;
    private Vector3 uiPos;
    public Transform HeadTrans;
    public NavMeshObstacle Obstacle;
    private float _Rotation;
    /// <summary>
    /// Airship objects keyed by airship level, so GetAirPlane creates each level's object once and
    /// reuses it after that.
    /// </summary>
    Dictionary<int, GameObject> dicAirplane = new Dictionary<int, GameObject>();
    private MapUIFollowTarget NameFollow;
    private MapUIFollowTarget StateFollow;
    private MapUIFollowTarget PointerFollow;
    /// <summary>
    /// Set by RefreshNPCHeadState for battle campaigns and transport NPCs. renewGuide shows the
    /// Pointer only while this is true and the NPC is on screen.
    /// </summary>
    bool NeedPointGuide = false;
    /// <summary>
    /// Counts consecutive LateUpdate frames in which the position has not changed. Once it reaches
    /// five, the idle state is forced.
    /// </summary>
    int positionCount = 0;
    Vector3 lastPosition;
    /// <summary>
    /// Distance to targetPoint on the previous CheckPathStatus call. An equal value on the next
    /// call means the move made no progress.
    /// </summary>
    float lastDistance = 0.0f;
    /// <summary>
    /// A far-away point along the configured rotation, used as the default facing target. SetData
    /// fills it in.
    /// </summary>
    Vector3 _LookToTarget;
    public bool ShowGuide = false;

    private MapDirectionArrow _directionArrow;
    private Vector3 localArrowPos;

    public NPCGuardState GuardState = NPCGuardState.None;
    public NPCGuardSource CurrentGuardData;
    /// <summary>
    /// The two ends of the current escort leg in OnMoving. The NPC is placed by linear
    /// interpolation between them.
    /// </summary>
    private Vector3 _StartPosition;
    private Vector3 _EndPosition;
    /// <summary>
    /// Route for OnMovingAndBattle: the NPC's position when the state is entered, followed by every
    /// path node. _AllDistance holds the route's total length.
    /// </summary>
    private List<Vector3> _PointList;
    private float _AllDistance;
    /// <summary>
    /// Duration in seconds. It covers one leg in OnMoving and the whole route in OnMovingAndBattle.
    /// </summary>
    private int _TotalTime;
    private MapNPCGuardText _GuardText;
    private MapNPCClock _GuardClick;
    /// <summary>
    /// Seconds left before a waiting escort battle fails. It counts down from 90 only while
    /// EnableBattleCountDown is true.
    /// </summary>
    private float _EnterBattleTime;
    private MapNPCBlood _MapNPCBlood;
    public bool EnableBattleCountDown = false;

    #region 初始化
    void Awake()
    {
        layer = 1 << Layer.MapObstacle;
        //獲取NavMesh代理
        playerAgent = GetComponent<NavMeshAgent>();
        //拐彎時的角速度
        playerAgent.angularSpeed = 1000;
        //加速度
        playerAgent.acceleration = 5000;
        //尋路終點的停止距離
        playerAgent.stoppingDistance = 0.05f;
        //代理移動速度
        playerAgent.speed = 4;
        // Avoidance is turned off. The agent speed is copied into speed below, so straight-line
        // moves in CheckPathStatus run at the same 4 units per second as NavMesh moves.
        playerAgent.obstacleAvoidanceType = ObstacleAvoidanceType.NoObstacleAvoidance;
        myTransform = transform;
        _controller = ZoneController.Instance;
        //獲取移動速度
        speed = playerAgent.speed;
        avtarRenders = GetComponentsInChildren<Renderer>();

        HeadTitle.gameObject.SetActive(false);

        // The pointer is moved to the UI root and kept hidden until renewGuide decides to show it.
        Destiny.Game.UIHelper.AddToUIRoot(Pointer.transform);
        Pointer.gameObject.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {
        playerAni = myTransform.GetComponentInChildren<Animator>();
        unitAnimator = myTransform.GetComponentInChildren<AnimatorEx>();
        unitAnimator.LoopList.Add("Run");
        unitAnimator.defaultCrossTime = 5;
        int childCount = transform.childCount;
        allTransforms = new Transform[childCount];
        for (int i = 0; i < childCount; ++i)
        {
            allTransforms[i] = transform.GetChild(i);
        }
        // The animator object stays hidden for the first frame; the ShowUnit coroutine turns it
        // back on.
        unitAnimator.gameObject.SetActive(false);
        StartCoroutine(ShowUnit());
    }


    /// <summary>
    /// 延遲打開頭上的UI
    /// </summary>
    IEnumerator ShowUnit()
    {
        // Waits one frame before the animator object is re-enabled.
        yield return null;
        unitAnimator.gameObject.SetActive(true);
    }
    #endregion
    #region 运转逻辑
    /// <summary>
    /// CheckPathStatus and the guide refresh run before any early return, so moves and arrows keep
    /// updating during escorts and dialogs.
    /// </summary>
    void Update()
    {
        //根据位置判断移动状态
        CheckPathStatus();
        if (!WindowManager.HasOpenedWindow)
        {
            renewGuide();
        }
        // The sine bob moves both widgets ±2 units with a period of about 2.1 seconds (2π/3). For
        // example, at 0.5 s the icon sits at 70 + sin(1.5)·2 ≈ 72.
        StateFollow.localOffset = new Vector3(0f, HeadIconBasePos + (float)Math.Sin(Time.timeSinceLevelLoad * 3) * 2);
        PointerFollow.localOffset = new Vector3(0f, 170f + (float)Math.Sin(Time.timeSinceLevelLoad * 3) * 2);
        // An active escort owns position and facing, so the normal turning below is skipped.
        if (UpdateGuardState())
        {
            return;
        }
        if (_ZoneContent == null)
        {
            return;
        }
        if (isRunning)
        {
            return;
        }

        // The head icon is hidden while this NPC is the one in dialog and is restored afterwards.
        if (this._ZoneContent.CurrentActionNPC == this && this._ZoneContent.IsInDialog)
        {
            if (HeadIcon.enabled) HeadIcon.enabled = false;
        }
        else
        {
            if (HeadIcon.enabled == false) HeadIcon.enabled = true;
        }
        //先转向守卫，否则转向朝向
        if (this._ZoneContent.CurrentActionNPC == this && _NPCCanTurn)
        {
            // Turning rotates only part of the way per call, so the facing settles over several
            // frames.
            Turning(_ZoneContent.FirstUnit.myTransform.position);
        }
        else
        {
            Turning(_LookToTarget);
        }
    }

    void LateUpdate()
    {
        // Stall detection is skipped while the airship is enabled.
        if (_controller.EnableAirShip) return;
        if (transform.position == lastPosition)
        {
            ++positionCount;
        }
        else
        {
            lastPosition = transform.position;
            positionCount = 0;
        }
        // Five unchanged frames also end NavMesh moves whose agent has stopped short of
        // targetPoint.
        if (positionCount >= 5)
        {
            ResetIdleState();
        }
    }
    #endregion

    public float GetDistance(Vector3 p)
    {
        return Vector3.Distance(myTransform.position, p);
    }
    /// <summary>
    /// The obstacle, blood bar, arrow, guard text and clock are separate objects created by this
    /// component, and the head widgets and Pointer are handed to the UI root, so each is destroyed
    /// here explicitly.
    /// </summary>
    void OnDestroy()
    {
        SetHalfTransparent(false);
        if (this.HeadName != null && this.HeadName.gameObject != null)
        {
            Destroy(this.HeadName.gameObject);
        }

        if (this.HeadIcon != null && this.HeadIcon.gameObject != null)
        {
            Destroy(this.HeadIcon.gameObject);
        }

        if (this.HeadTitle != null && this.HeadTitle.gameObject != null)
        {
            Destroy(this.HeadTitle.gameObject);
        }

        if (this.Obstacle != null && this.Obstacle.gameObject != null)
        {
            Destroy(this.Obstacle.gameObject);
        }

        if (_MapNPCBlood != null)
        {
            Destroy(_MapNPCBlood.gameObject);
        }

        if (_directionArrow != null)
        {
            Destroy(_directionArrow.gameObject);
        }

        if (Pointer != null)
        {
            Destroy(Pointer);
        }

        if (_GuardText != null)
        {
            Destroy(_GuardText.gameObject);
        }

        if (_GuardClick != null)
        {
            Destroy(_GuardClick.gameObject);
        }
    }

    void UpdateUIPos()
    {
        uiPos = MapHelper.GetUIPosFromWoldPos(transform.position);
    }

    public void SetData(int npcID)
    {
        // Calling again with the same ID only refreshes the head icon; the model and widgets are
        // not rebuilt.
        if (this.NPCID == npcID)
        {
            RefreshNPCHeadState();
            return;
        }
        NPCSource source = SourceCache<NPCSource>.GetSource(npcID);
        _NPCCanTurn = source.IsNPCTurnDisable ? false : true;
        ZoneContent currentZone = ZoneController.Instance.ZoneContent;
        MapPositionTag point = MapHelper.GetPosByTag(currentZone.PointPositionList, (source.TagName));
        // The agent stays disabled while the NPC is placed, and MoveWithPath enables it again.
        playerAgent.enabled = false;
        this.NPCID = source.NPCID;
        name = "MapUnit_NPC_" + source.NPCID;
        transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        // If the source tag matches no map point, the NPC is placed at the world origin.
        transform.position = point == null ? (Vector3.zero) : point.transform.position;
        GameObject model = ModelHelper.CreateModel(source.Model, Vector3.zero);
        model.transform.parent = transform;
        model.transform.localPosition = Vector3.zero;
        model.transform.localRotation = Quaternion.identity;
        //此处取得头部高度
        Transform unitHead = model.transform.Find("Head");

        //部分人物层级有所不一致，通过查找取得

        if (unitHead != null)
        {
            // When the model has a direct "Head" child, the event background rides on it, 2 units
            // below it in local space.
            eventBG.transform.parent = unitHead;
            eventBG.transform.localPosition = new Vector3(0, -2, 0);
            eventBG.transform.localScale = Vector3.one * .01f;
            eventBG.transform.localEulerAngles = new Vector3(90, 0, 0);
        }
        else
        {
            // Without a head bone, the background is reattached to the NPC root, but only if it is
            // not already there.
            if (this.eventBG.transform.parent != this.transform)
            {
                this.eventBG.transform.parent = transform;
                this.eventBG.transform.localPosition = Vector3.zero;
                this.eventBG.transform.localScale = Vector3.one * .01f;
                this.eventBG.transform.localEulerAngles = new Vector3(90, 0, 0);
            }
        }

        // The original scale is read before it is overwritten below, because the particle scaling
        // later needs it.
        float orignScale = model.transform.localScale.x;
        unitAnimator = model.GetComponent<AnimatorEx>();
        if (unitAnimator != null && unitAnimator.HasAction("Idle01"))
        {
            unitAnimator.defaultState = "Idle01";
            unitAnimator.Play("Idle01", false, false, true);
        }

        this.transform.parent = currentZone.transform;

        //加Collider
        float modelRadius = ModelHelper.GetModelRadius(model, 0f);
        //模型高度
        float modelHeight = ModelHelper.GetModelHeight(model);
        CapsuleCollider collider = GetComponent<CapsuleCollider>();
        // The collider radius is at least 1. For example, model radius 4, ColliderModify 0 and
        // SelectRangeModify 0.5 give max(1, 4·1.5·0.3) = 1.8.
        collider.radius = Math.Max(1,(modelRadius + source.Model.ColliderModify) * (1 + source.SelectRangeModify) * 0.3f);
        collider.height = modelHeight;
        collider.center = new Vector3(0f, modelHeight / 2, 0);

        // This obstacle is a new, unparented object that carves the NavMesh at the spawn point.
        // With the example above, its radius is 1.8·0.6 = 1.08.
        this.Obstacle = new GameObject().AddComponent<NavMeshObstacle>();
        this.Obstacle.name = this.name + "_Obstacle";
        this.Obstacle.transform.position = this.transform.position;
        this.Obstacle.carving = true;
        this.Obstacle.shape = NavMeshObstacleShape.Capsule;
        this.Obstacle.radius = collider.radius * .6f;

        // The selection range applies SelectRangeModify a second time. With the example above,
        // Radius = 1.8·1.5 = 2.7.
        Radius = collider.radius * (1 + source.SelectRangeModify);
        model.transform.localScale = Vector3.one * source.ScaleRadio * 0.8f;
        var component = model.GetComponentsInChildren<CFX_AutoDestructShuriken>();
        for (int i = 0; i < component.Length; i++)
        {
            var ps = component[i].GetComponent<ParticleScaler>();
            if (ps == null)
            {
                ps = component[i].gameObject.AddComponent<ParticleScaler>();
            }
            // Particle effects are rescaled to follow the model. With ScaleRadio 1, an original
            // scale of 1 and a particle local scale of 1, the particle scale is 0.8.
            ps.particleScale = source.ScaleRadio * 0.8f / orignScale * ps.transform.localScale.x;
        }
        //NPCName
        HeadName.text = source.Mob.Name;
        Destiny.Game.UIHelper.AddToUIRootByLayer(HeadName.transform, Layer.UI);
        //红名
        if (source.IsRedNameShow)
        {
            HeadName.color = Color.red;
        }
        // NPCMainHead
        HeadTrans = ModelHelper.FindChindTransformByName(model.transform, "Head");
        // The name, pointer and state icon each get a follow component so they track the head bone
        // on screen, each with its own vertical offset.
        NameFollow = this.HeadName.gameObject.AddComponent<MapUIFollowTarget>();
        NameFollow.target = HeadTrans;
        NameFollow.gameCamera = currentZone.UCameras[1];
        NameFollow.uiCamera = ZoneController.Instance.UIBottomCamera;
        NameFollow.localOffset = new Vector3(0f, 15, 0f);

        PointerFollow = Pointer.AddComponent<MapUIFollowTarget>();
        PointerFollow.target = HeadTrans;
        PointerFollow.gameCamera = currentZone.UCameras[1];
        PointerFollow.uiCamera = ZoneController.Instance.UIBottomCamera;
        PointerFollow.localOffset = new Vector3(0f, 170f, 0f);

        StateFollow = HeadIcon.gameObject.AddComponent<MapUIFollowTarget>();
        Destiny.Game.UIHelper.AddToUIRootByLayer(HeadIcon.transform, Layer.UI);
        StateFollow.target = model.transform.FindChild("Head");
        StateFollow.gameCamera = currentZone.UCameras[1];
        // The state icon uses the first camera on the UI layer; FirstOrDefault yields null if
        // there is none.
        StateFollow.uiCamera = Camera.allCameras.FirstOrDefault(a => a.gameObject.layer == Layer.UI);
        StateFollow.localOffset = new Vector3(0f, HeadIconBasePos);
        _Rotation = source.Rotation;
        transform.localEulerAngles = new Vector3(0f, source.Rotation);
        // Rotation is in degrees. For example, 90° gives (1000, 0, 0), a point far along +x, which
        // Update then uses as the default facing target.
        _LookToTarget = new Vector3((float)(Math.Sin(_Rotation * Math.PI / 180) * 1000), 0f, (float)(Math.Cos(_Rotation * Math.PI / 180) * 1000));
        Destiny.Game.UIHelper.ChangeLayerWithChildren(gameObject, Layer.Unit, false);

        RefreshNPCHeadState();
    }

    public void RefreshNPCHeadState()
    {
        // The guide flag is cleared first, so only the branches below that set it leave the
        // pointer enabled.
        NeedPointGuide = false;
        QuestSource questSource = NPCHelper.GetNPCGuardQuest(NPCID);
        // An escort quest overrides every other mark with the fight icon. If escort data is
        // already active for this NPC, the escort is resumed by type.
        if (questSource != null)
        {
            HeadIcon.spriteName = "fight";
            HeadIcon.MakePixelPerfect();
            if (LocalCache.CurrentNPCGuardData != null && LocalCache.CurrentNPCGuardData.GuardID > 0)
            {
                var npc = SourceCache<NPCGuardSource>.GetSource(LocalCache.CurrentNPCGuardData.GuardID);
                // When the active escort belongs to another NPC, this one keeps the fight icon
                // without entering a guard state.
                if (npc.NPCID != this.NPCID)
                {
                    return;
                }
                if (npc.Type == NPCGuardType.Guard)
                {
                    this.SetGuardState(NPCGuardState.OnMoving);
                }
                else if (npc.Type == NPCGuardType.Attack)
                {
                    this.SetGuardState(NPCGuardState.OnMovingAndBattle);
                }
            }
            return;
        }
        List<QuestSource> acceptList = NPCHelper.GetNPCCanAcceptQuestList(NPCID);
        List<QuestProgress> finishedList = new List<QuestProgress>();
        List<QuestProgress> submittedList = new List<QuestProgress>();
        List<QuestProgress> castingList = new List<QuestProgress>();
        List<QuestProgress> findList = new List<QuestProgress>();
        NPCHelper.GetNPCCanCompleteQuestList(NPCID, finishedList, submittedList);
        NPCHelper.GetNPCCastingList(NPCID, castingList);
        NPCHelper.GetFindNPCList(NPCID, findList);
        List<CampaignSource> campaigns = MapHelper.GetShowCampaignList(ZoneController.Instance.ZoneID, NPCID, LocalCache.Gamer.CampaignHistoryList);
        // The first matching category wins, in this order: finished quest, campaign, casting,
        // find, submitted, acceptable, transport, none.
        if (finishedList.Count > 0)
        {
            HeadIcon.spriteName = "question_yellow";
            HeadIcon.MakePixelPerfect();
        }
        else if (campaigns.Count > 0)
        {
            // Only the first battle of the first campaign decides between talk and fight, and only
            // fight enables the pointer.
            if (SourceCache<BattleSource>.GetSource(campaigns[0].BattleList[0]).NoBattle)
            {
                HeadIcon.spriteName = "talk";
            }
            else
            {
                HeadIcon.spriteName = "fight";
                NeedPointGuide = true;
            }
            HeadIcon.MakePixelPerfect();
        }
        else if (castingList.Count > 0)
        {
            HeadIcon.spriteName = "gear";
            HeadIcon.MakePixelPerfect();
        }
        else if (findList.Count > 0)
        {
            HeadIcon.spriteName = "talk";
            HeadIcon.MakePixelPerfect();
        }
        else if (submittedList.Count > 0)
        {
            HeadIcon.spriteName = "question_gray";
            HeadIcon.MakePixelPerfect();
        }
        else if (acceptList.Count > 0)
        {
            // A yellow mark appears if at least one listed quest can be accepted now; otherwise
            // the mark is gray.
            if (acceptList.Has(a => QuestHelper.CanAccept(a)))
            {
                HeadIcon.spriteName = "exclamation_yellow";
            }
            else
            {
                HeadIcon.spriteName = "exclamation_gray";
            }
            HeadIcon.MakePixelPerfect();
        }
        else
        {
            var noteNPC = SourceCache<NPCSource>.GetSource(NPCID);
            if (noteNPC.TransportZoneID > 0 || noteNPC.TransportTownID > 0)
            {
                HeadIcon.spriteName = "transfer";
                HeadIcon.MakePixelPerfect();
                NeedPointGuide = true;
            }
            else
            {
                // A null sprite name leaves the icon blank when the NPC has nothing to offer.
                HeadIcon.spriteName = null;
            }
        }
    }
    /// <summary>
    /// 靠近
    /// </summary>
    public void Near()
    {
        if (!isNearing)
        {
            // Fades the name label to full opacity over half a second. Far fades it to zero the
            // same way.
            TweenAlpha.Begin(HeadName.gameObject, 0.5f, 1);
            isNearing = true;
        }
    }

    /// <summary>
    /// 远离
    /// </summary>
    public void Far()
    {
        if (isNearing)
        {
            TweenAlpha.Begin(HeadName.gameObject, 0.5f, 0);
            isNearing = false;
        }
    }

    public bool IsInScreen
    {
        get
        {
            // Reports false when there is no event background.
            return this.eventBG != null && this.eventBG.IsInScreen;
        }
    }

    public MapDirectionArrow DirectionArrow
    {
        get
        {
            // The arrow is created on first access. Callers that only want to hide it check
            // _directionArrow first so they do not create it.
            if (_directionArrow == null)
            {
                _directionArrow = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Map/DirectionArrow", 0, 0, 0).GetComponent<MapDirectionArrow>();
            }
            return _directionArrow;
        }
    }

    public void ToggleGuide(bool isShow)
    {
        ShowGuide = isShow;
    }

    void renewGuide()
    {
        // With the guide off, both the arrow and the pointer are hidden.
        if (!ShowGuide)
        {
            if (_directionArrow != null && NGUITools.GetActive(DirectionArrow.gameObject))
            {
                DirectionArrow.gameObject.SetActive(false);
            }
            if (NGUITools.GetActive(Pointer))
            {
                Pointer.SetActive(false);
            }
            return;
        }
        // On screen, the arrow is hidden and the pointer follows NeedPointGuide.
        if (IsInScreen)
        {
            if (_directionArrow != null && NGUITools.GetActive(DirectionArrow.gameObject))
            {
                DirectionArrow.gameObject.SetActive(false);
            }
            if (NeedPointGuide && !NGUITools.GetActive(Pointer))
            {
                Pointer.SetActive(true);
            }
            else if (!NeedPointGuide && NGUITools.GetActive(Pointer))
            {
                Pointer.SetActive(false);
            }
        }
        else
        {
            // Off screen during a dialog, both indicators are hidden. Otherwise the arrow is shown
            // and aimed at the NPC's UI position.
            if (_ZoneContent.IsInDialog)
            {
                if (_directionArrow != null && NGUITools.GetActive(DirectionArrow.gameObject))
                {
                    DirectionArrow.gameObject.SetActive(false);
                }
                if (NGUITools.GetActive(Pointer))
                {
                    Pointer.SetActive(false);
                }
                return;
            }
            else
            {
                // Reading DirectionArrow here creates the arrow if it does not exist yet.
                DirectionArrow.gameObject.SetActive(true);
            }
            var uiCenter = MapHelper.GetUIPosFromWoldPos(transform.position);
            DirectionArrow.RefreshPosAndAngle(uiCenter);
        }
    }


    #region 尋路逻辑
    /// <summary>
    /// 控制角色移动
    /// </summary>
    /// 
    void CheckPathStatus()
    {
        // Only active moves are processed. NavMesh moves are stepped by the agent, and this method
        // only checks whether they are still progressing.
        if (!isRunning) return;

        //沿直线运动
        if (isLining)
        {
            direction = targetPoint - myTransform.position;
            // Each step is clamped to speed·deltaTime. For example, at 4 units/s and 0.02 s the
            // step is 0.08. A closer target is reached in one step, so the NPC lands on it
            // exactly.
            if (Vector3.Distance(myTransform.position, targetPoint) > speed * Time.deltaTime)
            {
                direction = direction.normalized * speed * Time.deltaTime;
            }
            transform.position += direction;
            Turning(targetPoint);
        }
        //检验到达目的地
        float NowDistance = Vector3.Distance(targetPoint, myTransform.position);
        // Arrival is detected when the distance stops changing between calls. This covers both
        // reaching the target and getting stuck.
        if (lastDistance == NowDistance)
        {
            ResetIdleState();
        }
        else
        {
            lastDistance = NowDistance;
        }

        // ResetIdleState may have cleared isRunning just above, so Run is set only if the move is
        // still active.
        if (isRunning)
        {
            State = MapUnitState.Run;
        }
    }

    public bool IsRunning
    {
        get
        {
            return isRunning;
        }
    }

    private void ResetIdleState()
    {
        // Once idle, repeated calls change nothing, so the LateUpdate and CheckPathStatus checks
        // can both call this freely.
        if (State == MapUnitState.Idle) return;
        isRunning = false;
        isPathing = false;
        isLining = false;
        State = MapUnitState.Idle;
    }
    public bool Turning(Vector3 v)
    {
        Vector3 targetVector3 = v - myTransform.position;
        // Height is ignored, so the NPC only turns around the vertical axis. A target directly
        // above or below counts as already faced.
        targetVector3.y = 0;
        //朝向移動方向   
        if (targetVector3 != Vector3.zero)
        {
            Quaternion quaternion = Quaternion.LookRotation(targetVector3);

            // Differences of 5° or less snap straight to the target. Otherwise the Slerp factor is
            // about 26.7/angle: 90° turns about 30% of the way, and 26.7° or less completes the
            // turn. The method returns false while still turning.
            float angle = Quaternion.Angle(myTransform.rotation, quaternion);
            if (angle == 0)
            {
                return true;
            }
            if (angle <= 5.0f)
            {
                myTransform.rotation = quaternion;
                return true;
            }

            //旋转速度
            float sudu = 800 / angle * 0.03333f;
            //实现旋转效果
            myTransform.rotation = Quaternion.Slerp(myTransform.rotation, quaternion, sudu);
            return false;
        }
        return true;
    }

    public void StartMove(Vector3 targetPoint)
    {
        NavMeshPath path = new NavMeshPath();

        try
        {
            // The path is sampled across all NavMesh areas (mask -1). An exception is only logged,
            // and the status checks below then decide what happens.
            NavMesh.CalculatePath(myTransform.position, targetPoint, -1, path);
        }
        catch (Exception e)
        {
            Logger.Log(e.ToString());
        }
        var corners = path.corners;
        if (path.status == NavMeshPathStatus.PathComplete)
        {
            var distance = MapHelper.CalculateDistance(corners);
            // Complete paths shorter than 10 units follow the NavMesh. Longer ones are walked in a
            // straight line that ignores the mesh.
            if (distance < 10)
            {
                MoveWithPath(targetPoint);
            }
            else
            {
                MoveOnLine(targetPoint);
            }
        }
        else if (path.status == NavMeshPathStatus.PathPartial)
        {
            if (_controller.EnableAirShip)
                MoveOnLine(targetPoint);
        }
        else
        {
            if (_controller.EnableAirShip)
                MoveOnLine(targetPoint);
        }
    }

    private void MoveWithPath(Vector3 point)
    {
        isPathing = true;
        isLining = false;
        isRunning = true;
        playerAgent.enabled = true;
        playerAgent.SetDestination(point);
        targetPoint = point;
        State = MapUnitState.Run;
        // The stall counter is reset so that LateUpdate does not immediately end the new move.
        positionCount = 0;
    }
    private void MoveOnLine(Vector3 point)
    {
        isRunning = true;
        isLining = true;
        // The agent is disabled so that it does not fight the direct position changes in
        // CheckPathStatus.
        playerAgent.enabled = false;
        targetPoint = point;
        State = MapUnitState.Run;
        positionCount = 0;
    }
    #endregion
    #region 护送逻辑



    public void SetGuardState(NPCGuardState state)
    {
        // The new state is stored before the switch, so UpdateGuardState sees it even while a
        // state below is re-entered.
        this.GuardState = state;
        switch (state)
        {
            // Prepare puts the NPC back on its tag point and removes the escort widgets. It clears
            // CurrentGuardData, which makes UpdateGuardState return false again.
            case NPCGuardState.Prepare:
                var npc = SourceCache<NPCSource>.GetSource(NPCID);
                var currentPoint = MapHelper.GetPosByTag(_ZoneContent.PointPositionList, npc.TagName);
                myTransform.position = currentPoint.transform.position;
                HeadIcon.enabled = true;
                HeadIconBasePos = 85f;
                CurrentGuardData = null;
                if (_MapNPCBlood != null)
                {
                    Destroy(_MapNPCBlood.gameObject);
                }
                if (_GuardText != null)
                {
                    Destroy(_GuardText.gameObject);
                }
                if (_GuardClick != null)
                {
                    Destroy(_GuardClick.gameObject);
                }
                break;
            case NPCGuardState.Refuse:
                break;

            // OnMoving sets up a single leg, from the node whose tag matches the stored tag to the
            // node after it.
            case NPCGuardState.OnMoving:
                HeadIcon.enabled = false;
                if (_MapNPCBlood == null)
                {
                    _MapNPCBlood = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Map/MapNPCBlood", 0, 0, 0).GetComponent<MapNPCBlood>();
                    _MapNPCBlood.LblName.text = string.Empty;
                    Destiny.Game.UIHelper.AddToUIRoot(_MapNPCBlood.transform);
                    var blood = _MapNPCBlood.gameObject.AddComponent<MapUIFollowTarget>();
                    blood.target = HeadTrans;
                    blood.gameCamera = ZoneController.Instance.ZoneContent.UCameras[1];
                    blood.uiCamera = UICamera.currentCamera;
                    blood.localOffset = new Vector3(0f, 60f, 0f);
                }
                _MapNPCBlood.Progress.SetValue(0f, 1f);
                // The HP bar is kept at 0.004 or more, so it never shows exactly zero.
                _MapNPCBlood.Progress.SetValue(Math.Max(0.004f, LocalCache.CurrentNPCGuardData.NPCHP), 1f);
                if (CurrentGuardData == null)
                {
                    CurrentGuardData = SourceCache<NPCGuardSource>.GetSource(LocalCache.CurrentNPCGuardData.GuardID);
                }
                // Each leg has its own clock, stamped here only when unset so a re-entry keeps the
                // leg's progress; _TotalTime is the duration of this one leg, taken from the next node.
                if (LocalCache.CurrentNPCGuardData.StartMoveTime == DateTime.MinValue)
                {
                    LocalCache.CurrentNPCGuardData.StartMoveTime = TimeHelper.GetServerTime();
                }
                var index = 0;
                index = CurrentGuardData.PathNodeList.FindIndex(a => a.Tag == LocalCache.CurrentNPCGuardData.Tag);
                // If the stored tag is not found, the index is -1, so the leg runs from the
                // current position to node 0.
                if (index == -1)
                {
                    _StartPosition = transform.position;
                }
                else
                {
                    _StartPosition = MapHelper.GetPosByTag(ZoneController.Instance.ZoneContent.PointPositionList, CurrentGuardData.PathNodeList[index].Tag).transform.position;
                }

                // The next node provides both the leg's end point and its duration in seconds.
                _EndPosition = MapHelper.GetPosByTag(ZoneController.Instance.ZoneContent.PointPositionList, CurrentGuardData.PathNodeList[index + 1].Tag).transform.position;
                _TotalTime = CurrentGuardData.PathNodeList[index + 1].Time;

                break;

            // OnMovingAndBattle runs one timed route across every node, rather than leg by leg.
            case NPCGuardState.OnMovingAndBattle:
                if (CurrentGuardData == null)
                    CurrentGuardData = Destiny.Game.NPCHelper.GetCurrentNPCGuard(NPCID);

                HeadIcon.enabled = false;
                if (_MapNPCBlood == null)
                {
                    _MapNPCBlood = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Map/MapNPCBlood", 0, 0, 0).GetComponent<MapNPCBlood>();
                    _MapNPCBlood.LblName.text = string.Empty;
                    Destiny.Game.UIHelper.AddToUIRoot(_MapNPCBlood.transform);
                    var blood = _MapNPCBlood.gameObject.AddComponent<MapUIFollowTarget>();
                    blood.target = HeadTrans;
                    blood.gameCamera = ZoneController.Instance.ZoneContent.UCameras[1];
                    blood.uiCamera = UICamera.currentCamera;
                    blood.localOffset = new Vector3(0f, 60f, 0f);
                }
                _MapNPCBlood.Progress.SetValue(0f, 1f);
                _MapNPCBlood.Progress.SetValue(Math.Max(0.004f, LocalCache.CurrentNPCGuardData.NPCHP), 1f);
                HeadIcon.enabled = true;
                HeadIcon.spriteName = "fight";
                HeadIcon.MakePixelPerfect();
                HeadIconBasePos = 85f;
                if (LocalCache.CurrentNPCGuardData.StartMoveTime == DateTime.MinValue)
                {
                    LocalCache.CurrentNPCGuardData.StartMoveTime = TimeHelper.GetServerTime();
                }
                // The route starts wherever the NPC stands when this state is entered.
                _PointList = new List<Vector3>();
                _AllDistance = 0f;
                _PointList.Add(transform.position);
                for (int i = 0; i < CurrentGuardData.PathNodeList.Count; i++)
                {
                    var beginPos = _PointList[_PointList.Count - 1];
                    var tag = CurrentGuardData.PathNodeList[i].Tag;
                    var endPos = MapHelper.GetPosByTag(ZoneController.Instance.ZoneContent.PointPositionList, tag).transform.position;
                    _PointList.Add(endPos);
                    _AllDistance += (endPos - beginPos).magnitude;
                }

                _TotalTime = CurrentGuardData.PathNodeList.Sum(a => a.Time);
                // The end time is stamped once, from the start time plus the summed node
                // durations.
                if (LocalCache.CurrentNPCGuardData.EndMoveTime == DateTime.MinValue)
                {
                    LocalCache.CurrentNPCGuardData.EndMoveTime = LocalCache.CurrentNPCGuardData.StartMoveTime.AddSeconds(_TotalTime);
                }
                if (_GuardText == null)
                {
                    _GuardText = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Map/MapNPCGuardText", 0, 0, 0).GetComponent<MapNPCGuardText>();
                    Destiny.Game.UIHelper.AddToUIRoot(_GuardText.transform);
                }

                var now = TimeHelper.GetServerTime();
                // Progress is the fraction of total time elapsed. For example, 30 s into a 60 s
                // route gives 0.5.
                var percent = (now - LocalCache.CurrentNPCGuardData.StartMoveTime).TotalSeconds / _TotalTime;
                State = MapUnitState.Run;
                var distance = (float)(_AllDistance * percent);
                // The loop walks the route until the remaining distance turns negative. For
                // example, with segments of 3 and 4 (total 7) at 0.5, the distance is 3.5, and the
                // NPC lands 0.5 units into the second segment (factor (4 − 3.5)/4 = 0.125). A
                // distance ending exactly at the route's end matches no segment, so the position
                // is left as it is.
                for (int i = 0; i < _PointList.Count - 1; i++)
                {
                    var maxDistance = (_PointList[i + 1] - _PointList[i]).magnitude;
                    distance -= maxDistance;
                    if (distance < 0)
                    {
                        Turning(_PointList[i + 1]);
                        transform.position = _PointList[i] + (_PointList[i + 1] - _PointList[i]) * (maxDistance + distance) / maxDistance;
                        break;
                    }
                }
                _MapNPCBlood.Progress.slider.value = (float)Math.Max(0.004, LocalCache.CurrentNPCGuardData.NPCHP);
                _MapNPCBlood.Progress.slider.ForceUpdate();
                break;

            // The countdown setup runs only when ZoneContent invokes the callback.
            case NPCGuardState.WaitBattle:

                ZoneController.Instance.ZoneContent.OnNPCGuardWaitBattle(CurrentGuardData, delegate
                {
                    // The battle must start within 90 seconds.
                    _EnterBattleTime = 90f;
                    EnableBattleCountDown = true;
                    HeadIcon.enabled = true;
                    HeadIcon.spriteName = "fight";
                    HeadIcon.MakePixelPerfect();
                    HeadIconBasePos = 85f;
                    if (_GuardClick == null)
                    {
                        _GuardClick = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Map/MapNPCClock", 0, 0, 0).GetComponent<MapNPCClock>();
                        Destiny.Game.UIHelper.AddToUIRoot(_GuardClick.transform);
                        var guardClick = _GuardClick.gameObject.AddComponent<MapUIFollowTarget>();
                        guardClick.target = HeadTrans;
                        guardClick.gameCamera = ZoneController.Instance.ZoneContent.UCameras[1];
                        guardClick.uiCamera = UICamera.currentCamera;
                        guardClick.localOffset = new Vector3(80f, 70f, 0f);
                    }
                    _GuardClick.Lbl.text = Convert.ToInt32(_EnterBattleTime).ToString();
                    // The clock fill is the remaining fraction. For example, 45 s left gives 0.5.
                    _GuardClick.Spr.fillAmount = _EnterBattleTime / 90;
                });
                break;
            // Finished and Failed both report the result to ZoneContent and remove the guard text.
            case NPCGuardState.Finished:
                ZoneController.Instance.ZoneContent.OnClickNPCGuard(NPCID, NPCGuardState.Finished, string.Empty, 0);
                if (_GuardText != null)
                {
                    Destroy(_GuardText.gameObject);
                }
                break;
            case NPCGuardState.Failed:
                ZoneController.Instance.ZoneContent.OnClickNPCGuard(NPCID, NPCGuardState.Failed, string.Empty, 0);
                if (_GuardText != null)
                {
                    Destroy(_GuardText.gameObject);
                }
                break;
        }
    }

    bool UpdateGuardState()
    {
        // Without escort data, Update runs its normal logic. With data set, this method returns
        // true, so Update skips that logic.
        if (CurrentGuardData == null)
        {
            return false;
        }
        switch (GuardState)
        {
            case NPCGuardState.Prepare:
                break;
            case NPCGuardState.Refuse:
                break;
            case NPCGuardState.OnMoving:
                var now = TimeHelper.GetServerTime();
                var secondsPassed = (now - LocalCache.CurrentNPCGuardData.StartMoveTime).TotalSeconds;
                var percent = secondsPassed / _TotalTime;
                // The leg is complete once elapsed time reaches its duration.
                if (percent >= 1)
                {
                    percent = 1;
                    var index = 0;
                    index = CurrentGuardData.PathNodeList.FindIndex(a => a.Tag == LocalCache.CurrentNPCGuardData.Tag);
                    // The last leg ends at the final node. For example, with 3 nodes, finishing
                    // the leg from index 1 gives 1 + 2 ≥ 3, so the escort finishes.
                    if (index + 2 >= CurrentGuardData.PathNodeList.Count)
                    {
                        SetGuardState(NPCGuardState.Finished);
                        break;
                    }
                    // A next node with no battle, or whose first battle ID is 0, moves the stored
                    // tag forward and starts the next leg at once.
                    if (CurrentGuardData.PathNodeList[index + 1].BattleList == null || CurrentGuardData.PathNodeList[index + 1].BattleList.Count == 0 || CurrentGuardData.PathNodeList[index + 1].BattleList[0] == 0)
                    {
                        LocalCache.CurrentNPCGuardData.Tag = CurrentGuardData.PathNodeList[index + 1].Tag;
                        LocalCache.CurrentNPCGuardData.StartMoveTime = TimeHelper.GetServerTime();
                        // Re-entering OnMoving reads the updated tag and the StartMoveTime set just
                        // above, so the next leg starts from zero progress.
                        SetGuardState(NPCGuardState.OnMoving);
                        break;
                    }
                    else
                    {
                        // Clearing the start time lets the next OnMoving entry stamp a fresh one
                        // after the battle.
                        LocalCache.CurrentNPCGuardData.StartMoveTime = DateTime.MinValue;
                        SetGuardState(NPCGuardState.WaitBattle);
                        State = MapUnitState.Idle;
                    }
                }
                else
                {
                    State = MapUnitState.Run;
                    Turning(_EndPosition);
                    _MapNPCBlood.Progress.slider.value = (float)Math.Max(0.004, LocalCache.CurrentNPCGuardData.NPCHP);
                    _MapNPCBlood.Progress.slider.ForceUpdate();
                }
                // With percent clamped to 1, a leg that ends in a battle leaves the NPC on its end
                // point.
                transform.position = _StartPosition + (_EndPosition - _StartPosition) * (float)percent;
                if (LocalCache.CurrentNPCGuardData.NPCHP <= 0)
                {
                    SetGuardState(NPCGuardState.Failed);
                    State = MapUnitState.Idle;
                    break;
                }
                break;

            case NPCGuardState.OnMovingAndBattle:
                var now2 = TimeHelper.GetServerTime();
                var secondsPassed2 = (now2 - LocalCache.CurrentNPCGuardData.StartMoveTime).TotalSeconds;
                // Progress is clamped to 1, so the NPC stops at the end of the route.
                var percent2 = secondsPassed2 / _TotalTime;
                if (percent2 > 1)
                {
                    percent2 = 1;
                }
                State = MapUnitState.Run;
                var distance = (float)(_AllDistance * percent2);
                for (int i = 0; i < _PointList.Count - 1; i++)
                {
                    var maxDistance = (_PointList[i + 1] - _PointList[i]).magnitude;
                    distance -= maxDistance;
                    if (distance < 0)
                    {
                        Turning(_PointList[i + 1]);
                        transform.position = _PointList[i] + (_PointList[i + 1] - _PointList[i]) * (maxDistance + distance) / maxDistance;
                        break;
                    }
                }
                _MapNPCBlood.Progress.slider.value = (float)Math.Max(0.004, LocalCache.CurrentNPCGuardData.NPCHP);
                _MapNPCBlood.Progress.slider.ForceUpdate();
                if (LocalCache.CurrentNPCGuardData.NPCHP <= 0)
                {
                    SetGuardState(NPCGuardState.Finished);
                    State = MapUnitState.Idle;
                }
                else if (percent2 >= 1)
                {
                    SetGuardState(NPCGuardState.Failed);
                    State = MapUnitState.Idle;
                }
                break;
            case NPCGuardState.WaitBattle:
                if (EnableBattleCountDown)
                {
                    // The countdown runs only after the WaitBattle callback has enabled it.
                    _EnterBattleTime -= Time.deltaTime;
                }
                if (_GuardClick != null)
                {
                    // Running out of time fails the escort; until then the clock shows the whole
                    // seconds left.
                    if (_EnterBattleTime < 0)
                    {
                        _GuardClick.Lbl.text = string.Empty;
                        SetGuardState(NPCGuardState.Failed);
                    }
                    else
                    {
                        _GuardClick.Lbl.text = Convert.ToInt32(_EnterBattleTime).ToString();
                        _GuardClick.Spr.fillAmount = _EnterBattleTime / 90;
                    }
                }
                break;
            case NPCGuardState.Finished:
                State = MapUnitState.Idle;
                break;
        }
        return true;
    }
    #endregion
    public void SetHalfTransparent(bool ishalf)
    {
    }

    public GameObject GetAirPlane()
    {

        // Level 0 is treated as level 1. The level picks the asset path and is the cache key.
        int airshipLevel = LocalCache.Gamer.AirshipID == 0 ? 1 : LocalCache.Gamer.AirshipID;
        GameObject airplane;
        if (dicAirplane.ContainsKey(airshipLevel))
        {
            airplane = dicAirplane[airshipLevel];
        }
        else
        {
            string path = "UI/Components/Map/Plane/U_A_" + (airshipLevel).ToString();
            airplane = AssetBundleLoader.getInstance().CreateGameObject(path, 0, 0, 0);
            dicAirplane.Add(airshipLevel, airplane);
        }
        return airplane;
    }

    MapUnitState _state;
    /// <summary>
    /// Setting Run or Idle also plays the matching animation. Other values are only stored.
    /// </summary>
    public MapUnitState State
    {
        get
        {
            return _state;
        }
        set
        {
            _state = value;
            if (_state == MapUnitState.Run)
            {
                if (unitAnimator != null)
                {
                    unitAnimator.Play("Run", false, false, true);
                }
            }
            else
                if (_state == MapUnitState.Idle)
                {
                    if (unitAnimator != null)
                    {
                        // Idle prefers an "Idle" clip, falls back to "Idle01", and makes that clip
                        // the default state.
                        if (unitAnimator.HasAction("Idle"))
                        {
                            unitAnimator.defaultState = "Idle";
                            unitAnimator.Play("Idle", false, false, true);
                        }
                        else
                        {
                            unitAnimator.defaultState = "Idle01";
                            unitAnimator.Play("Idle01", false, false, true);
                        }
                    }
                }
        }
    }

    /// <summary>
    /// The quest mark the NPC shows.
    /// </summary>
    public AreaNPCState NPCState;

    public Vector3 Position
    {
        get { return transform.position; }
    }

    public NPCSource NPCData
    {
        // Looked up in the source cache on every access; nothing is stored.
        get { return SourceCache<NPCSource>.GetSource(NPCID); }
    }
}
