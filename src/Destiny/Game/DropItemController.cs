/*
 * Runs one battle drop (a chest, an icon, a life or energy ball, or map loot) as a per-frame state
 * machine that Update drives from the integer state field. A chest waits in state 0 for a click or
 * auto pickup. OpenChest then moves it through timed states that spawn icon, trail and ball
 * visuals, lift them, build Bezier paths and fly them toward a UI or world target. OnFinished
 * credits items, gold, HP and rage to BattleCache and the heroes. Die tears down the tracked
 * visuals and despawns or destroys the object, and OnDestroy removes it from its DropItemManager
 * list.
 */
using System.Collections.Generic;
using System.Linq;
using Destiny.Core;
using UnityEngine;
using System.Collections;
using Destiny.Framework;
using PathologicalGames;

namespace Destiny.Game
{
    public class DropItemController : MonoBehaviour
    {
        /// <summary>
        /// OnFinished adds these items to BattleCache.RewardItems for ItemType 0 and 3, and
        /// CreateItemEffect gives each entry its own icon and trail. Awake replaces this list, so
        /// items must be added after Awake.
        /// </summary>
        public List<Item> ListItem;
        /// <summary>
        /// Only its Count is read: OnFinished adds the number of entries to RewardAmount.
        /// </summary>
        public List<int> ListItemAmount;
        /// <summary>
        /// Credited in OnFinished. For an opened chest, CreateItemEffect hands the amount to a
        /// separate spawned controller and zeroes this one, so the gold is added once.
        /// </summary>
        public int Gold;
        /// <summary>
        /// Only tested for being above zero. The heal each hero gets is derived from that hero's
        /// attributes in OnFinished, not from this value.
        /// </summary>
        public int HPValue;
        /// <summary>
        /// Also only a gate: each hero gains 50 plus its RageRestor in OnFinished.
        /// </summary>
        public int EnergyValue;

        //0手动 1自动 2吸到地图上的 3吸到Icon上面的(技能飞到人物身上后，变成icon到左上角) 4吸到Icon上面的(血瓶绿瓶)
        public int ItemType;

        /// <summary>
        /// WaitToFly on other drops compares this tag with its destUnitTag to find a map drop to
        /// fly toward.
        /// </summary>
        public string UnitTag;

        public bool needFly;

        /// <summary>
        /// Zero selects the map-drop lookup in WaitToFly, matched by destUnitTag. Any other value
        /// selects a unit in destCamp with this mob ID and destUnitTag.
        /// </summary>
        public int destMobID;
        public string destUnitTag;
        public FacadeCategoryEnum destCamp;
        /// <summary>
        /// Seconds that WaitToFly waits before it resolves the target.
        /// </summary>
        public float waitTime;
        /// <summary>
        /// Added once to BattleCache.SpecialRuleCount in OnFinished when positive.
        /// </summary>
        public int addSpecialAmount;
        public int SpecialCount;

        //0//宝箱关着
        //1//播放宝箱打开动画
        //2//创建曳引线
        //3//飞向目标
        //4//显示
        //5//消除宝箱
        //6//显示宝箱内物品
        public int state;

        /// <summary>
        /// Bezier parameter for the flight in state 3. It starts at 0, and the flight ends once it
        /// reaches 1.
        /// </summary>
        private float flyCurTime;

        /// <summary>
        /// Per-frame step added to flyCurTime for ItemType 0, 2 and 3. It grows by
        /// flyAddTimePerDelta * deltaTime each frame, so those flights speed up.
        /// </summary>
        private float flyDeltaTime;
        /// <summary>
        /// Start sets it to 0.06, and SetBallInit raises it to 5.0 for ItemType 4. It acts as an
        /// acceleration for types 0, 2 and 3, as a linear rate for type 4, and as the speed factor
        /// for HP and energy balls.
        /// </summary>
        private float flyAddTimePerDelta;
        /// <summary>
        /// Seconds spent in the current timed state, compared with stateTime. Reset when state 1 or
        /// 2 ends and in OpenChest.
        /// </summary>
        private float curTime;
        private float stateTime;

        private Transform myTransform;

        /// <summary>
        /// The transforms that fly: UI icons for chests, trail effects for ItemType 3. They are
        /// filled in the same order as listBezierItem, whose entry i is the path for item i.
        /// </summary>
        private List<Transform> listTranItem;
        /// <summary>
        /// One life ball per entry of listHero, with null where the hero was null, so ball i flies
        /// to listHero[i]. listTranEnergy follows the same rule.
        /// </summary>
        private List<Transform> listTranHP;
        private List<Transform> listTranEnergy;
        /// <summary>
        /// Trail effects parented to chest icons. They stay inactive until state 4 ends and are
        /// then switched on.
        /// </summary>
        private List<Transform> listTranEffect;
        /// <summary>
        /// Captured in Start. The ball lists and the heal and rage loops in OnFinished index into
        /// this list.
        /// </summary>
        private List<BaseController> listHero;

