/*
 * Sets up and runs a zone map scene: Awake caches child transforms, cameras, obstacles and fogs
 * and binds to the notifier, and it must run before InitZone, which relies on _controller and the
 * cached parents. InitZone either takes the zone-change-start path or lays out chests, eggs and
 * the party units, then picks the first-entry or normal-entry handler. Chests and egg objects are
 * pooled across calls: unused entries are hidden rather than destroyed. Update drives a follower
 * chatter timer, a flying check on even frames, and nearby-unit and egg checks while the leading
 * unit moves. OnDestroy saves the unit position before unbinding.
 */
using Destiny.Framework;
using Destiny.Game;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

// 区域管理器
public partial class ZoneContent : MonoBehaviour
{
    public MapCameraFllow CameraFollow;
    /// <summary>
    /// Set by InitUnits from the saved position, a transport tag, an NPC tag or a fixed start
    /// point, and applied only to the first unit created.
    /// </summary>
    public Vector3 UnitBornPosition; //英雄出生点--init的时候当做传送点
    public List<MapMark> TownPointList = new List<MapMark>();
    public List<GuildPointItem> GuildPointList = new List<GuildPointItem>();
    List<MapBuildingEffect> BuildingEffectList = new List<MapBuildingEffect>();
    List<int> BuildingAppearanceTownIDList = new List<int>();
    public List<MapFog> ListMapFogs;
    [HideInInspector]
    public List<MapAbstacle> listAbstacles;

    [HideInInspector]
    public MapUnit FirstUnit;

    [HideInInspector]
    public List<MapUnit> UnitList = null;

    [HideInInspector]
    public int DefaultCampaign = 1;
    public float CameraDefaultSize = 6f;

    public Camera[] UCameras;

    private static int _LastZoneID = 0;
    private static Dictionary<int, List<int>> _LastNPCList = new Dictionary<int, List<int>>();

    private Transform _unitParent;
    private Transform _areaParent;
    private Transform _effectParent;
    private Transform _campaignPointParent;

    private float currentCameraSize;

    public ZoneController _controller;
    public MapUnit BlackShadow;
    public ZoneOperator _ZoneOperator;

    List<GuildPointSimpleDisplay> guildPointSimpleData;
    private float lastChangeFlyTime;

    private Dictionary<int, int> _ZoneBossState;
    List<float> ZoneBossAnimateTime = new List<float>() { 1, 1, 2.2f, 5, 1, 1, 2.5f, 4 };

    public Transform Transport;
    public bool TransEnable;

    /// <summary>
    /// 当前的NPC列表
    /// </summary>
    public List<MapNPC> MapNPCList = new List<MapNPC>();
    /// <summary>
    /// 当前对话或做任务的NPC
    /// </summary>
    public MapNPC CurrentActionNPC;
    /// <summary>
    /// 任务标记
    /// </summary>
    public MapMark CurrentActionMark;
    UnityEngine.Transform _NPCSelectEffect;
    MapTalkContent TalkContent;
    List<MapBubble> _MapBubbleList = new List<MapBubble>();

    private List<AreaNPCDrama> CurrentDramaList = new List<AreaNPCDrama>();
    /// <summary>
    /// 当前的Action
    /// </summary>
    private Action _DramaFinishTodo;
    /// <summary>
    /// 在剧情中
    /// </summary>
    private bool _IsInDrama = false;

    [HideInInspector]
    public bool IsAirPlaneDisplay;

    List<MapPositionTag> _PointPositionList;
    MapInputPosition _inputPoint;

    List<Step> _StepList = new List<Step>();
    List<Step> _WaitStepList = new List<Step>();
    public bool InStory;
    List<MapBubble> _StoryBubbleList = new List<MapBubble>();

    #region ------ 地图功能: 宝箱 蛋
    /// <summary>
    /// Pools indexed in step with the current zone data, so an entry's index means nothing beyond
    /// the last InitMapChest or InitEggList call.
    /// </summary>
    private List<IMapChest> MapChestList = new List<IMapChest>();
    private List<GameObject> EggList = new List<GameObject>();

