/*
 * Holds all the state of one secret-land session in a single static instance. init rebuilds the
 * per-session tables from MijingInfo, the configured room sources and the tagged scene transforms;
 * other code then reads and fills the public fields during play. Exit wipes everything through
 * Clear and loads the scene to return to. MijingInfo must be set before init, because the event
 * and gamer tables are built from its room and gamer lists. MijingConfig holds fixed values, and
 * MijingUIContainer caches the session's UI roots, found by path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

namespace Destiny.Mijing
{
    public class MijingCache
    {
        /// <summary>
        /// One shared instance for the whole program; fields that neither init nor Clear touch,
        /// such as MijingInfo and FromTownID, carry over between sessions.
        /// </summary>
        public static MijingCache Instance = new MijingCache();

        /// <summary>
        /// Order matters here. The UI and transform lookups run first, and the per-session tables
        /// are then replaced unconditionally. The Add lists are created only when null. The gamer
        /// and event tables are built last, and their builders skip the work if the tables already
        /// exist, so only a prior Clear makes them rebuild.
        /// </summary>
        public void init()
        {
            InitUI();
            InitDataFromSource();
            DictPosTransform = new Dictionary<string, Transform>();
            // Every scene object tagged TransformTag is indexed by its GameObject name, through
            // CollectionHelper.Set.
            GameObject[] TransformObjects = GameObject.FindGameObjectsWithTag("TransformTag");
            for (int i = 0; i < TransformObjects.Length; i++)
            {

                CollectionHelper.Set(DictPosTransform, TransformObjects[i].name, TransformObjects[i].transform);
            }
            Leaving = false;
            NeedLeave = false;
            ClickItem = false;
            DictGamerIDToListUnits = new Dictionary<string, List<MijingPlayerController>>();
            DictTagToUnitConfig = new Dictionary<string, MijingUnitConfig>();
            EnterMapPos = string.Empty;
            RefreshMijingPlayerPos = string.Empty;
            TriggerEventType = MiJingEventType.None;
            DictTagToGameObject = new Dictionary<string, GameObject>();
            CurrentToTag = string.Empty;
            CanTouch = false;
            TouchName = string.Empty;
            LastTime = 0;
            DictGamerIDToHasEnterRoom = new Dictionary<string, bool>();
            ListGamerIDGetToOtherRoom = new List<string>();
            IsTriggeringItemEvent = false;

            // These lists survive a repeated init unless Clear has nulled them, so anything
            // already queued in them is kept.
            if (ListAddChest == null) { ListAddChest = new List<MiJingChest>(); }
            if (ListAddDoor == null) { ListAddDoor = new List<MiJingDoor>(); }
            if (ListAddMine == null) { ListAddMine = new List<MiJingMine>(); }
            if (ListAddGear == null) { ListAddGear = new List<MiJingGear>(); }
            if (ListAddDialogue == null) { ListAddDialogue = new List<MiJingDialog>(); }
            if (ListAddMonster == null) { ListAddMonster = new List<MiJingMonster>(); }
            if (ListAddSequanceSummon == null) { ListAddSequanceSummon = new List<MiJingSequanceSummon>(); }
            if (ListAddNPC == null) { ListAddNPC = new List<MiJingNPC>(); }
            if (ListRemoveUnit == null) { ListRemoveUnit = new List<string>(); }
            if (ListMonsterHPChange == null) { ListMonsterHPChange = new List<string>(); }
            if (ListGamerHeroHpChange == null) { ListGamerHeroHpChange = new List<string>(); }
            if (ListAddItem == null) { ListAddItem = new List<Item>(); }
            if (MessageQueueList == null) { MessageQueueList = new List<MiJingMessage>(); }
            if (ListGamerIDIsDead == null) { ListGamerIDIsDead = new List<string>(); }
            InitGamerIDToData();
            InitTagToEvent();
            MijingHelper.ClearEvtMessage();
        }

        private void InitUI()
        {
            // The DailogueContinuePanel object must exist at this path; otherwise Find returns
            // null and the GetComponent call throws.
            DialogueContinue = GameObject.Find("MijingControl/NGUIRoot/DailogueContinuePanel").GetComponent<DialogueContinueController>();
        }

        #region Initialize Dictionary
        /// <summary>
        /// The table is built only while DictTagToEvent is null, so a second call keeps the
        /// existing table; each non-null room adds its server events first, then its configured
        /// events.
        /// </summary>
        private void InitTagToEvent()
        {
            if (DictTagToEvent == null)
            {
                if (DictTagToEventConfig == null) { DictTagToEventConfig = new Dictionary<string, MiJingEventConfig>(); }
                DictTagToEvent = new Dictionary<string, IMiJingEvent>();
                for (int i = 0; i < MijingInfo.RoomList.Count; i++)
                {
                    var room = MijingInfo.RoomList[i];
                    if (room == null)
                        continue;

                    AddEventFromServer(room);
                    AddEventFromSource(room.RoomID);
                }
            }
        }

        /// <summary>
        /// Registers every non-null chest, door, mine, gear, monster, sequence summon and NPC of
        /// the room under its Tag; Dictionary.Add throws on a tag that is already present, so tags
        /// must be unique across all rooms.
        /// </summary>
        private void AddEventFromServer(MiJingRoom room)
        {
            if (room.ChestList != null)
            {
                for (int i = 0; i < room.ChestList.Count; i++)
                {
                    if (room.ChestList[i] != null)
                        DictTagToEvent.Add(room.ChestList[i].Tag, room.ChestList[i]);
                }
            }
            if (room.DoorList != null)
            {
                for (int i = 0; i < room.DoorList.Count; i++)
                {
                    if (room.DoorList[i] != null)
                        DictTagToEvent.Add(room.DoorList[i].Tag, room.DoorList[i]);
                }
            }
            if (room.MineList != null)
            {
                for (int i = 0; i < room.MineList.Count; i++)
                {
                    if (room.MineList[i] != null)
                        DictTagToEvent.Add(room.MineList[i].Tag, room.MineList[i]);
                }
            }
            if (room.GearList != null)
            {
                for (int i = 0; i < room.GearList.Count; i++)
                {
                    if (room.GearList[i] != null)
                        DictTagToEvent.Add(room.GearList[i].Tag, room.GearList[i]);
                }
            }
            if (room.MonsterList != null)
            {
                for (int i = 0; i < room.MonsterList.Count; i++)
                {
                    if (room.MonsterList[i] != null)
                        DictTagToEvent.Add(room.MonsterList[i].Tag, room.MonsterList[i]);
                }
            }
            if (room.SequanceSummonList != null)
            {
                for (int i = 0; i < room.SequanceSummonList.Count; i++)
                {
                    if (room.SequanceSummonList[i] != null)
                        DictTagToEvent.Add(room.SequanceSummonList[i].Tag, room.SequanceSummonList[i]);
                }
            }
            if (room.NPCList != null)
            {
                for (int i = 0; i < room.NPCList.Count; i++)
                {
                    if (room.NPCList[i] != null)
                        DictTagToEvent.Add(room.NPCList[i].Tag, room.NPCList[i]);
                }
            }
        }
        /// <summary>
        /// Every configured event goes into DictTagToEventConfig, but only Dialog entries also
        /// become events, built here rather than taken from the server room lists.
        /// </summary>
        private void AddEventFromSource(int roomID)
        {
            var roomSource = SourceCache<MiJingRoomSource>.GetSource(roomID);
            if (roomSource != null && roomSource.EventList != null)
            {
                for (int i = 0; i < roomSource.EventList.Count; i++)
                {
                    //仅添加对话
                    if (roomSource.EventList[i].Type == MiJingEventType.Dialog)
                    {
                        // A GetInt result of 0 selects an Inside dialogue, and any other result,
                        // for example 1, selects Outside.
                        MiJingDialog settedDialog = new MiJingDialog()
                        {
                            Tag = roomSource.EventList[i].Tag,
                            RoomID = roomID,
                            DialogType = LinqHelper.GetInt(roomSource.EventList[i].ListData, 0, 0) == 0 ? MiJingDialogType.Inside : MiJingDialogType.Outside
                        };

                        DictTagToEvent.Add(roomSource.EventList[i].Tag, settedDialog);
                    }

                    // This runs for every event type, so a duplicate tag in the room sources
                    // throws here even for events that are not dialogues.
                    DictTagToEventConfig.Add(roomSource.EventList[i].Tag, roomSource.EventList[i]);
                }
            }
        }

        /// <summary>
        /// Keyed by GamerID converted to a string, which matches lookups such as
        /// DictGamerIDToData.Get(hero.GamerID.ToString()); a repeated gamer ID would throw on Add,
        /// and the table is rebuilt only after Clear has nulled it.
        /// </summary>
        private void InitGamerIDToData()
        {
            if (DictGamerIDToData == null)
            {
                DictGamerIDToData = new Dictionary<string, MiJingGamer>();
                for (int i = 0; i < MijingInfo.GamerList.Count; i++)
                {
                    var gamer = MijingInfo.GamerList[i];
                    DictGamerIDToData.Add(gamer.GamerID.ToString(), gamer);
                }
            }
        }

        private void InitDataFromSource()
        {
        }
        #endregion
        /// <summary>
        /// Marks the session as leaving and wipes the cache, then picks the destination: a town
        /// when FromTownID is positive, otherwise the scene named by LastScene.
        /// </summary>
        public void Exit()
        {
            this.Leaving = true;
            this.NeedLeave = false;
            Clear();
            // When coming from a battle with no town recorded, the town ID is taken from
            // BattleCache's MijinReturnTownID; if that is also 0, the scene-load branch below is
            // used.
            if (LastScene == "Battle" && FromTownID == 0)
            {
                FromTownID = Destiny.Game.BattleCache.GetInstance().MijinReturnTownID;
            }

            if (FromTownID > 0)
            {
                // Clear leaves MijingInfo untouched, so the mode is still readable here; Single
                // mode re-enters through EnterMijingInTown, while other modes or a null MijingInfo
                // use a plain EnterTown.
                if (MijingInfo != null && MijingInfo.Mode == MiJingMode.Single)
                    TownManager.EnterMijingInTown(FromTownID, BattleItemType.Mijing);
                else
                    TownManager.EnterTown(FromTownID, true);
            }
            else
            {
                LoadManager.LoadSceneByName(LastScene, WindowType.SecretLand);
            }
        }

        /// <summary>
        /// Clears and nulls the session tables so that the next init rebuilds them. MijingInfo,
        /// FromTownID, LastScene, CurRoom, DictPosTransform and the cameras are left as they are.
        /// </summary>
        public void Clear()
        {
            MonsterTag = string.Empty;
            LastPos = string.Empty;
            LastTime = 0;
            if (DictGamerIDToListUnits != null) { DictGamerIDToListUnits.Clear(); }
            DictGamerIDToListUnits = null;
            if (DictTagToUnitConfig != null) { DictTagToUnitConfig.Clear(); }
            DictTagToUnitConfig = null;
            if (DictTagToGameObject != null) { DictTagToGameObject.Clear(); }
            DictTagToGameObject = null;
            if (DictTagToEvent != null) { DictTagToEvent.Clear(); }
            DictTagToEvent = null;
            if (ListAddChest != null) { ListAddChest.Clear(); }
            ListAddChest = null;
            if (ListAddDoor != null) { ListAddDoor.Clear(); }
            ListAddDoor = null;
            if (ListAddMine != null) { ListAddMine.Clear(); }
            ListAddMine = null;
            if (ListAddGear != null) { ListAddGear.Clear(); }
            ListAddGear = null;
            if (ListAddDialogue != null) { ListAddDialogue.Clear(); }
            ListAddDialogue = null;
            if (ListAddMonster != null) { ListAddMonster.Clear(); }
            ListAddMonster = null;
            if (ListAddSequanceSummon != null) { ListAddSequanceSummon.Clear(); }
            ListAddSequanceSummon = null;
            if (ListAddNPC != null) { ListAddNPC.Clear(); }
            ListAddNPC = null;
            if (ListMonsterHPChange != null) { ListMonsterHPChange.Clear(); }
            ListMonsterHPChange = null;
            if (ListGamerHeroHpChange != null) { ListGamerHeroHpChange.Clear(); }
            ListGamerHeroHpChange = null;
            if (ListRemoveUnit != null) { ListRemoveUnit.Clear(); }
            ListRemoveUnit = null;
            ListAddItem = null;
            MessageQueueList = null;
            if (DictGamerIDToData != null) { DictGamerIDToData.Clear(); }
            DictGamerIDToData = null;
            if (DictTagToEventConfig != null) { DictTagToEventConfig.Clear(); }
            DictTagToEventConfig = null;
            if (ListGamerIDIsDead != null) { ListGamerIDIsDead.Clear(); }
            ListGamerIDIsDead = null;
            MijingHelper.ClearEvtMessage();
        }

        public GameObject MijingPrefab;
        public bool HasDoneStart = false;
        public bool fromFirstLoad = false;
        public MiJing MijingInfo;
        public int MijingID;
        public MiJingSource MSource;
        public bool NeedUpdate;
        public bool NeedAdd;
        public string CurrentToTag;
        /// <summary>
        /// Reset to 0 by both init and Clear.
        /// </summary>
        public float LastTime;
        public bool NeedLeave;
        /// <summary>
        /// Starts as true, is set to false by init and back to true by Exit, so it reads true
        /// whenever no session is running.
        /// </summary>
        public bool Leaving = true;
        public string LastScene;
        public bool IsTriggeringItemEvent;
        /// <summary>
        /// 0 means no return town is known; Exit then falls back to BattleCache and finally to
        /// LastScene.
        /// </summary>
        public int FromTownID = 0;

        public MijingMapSource MMapSource;            //地图
        public MiJingRoomSource MRoomSource;          //房间源数据

        public MiJingRoom CurRoom;                    //当前房间
        public GameObject CurGoMap;                   //当前房间地图
        public Dictionary<string, Transform> DictPosTransform;  // 场景名字 对应 场景物体
        public Vector4 MapBoundary;

        public string EnterMapPos;                         //角色出生点
        
        public string RefreshMijingPlayerPos;              //触发刷新点

        //Click Item
        public bool ClickItem = false;

        /// <summary>
        /// Reset to None on each init.
        /// </summary>
        public MiJingEventType TriggerEventType;

        public bool CanTouch;
        public string TouchName;
        public Dictionary<string, List<MijingPlayerController>> DictGamerIDToListUnits; // 玩家和所有对应的addGameObject下面的实例
        public Dictionary<string, MiJingGamer> DictGamerIDToData;                 // 玩家ID 对应 玩家数据
        /// <summary>
        /// Created by init when null and emptied and nulled by Clear, like the Add lists.
        /// </summary>
        public List<string> ListGamerIDIsDead;

        public Dictionary<string, MijingUnitConfig> DictTagToUnitConfig;          // 事件配置和数据
        public Dictionary<string, IMiJingEvent> DictTagToEvent;                   // 对话事件等
        public Dictionary<string, GameObject> DictTagToGameObject;
        public Dictionary<string, MiJingEventConfig> DictTagToEventConfig;        // 事件配置
        public List<MiJingChest> ListAddChest;
        public List<MiJingDoor> ListAddDoor;
        public List<MiJingMine> ListAddMine;
        public List<MiJingGear> ListAddGear;
        public List<MiJingMonster> ListAddMonster;
        public List<MiJingSequanceSummon> ListAddSequanceSummon;
        public List<MiJingNPC> ListAddNPC;
        public List<MiJingDialog> ListAddDialogue;
        public List<string> ListRemoveUnit;     // 移除的单位ID集合
        public List<string> ListMonsterHPChange;   // 改变怪物HP的单位ID集合 ，整个队列排空以后，从服务器取最新的数据然后通知改变HPSlider
        public List<string> ListGamerHeroHpChange;
        public Camera MainCamera;
        public Camera UICamera;
        public Camera NGUICamera;
        public MijingCameraFollow CameraFollow;

        public string MonsterTag;
        public string LastPos;
        public List<Item> ListAddItem;

        public List<MiJingMessage> MessageQueueList;  //消息队列

        /// <summary> 观战模式 所有人是否进入房间  </summary>
        public Dictionary<string, bool> DictGamerIDToHasEnterRoom;

        /// <summary> 进入新房间时的房间Member列表 </summary>
        public List<string> ListGamerIDGetToOtherRoom;

        public DialogueContinueController DialogueContinue;
    }

    /// <summary>
    /// Compile-time constants; because they are const, their values are copied into every place
    /// that uses them.
    /// </summary>
    class MijingConfig
    {
        //单位站位缝隙
        public const float FormationSpace = 2f;

        //移动速度
        public const float MoveSpeed = 8f;

        //相机跟随速度
        public const float CameraSpeed = 8f;

        public const int ReviveItemID = 1217;
    }

    /// <summary>
    /// Caches the session's UI root objects, found by fixed scene paths, so callers avoid repeated
    /// GameObject.Find calls.
    /// </summary>
    public class MijingUIContainer
    {
        public static MijingUIContainer Instance = new MijingUIContainer();

        public GameObject UIRoot;
        public GameObject NGUIRoot;
        public GameObject HPSliderPanel;
        public GameObject BubblePanel;
        private bool hasInited;

        /// <summary>
        /// Searches again whenever UIRoot is null, which, with Unity's overloaded null check, also
        /// covers a root destroyed by a scene change; otherwise, after the first call, further
        /// calls return at once.
        /// </summary>
        public void Init()
        {
            if (UIRoot == null)
                hasInited = false;
            if (hasInited)
                return;
            hasInited = true;
            UIRoot = GameObject.Find("MijingControl/MijingUIRoot");
            NGUIRoot = GameObject.Find("MijingControl/NGUIRoot");
            HPSliderPanel = GameObject.Find("MijingControl/MijingUIRoot/HPSliderPanel");
            BubblePanel = GameObject.Find("MijingControl/MijingUIRoot/BubblePanel");
        }

        /// <summary>
        /// Drops the references and resets the flag, so the next Init searches the scene again.
        /// </summary>
        public void Dispose()
        {
            UIRoot = null;
            NGUIRoot = null;
            HPSliderPanel = null;
            BubblePanel = null;
            hasInited = false;
        }
    }
}