        private List<Bezier> listBezierItem;
        /// <summary>
        /// Path for this object itself, built by SetBezier and followed by FlyInMap.
        /// </summary>
        private Bezier bezierMyTransrom;

        private Ray ray;
        private LayerMask mask;
        private RaycastHit hit;

        private Animator animator;

        /// <summary>
        /// World position of the fly target. Vector3.zero means no target: item paths then end at
        /// the reward UI, and WaitToFly skips SetBezier.
        /// </summary>
        public Vector3 DestPos;
        /// <summary>
        /// Set on the first click or auto pickup so that state 0 does not open the chest again.
        /// </summary>
        private bool clicked;

        public bool CanClickInStory;

        /// <summary>
        /// When true, the chest needs a manual click with no auto pickup, shows a click-here
        /// marker, takes the animated path in OpenChest, and ends by showing its first item in an
        /// item-show UI.
        /// </summary>
        public bool WaitToClick = false;
        private GameObject clickHere;

        /// <summary>
        /// -1 means an untracked chest, which may be auto-picked. A manual click on any other ID
        /// records that ID in PickedChestList.
        /// </summary>
        public int ChestID = -1;

        public GameObject ChestCloseEffect;
        public GameObject ChestOpenEffect;

        private GameObject itemShowUI;

        /// <summary>
        /// Set by Die(true). After that, Update does nothing and CheckIsDieing returns true.
        /// </summary>
        private bool isDying;

        void Awake()
        {
            myTransform = transform;
            // The collections are created here, so anything assigned to ListItem or ListItemAmount
            // before Awake is discarded.
            ListItem = new List<Item>();
            ListItemAmount = new List<int>();
            listTranItem = new List<Transform>();

            listTranHP = new List<Transform>();
            listTranEnergy = new List<Transform>();
            listTranEffect = new List<Transform>();

            listBezierItem = new List<Bezier>();
            // Strips navigation components from the spawned object; this controller then moves it
            // directly through its transform.
            var navMeshComponet = GetComponent<NavMeshAgentExtend>();
            if (null != navMeshComponet)
            {
                Destroy(navMeshComponet);
            }
            var navMeshAgent = GetComponent<NavMeshAgent>();
            if (null != navMeshAgent)
            {
                Destroy(navMeshAgent);
            }

            this.isDying = false;

            // A GUID makes the name unique, because the click test in Update identifies this drop
            // by comparing the hit collider's name with this.name.
            this.name = "baoxiang" + Utils.getGUID();

            DestPos = Vector3.zero;

            // Awake runs before callers can set fields after AddComponent, so this sees the
            // prefab's value or the default 0. OpenChest needs the animator.
            if (ItemType == 0)
            {
                animator = GetComponentInChildren<Animator>();
            }
        }
        void Start()
        {
            // Start runs after callers have set ItemType, so the per-type setup is chosen here.
            // SetBallInit overrides this 0.06 with 5.0.
            flyAddTimePerDelta = 0.06f;
            // The click raycast in Update tests only the Item layer, so the drop is placed on that
            // layer to be hittable.
            mask = 1 << Layer.Item;
            gameObject.layer = Layer.Item;
            // Type 0 waits closed in state 0, and types 3 and 4 go straight to the timed state 4.
            // Other types keep the state they were given, e.g. the gold dummy that Hide left in
            // state 5.
            switch (ItemType)
            {
                case 0:
                    SetBox();
                    break;
                case 3:
                    SetIconInit();
                    break;
                case 4:
                    SetBallInit();
                    break;
            }
            clicked = false;
            // Fetched once. Ball lists built later are indexed against this list, so its order
            // pairs each ball with a hero.
            listHero = UnitContainer.Instance.GetControllerFromCategory(FacadeCategoryEnum.Hero);
        }

        public void Hide()
        {
            // Starts a 1.1 s countdown in state 5, after which OnFinished credits the values and
            // removes the object. CreateItemEffect uses it for the spawned gold controller.
            SetNumberInit();
        }

        void Show()
        {
            // Activates every direct child, then finishes through the state 5 countdown after 0.4
            // s.
            for (int i = transform.childCount, index = 0; index < i; index++)
            {
                transform.GetChild(index).gameObject.SetActive(true);
            }
            this.state = 5;
            this.stateTime = 0.4f;
        }

        void SetNumberInit()
        {
            this.state = 5;
            this.stateTime = 1.1f;
        }