    /// <summary>
    /// Reuses pooled chests by index and creates only the shortfall: with 3 chests and 5 pooled,
    /// slots 0-2 are reused and 3-4 hidden; with 7 chests and 5 pooled, all 5 are reused and 2
    /// created.
    /// </summary>
    void InitMapChest()
    {
        List<MapChestSource> chestList = MapHelper.GetCurrentZoneChestList(_controller.ZoneID);
        int i = 0;
        for (; i < chestList.Count; i++)
        {
            IMapChest mapChest = null;
            if (i < MapChestList.Count)
            {
                mapChest = MapChestList[i];
            }
            else
            {
                mapChest = AssetBundleLoader.getInstance().CreateGameObject(chestList[i].ChestPath, 0, 0, 0).GetComponent<IMapChest>();
                mapChest.GetTransform().parent = _campaignPointParent;
                MapChestList.Add(mapChest);
            }
            MapPositionTag point = MapHelper.GetPosByTag(PointPositionList, chestList[i].ZoneMapPosTag);
            mapChest.GetTransform().position = point.transform.position;
            // Each chest gets the controller's reward callback along with its data.
            mapChest.SetData(chestList[i], _controller.GetMapChestReward);

            mapChest.GetTransform().gameObject.SetActive(true);
        }
        // i carries on from the first loop, so only the leftover pool slots are hidden.
        for (; i < MapChestList.Count; i++)
        {
            MapChestList[i].GetTransform().gameObject.SetActive(false);
        }
    }

    public void MapChestRewarded(int chestID)
    {
        // Searches every pooled chest, hidden ones included, and takes the first with a matching
        // ID.
        IMapChest mapChest = MapChestList.Find(delegate(IMapChest a) { return a.GetChestID() == chestID; });
        mapChest.PlayOpen();
    }

    /// <summary>
    /// Uses two counters: i walks the zone's egg definitions and j counts pool slots used. Eggs
    /// whose reward was already taken use no slot. Example: 4 eggs with 1 collected and 2 pooled
    /// gives 2 reused, 1 created, j ending at 3.
    /// </summary>
    void InitEggList()
    {
        ZoneSource zone = SourceCache<ZoneSource>.GetSource(ZoneController.Instance.ZoneID);
        if (zone == null)
        {
            return;
        }
        List<ZoneEgg> eggList = zone.ZoneEggList;
        int i = 0;
        int j = 0;
        for (; i < eggList.Count; i++)
        {
            if (RewardHelper.IsRewardGetted(eggList[i].RewardID))
                continue;
            GameObject eggGo = null;
            if (j < EggList.Count)
            {
                eggGo = EggList[j];
                eggGo.SetActive(true);
            }
            else
            {
                eggGo = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Map/Components/C_Y_87", 0, 0, 0);
                eggGo.transform.parent = _campaignPointParent;
                EggList.Add(eggGo);
            }
            MapPositionTag point = MapHelper.GetPosByTag(PointPositionList, eggList[i].PositionTag);
            eggGo.transform.position = point.transform.position;
            // The object name carries the reward ID; OpenEgg reads it back with int.Parse.
            eggGo.name = eggList[i].RewardID.ToString();
            j++;
        }
        for(; j < EggList.Count; j++)
        {
            EggList[j].gameObject.SetActive(false);
            EggList[j].name = "noegg";
        }
    }

    /// <summary>
    /// A zero move target counts as no target. The leader must be within 1 unit of the target
    /// (squared distance 1 equals distance 1), and then the first active egg within 1 unit of that
    /// same target is opened.
    /// </summary>
    void CheckOpenEgg()
    {
        if (FirstUnit == null)
        {
            return;
        }
        if (ZoneController.CurrentMoveToPosition == Vector3.zero)
        {
            return;
        }
        Vector3 dis = FirstUnit.myTransform.position - ZoneController.CurrentMoveToPosition;
        if (dis.sqrMagnitude > 1f)
        {
            return;
        }
        GameObject eggGo = null;
        for (int i = 0; i < EggList.Count; i++)
        {
            if (EggList[i].activeSelf && (EggList[i].transform.position - ZoneController.CurrentMoveToPosition).sqrMagnitude < 1f)
            {
                eggGo = EggList[i];
                break;
            }
        }
        if (eggGo == null)
        {
            return;
        }
        StartCoroutine(OpenEgg(eggGo));
    }

    /// <summary>
    /// The egg is hidden at once so CheckOpenEgg cannot pick it again while this waits. The UI is
    /// told the reward ID one second later, and the effect is destroyed 1.6 s after that, about 2.6
    /// s after it spawned.
    /// </summary>
    IEnumerator OpenEgg(GameObject obj)
    {
        GameObject effect = AssetBundleLoader.getInstance().CreateGameObject(Const.EggExplodeEffect, 0, 0, 0);
        effect.transform.parent = obj.transform.parent;
        effect.transform.localPosition = obj.transform.localPosition;
        
        obj.gameObject.SetActive(false);
        yield return new WaitForSeconds(1);
        ClientNotifier.GetInstance().NotifyAll<int>(MainUIProxy.MAINUI_SHOWEGG, int.Parse(obj.name));
        Destroy(effect, 1.6f);
    }