        void SetBox()
        {
            // Finds the idle and opening effect children by name. The opening effect stays hidden
            // until OpenChest swaps the two.
            ChestCloseEffect = transform.FindChild("huxi").gameObject;
            ChestOpenEffect = transform.FindChild("diaoluo").gameObject;
            if (ChestOpenEffect != null)
            {
                ChestOpenEffect.SetActive(false);
            }
            if (this.WaitToClick)
            {
                // The click-here marker is placed at the chest's UI position, and OpenChest
                // destroys it.
                var viewPos = BattleUIHelper.GetUIPosByWorld(myTransform.position);
                clickHere = BattleUIFactory.CreateBattleUI(BattleUIEnum.UIClickHere, viewPos).gameObject;
            }
        }

        void SetBallInit()
        {
            // With a rate of 5 and the linear step in state 3, flyCurTime reaches 1 after 0.2 s of
            // flight, which follows 1 s in state 4.
            this.flyAddTimePerDelta = 5.0f;
            this.state = 4;
            this.stateTime = 1.0f;
        }

        void SetIconInit()
        {
            // Icons wait 2 s in state 4, then CreateItemEffect(true) builds their trails and
            // paths.
            this.state = 4;
            this.stateTime = 2.0f;
            this.myTransform.localScale = Vector3.one * 0.5f;
        }
        void Update()
        {
            // A drop that has died does nothing more, even if its object still sits in the pool or
            // is awaiting destruction.
            if (isDying)
                return;
            // An animated chest runs through states 0, 1, 2, 4 and 3. State 6 is the 1 s
            // quick-open wait or the item-show wait, and state 5 is a plain countdown; both end in
            // OnFinished.
            switch (this.state)
            {
                case 0:
                    if (this.ItemType == 2)//吸到地图上的不可以点击
                        return;
                    //剧情动画
                    if (!this.CanClickInStory && GameControl.Instance.state == GameState.Story)
                        return;
                    if (clicked)
                        break;
                    // Auto pickup applies only to an untracked chest (ChestID -1) that does not
                    // wait for a click. A real click must hit, within 999 units, a collider on the
                    // Item layer whose name equals this drop's unique name.
                    bool isClick = false;
                    if (DropItemManager.CheckAutoGetDropItem() && this.ChestID == -1 && !WaitToClick)
                    {
                        isClick = true;
                    }
                    if (Input.GetMouseButtonDown(0))
                    {
                        ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                        if (Physics.Raycast(ray, out hit, 999, mask) && hit.collider.name == this.name)
                        {
                            isClick = true;
                            if (ChestID != -1)
                            {
                                // Only a manual click records the chest ID.
                                BattleCache.GetInstance().battleResult.PickedChestList.Add(ChestID);
                            }
                        }
                    }
                    if (isClick)
                    {
                        clicked = true;
                        OpenChest();
                    }
                    break;
                case 1://创建所有宝箱动画
                    // For a chest, once the 0.5 s open animation is over, CreateItemEffect(false)
                    // spawns icons, gold and balls without paths, and state 2 lifts them for 0.1
                    // s. ItemType 1 calls Show instead, which overwrites state with 5.
                    curTime += Time.deltaTime;
                    if (curTime >= stateTime)
                    {
                        state = 2;
                        curTime = 0.0f;

                        stateTime = 0.1f;
                        switch (ItemType)
                        {
                            case 0:
                                CreateItemEffect(false);
                                break;
                            case 1:
                                Show();
                                break;
                        }
                    }
                    break;
                case 2://物品曳引线创建
                    // The time check runs before CreateBezier. So on the frame that state becomes
                    // 4, CreateBezier also builds the icon paths from the lifted positions; on
                    // earlier frames it only raises the visuals.
                    curTime += Time.deltaTime;
                    if (curTime >= this.stateTime)
                    {
                        state = 4;
                        curTime = 0.0f;
                        stateTime = 0.3f;
                    }
                    switch (ItemType)
                    {
                        case 0:
                            CreateBezier();
                            break;
                    }
                    break;
                case 4://创建Bezier曲线
                    // When the wait ends, the flight is set up: type 1 gets its own path, types 3
                    // and 4 create their effects and paths now, and chest trails hidden since
                    // CreateItemEffect are shown. curTime is not reset, because state 3 runs on
                    // flyCurTime.
                    curTime += Time.deltaTime;
                    if (curTime >= this.stateTime)
                    {
                        state = 3;
                        switch (ItemType)
                        {
                            case 1:
                                SetBezier();
                                break;
                            case 3:
                            case 4:
                                CreateItemEffect(true);
                                break;
                        }
                        for (int i = listTranEffect.Count, index = 0; index < i; index++)
                        {
                            if (listTranEffect[index] != null)
                            {
                                listTranEffect[index].gameObject.SetActive(true);
                            }
                        }
                    }
                    break;
                case 3:
                    if (flyCurTime >= 1.0f)
                    {
                        // A chest that waited for a click shows its first item in a UI for 3 s.
                        // Die(false) clears the flying visuals but keeps the object alive and
                        // updating, so that state 6 can time out.
                        if (this.ItemType == 0 && WaitToClick)
                        {
                            itemShowUI = BattleUIFactory.CreateBattleUI(BattleUIEnum.UIItemShow, Vector3.zero).gameObject;
                            itemShowUI.GetComponent<BattleItemShowUI>().SetData(ListItem[0]);
                            curTime = 0.0f;
                            stateTime = 3f;
                            Die(false);
                            state = 6;

                        }
                        else
                        {
                            OnFinished();
                        }
                    }
                    else
                    {
                        switch (ItemType)
                        {
                            //飞向左上角Hud
                            case 0:
                                // Accelerating step: at 60 fps flyDeltaTime grows by 0.001 per
                                // frame, so after n frames flyCurTime is about 0.001·n(n+1)/2. It
                                // reaches 1 near frame 45, about 0.75 s.
                                flyDeltaTime += flyAddTimePerDelta * Time.deltaTime;
                                flyCurTime += flyDeltaTime;
                                FlyInUpdate(flyCurTime, false);
                                break;
                            //飞到地图上，只有经验和金币
                            case 2:
                                flyDeltaTime += flyAddTimePerDelta * Time.deltaTime;
                                flyCurTime += flyDeltaTime;
                                FlyInMap(flyCurTime);
                                break;
                            //飞向左上角Icon
                            case 3:
                                flyDeltaTime += flyAddTimePerDelta * Time.deltaTime;
                                flyCurTime += flyDeltaTime;
                                FlyInUpdate(flyCurTime, true);
                                break;
                            //飞到hero血条的位置
                            case 4:
                                // Linear step for balls: 5 × 1/60 ≈ 0.083 per frame at 60 fps, so
                                // the flight takes 12 frames, or 0.2 s.
                                flyCurTime += flyAddTimePerDelta * Time.deltaTime;
                                FlyInUpdate(flyCurTime, true);
                                break;
                        }
                    }
                    break;
                case 5:
                    curTime += Time.deltaTime;
                    if (curTime >= stateTime)
                    {
                        OnFinished();
                    }
                    break;
                case 6:
                    // Reached from OpenChest's quick path (1 s, no visuals) or after the item-show
                    // UI (3 s). The UI is destroyed before the drop finishes.
                    curTime += Time.deltaTime;
                    if (curTime >= stateTime)
                    {
                        if (itemShowUI != null)
                        {
                            Destroy(itemShowUI);
                            itemShowUI = null;
                        }
                        OnFinished();
                    }
                    break;
            }
        }

        /// <summary>
        /// Runs on every frame of state 2. Each icon and ball moves up 1 unit per second along its
        /// own up axis, clamped to a world y of 2. On the frame where state has just become 4, one
        /// path is added per icon.
        /// </summary>
        void CreateBezier()
        {
            //用贝塞尔方式，一个一个曳引过去
            var listCount = listTranItem.Count;
            for (int i = 0; i < listCount; i++)
            {
                if (listTranItem[i] == null)
                    continue;
                listTranItem[i].Translate(Vector3.up * Time.deltaTime * 1f);
                var position = listTranItem[i].position;
                if (position.y > 2)
                {
                    var newPosition = listTranItem[i].position;
                    newPosition.y = 2;
                    listTranItem[i].position = newPosition;
                }
                if (state == 4)
                {
                    var randomX = MathHelper.GetRandom(-0.45f, 0.45f);
                    var posTarget = UIContainer.Instance.TransUIReward.position;
                    // A DestPos of zero means no target, so items go to the reward display;
                    // otherwise the item transform is briefly moved to the target's UI position to
                    // read its position, then put back.
                    if (DestPos != Vector3.zero)
                    {
                        var posLast = listTranItem[i].position;
                        listTranItem[i].position = BattleUIHelper.GetUIPosByWorld(DestPos);
                        posTarget = listTranItem[i].position;
                        listTranItem[i].position = posLast;
                    }
                    // The second Bezier argument has a random x within ±0.45 and a y of half the
                    // vertical gap. For example, start y 0.2 and target y 1.0 give y 0.4.
                    var pos = new Vector3(randomX, (posTarget.y - listTranItem[i].position.y) * 0.5f, 0.0f);
                    listBezierItem.Add(
                        new Bezier(
                            listTranItem[i].position,
                            pos,
                            Vector3.zero,
                            posTarget
                        )
                    );
                }
            }

            // HP and energy balls only rise here. FlyInUpdate later steers them straight at heroes
            // without paths.
            listCount = listTranHP.Count;
            for (int i = 0; i < listCount; i++)
            {
                if (listTranHP[i] == null)
                    continue;
                listTranHP[i].Translate(Vector3.up * Time.deltaTime * 1f);
                var position = listTranHP[i].position;
                if (position.y > 2)
                {
                    var newPosition = listTranHP[i].position;
                    newPosition.y = 2;
                    listTranHP[i].position = newPosition;
                }
            }

            listCount = listTranEnergy.Count;
            for (int i = 0; i < listCount; i++)
            {
                if (listTranEnergy[i] == null)
                    continue;
                listTranEnergy[i].Translate(Vector3.up * Time.deltaTime * 1f);
                if (listTranEnergy[i].position.y > 2)
                {
                    var newPosition = listTranEnergy[i].position;
                    newPosition.y = 2;
                    listTranEnergy[i].position = newPosition;
                }
            }
        }