    #endregion
    private void Awake()
    {
        // Sources are loaded synchronously before anything else here reads source data.
        SourceLoader.LoadSourcesSync(false);

        ZoneOperator.isEnable = true;

        ClientNotifier.GetInstance().Bind(this);
        UnitList = new List<MapUnit>();
        // Transform.Find returns null when a path is absent, so these paths must match the prefab
        // hierarchy.
        _unitParent = transform.Find("UnitList");
        UCameras = this.CameraFollow.transform.GetComponentsInChildren<Camera>();
        _areaParent = transform.Find("Navigation/AreaParent");
        _effectParent = transform.Find("EffectParent");
        _campaignPointParent = transform.Find("EventList");
        _controller = ZoneController.Instance;
        listAbstacles = GetComponentsInChildren<MapAbstacle>().ToList();
        // Fogs are searched scene-wide, while obstacles come only from this object's children.
        ListMapFogs = FindObjectsOfType<MapFog>().ToList();
    }

    private void Update()
    {
        // The timer lives in LocalCache, so it keeps running across zone objects.
        LocalCache.FollowerBubbleTime += Time.deltaTime;
        if (LocalCache.FollowerBubbleTime >= 120f)
        {
            OnFollowerRandomTalk();
        }
        if (Time.frameCount % 2 == 0)
        {
            // The flying check runs only on even frames.
            CheckFlayState();
        }
        if (FirstUnit != null)
        {
            // Proximity and egg checks run only while the leader moves or before it has
            // initialized.
            if(FirstUnit.IsRunning || FirstUnit.HasInitialized == false)
            {
                CheckUnitNear();
                CheckOpenEgg();
            }
        }

        UpdateActionNPCRotation();
    }

	void OnDestroy()
	{
        // The position is saved before unbinding so it can be restored by InitUnits on the next
        // entry.
        SaveUnitPosition();
        ClientNotifier.GetInstance().Unbind(this);
	}

    void AddOperator()
    {
        // Reuses an existing ZoneOperator so a second one is never added.
        if (this.GetComponent<ZoneOperator>() == null)
        {
            _ZoneOperator = this.gameObject.AddComponent<ZoneOperator>();
        }
        else
        {
            _ZoneOperator = this.GetComponent<ZoneOperator>();
        }
    }

    #region ------主城接口

    /// <summary>
    /// Inits the zone.
    /// </summary>
    public IEnumerator InitZone()
    {
        // fter is reset before the branch and started after it. With only yield break, the whole
        // body runs in the coroutine's first step.
        fter.Reset(true);
        // A zone-change start skips chest, egg and unit setup entirely.
        if (EngineContext.Instance.SceneLoadContext.levelState == Destiny.SceneStateChangeType.OnNewZoneChangeStart)
        {
            OnNewZoneChangeStart();
        }
        else
        {
            InitMapChest();
            InitEggList();
            InitUnits();
            if (LocalCache.GameFromFirstLoad)
            {
                OnFirstEnterNewZone();
            }
            else
            {
                OnEnterNewZone();
            }
        }

        fter.Start(this);
        yield break;
    }