        /// <summary>
        /// Moves this object along bezierMyTransrom and each item along its own path, both at the
        /// same parameter, so they arrive together at flyCurTime 1.
        /// </summary>
        void FlyInMap(float flyCurTime)
        {
            //物品曳引物品效果
            var pos = bezierMyTransrom.GetPointAtTime(flyCurTime);
            myTransform.position = pos;
            int listCount = listTranItem.Count;
            pos = Vector3.zero;
            for (int i = 0; i < listCount; i++)
            {
                if (listTranItem[i] == null || listBezierItem[i] == null)
                    continue;
                pos = listBezierItem[i].GetPointAtTime(flyCurTime);
                listTranItem[i].position = pos;
            }
        }

        void FlyInUpdate(float flyCurTime, bool flySelf)
        {
            var listCount = listTranItem.Count;
            Vector3 pos = Vector3.zero;
            for (int i = 0; i < listCount; i++)
            {
                // An item with no path reuses the previous item's point, or zero for the first
                // item, because pos carries over between iterations.
                if (i < listBezierItem.Count && listBezierItem[i] != null)
                {
                    pos = listBezierItem[i].GetPointAtTime(flyCurTime);
                }
                if (listTranItem[i] != null)
                {
                    listTranItem[i].position = pos;
                }

                // With flySelf, this object follows the first item, then the first HP ball, then
                // the first energy ball; each later assignment in a frame overwrites the earlier
                // one.
                if (flySelf && i == 0)
                {
                    myTransform.position = pos;
                }
            }
            //自动飞 提前5%
            if (1 - flyCurTime <= 0.05f)
                return;

            listCount = listTranHP.Count;
            pos = Vector3.zero;
            for (int i = 0; i < listCount; i++)
            {
                if (listTranHP[i] != null && i < listHero.Count && listHero[i] != null)
                {
                    var targetPos = listHero[i].transform.position;
                    // Balls aim at the hero's x and z with y fixed at 2.
                    targetPos.y = 2;
                    var dir = targetPos - listTranHP[i].position;
                    var dist = dir.magnitude;
                    // Speed scales so a ball closes the remaining distance as t reaches 1.
                    // Distance 4 at t 0.5 gives length 8, so one 60 fps frame moves 8 × 0.06 / 60
                    // = 0.008 units for a chest, or 8 × 5 / 60 ≈ 0.67 for ItemType 4. The early
                    // return at t ≥ 0.95 keeps 1 − t away from zero.
                    var length = dist / (1 - flyCurTime);
                    listTranHP[i].position += dir.normalized * length * flyAddTimePerDelta * Time.deltaTime;
                    if (flySelf && i == 0)
                    {
                        myTransform.position = listTranHP[i].position;
                    }
                }
            }
            listCount = listTranEnergy.Count;
            pos = Vector3.zero;
            for (int i = 0; i < listCount; i++)
            {
                if (listTranEnergy[i] != null && i < listHero.Count && listHero[i] != null)
                {
                    var targetPos = listHero[i].transform.position;
                    targetPos.y = 2;
                    var dir = targetPos - listTranEnergy[i].position;
                    var dist = dir.magnitude;
                    var length = dist / (1 - flyCurTime);
                    listTranEnergy[i].position += dir.normalized * length * flyAddTimePerDelta * Time.deltaTime;
                    if (flySelf && i == 0)
                    {
                        myTransform.position = listTranEnergy[i].position;
                    }
                }
            }
        }

        public void OpenChest()
        {
            // Only a closed chest reacts, so repeated calls from clicks, auto pickup or
            // CheckIsDieing have no further effect.
            if (this.state == 0)
            {
                animator.Play("Open");
                if (ChestCloseEffect != null)
                {
                    ChestCloseEffect.SetActive(false);
                }
                if (ChestOpenEffect != null)
                {
                    ChestOpenEffect.SetActive(true);
                }
                // Effect level 2, or a chest that waits for a click, plays the full animated
                // sequence from state 1. Otherwise state 6 waits 1 s and finishes with no flying
                // visuals.
                if (BattleSetting.BattleEffectLevel == 2 || WaitToClick)
                {
                    state = 1;
                    this.curTime = 0.0f;
                    this.stateTime = 0.5f;
                }
                else
                {
                    state = 6;
                    this.curTime = 0.0f;
                    this.stateTime = 1f;
                }

                if (this.clickHere != null)
                {
                    Destroy(this.clickHere);
                    this.clickHere = null;
                }
            }
        }

        void CreateItemEffect(bool setBezier)
        {
            if (this.ItemType == 2)//吸到地图上的，不显示
                return;

            var startPos = myTransform.position;
            var itemCount = ListItem.Count;
            for (int i = 0; i < itemCount; i++)
            {
                // One trail effect per item, moved with all its children onto the UI layer.
                var transItem = AssetBundleLoader.getInstance().CreateGameObject("Battle/Common/Effect/baoxiang_tuowei", 0, 0, 0).transform;
                var items = transItem.gameObject.GetComponentsInChildren<Transform>();
                int n = items.Length;
                for (int j = 0; j < n; j++)
                    items[j].gameObject.layer = Layer.UI;

                switch (ItemType)
                {
                    case 0:
                        // For a chest, an icon is created next to the reward display at the
                        // chest's UI position and spread by 58 local units per slot. Three items
                        // get offsets −58, 0 and 58; two get −29 and 29.
                        startPos = BattleUIHelper.GetUIPosByWorld(myTransform.position);
                        var panel = UIContainer.Instance.TransUIReward.parent;
                        var transIcon = BattleUIFactory.CreateBattleUI(BattleUIEnum.ItemIcon, Vector3.zero, string.Empty, 0, 0, null, panel);
                        var itemIcon = transIcon.GetComponent<ItemIcon>();
                        itemIcon.ShowTip = false;
                        itemIcon.NeedNum = false;
                        itemIcon.SetData(ListItem[i]);
                        transIcon.position = startPos;
                        transIcon.localScale = Vector3.one * 0.5f;
                        var pos = transIcon.localPosition;
                        pos.x += (i - itemCount / 2f + 0.5f) * 58;
                        transIcon.localPosition = pos;
                        listTranItem.Add(transIcon);
                        // The trail rides on the icon and stays inactive until state 4 ends.
                        transItem.parent = transIcon;
                        transItem.localPosition = Vector3.zero;
                        listTranEffect.Add(transItem);
                        transItem.gameObject.SetActive(false);
                        break;
                    case 3:
                        // For the icon type, the trail itself flies, parented under the UI root.
                        transItem.parent = UIContainer.Instance.UIRoot.transform;
                        listTranItem.Add(transItem);
                        transItem.position = startPos;
                        transItem.localScale = Vector3.one;
                        break;
                }

                if (setBezier)
                {
                    //生成随机点，并设置贝塞尔曲线
                    var randomX = MathHelper.GetRandom(-375.0f, 375.0f);
                    // Paths here are in local positions. To reach a world target, the trail is
                    // moved to the target's UI position so that localPosition gives that point in
                    // the trail's parent space, and is then put back.
                    var posTarget = UIContainer.Instance.TransUIReward.localPosition;
                    if (DestPos != Vector3.zero)
                    {
                        var posLast = transItem.position;
                        transItem.position = BattleUIHelper.GetUIPosByWorld(DestPos);
                        posTarget = transItem.localPosition;
                        transItem.position = posLast;
                    }
                    var pos = new Vector3(randomX, (posTarget.y - transItem.localPosition.y) * 0.5f, 0.0f);
                    listBezierItem.Add(
                        new Bezier(
                            transItem.localPosition,
                            pos,
                            Vector3.zero,
                            posTarget
                        )
                    );
                }

            }
            //黄金由钱币表现，
            if (Gold > 0)
            {
                // The gold goes to a separate controller on a spawned coin effect. Hide gives it a
                // 1.1 s countdown, ItemType 1 is set before its Start runs, and zeroing Gold here
                // stops this OnFinished from crediting it a second time.
                var gold = Gold;
                var go = AssetFactory.CreateFromSpawn("Battle/Common/Item/C_Z_6_ef");
                var dummy = go.AddComponent<DropItemController>();
                dummy.Hide();
                var myPos = myTransform.position;
                go.transform.position = myPos;
                dummy.Gold = gold;
                dummy.ItemType = 1;
                Gold = 0;
            }
            //hp
            if (HPValue > 0)
            {
                // Balls start at y 2. With both kinds present, HP balls start at x − 1 and energy
                // balls at x − 1 + 1 = x.
                startPos.y = 2;
                if (EnergyValue > 0)
                {
                    startPos.x += -1.0f;
                }
                var listCount = listHero.Count;
                for (int i = 0; i < listCount; i++)
                {

                    // A null placeholder keeps ball i paired with listHero[i].
                    if (listHero[i] == null)
                    {
                        listTranHP.Add(null);
                        continue;
                    }
                    var transfTmp = AssetBundleLoader.getInstance().CreateGameObject("Battle/Common/Effect/life_ball", 0, 0, 0).transform;
                    transfTmp.localPosition = startPos;
                    listTranHP.Add(transfTmp);
                }

            }
            //energy
            if (EnergyValue > 0)
            {
                startPos.y = 2;
                if (HPValue > 0)
                {
                    startPos.x += 1.0f;
                }
                var listCount = listHero.Count;
                for (int i = 0; i < listCount; i++)
                {
                    if (listHero[i] == null)
                    {
                        listTranEnergy.Add(null);
                        continue;
                    }
                    var transfTmp = AssetBundleLoader.getInstance().CreateGameObject("Battle/Common/Effect/energy_ball", 0, 0, 0).transform;
                    transfTmp.localPosition = startPos;
                    listTranEnergy.Add(transfTmp);
                }

            }
        }