    /// <summary>
    /// 创建队伍单位，并放到出生点
    /// </summary>
    public void InitUnits(List<int> _mobIDList = null)
    {
        // A list passed in is used by reference, so the follower mob is appended to the caller's
        // own list. Otherwise the list comes from the Show formation.
        List<int> mobIDList = _mobIDList ?? new List<int>();
        Dictionary<int, int> followerDic = new Dictionary<int, int>();
        if (_mobIDList == null)
        {
            List<int> heroList = FormationHelper.GetFormationHeroList(LocalCache.Gamer, FormationType.Show);
            for (int i = 0, count = heroList.Count; i < count; i++)
            {
                int heroID = heroList[i];
                // Zero hero IDs are skipped.
                if (heroID != 0 || heroID > 1000)
                {
                    mobIDList.Add(SourceCache<HeroSource>.GetSource(heroID).MobID);
                }
            }
        }

        // Only the first follower is added; followerDic maps its mob ID to its follower source ID.
        if (LocalCache.Gamer.FollowerData != null && LocalCache.Gamer.FollowerData.FollowerList.Count > 0)
        {
            FollowerSource follower = SourceCache<FollowerSource>.GetSource(LocalCache.Gamer.FollowerData.FollowerList[0]);
            if (follower != null)
            {
                mobIDList.Add(follower.MobID);
                followerDic.Add(follower.MobID, follower.SourceID);
            }
        }

        // Existing unit objects and the list are cleared before rebuilding.
        UnityHelper.RemoveAllChildrenImmediate(_unitParent);
        UnitList = new List<MapUnit>();

        // Key is "GamerID:ZoneID"; the value is "x,z" or "x,z,angle". Example: "1.5,-2,90" gives
        // position (1.5, 0, -2) facing 90 degrees, with height forced to 0.
        string savedPosition = (string)LocalStorage.Load<string>(LocalStorageType.MapUnitPosition, LocalCache.Gamer.GamerID + ":" + _controller.ZoneID);
        float angleY = 0f;
        if (!string.IsNullOrEmpty(savedPosition))
        {
            string[] values = savedPosition.Split(',');
            UnitBornPosition = new Vector3(float.Parse(values[0]), 0f, float.Parse(values[1]));
            angleY = values.Length <= 2 ? 0f : float.Parse(values[2]);
        }

        // Arriving from another zone overrides the saved position. A pending transport tag wins
        // and is cleared so it applies once; otherwise the first NPC of the previous zone with a
        // transport tag name is used.
        if (ZoneController.LastZoneID != ZoneController.Instance.ZoneID && ZoneController.LastZoneID != 0)
        {
            if (!string.IsNullOrEmpty(ZoneController.NextTransportPos))
            {
                MapPositionTag transportPoint = MapHelper.GetPosByTag(PointPositionList, ZoneController.NextTransportPos);
                UnitBornPosition = transportPoint.transform.position;
                ZoneController.NextTransportPos = string.Empty;
            }
            else
            {
                NPCSource transportNPC = SourceCache<NPCSource>.GetSourceList().Find(a => a.ZoneID == ZoneController.LastZoneID && !string.IsNullOrEmpty(a.TransportTagName));
                if (transportNPC != null)
                {
                    MapPositionTag npcPoint = MapHelper.GetPosByTag(PointPositionList, transportNPC.TransportTagName);
                    UnitBornPosition = npcPoint.transform.position;
                }
            }
            ZoneController.LastZoneID = ZoneController.Instance.ZoneID;
        }
        else if (ZoneController.LastZoneID == 0)
        {
            ZoneController.LastZoneID = ZoneController.Instance.ZoneID;
            UnitBornPosition = new Vector3(0.28f, 0.1f, 3.54f);
        }

        MapUnit lastUnit = null;
        if (mobIDList.Count > 0)
        {
            for (int i = 0, count = mobIDList.Count; i < count; i++)
            {
                int mobID = mobIDList[i];
                // Skipped zero IDs still advance i, so the index passed to CreateUnit counts them.
                if (mobID == 0)
                    continue;

                // Each call receives the unit created just before it, chaining the party in list
                // order.
                lastUnit = CreateUnit(mobID, i + 1, lastUnit, false);
                if (followerDic.ContainsKey(mobID))
                {
                    lastUnit.FollowerID = followerDic[mobID];
                }
                else
                {
                    lastUnit.FollowerID = 0;
                }

                // Only the unit that fills an empty FirstUnit gets the born position and saved
                // angle.
                if (FirstUnit == null)
                {
                    FirstUnit = lastUnit;
                    FirstUnit.myTransform.position = UnitBornPosition;
                    FirstUnit.myTransform.localEulerAngles = new Vector3(0f, angleY, 0f);
                }
            }
        }

        if (!LocalCache.GameFromFirstLoad)
        {
            // Extra units are added only outside a first load, and stop once UnitList holds five.
            int[] extraMobIDs = new int[] { 10, 18 };
            for (int i = 0, count = extraMobIDs.Length; i < count; i++)
            {
                if (UnitList.Count >= 5)
                    break;

                lastUnit = CreateUnit(extraMobIDs[i], i + 1, lastUnit, false);
                if (FirstUnit == null)
                {
                    FirstUnit = lastUnit;
                }
            }
        }

        if (FirstUnit != null)
        {
            // The camera follows the leader, which is flagged as first.
            this.CameraFollow.follow = FirstUnit.myTransform;
            FirstUnit.IsFirst = true;
            if (Transport != null)
            {
                // A leader within 1 unit of Transport is moved to a random point 2 units from it;
                // onUnitSphere also changes its height.
                if ((FirstUnit.myTransform.position - Transport.position).magnitude < 1f)
                {
                    FirstUnit.myTransform.position = Random.onUnitSphere * 2f + Transport.position;
                }
            }
        }
    }
    #endregion
}