        public bool CheckIsDieing()
        {
            // Returns true for a dead drop. Otherwise it opens a closed chest that needs no click,
            // and still returns false.
            if (this.isDying)
                return true;
            if (state == 0 && this.ItemType == 0 && !this.WaitToClick)//直接点掉
            {
                OpenChest();
            }

            return false;
        }

        public void Fly()
        {
            // The coroutine resolves the target after waitTime, then enters state 4 for 2 s before
            // the flight.
            this.StartCoroutine(WaitToFly());
        }

        IEnumerator WaitToFly()
        {
            yield return new WaitForSeconds(this.waitTime);
            if (destMobID == 0)//是地图上的宝箱
            {
                // Looks for a map drop whose UnitTag equals destUnitTag and takes DestPos from its
                // DestPosition component. DestPos stays unchanged if nothing matches or the match
                // has no such component.
                var list = DropItemManager.GetItemList();
                var len = list.Count;
                for (var i = 0; i < len; i++)
                {
                    if (list[i].UnitTag == destUnitTag)
                    {
                        var destPos = list[i].GetComponent<DestPosition>();
                        if (destPos != null)
                            this.DestPos = destPos.SetPosition.position;
                        break;
                    }
                }
            }
            else
            {
                // Searches the units of destCamp for a matching mob ID and tag. If none matches,
                // the first unit of the camp is used; an empty camp leaves DestPos unchanged.
                var list = UnitContainer.Instance.GetControllerFromCategory(destCamp);
                var len = list.Count;
                var found = false;
                for (var i = 0; i < len; i++)
                {
                    var mob = list[i] as MobController;
                    if (mob.MobModel.mobID == this.destMobID && mob.MobModel.unitTag == destUnitTag)
                    {
                        var pos = mob.transform.position;
                        this.DestPos = pos;
                        found = true;
                        break;
                    }
                }
                //没找到，随便找个敌人
                if (!found && len > 0)
                {
                    var pos = list[0].transform.position;
                    this.DestPos = pos;
                }

            }
            // Only a found target gives this object its own path.
            if (DestPos != Vector3.zero)
            {
                SetBezier();
            }

            state = 4;
            this.stateTime = 2;
        }

        void SetBezier()
        {
            var targetTransPos = this.DestPos;
            // curMapIndex * 0 adds nothing, so the random x range runs from FormationLeftStart to
            // −FormationLeftStart; a value of −6 gives x in −6..6.
            var minDistance = BattleCache.GetInstance().FormationLeftStart + BattleCache.GetInstance().curMapIndex * 0;
            var maxDistance = minDistance + 2 * -BattleCache.GetInstance().FormationLeftStart;
            var randomX = MathHelper.GetRandom(minDistance, maxDistance);
            // Second Bezier argument: the random x, with y and z set to half the gap from this
            // object to the target.
            var pos = new Vector3(randomX, (targetTransPos.y - myTransform.position.y) * 0.5f, (targetTransPos.z - myTransform.position.z) * 0.5f);
            bezierMyTransrom =
                new Bezier(
                    myTransform.position,
                    pos,
                    Vector3.zero,
                    targetTransPos
                );
        }
        void OnFinished()
        {
            if (this.addSpecialAmount > 0)
            {
                BattleCache.GetInstance().SpecialRuleCount += this.addSpecialAmount;
            }
            MobModel mob;
            switch (ItemType)
            {
                case 0:
                case 3://技能飞到角色
                    // For chests and icons only, adds the number of entries in ListItemAmount to
                    // RewardAmount and every item to RewardItems.
                    BattleCache.GetInstance().RewardAmount += ListItemAmount.Count;
                    BattleCache.GetInstance().RewardItems.AddRange(ListItem);
                    SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.ItemGet, false, string.Empty);
                    break;
            }
            if (Gold > 0)
            {
                var gold = Gold;
                BattleCache.GetInstance().GoldAmount += gold;
            }

            if (HPValue > 0)
            {
                for (int i = 0, count = listHero.Count; i < count; i++)
                {
                    if (listHero[i] != null)
                    {
                        mob = ((listHero[i] as MobController)).MobModel;
                        // Heal per hero is 5% of max HP plus HPRestore, truncated: max HP 2000
                        // with restore 30 gives 130.
                        var dam = mob.GetAttribute(AttributeType.MaxHitPoint) * 0.05f +
                                  mob.GetAttribute(AttributeType.HPRestore);
                        var newDamage = new BattleDamage();
                        newDamage.SetNoStatistic();
                        newDamage.Damage = (int)dam;
                        (listHero[i] as MobController)
                            .AddjustHp(newDamage, null, newDamage.Type);
                    }
                }
            }
            if (EnergyValue > 0)
            {
                for (int i = 0, count = listHero.Count; i < count; i++)
                {
                    if (listHero[i] != null)
                    {
                        mob = ((listHero[i] as MobController)).MobModel;
                        var print = mob.GetAttribute(AttributeType.RageRestor);
                        mob.AddRage(50 + print, (listHero[i] as MobController));
                    }
                }
            }
            // Die(true) marks the drop dying, so Update stops and cannot reach OnFinished again.
            Die();
        }

        public void Die(bool setDying=true)
        {
            // Unity's overloaded comparison makes this false once the component is destroyed.
            // Cleanup is then skipped, but isDying is still set.
            if (this != null)
            {
                //销毁的时候，要把曳引物删除
                var len = listTranItem.Count;
                for (int i = 0; i < len; i++)
                {
                    if (listTranItem[i] != null)
                    {
                        Destroy(listTranItem[i].gameObject);
                        listTranItem[i] = null;
                    }
                }
                listTranItem.Clear();
                listBezierItem.Clear();
                len = listTranEffect.Count;
                for (int i = 0; i < len; i++)
                {
                    if (listTranEffect[i] != null)
                    {
                        Destroy(listTranEffect[i].gameObject);
                        listTranEffect[i] = null;
                    }
                }
                listTranEffect.Clear();

                len = listTranHP.Count;
                for (int i = 0; i < len; i++)
                {
                    if (listTranHP[i] != null)
                    {
                        Destroy(listTranHP[i].gameObject);
                        listTranHP[i] = null;
                    }
                }
                listTranHP.Clear();
                len = listTranEnergy.Count;
                for (int i = 0; i < len; i++)
                {
                    if (listTranEnergy[i] != null)
                    {
                        Destroy(listTranEnergy[i].gameObject);
                        listTranEnergy[i] = null;
                    }
                }
                listTranEnergy.Clear();
                // Die(false) clears only the visuals and keeps the object alive for state 6.
                // Die(true) returns a pooled object to the BattleSpawn pool or destroys one that
                // was not spawned there.
                if (setDying)
                {
                    var spawnPool = PoolManager.Pools["BattleSpawn"];
                    if (spawnPool.IsSpawned(transform))
                    {
                        spawnPool.Despawn(transform);
                    }
                    else
                    {
                        Destroy(gameObject);
                    }
                }
            }
            if (setDying)
            {
                this.isDying = true;
            }
        }

        void OnDestroy()
        {
            // Type 2 drops are tracked in DropItemManager's item list and the other types in its
            // drop list; the first matching entry is removed.
            List<DropItemController> dropList = null;
            if (this.ItemType == 0 || this.ItemType == 1 || this.ItemType == 3 || this.ItemType == 4)
            {
                dropList = DropItemManager.GetDropList();
            }
            else if (this.ItemType == 2)
            {
                dropList = DropItemManager.GetItemList();
            }
            for (int i = dropList.Count, index = 0; index < i; index++)
            {
                if (this.Equals(dropList[index]))
                {
                    dropList.RemoveAt(index);
                    break;
                }
            }
        }
    }
}

namespace Destiny.Game
{
    //掉落在地板上的宝箱数据
    public class BattleDropItemData
    {
        public Vector3 Position;
        public Vector3 EulerAngle;
        public Vector3 Scale;
        public string Tag;
        public string FlyDisplayname;
        public int FlyMobId;
        public FacadeCategoryEnum FlyCamp;
        public float FlyWaitTime;
        public int AddSpecailRule;

        //点击掉落物味相应的增量数据
        public string Path;
        public float Percent;
    }
}
