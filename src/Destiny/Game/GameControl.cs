/*
 * Drives the lifetime of one battle or town scene. Awake and InitData reset the shared battle
 * managers and pick a loading mode. Loading then either builds the scene at once in StartInit or
 * walks a numbered step chain in Execute; each step does its work and raises a target percentage
 * that SetLoadingProgress animates toward in steps of 5. Once step reaches -1, the same Execute
 * keeps running per-turn battle work, and the observer handlers keep multiplayer clients in step
 * with the server by scaling Time.timeScale from the gap between the server's sync turn and the
 * local turn. Leaving goes through ExitGame, which may send a FinishBattle request and waits for
 * LeaveBattle or a timeout before LoadExitScene picks the next scene from the battle type and the
 * return fields in BattleCache. OnDestroy tears down the shared containers and clears the static
 * Instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

using Destiny;
using Destiny.Framework;
using Destiny.Core;
using Destiny.Game;
using Destiny.Mijing;

namespace Destiny.Game
{
    /// <summary>
    /// A Unity component that also implements IExecutable. Unity callbacks (Awake, OnDestroy,
    /// coroutines) drive it, and InitData also registers it with its own CoreExecutor.
    /// </summary>
    public class GameControl : MonoBehaviour, IExecutable
    {
        /// <summary>
        /// Components are created by Unity rather than with new; the private constructor stops
        /// other code from calling new on this class.
        /// </summary>
        private GameControl()
        {
        }

        /// <summary>
        /// Gives read-only access to the executor fetched from this GameObject in Awake; it is null
        /// until Awake has run.
        /// </summary>
        public CoreExecutor CoreExecutor { get { return coreExecutor; } }

        /// <summary>
        /// Entry point for a freshly loaded scene. Order matters here: coreExecutor and Instance
        /// must be set before InitData, because InitData calls coreExecutor.Init and the loading
        /// steps reach back through GameControl.Instance, for example in InitReturnTown.
        /// </summary>
        void Awake()
        {
            // SyncCheckCallback speeds up or slows down Time.timeScale during multiplayer battles,
            // so each new scene starts again from normal speed.
            Time.timeScale = 1;
            if (SoundManager.Instance == null)
            {
                // The shared sound pool is created only when no SoundManager instance exists yet.
                // AfterLoading2 and ExitGame later use SoundManager.Instance directly.
                SoundManager.CreateSoundPool();
            }
            // The CoreExecutor must sit on the same GameObject as this component; every later use
            // of coreExecutor, starting with InitData, depends on this lookup.
            coreExecutor = GetComponent<CoreExecutor>();
            // Starts empty for each scene. SyncOperateCallback looks up other players'
            // OperationMob entries here by gamer ID and skips the SetTurn call when the key is
            // missing.
            DictOperationMob = new Dictionary<string, OperationMob>();
            Instance = this;
            SourceLoader.LoadSourcesSync(false);
            // Without a gamer ID the preload controller is initialised here, since CreateBattleUI
            // later takes the battle UI root from PreLoadControl.Instance.
            if (string.IsNullOrEmpty(LocalCache.Gamer.GamerID))
            {
                PreLoadControl.Instance.Init();
            }
            InitData();
        }

        void UpdateProgress(float currentPercent, int currentFinished, int totalToFinish)
        {
        }

        /// <summary>
        /// Callback for an update check. Only the NONEEDUPDATE result starts InitData; any other
        /// result leaves the scene uninitialised.
        /// </summary>
        void CheckUpdateResult(CheckResult result)
        {
            if (result == CheckResult.NONEEDUPDATE)
            {
                InitData();
            }
        }

        /// <summary>
        /// Set in Awake and cleared in OnDestroy. InitReturnTown and SyncOperateCallback go through
        /// this static rather than through this, so it must point at the live component while a
        /// battle is loaded.
        /// </summary>
        public static GameControl Instance;
        /// <summary>
        /// 死亡武器材质
        /// </summary>
        public Material GeneralDeadMaterial;

        public GameObject HUDStateTextPrefab;
        public GameObject HUDLabelTextPrefab;

        public RoleHeadUI[] RoleHeadUI;

        

        [HideInInspector]
        public MapControl MapControl;

        CoreExecutor coreExecutor;
        private CameraShake shake;
        [HideInInspector]
        public WantedControl WantedController;
        public Dictionary<string, OperationMob> DictOperationMob;
        public OperationMob OperationMobMono;
        CameraSkillControl cameraSkillControl;

        public void Pause()
        {
        }

        BattleFinishControl finishControl;

        public OtherPlayersControl OtherPlayers;
        public AnchorController heroAnchor;
        [HideInInspector]
        public CameraFollow cameraFollow;

        [HideInInspector]
        public GameState state = GameState.Story;

        /// <summary>
        /// Waypoints filled by FindPaths, sorted by ascending z and bracketed by two fixed end
        /// points.
        /// </summary>
        [HideInInspector]
        public Vector3[] vecPaths;

        /// <summary>
        /// Set when the server's BattleResult event arrives (LeaveBattle), or at once when no
        /// server reply is expected. ExitGameToBlack polls it, and SyncCheckCallback and
        /// OnCrossBattleNotInBattle stop acting once it is true.
        /// </summary>
        bool receiveExitMessage = false;

        BattleMessageControl battleMessageControl;

        public BattleSkillControl SkillControl;
        [HideInInspector]
        public BattleDestinyUseUI DestinyUseUI;

        public Transform GamerInfoContent;
        public Transform SystemButtonContent;

        /// <summary>
        /// Current state of the loading state machine in Execute. The switch chains the steps as 0,
        /// 4, 8, 9, 10, 11, 12, 20, 22, 18, 23, 21, then 13 to 17. -1 means the battle is running
        /// and -2 means ForceExitGame aborted loading. DoStartInit and LoadOnStep loop while it is
        /// not negative.
        /// </summary>
        int step = 0;

        /// <summary>
        /// Becomes true at the end of StartInit or of step 17; SetLoadingProgress stops moving the
        /// bar from then on.
        /// </summary>
        public bool LoadFinished;

        /// <summary>
        /// 进度条
        /// </summary>
        int curLoad;

        /// <summary>
        /// 目标进度
        /// </summary>
        int destLoad;

        /// <summary>
        /// 是否一步完成加载
        /// </summary>
        bool loadInOneStep;

        /// <summary>
        /// 当前预加载编号
        /// </summary>
        List<BattleEffect> listPreload;
        /// <summary>
        /// 预加载下标
        /// </summary>
        int nPreloadIndex = 0;
        /// <summary>
        /// Second cursor passed by ref to BattleManager.PreloadHeroAsset together with
        /// nPreloadIndex. Both are reset to 0 in InitData and again after step 18.
        /// </summary>
        int nPreloadHeroIndex = 0;
        /// <summary>
        /// 每次预加载的进度
        /// 前15%共分60次预加载，此处为1预加载进度
        /// </summary>
        float fDestStep = 0;
        /// <summary>
        /// 总预加载进度
        /// 前15%共分60次预加载，此处为1/4进度
        /// </summary>
        float fDestTotalStep = 0;

        //记录上次发送进度的时间，防止过于频繁
        float lastSendProgressTime = 0;

        /// <summary>
        /// True once the multiplayer PK loading screen has been dismissed, either by HidePKLoading
        /// or by the first SyncCheckCallback. After that, SendProgress, the PK bar in
        /// SetLoadingProgress and BattleSyncLoadingProgress stop updating, and
        /// OnCrossBattleNotInBattle starts reacting.
        /// </summary>
        bool pkStart;

        //触发故事对PK返回没有影响
        private void InitData()
        {
            // Without battle data there is nothing to build. The last scene is loaded again, and
            // none of the resets below happen.
            if (BattleCache.GetInstance().BattleInfo == null)
            {
                LoadManager.LoadSceneByName(LoadManager.LastScene);
                return;
            }

            // Rewinds the loading state machine so Execute starts again from case 0 and the
            // progress logic treats the scene as not yet loaded.
            this.step = 0;

            LoadFinished = false;

            this.state = GameState.Story;

            // Load reads coreExecutor.SyncTurn to choose its loading mode, so SetCoreSyncTurn has
            // to run after the executor's Init and before Load.
            coreExecutor.Init();

            SetCoreSyncTurn();

            // Shared static and singleton containers may still hold units, rules and story state
            // from an earlier battle. They are emptied before the new battle's managers are
            // initialised.
            BattleAttributeChangeManager.Clear();
            BattleFacade.GetInstance().Clear();
            UnitContainer.Instance.Clear();

            StoryManager.Instance.Clear();
            BattleRuleManager.Instance.Clear();

            BattleModifierManager.Init();
            DestinyAbilityEnhanceManager.Init();
            AbilityEnhanceManager.Init();
            AbilityAIManager.Init();

            BattleCache.GetInstance().init();

            // Binding is paired with the Unbind in OnDestroy and connects the [Observer]-tagged
            // handlers of this instance to the notifier's game events.
            ClientNotifier.GetInstance().Bind<GameControl>(this);
            // Registering with the executor lets it call Execute. Execute advances the loading
            // steps when no coroutine drives them (the GuildPoint and default branches of Load),
            // and it runs the per-turn battle work once step is -1.
            coreExecutor.AddExecutable(this);
            
            // Step 18 fills this list with the battle effects to preload, and step 23 drains it
            // one entry per call. The cursors and the per-effect progress share are reset for the
            // new load.
            listPreload = new List<BattleEffect>();

            nPreloadIndex = 0;
            nPreloadHeroIndex = 0;
            fDestStep = 0;
            Load();
        }

        /// <summary>
        /// Chooses how loading is driven. The first three branches start building right away,
        /// either all at once via StartInit or through a coroutine stepping Execute. The GuildPoint
        /// and default branches only show their loading screen and set the first target of 10,
        /// leaving Execute to the core executor's calls.
        /// </summary>
        void Load()
        {
            List<int> cgCampaign = new List<int>();

            // For a campaign listed in cgCampaign, the whole scene is built synchronously by
            // StartInit and the ready message is sent straight away, with no stepped progress bar.
            if (cgCampaign.Contains(BattleCache.GetInstance().BattleInfo.Var.CampaignID))
            {
                //动画stop 出来慢，卡顿，因为这个战斗不是现实战斗
                loadInOneStep = true;
                StartInit();
                //发送准备消息
                SyncReady();
            }
            else if (LocalCache.BattleMode == BattleModeEnum.Multiple)
            {
                //动画stop 出来慢，卡顿
                loadInOneStep = true;
                // Multiplayer PK: the PK loading screen is shown and both sides' panels are filled
                // from the battle groups. DoStartInit then steps Execute on a timer, while
                // SetLoadingProgress feeds the local bar and SendProgress reports each target to
                // the server.
                LoadManager.PKRoot.PlayInNoLoad();
                InitPKLoad();

                StartCoroutine(DoStartInit());
            }
            else if (coreExecutor.SyncTurn == 0)
            {
                //动画stop 出来慢，卡顿， 因为故事片段还需要播放
                loadInOneStep = true;
                // Reached when SetCoreSyncTurn chose 0 outside Multiple mode, which in
                // SetCoreSyncTurn is a recorded PVP battle. Loading runs on the DoStartInit
                // coroutine behind the normal loading screen.
                LoadManager.LoadRoot.PlayInNoLoad();
                StartCoroutine(DoStartInit());
            }
            else if (BattleCache.GetInstance().BattleInfo.Type == BattleType.GuildPoint)
            {
                // GuildPoint battles use their own loading screen. With curLoad 0 and destLoad 10,
                // the first two Execute calls only move the bar (0 to 5, then 5 to 10), and step 0
                // runs on the third call.
                loadInOneStep = false;
                LoadManager.LoadGuildPointRoot.PlayInNoLoad();

                curLoad = 0;
                destLoad = 10;
            }
            else
            {
                loadInOneStep = false;
                LoadManager.LoadRoot.PlayInNoLoad();
                curLoad = 0;
                destLoad = 10;
            }

            // Runs after whichever branch was taken, so a cached Mijing prefab does not stay
            // visible over the battle scene.
            HideOrDestroyMijingPrefab();
        }

        /// <summary>
        /// When the player is leaving the Mijing, the prefab is destroyed and the cached reference
        /// is cleared. Otherwise it is only deactivated and stays in MijingCache. Nothing happens
        /// when no prefab is cached.
        /// </summary>
        private static void HideOrDestroyMijingPrefab()
        {
            if (MijingCache.Instance.MijingPrefab != null)
            {
                if (MijingCache.Instance.Leaving)
                {
                    Destroy(MijingCache.Instance.MijingPrefab);
                    MijingCache.Instance.MijingPrefab = null;
                }
                else
                {
                    MijingCache.Instance.MijingPrefab.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Sets the executor's sync turn. The default is 999999, while multiplayer battles and
        /// recorded PVP replays start at 0. In Multiple mode, SyncCheckCallback later replaces this
        /// with the turn from each server sync event. SetCoreSyncTurnWhenLoaded sets recorded PVP
        /// back to 999999 once loading ends.
        /// </summary>
        void SetCoreSyncTurn()
        {
            coreExecutor.SyncTurn = 999999;

            if (LocalCache.BattleMode == BattleModeEnum.Multiple)
            {
                coreExecutor.SyncTurn = 0;
            }
            else if (LocalCache.BattleMode == BattleModeEnum.Record)
            {
                if (BattleCache.GetInstance().IsPVP)
                {
                    coreExecutor.SyncTurn = 0;
                }
            }
        }

        IEnumerator DoStartInit()
        {
            // This runs one loading step about every 1/30 of a second, so the loading screen stays
            // responsive. The loop ends when step 17 sets step to -1 or a forced exit sets -2.
            while (step >= 0)
            {
                Execute(0);
                yield return new WaitForSeconds(TurnManager.TIME_PERTURN);
            }
        }

        /// <summary>
        /// SyncCheckCallback calls this so that a multiplayer client still loading when the
        /// server's sync check arrives finishes at once. The bar's 5-point increments in
        /// SetLoadingProgress also count as Execute calls here, so the loop spins through them
        /// before each remaining step.
        /// </summary>
        public void LoadOnStep()
        {
            // This runs every remaining loading step in the same frame. It stops when the step
            // chain reaches -1 or a forced exit sets a negative step.
            while (step >= 0)
            {
                Execute(0);
            }
        }

        //双方PVP准备工作，上方正方，下方反方
        void InitPKLoad()
        {
            // The local gamer's group goes to the bottom panel. Every other group in GroupList is
            // passed to InitTop, so in a two-group PK each side appears once.
            for (int i = 0; i < BattleCache.GetInstance().BattleInfo.GroupList.Count; i++)
            {
                if (BattleCache.GetInstance().BattleInfo.GroupList[i].GamerID == LocalCache.Gamer.GamerID)
                {
                    LoadManager.PKRoot.PKCtx.InitBottom(BattleCache.GetInstance().BattleInfo.GroupList[i]);
                }
                else
                {
                    LoadManager.PKRoot.PKCtx.InitTop(BattleCache.GetInstance().BattleInfo.GroupList[i]);
                }
            }
        }

        /// <summary>
        /// 加载场景上的一些物件
        /// </summary>
        void StartInit()
        {
            // Does in one call what Execute spreads over steps 0 to 17; Load uses it for cg
            // campaigns. Unlike the step chain, it creates the operation anchor, skill control and
            // destiny UI without a Local-mode check. It adds the town controllers right here
            // instead of in AfterLoading1, preloads general assets and battle units as well, and
            // sets step to -1 itself.
            BattleManager.InitBattleDataByType();

            #region 战斗结束控制

            MapControl = this.gameObject.AddComponent<MapControl>();

            shake = this.gameObject.AddComponent<CameraShake>();

            //战斗结束控制
            finishControl = this.gameObject.AddComponent<BattleFinishControl>();
            // The finish controller is created disabled and is switched on only by BattleFinish.
            finishControl.enabled = false;
            #endregion

            // Town controllers for BattleMode 1: other players, the TownAMBControl child and the
            // wanted controller. On the step path, AfterLoading1 adds these instead.
            if (BattleCache.GetInstance().BattleMode == 1)
            {
                OtherPlayers = this.gameObject.AddComponent<OtherPlayersControl>();

                this.gameObject.AddChild<TownAMBControl>();

				WantedController = this.gameObject.AddComponent<WantedControl>();
            }
            battleMessageControl = BattleMessageControl.GetInstance();

            #region 操作对象Mop
            GameObject p = AssetBundleLoader.getInstance().CreateGameObject("Battle/Common/InitPrefab/OperationUnitAnchor",0,0,0);
            p.name = "OperationUnitAnchor";
            OperationMobMono = this.gameObject.AddComponent<OperationMob>();
            OperationMobMono.OperationAnchor = p.transform;
            #endregion

            #region 技能主控脚本SkillControl

            SkillControl = this.gameObject.AddComponent<BattleSkillControl>();

            #endregion

            #region 技能使用UI
            DestinyUseUI = this.gameObject.AddComponent<BattleDestinyUseUI>();
            #endregion

            #region 场景容器和路点
            GameObject battleSpawn = AssetBundleLoader.getInstance().CreateGameObject("Battle/Common/InitPrefab/BattleSpawn",0,0,0);
            battleSpawn.name = "BattleSpawn";
            GameObject battleSpawnParent = AssetBundleLoader.getInstance().CreateGameObject("Battle/Common/InitPrefab/BattleSpawnParent", 0,0,0);
            battleSpawnParent.name = "BattleSpawnParent";
            #endregion

            #region 英雄驿站
            GameObject ha = AssetBundleLoader.getInstance().CreateGameObject("Battle/Common/InitPrefab/HeroAnchor",0,0,0);
            ha.name = "HeroAnchor";
            heroAnchor = ha.GetComponent<AnchorController>();
            // Registered with the executor in the same way as this component, the camera follow
            // and the record manager; OnDestroy's RemoveExecutableAll drops them all.
            coreExecutor.AddExecutable(heroAnchor);
            #endregion
            #region 墙壁容器
            GameObject Wall = AssetBundleLoader.getInstance().CreateGameObject("Battle/Common/InitPrefab/Wall", 0, 0, 0);
            Wall.name = "Wall";
            #endregion
            #region 地板
            GameObject plane = AssetBundleLoader.getInstance().CreateGameObject("Battle/Common/InitPrefab/Plane", 122.56f, 0, 50);
            plane.name = "Plane";
            plane.transform.localEulerAngles = new Vector3(90, 0, 0);
            #endregion
            #region 定位器
            GameObject navPos = AssetBundleLoader.getInstance().CreateGameObject("Battle/Common/InitPrefab/Position", 0, 0, 0);
            navPos.name = "Position";
            #endregion

            //创建战斗UI

            CreateBattleUI();
            #region 战斗录像

            BattleRecordManager.Instance.init();
            #endregion
            #region 摄像机
            GameObject cameraO = AssetBundleLoader.getInstance().CreateGameObject("Battle/Common/InitPrefab/Main Camera_p");
            cameraO.name = "Main Camera_p";
            cameraO.transform.position = new Vector3(0, 47.4f, -46);
            cameraO.transform.eulerAngles = new Vector3(46, 0, 0);
            cameraFollow = cameraO.GetComponent<CameraFollow>();
            //脚本初始化
            coreExecutor.AddExecutable(cameraFollow);
            #endregion

            BattleManager.ClearLastBattle();
            BattleManager.InitBeforeBattleMap();

            #region 预先加载
            BattleManager.PreloadGeneralAsset();
            BattleManager.PreloadUIAsset();
            // PreloadBattleUnit is called with increasing indices until it returns true.
            // PreloadHeroAsset then advances its own ref cursors until it returns true. The
            // collected effects are preloaded in one go and the list is released, whereas the step
            // path spreads that work over step 23.
            while (!BattleManager.PreloadBattleUnit(listPreload, nPreloadIndex))
            {
                nPreloadIndex++;
            }
            while (!BattleManager.PreloadHeroAsset(listPreload, ref nPreloadIndex, ref nPreloadHeroIndex)) { }
            BattleManager.PreLoadBattleEffectList(listPreload);
            listPreload.Clear();
            listPreload = null;
            #endregion

            BattleManager.LoadBattle();
            BattleManager.UIInit();
            BattleManager.InitBattleUnit();
            BattleManager.StatisticAndPos();

            InitReturnTown();

            BattleManager.InitStory();

            BattleManager.ApplyAbility();

            if (LocalCache.BattleMode == BattleModeEnum.Local)
            {
                //录像系统开关
                BattleRecordManager.Instance.RecordSeed();
            }

            BattleCache.GetInstance().battleResult.BattleID = LocalCache.BattleUniqueID;
            cameraSkillControl = Camera.main.GetComponent<CameraSkillControl>();
            coreExecutor.AddExecutable(BattleRecordManager.Instance);

            gameObject.AddComponent<OperationListener>();

            // Reaches the same end state as step 17 of Execute, so DoStartInit and LoadOnStep see
            // a finished load and later Execute calls go straight to the running-battle case.
            step = -1;
            LoadFinished = true;
            battleMessageControl.LoadingFinish();
        }

        /// <summary>
        /// camera 拉到主角位置
        /// </summary>
        public void CameraMoveToHero()
        {
            cameraFollow.OutMove();
        }

        /// <summary>
        /// 设定camera到屏幕大小
        /// </summary>
        /// <param name="screen"></param>
        public void CameraSetToScreen(float screen)
        {
            cameraFollow.SetToScreen(screen);
        }
        /// <summary>
        /// Tears down the battle scene's shared state. The town-return fields are kept only when
        /// the next scene's name contains Battle or equals the void scene. Leaving for anything
        /// else, or with no scene name recorded, clears the town data so the next battle does not
        /// return into it.
        /// </summary>
        void OnDestroy()
        {
            if (string.IsNullOrEmpty(LoadManager.LoadSceneName) ||
                (LoadManager.LoadSceneName.IndexOf("Battle") < 0 && LoadManager.LoadSceneName != SceneType.VoidScene.ToString()))
            {
                BattleCache.GetInstance().LastTownID = 0;
                BattleCache.GetInstance().ReturnTown = false;
                BattleCache.GetInstance().TownInfo = null;
                BattleCache.GetInstance().RecordTownData_BattleTalkMode = null;
                BattleCache.GetInstance().RecordTownData_NpcID = 0;
                BattleCache.GetInstance().RecordTownData_ItemInterfacePhaseID = -1;
            }

            // Restores normal speed in case SyncCheckCallback left the game sped up or slowed
            // down.
            Time.timeScale = 1;

            DestinyManager.Dispose();

            // The executables registered during loading are dropped before the containers and
            // factories they use are disposed.
            coreExecutor.RemoveExecutableAll();
            UIContainer.Instance.Dispose();
            MapFactory.Dispose();
            DialogueFactory.OnDispose();
            UnitContainer.Instance.Clear();
            BattleFacade.GetInstance().Clear();
            BattleCache.GetInstance().Clear();

            // Clears the static so nothing reaches a destroyed component through it, then removes
            // the notifier binding made in InitData.
            Instance = null;
            ClientNotifier.GetInstance().Unbind<GameControl>(this);
        }

        /// <summary>
        /// 创建战斗所需要的UI
        /// </summary>
        void CreateBattleUI()
        {
            // Fetches the battle UI root from PreLoadControl, which Awake initialises when no
            // gamer ID exists, and places it at (0, -40, 0).
            GameObject battleroot = PreLoadControl.Instance.GetUI("Battle/Common/InitPrefab/BattleUIRoot", new Vector3());
            battleroot.transform.position = new Vector3(0, -40f, 0);
            battleroot.name = "BattleUIRoot";
        }

        /// <summary>
        /// 初始化要返回的城镇中的位置
        /// </summary>
        public void InitReturnTown()
        {
            // Only the first hero controller in the list is moved, and only when
            // BattleCache.ReturnTown was set before an enter-town request. Its saved town position
            // is clamped into the map boundary, and the hero anchor and camera are moved to the
            // same spot so they start with the hero.
            List<BaseController> list = UnitContainer.Instance.GetControllerFromCategory(FacadeCategoryEnum.Hero, false, false, false, false);

            int count = list.Count;
            MobController mc;
            for (int i = 0; i < count; i++)
            {
                mc = list[i] as MobController;
                if (i == 0)
                {
                    if (BattleCache.GetInstance().ReturnTown)
                    {
                        TransformData data = UnitContainer.Instance.GetPosition(BattleCache.GetInstance().LastTownPos, -1);
                        Vector3 vec3 = data.Position;
                        vec3 = UnitContainer.Instance.GetInBoundary(vec3);
                        mc.transform.position = vec3;
                        mc.transform.eulerAngles = data.EulerAngles;

                        UnitContainer.Instance.AncorPosition = vec3;

                        GameControl.Instance.heroAnchor.transform.position = UnitContainer.Instance.AncorPosition;

                        GameControl.Instance.CameraMoveToHero();
                    }
                }
            }
        }

        /// <summary>
        /// Builds the ordered waypoint list. Each MapPath-tagged object adds its position. With
        /// none in the scene, 35 evenly spaced points are generated at z = -10.24 + i × 5.131, from
        /// -10.24 for i = 0 to about 164.21 for i = 34. Points at z -23.25 and 300 are added in
        /// both cases, so vecPaths holds count + 2 entries.
        /// </summary>
        public void FindPaths()
        {
            vecPaths = null;
            GameObject[] all = GameObject.FindGameObjectsWithTag("MapPath");

            bool hasMapPath = true;
            int count = all.Length;
            if (count == 0)
            {
                count = 35;
                hasMapPath = false;
            }

            List<Vector3> vecPathsList = new List<Vector3>();
            vecPathsList.Add(new Vector3(0, 0, -23.25f));
            for (int i = 0; i < count; i++)
            {
                if (hasMapPath)
                {
                    vecPathsList.Add(all[i].transform.position);
                }
                else
                {
                    vecPathsList.Add(new Vector3(0, 0, -10.24f + i * 5.131f));
                }
            }
            //最大区域为300米，应该不会有这么大的地图。
            vecPathsList.Add(new Vector3(0, 0, 300));
            // FindGameObjectsWithTag does not return objects ordered by position, so this sort by
            // z alone is what puts the path in order; equal z values keep whatever order List.Sort
            // leaves them in.
            vecPathsList.Sort((a, b) => { return a.z > b.z ? 1 : (a.z < b.z ? -1 : 0); });
            vecPaths = vecPathsList.ToArray();
        }

        /// <summary>
        /// 大地图转战斗黑幕
        /// </summary>
        /// <param name="isWhite"></param>
        public void BlackScreen(int speed = 20, bool isWhite = false)
        {
            // Fades to black, or to white when isWhite is set. A CameraFadeOut with the same speed
            // is added to the main camera, the UI camera and, when it exists and is active, the
            // NGUI camera. BattleCache.BlackScreen stays set until WhiteScreen clears it.
            BattleCache.GetInstance().BlackScreen = true;
            //隐藏对话界面
            UIContainer.Instance.StoryHide.HideImmediately();
                CameraFadeOut camera3D = Camera.main.gameObject.AddComponent<CameraFadeOut>();
                camera3D.speed = speed;
                camera3D.SetWhite(isWhite);
                //这个是为了一个渲染在最前面的摄像机， 或者不是主摄像机
                CameraFadeOut cameraUI = UIContainer.Instance.uiCamera.gameObject.AddComponent<CameraFadeOut>();
                cameraUI.SetUI();
                cameraUI.SetLayer(Layer.UI);
                cameraUI.speed = speed;
                cameraUI.SetWhite(isWhite);
                // The NGUI camera is optional; a missing or inactive one gets no fade component.
                if (UIContainer.Instance.nguiCamera != null && UIContainer.Instance.nguiCamera.gameObject.activeSelf)
                {
                    CameraFadeOut cameraNGUI = UIContainer.Instance.nguiCamera.gameObject.AddComponent<CameraFadeOut>();
                    cameraNGUI.SetUI();
                    cameraNGUI.SetLayer(Layer.NGUI);
                    cameraNGUI.speed = speed;
                    cameraNGUI.SetWhite(isWhite);
                }  
        }

        /// <summary>
        /// 战斗转大地图
        /// </summary>
        /// <param name="isWhite"></param>
        public void WhiteScreen(int speed = 20, bool isWhite = false)
        {
                // Undoes BlackScreen. Fade-in components are added to the same cameras,
                // RemoveBlack destroys the fade-out components BlackScreen left behind, and the
                // black-screen flag and dialogue skipping are cleared.
                CameraFadeIn camera3D = Camera.main.gameObject.AddComponent<CameraFadeIn>();
                camera3D.speed = speed;
                camera3D.SetWhite(isWhite);

                //这个是为了一个渲染在最前面的摄像机， 或者不是主摄像机
                CameraFadeIn cameraUI = UIContainer.Instance.uiCamera.gameObject.AddComponent<CameraFadeIn>();
                cameraUI.SetWhite(isWhite);
                cameraUI.SetUI();
                cameraUI.SetLayer(Layer.UI);
                cameraUI.speed = speed;
                if (UIContainer.Instance.nguiCamera != null && UIContainer.Instance.nguiCamera.gameObject.activeSelf)
                {
                    CameraFadeIn cameraNGUI = UIContainer.Instance.nguiCamera.gameObject.AddComponent<CameraFadeIn>();
                    cameraNGUI.SetWhite(isWhite);
                    cameraNGUI.SetUI();
                    cameraNGUI.SetLayer(Layer.NGUI);
                    cameraNGUI.speed = speed;
                }
                RemoveBlack();
            BattleCache.GetInstance().BlackScreen = false;

            UIContainer.Instance.DialogueContinue.Skipping = false;
        }

        /// <summary>
        /// Each camera's CameraFadeOut is looked up and destroyed if present; a camera without one
        /// is skipped. The NGUI camera is checked for null first because it may not exist.
        /// </summary>
        private void RemoveBlack()
        {
            CameraFadeOut cameraOutAD = Camera.main.gameObject.GetComponent<CameraFadeOut>();
            if (cameraOutAD != null)
                Destroy(cameraOutAD);
            CameraFadeOut cameraOutUI = UIContainer.Instance.uiCamera.GetComponent<CameraFadeOut>();
            if (cameraOutUI != null)
                Destroy(cameraOutUI);
            if (UIContainer.Instance.nguiCamera != null)
            {
                CameraFadeOut cameraOutNGUI = UIContainer.Instance.nguiCamera.GetComponent<CameraFadeOut>();
                if (cameraOutNGUI != null)
                    Destroy(cameraOutNGUI);
            }
        }

        /// <summary>
        /// 游戏暂停
        /// </summary>
        public void GamePause()
        {
            this.coreExecutor.Pause();
        }

        /// <summary>
        /// 游戏恢复
        /// </summary>
        public void GameResume()
        {
            this.coreExecutor.Resume();
        }

        /// <summary>
        /// 游戏是否暂停
        /// </summary>
        /// <returns></returns>
        public bool GameIsPausing()
        {
            return this.coreExecutor.IsPausing();
        }

        /// <summary>
        /// 显示技能摄像机
        /// </summary>
        public void CameraShowSkill()
        {
            cameraSkillControl.ShowSkillCamera();
        }

        /// <summary>
        /// 隐藏技能摄像机
        /// </summary>
        public void CameraHideSkill()
        {
            cameraSkillControl.Hide();
        }

        /// <summary>
        /// 镜头shake
        /// </summary>
        /// <param name="duration"></param>
        /// <param name="state"></param>
        public void CameraShake(float duration = 0,int state = 0,float shakeDistance = 0.2f, int times = 5)
        {
            // StartInit adds the shake component, but the step-based loading path does not, so it
            // is created on first use here. The 0.5, 50 and false arguments are the same on every
            // call.
            if (shake == null)
            {
                shake = this.gameObject.AddComponent<CameraShake>();
            }

            shake.Shake(duration, state, shakeDistance, 0.5f, 50f, times, false);
        }

        public bool IsShaking()
        {
            // IsShaking, StopShake and SetCameraOriginal treat a missing shake component as
            // nothing to do rather than creating one.
            if (shake == null)
            {
                return false;
            }
            return shake.IsShaking();
        }

        public void StopShake()
        {
            if (shake == null)
            {
                return;
            }
            shake.StopShake();
        }

        /// <summary>
        /// 战斗结束控制
        /// </summary>
        public void BattleFinish(bool isWin)
        {
            // Like the shake component, the finish controller is created only in StartInit, so on
            // the step path it is made here. It is enabled before the win or lose handler runs.
            if (finishControl == null)
            {
                finishControl = this.gameObject.AddComponent<BattleFinishControl>();
            }
            finishControl.enabled = true;
            if (isWin)
            {
                finishControl.BattleFinishWin();
            }
            else
            {
                finishControl.BattleFinishLose();
            }
        }

        /// <summary>
        /// 设置Camera顶上原始点坐标
        /// </summary>
        /// <param name="pos"></param>
        public void SetCameraOriginal(Vector3 pos)
        {
            if (shake == null)
            {
                return;
            }
            shake.originalposition = pos;
        }

        /// <summary>
        /// 强制退出游戏
        /// </summary>
        public void ForceExitGame()
        {
            // Abort path used when step 21 cannot load the battle. The loading screens are torn
            // down and the exit scene is chosen as for a normal exit. Step is then set to -2, so
            // DoStartInit and LoadOnStep stop looping.
            battleMessageControl.LoadingFinish();
            LoadManager.DestroyLoading();
            LoadingRoot.Destroy();

            LoadManager.WindowRoot = null;
            LoadExitScene();
            step = -2;
        }

        /// <summary>
        /// 退出游戏
        /// </summary>
        public void ExitGame()
        {
            // Returns at once when BattleCache forbids leaving. Otherwise it restores the gamer ID
            // swapped in for a replay, finishes a pending NPC story on a win, and records the
            // battle ID in Local mode. It then unloads the battle sound sheets and starts
            // ExitGameToBlack, which decides whether a result request is sent.
            if (BattleCache.GetInstance().CanLeaveTown == false)
            {
                return;
            }

            // In Record mode the local gamer ID may have been replaced by the replayed player's;
            // CacheGamerID holds the value to put back.
            if (LocalCache.BattleMode == BattleModeEnum.Record && !string.IsNullOrEmpty(BattleCache.GetInstance().CacheGamerID))
            {
                LocalCache.Gamer.GamerID = BattleCache.GetInstance().CacheGamerID;
            }

            // A won battle that came from an NPC completes that NPC's story talk. When a phase ID
            // above -1 is recorded, the phase is saved too. answer is a required ref argument
            // whose result is not read here.
            if (BattleCache.GetInstance().RecordTownData_NpcID > 0 && BattleCache.GetInstance().battleResult.HasWin == true)
            {
                string answer = string.Empty;
                BattleQuestHelper.StoryFinish(BattleCache.GetInstance().RecordTownData_BattleTalkMode, null,
                    BattleCache.GetInstance().RecordTownData_NpcID, ref answer);
                if (BattleCache.GetInstance().RecordTownData_ItemInterfacePhaseID > -1)
                {
                    BattleQuestHelper.SavePhase(ref BattleCache.GetInstance().RecordTownData_ItemInterfacePhaseID,
                                                    BattleCache.GetInstance().RecordTownData_NpcID);
                }
            }

            // LastBattleID is recorded in Local mode only; ExitWithoutRequest and BattleAgain do
            // the same.
            if (BattleCache.GetInstance().BattleMode == (int)BattleModeEnum.Local)
            {
                BattleCache.GetInstance().LastBattleID = BattleCache.GetInstance().CurrentBattleID;
            }

            // The voice and battle sheets are removed only when a next scene name is set.
            if (!string.IsNullOrEmpty(LoadManager.LoadSceneName))
            {
                SoundManager.Instance.RemoveVoiceSheet();
                SoundManager.Instance.RemoveBattleSheet();
            }

            StartCoroutine(ExitGameToBlack());
        }

        //不发送请求，直接退出，战斗中血量因为是控制mob.Hp字段增减，无法通过发送来使服务器校验。
        public void ExitWithoutRequest()
        {
            // Skips both the result request and the wait in ExitGameToBlack, and goes straight to
            // scene selection.
            if (BattleCache.GetInstance().BattleMode == (int)BattleModeEnum.Local)
            {
                BattleCache.GetInstance().LastBattleID = BattleCache.GetInstance().CurrentBattleID;
            }

            LoadExitScene();
        }

        /// <summary>
        /// Decides whether the server must be told the result, then waits on receiveExitMessage
        /// before loading the exit scene. Replays, multiplayer battles, results already sent, town
        /// visits and Mijing fights whose room event carries the score set the flag at once. Every
        /// other case calls ExitGameRequest and waits for LeaveBattle.
        /// </summary>
        IEnumerator ExitGameToBlack()
        {
            waitExitTime = 0f;
            receiveExitMessage = false;
            //"Record" 录像模式不退出
            //Multiple多人PK，退出接受到战斗结果消息再退出
            if (LocalCache.BattleMode == BattleModeEnum.Record || LocalCache.BattleMode == BattleModeEnum.Multiple
                    || BattleCache.GetInstance().HasSendBattleResult == true)
            {
                receiveExitMessage = true;
            }
            else if (BattleCache.GetInstance().BattleInfo.Type == BattleType.Town)
            {
                receiveExitMessage = true;
                //Town 退出不发送退出消息
            }

            else if (BattleCache.GetInstance().BattleInfo.Type == BattleType.MiJingBattle)
            {
                string monsterTag = BattleCache.GetInstance().BattleInfo.Var.MiJingMonsterTag;
                int roomID = BattleCache.GetInstance().BattleInfo.Var.MiJingRoomID;
                var roomSource = SourceCache<MiJingRoomSource>.GetSource(roomID);
                var evt = roomSource != null ? roomSource.EventList.Find(e => { return e.Tag == monsterTag; }) : null;
                // The flag at ListData index 6 is read from the room event whose tag matches this
                // battle's monster tag. A missing room or event counts as false and leads to the
                // request branch.
                bool inheritScore = evt != null && evt.ListData.GetBool(6);
                if (inheritScore)
                {
                    receiveExitMessage = true;
                }
                else
                {
                    //撤退-判断是不是boss
                    ExitGameRequest();
                }
            }
            //其他的是退出 Request
            else
            {
                ExitGameRequest();
            }
            // Polls every 0.2 seconds of scaled time. Without a reply, waitExitTime reaches 3
            // after about 15 polls, roughly three seconds, and the exit proceeds anyway, but only
            // when LocalCache.Gamer.HasCreated is true. Otherwise the loop keeps waiting for
            // LeaveBattle.
            while (true)
            {
                //防止收不到GameServer的响应信息，等个3秒
                if (receiveExitMessage)
                {
                    LoadExitScene();
                    break;
                }
                waitExitTime += 0.2f;
                //3秒还没收到，直接退出
                if (waitExitTime >= 3 && LocalCache.Gamer.HasCreated)
                {
                    receiveExitMessage = true;
                }
                yield return new WaitForSeconds(0.2f);
            }

            // After the exit scene has been requested, the UI camera is hidden and the main camera
            // fades out at speed 25 while the scene changes.
            if (UIContainer.Instance.uiCamera != null)
            {
                UIContainer.Instance.uiCamera.gameObject.SetActive(false);
            }

            if (Camera.main != null)
            {
                CameraFadeOut fadeout = Camera.main.gameObject.AddComponent<CameraFadeOut>();
                fadeout.speed = 25;
            }
        }

        /// <summary>
        /// 发送返回城镇协议。
        /// </summary>
        void BackToTown()
        {
            // Marks the return so InitReturnTown in the town scene places the hero at the saved
            // position. It asks the server to enter the last town, then clears LastTownID so a
            // later exit does not go back again.
            BattleCache.GetInstance().ReturnTown = true;
            this.battleMessageControl.SendEnterTown(BattleCache.GetInstance().LastTownID);
            BattleCache.GetInstance().LastTownID = 0;
        }

        bool OpenWindowInTown()
        {
            // A town return applies only when a last town is recorded and the battle is not itself
            // a Town, MiJingBattle or VoidTest battle. In that case BackToTown is sent instead of
            // opening the window.
            if (BattleCache.GetInstance().LastTownID != 0 && 
                BattleCache.GetInstance().BattleInfo.Type != BattleType.Town && 
                BattleCache.GetInstance().BattleInfo.Type != BattleType.MiJingBattle &&
                BattleCache.GetInstance().BattleInfo.Type != BattleType.VoidTest)
            {
                BackToTown();
                return true;
            }
            return false;
        }

        bool GoToWindow()
        {
            // Handles exits that should reopen a given window; -1 means none was requested. For
            // Pet, Copy, MoJingManager and Hero requests, the town return wins when
            // OpenWindowInTown applies. Otherwise the request is cleared, the window is queued in
            // WindowManager and the previous scene is reloaded, with VoidTest using its own stored
            // scene name. Every value other than -1, listed or not, returns true, so LoadExitScene
            // returns without further routing.
            if (BattleCache.GetInstance().ReturnWindowType == -1)
            {
                return false;
            }
            switch (BattleCache.GetInstance().ReturnWindowType)
            {
                // The smithy request opens the Smithy tower room with argument 2 and loads the
                // Tower scene.
                case (int)WindowType.ToSmithy:
                    TowerManager.OpenRoom(TowerRoomType.Smithy, 2);
                    LoadManager.LoadScene(SceneType.Tower);
                    BattleCache.GetInstance().ReturnWindowType = -1;
                    return true;
                case (int)WindowType.Pet:
                    // When OpenWindowInTown sends the player back to town, ReturnWindowType keeps
                    // its value; only the reload branch resets it to -1.
                    if (OpenWindowInTown() == false)
                    {
                        BattleCache.GetInstance().ReturnWindowType = -1;
                        WindowManager.WillOpenWindow = WindowType.Pet;
                        if (BattleCache.GetInstance().BattleInfo.Type == BattleType.VoidTest)
                        {
                            LoadManager.LoadSceneByName(VoidTestCache.Instance.lastSceneName, WindowType.Pet);
                        }
                        else
                        {
                            LoadManager.LoadSceneByName(LoadManager.LastScene, WindowType.Pet);
                        }
                    }
                    return true;
                case (int)WindowType.CopyList:
                case (int)WindowType.ToCopy:
                    if (OpenWindowInTown() == false)
                    {
                        BattleCache.GetInstance().ReturnWindowType = -1;
                        WindowManager.WillOpenWindow = WindowType.Copy;
                        if (BattleCache.GetInstance().BattleInfo.Type == BattleType.VoidTest)
                        {
                            LoadManager.LoadSceneByName(VoidTestCache.Instance.lastSceneName, WindowType.Copy);
                        }
                        else
                        {
                            LoadManager.LoadSceneByName(LoadManager.LastScene, WindowType.Copy);
                        }
                    }
                    return true;
                case (int)WindowType.ToMoJingManager:
                    if (OpenWindowInTown() == false)
                    {
                        BattleCache.GetInstance().ReturnWindowType = -1;
                        WindowManager.WillOpenWindow = WindowType.MoJingManager;
                        if (BattleCache.GetInstance().BattleInfo.Type == BattleType.VoidTest)
                        {
                            LoadManager.LoadSceneByName(VoidTestCache.Instance.lastSceneName, WindowType.MoJingManager);
                        }
                        else
                        {
                            LoadManager.LoadSceneByName(LoadManager.LastScene, WindowType.MoJingManager);
                        }
                    }
                    return true;
                case (int)WindowType.Hero:
                case (int)WindowType.CopyTreasure:
                    if (OpenWindowInTown() == false)
                    {
                        BattleCache.GetInstance().ReturnWindowType = -1;
                        WindowManager.WillOpenWindow = WindowType.Hero;
                        if (BattleCache.GetInstance().BattleInfo.Type == BattleType.VoidTest)
                        {
                            LoadManager.LoadSceneByName(VoidTestCache.Instance.lastSceneName, WindowType.Hero);
                        }
                        else
                        {
                            LoadManager.LoadSceneByName(LoadManager.LastScene, WindowType.Hero);
                        }
                    }
                    return true;
                default:
                    return true;
            }
        }

        /// <summary>
        /// 录像模式退出直接跳回Town
        /// </summary>
        bool ReturnWhenRecord()
        {
            // Replays route by themselves. A recorded town is returned to first. Otherwise the
            // scene comes from ReplayPreScene, which is cleared as soon as it is read. A pre-scene
            // of Battle, or an empty one with a last scene of Battle, goes to the Tower scene.
            // Arena replays reopen the Arena window.
            if (LocalCache.BattleMode == BattleModeEnum.Record)
            {
                string prescene = BattleCache.GetInstance().ReplayPreScene;
                BattleCache.GetInstance().ReplayPreScene = string.Empty;
                if (BattleCache.GetInstance().LastTownID != 0)
                {
                    BackToTown();
                }
                else
                {
                    WindowType windowType = WindowType.None;
                    if (BattleCache.GetInstance().BattleInfo.Type == BattleType.Arena)
                    {
                        windowType = WindowType.Arena;
                    }
                    bool isBattleRecord = false;
                    if (prescene == "Battle" || (string.IsNullOrEmpty(prescene) && LoadManager.LastScene == "Battle"))
                    {
                        isBattleRecord = true;
                    }
                    if (isBattleRecord)
                    {
                        LoadManager.LoadScene(SceneType.Tower, windowType);
                    }
                    else if (string.IsNullOrEmpty(prescene))
                    {
                        LoadManager.LoadSceneByName(LoadManager.LastScene, windowType);
                    }
                    else
                    {
                        LoadManager.LoadSceneByName(prescene, windowType);
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 加载退出场景，在通知服务器之后
        /// </summary>
        void LoadExitScene()
        {
            // Picks and loads the scene after a battle. Novice tutorials get the first chance, and
            // a trigger that returns true takes over so nothing else runs. Then the scene
            // bookkeeping is restored, GoToWindow and ReturnWhenRecord may route the exit, a
            // cross-server link is dropped, and finally the battle type selects the destination.
            if (NoviceManager.Controller != null)
            {
                NoviceManager.Controller.OnBattleEnd();
            }

            if (NoviceManager.Controller != null && NoviceManager.Controller.NoviceTrigger(NoviceTriggerType.FinishBattle, string.Empty))
            {
                return;
            }

            if (NoviceManager.Controller != null && BattleCache.GetInstance().BattleInfo != null && 
                BattleCache.GetInstance().BattleInfo.Type == BattleType.Campaign && 
                NoviceManager.Controller.NoviceTrigger(NoviceTriggerType.FinishedCampaign, LocalCache.CacheCampaignID.ToString()))
            {
                return;
            }
            if (!BattleCache.GetInstance().battleResult.HasWin)
            {
                //战斗未胜利时重置战役id，卡第4个战斗bug
                BattleCache.GetInstance().LastCampaignID = 0;
            }

            // BattleCache.LastScene overrides LoadManager.LastScene when set and is cleared after
            // use, so the later comparisons with Battle see the restored name.
            if (!string.IsNullOrEmpty(BattleCache.GetInstance().LastScene))
            {
                LoadManager.LastScene = BattleCache.GetInstance().LastScene;
            }
            BattleCache.GetInstance().LastScene = string.Empty;
            // PreBattleType keeps the finished battle's type for the next scene. ReturnTown is
            // reset here and set again only if BackToTown runs below.
            BattleCache.GetInstance().PreBattleType = BattleCache.GetInstance().BattleInfo.Type;
            BattleCache.GetInstance().ReturnTown = false;
            if (GoToWindow())
            {
                return;
            }
            if (ReturnWhenRecord())
            {
                return;
            }
            // Cross-server battles drop that connection before the scene changes; clearing the
            // flag keeps LeaveBattle from doing it a second time.
            if (BattleCache.GetInstance().IsCrossServer)
            {
                BattleCache.GetInstance().IsCrossServer = false;
                GameClient.Instance().Disconnect_CrossServer_Timeout();//防止重连
            }
            // Most battle types share one pattern. They go back to the recorded town if there is
            // one. If the previous scene was itself Battle, they go to the Tower scene with the
            // type's window. Otherwise they reload the previous scene with that window.
            switch (BattleCache.GetInstance().BattleInfo.Type)
            {
                case BattleType.Sciamachy:
                    TowerManager.OpenRoom(TowerRoomType.Headquater, 0);
                    break;
                case BattleType.Campaign:
                case BattleType.Wanted:
                    if (BattleCache.GetInstance().LastTownID != 0)
                    {
                        BackToTown();
                    }
                    else
                    {
                        if (BattleCache.GetInstance().ReturnWindowType == (int)WindowType.Pet)
                        {
                            WindowManager.WillOpenWindow = WindowType.Pet;
                        }
                        LoadManager.LoadZoneMap(0);
                    }
                    break;
                case BattleType.MiJingBattle:
                    LoadManager.LoadScene(SceneType.MijingScene);
                    break;
                case BattleType.Arena:
                    if (BattleCache.GetInstance().LastTownID != 0)
                    {
                        BackToTown();
                    }
                    else if (LoadManager.LastScene == "Battle")
                    {
                        LoadManager.LoadScene(SceneType.Tower, WindowType.Arena);
                    }
                    else
                    {
                        if (BattleCache.GetInstance().ReturnWindowType == (int)WindowType.Pet)
                        {
                            LoadManager.LoadSceneByName(LoadManager.LastScene, WindowType.Pet);
                        }
                        else
                        {
                            LoadManager.LoadSceneByName(LoadManager.LastScene, WindowType.Arena);
                        }
                    }
                    break;
                case BattleType.GuildPoint:
                    if (BattleCache.GetInstance().LastTownID != 0)
                    {
                        BackToTown();
                    }
                    else if (LoadManager.LastScene == "Battle")
                    {
                        LoadManager.LoadScene(SceneType.Tower, WindowType.GuildPointWindow);
                    }
                    else
                    {
                        if (BattleCache.GetInstance().ReturnWindowType == (int)WindowType.Pet)
                        {
                            LoadManager.LoadSceneByName(LoadManager.LastScene, WindowType.GuildPointWindow);
                        }
                        else
                        {
                            LoadManager.LoadSceneByName(LoadManager.LastScene, WindowType.GuildPointWindow);
                        }
                    }
                    break;
                case BattleType.Copy:
                case BattleType.WorldQuestCopy:
                    if (BattleCache.GetInstance().LastTownID != 0)
                    {
                        BackToTown();
                    }
                    else
                    {
                        CopySource src = SourceCache<CopySource>.GetSource(BattleCache.GetInstance().BattleInfo.Var.CopyID);
                        // Copies with CopyLevel above 1 reopen the copy treasure window, others
                        // the copy window, both for the cached chapter.
                        if (src.CopyLevel > 1)
                        {
                            if (LoadManager.LastScene == "Battle")
                                LoadManager.LoadScene(SceneType.Tower, WindowType.CopyTreasure, LocalCache.CacheChapterID);
                            else
                                LoadManager.LoadSceneByName(LoadManager.LastScene, WindowType.CopyTreasure, LocalCache.CacheChapterID);
                        }
                        else
                        {
                            if (LoadManager.LastScene == "Battle")
                                LoadManager.LoadScene(SceneType.Tower, WindowType.Copy, LocalCache.CacheChapterID);
                            else
                                LoadManager.LoadSceneByName(LoadManager.LastScene, WindowType.Copy, LocalCache.CacheChapterID);
                        }
                    }
                    break;
                // Leaving a town clears both the campaign and town IDs and tells the server. It
                // then loads the gamer's own zone map rather than zone 0.
                case BattleType.Town:
                    //退出的时候也恢复掉
                    BattleCache.GetInstance().LastCampaignID = 0;
                    BattleCache.GetInstance().LastTownID = 0;
                    //退出城镇的时候发送一条消息给服务器，告诉服务器当前并没有在城镇中
                    //左上角任务面板会有用
                    BattleMessageControl.GetInstance().SendTownLeave();
                    LoadManager.LoadZoneMap(LocalCache.Gamer.ZoneID);
                    break;
                case BattleType.SecretLand:
                    //秘境不能传送回城镇
                    if (BattleCache.GetInstance().LastTownID != 0)
                    {
                        BattleCache.GetInstance().ReturnTown = true;
                        this.battleMessageControl.SendEnterTown(BattleCache.GetInstance().LastTownID);
                        BattleCache.GetInstance().LastTownID = 0;
                    }
                    else
                    {
                        LoadManager.LoadZoneMap(LocalCache.Gamer.ZoneID);
                    }
                    break;
                case BattleType.NPCGuard:
                    LoadManager.LoadZoneMap(0);
                    break;
                case BattleType.RankingMatch:
                    if (BattleCache.GetInstance().LastTownID != 0)
                    {
                        BackToTown();
                    }
                    else if (LoadManager.LastScene == "Battle")
                    {
                        LoadManager.LoadScene(SceneType.Tower, WindowType.RankingGame);
                    }
                    else
                    {
                        LoadManager.LoadSceneByName(LoadManager.LastScene, WindowType.RankingGame);
                    }
                    break;
                case BattleType.VoidTest:
                    LoadManager.LoadSceneByName(LoadManager.LastScene);
                    break;
				// Any unlisted type follows the shared pattern without a window.
				default:
                    if (BattleCache.GetInstance().LastTownID != 0)
                    {
                        BackToTown();
                    }
                    else if (LoadManager.LastScene == "Battle")
                    {
                        LoadManager.LoadScene(SceneType.Tower);
                    }
                    else
                    {
                        LoadManager.LoadSceneByName(LoadManager.LastScene);
                    }
                    break;
            }
        }

        /// <summary>
        /// Seconds counted by ExitGameToBlack while waiting for the result reply; it is reset to 0
        /// at the start of each exit.
        /// </summary>
        float waitExitTime = 0;

        /// <summary>
        /// Sends the battle result to the server as a FinishBattle request. HasSendBattleResult is
        /// set before the gamer check, so even when nothing is sent, a later ExitGameToBlack treats
        /// the result as sent and does not wait. The result is encrypted or plainly serialized
        /// according to the cross-server or normal flag, each with its own key field from
        /// LocalCache.
        /// </summary>
        public void ExitGameRequest()
        {
            BattleRuleManager.Instance.GetHPData();
            BattleCache.GetInstance().HasSendBattleResult = true;

            // When the gamer ID equals Guid.Empty's string form, the method stops here after
            // marking the result as sent.
            if (LocalCache.Gamer.GamerID == Guid.Empty.ToString())
            {
                return;
            }

            BattleRecordManager.Instance.SendRequest();

            byte[] battleResult;
            if (BattleCache.GetInstance().IsCrossServer)
            {
                if (GlobalVar.EnableEncrypt_Cross)
                {
                    battleResult = EncryptHelper.Encrypt(BattleCache.GetInstance().battleResult, LocalCache.Gamer.GamerID, LocalCache.TempStr1);
                }
                else
                {
                    battleResult = SerializationHelper.Serialize(BattleCache.GetInstance().battleResult);
                }
            }
            else
            {
                if (GlobalVar.EnableEncrypt)
                {
                    battleResult = EncryptHelper.Encrypt(BattleCache.GetInstance().battleResult, LocalCache.Gamer.GamerID, LocalCache.TempStr);
                }
                else
                {
                    battleResult = SerializationHelper.Serialize(BattleCache.GetInstance().battleResult);
                }
            }

            // The request carries the gamer ID as its one string value and two byte arrays: the
            // serialized passport first, then the result.
            List<string> values = new List<string>() { LocalCache.Gamer.GamerID.ToString() };
            List<byte[]> data = new List<byte[]>
            {
                SerializationHelper.Serialize<object>(LocalCache.Gamer.Passport),
                battleResult
            };

            if (BattleCache.GetInstance().IsCrossServer)
            {
                ClientHelper.SendRequestDataToCross((int)GameRequestType.FinishBattle, values, data);
            }
            else
            {
                ClientHelper.SendRequestData((int)GameRequestType.FinishBattle, values, data);
            }
        }

        /// <summary>
        /// Server answer to FinishBattle. It releases ExitGameToBlack's wait and, for cross-server
        /// battles, clears the flag and drops that connection.
        /// </summary>
        [Observer(GameLogType.BattleResult)]
        public void LeaveBattle(GameEvent evt)
        {
            receiveExitMessage = true;
            if (BattleCache.GetInstance().IsCrossServer)
            {
                BattleCache.GetInstance().IsCrossServer = false;
                GameClient.Instance().Disconnect_CrossServer_Timeout();
            }
        }

        /// <summary>
        /// Tells the server this gamer leaves the Mijing battle, identified by the cached Mijing
        /// unique ID and monster tag.
        /// </summary>
        private void ReturnMijing()
        {
            ClientHelper.SendRequest(this, GameRequestType.MiJingLeaveBattleGamer, MijingCache.Instance.MijingInfo.UniqueID, MijingCache.Instance.MonsterTag);
        }

        /// <summary>
        /// The town requests here all share this guard: with no TownInfo and no recorded NPC, they
        /// return without sending anything.
        /// </summary>
        public void ClickNPC(int npcid)
        {
            if (BattleCache.GetInstance().TownInfo == null && BattleCache.GetInstance().RecordTownData_NpcID == 0)
            {
                return;
            }
            ClientHelper.SendRequest(this, GameRequestType.TownTalkToNPC, npcid);
        }

        public void TownFindNPCAndCasting(int npcid)
        {
            if (BattleCache.GetInstance().TownInfo == null && BattleCache.GetInstance().RecordTownData_NpcID == 0)
            {
                return;
            }
            ClientHelper.SendRequest(this, GameRequestType.TownFindNPCAndCasting, npcid);
        }

        public void QuestComplete(int questid)
        {
            //如果不是在城镇里
            if (BattleCache.GetInstance().TownInfo == null && BattleCache.GetInstance().RecordTownData_NpcID == 0)
            {
                return;
            }
            ClientHelper.SendRequest(this, GameRequestType.QuestComplete, questid);
        }

        public void AcceptQuest(int questID)
        {
            if (BattleCache.GetInstance().TownInfo == null && BattleCache.GetInstance().RecordTownData_NpcID == 0)
            {
                return;
            }
            ClientHelper.SendRequest(this, GameRequestType.QuestAccept, questID);
        }

        public void FinishQuest(int questID)
        {
            if (BattleCache.GetInstance().TownInfo == null && BattleCache.GetInstance().RecordTownData_NpcID == 0)
            {
                return;
            }
            ClientHelper.SendRequest(this, GameRequestType.CompleteHiddenQuest, questID);
        }

        /// <summary>
        /// 接受到服务器发送的任务完成消息
        /// </summary>
        [Observer(GameLogType.QuestComplete)]
        [Observer(GameLogType.QuestCancel)]
        public void QuestCompleteReceive(GameEvent evt)
        {
            //任务状态发生变化，修改点击状态
            LoopMobChangeQuest();
            int questID = (int)evt.getArgs()[0];
            // Quest completion and cancellation both refresh the quest marks on NPCs and chests
            // and raise NeedUpdateGuid in BattleCache.
            BattleCache.GetInstance().NeedUpdateGuid = true;
        }

        [Observer(GameLogType.GamerChangeName)]
        public void GamerChangeName(GameEvent evt)
        {
            // A name change also raises CreateTeamAfter, besides the same refresh that quest
            // changes get.
            BattleCache.GetInstance().CreateTeamAfter = true;
            LoopMobChangeQuest();
            BattleCache.GetInstance().NeedUpdateGuid = true;
        }

        [Observer(GameLogType.QuestPrestigeRenew)]
        [Observer(GameLogType.NPCGuideRenew)]
        public void NPCGuideRenew(GameEvent evt)
        {
            LoopMobChangeQuest();
            BattleCache.GetInstance().NeedUpdateGuid = true;
        }
        
        [Observer(GameLogType.DepositGain)]
        public void TryNPCGuideRenew(GameEvent evt)
        {
            // Deposited items trigger a refresh only when they matter. The items at event argument
            // 2 are checked against each quest's completion requirement, and the first quest
            // needing one of the gained item IDs triggers a single refresh. A missing or empty
            // item list, and quests without requirements, are skipped.
            List<Item> list = evt.GetObj<List<Item>>(2);
            if (list == null || list.Count == 0)
            {
                return;
            }
            List<QuestProgress> questList = LocalCache.Gamer.QuestList;
            bool triggered = false;
            for (int i = 0, length = questList.Count; i < length; i++)
            {
                QuestProgress qp = questList[i];
                if (qp.Data.CompleteRequirement.Count==0)
                {
                    continue;
                }
                List<Item> needList = ItemHelper.ToItemList(qp.Data.CompleteRequirement);
                if (list.Has(ti => needList.Has(_i => _i.ItemID == ti.ItemID)))
                {
                    triggered = true;
                    break;
                }
            }
            if (triggered)
            {
                LoopMobChangeQuest();
                BattleCache.GetInstance().NeedUpdateGuid = true;
            }
        }

        /// <summary>
        /// Walks the neutral and item category controllers in UnitContainer. Each NPC quest
        /// controller and item interface controller recomputes its quest state; other controller
        /// types in those categories are left alone.
        /// </summary>
        void LoopMobChangeQuest()
        {
            //修改NPC身上答疑任务图标， 一种任务感叹号，另一种问好
            List<BaseController> list = UnitContainer.Instance.GetControllerFromCategory(FacadeCategoryEnum.Neutral, false, false, false, false);
            int length = list.Count;
            for (int i = 0; i < length; i++)
            {
                if (list[i] is NPCQuestController)
                {
                    (list[i] as NPCQuestController).ChangeQuestStatus();
                }
            }
            //修改支线任务下的宝箱(乞·丐)
            list = UnitContainer.Instance.GetControllerFromCategory(FacadeCategoryEnum.Item, false, false, false, false);
            length = list.Count;
            for (int i = 0; i < length; i++)
            {
                if (list[i] is ItemInterfaceController)
                {
                    (list[i] as ItemInterfaceController).ChangeQuestStatus();
                }
            }
        }

        /// <summary>
        /// Starts the same battle again. A replay only reloads the current scene. Otherwise the
        /// formation type and parameters come from the battle type, reusing the heroes, pet and
        /// indices cached at the last start. Slot 1 carries the campaign, copy, arena index or
        /// secret land ID, and slot 2 the arena target. Unlisted types send FormationType.Normal
        /// with all zeros.
        /// </summary>
        public void BattleAgain()
        {
            if (LocalCache.BattleMode == BattleModeEnum.Record)
            {
                UnityEngine.SceneManagement.SceneManager.LoadScene(LoadManager.loadedLevelName);
                return;
            }

            if (BattleCache.GetInstance().BattleMode == (int)BattleModeEnum.Local)
            {
                BattleCache.GetInstance().LastBattleID = BattleCache.GetInstance().CurrentBattleID;
            }

            BattleInfoVar var = BattleCache.GetInstance().BattleInfo.Var;
            FormationType formationType = FormationType.Normal;
            object[] parameter = { 0, 0, 0 };
            switch (BattleCache.GetInstance().BattleInfo.Type)
            {
                case BattleType.Campaign:
                    formationType = FormationType.Campaign;
                    parameter[1] = var.CampaignID;
                    break;
                case BattleType.Copy:
                case BattleType.WorldQuestCopy:
                    formationType = FormationType.Copy;
                    parameter[1] = var.CopyID;
                    break;
                case BattleType.Arena:
                    formationType = FormationType.ArenaChallenge;
                    parameter[1] = var.ArenaIndex;
                    parameter[2] = var.TargetID;
                    break;
                case BattleType.PVP:
                    formationType = FormationType.PVP;
                    break;
                case BattleType.PPVE:
                    formationType = FormationType.PPVE;
                    break;
                case BattleType.SecretLand:
                    formationType = FormationType.SecretLand;
                    parameter[1] = var.SecretLandID;
                    break;
            }

            this.battleMessageControl.SendBattleStart(formationType, LocalCache.CacheSelectedHeroID, LocalCache.CachePetID,
                LocalCache.CacheAttackIndex, LocalCache.CacheDefenseIndex,
                LocalCache.CacheGroupID, LocalCache.CacheWantGroupID,
                parameter);
        }

        /// <summary>
        /// Starts a campaign with the player's Normal formation. The pet, attack and defence
        /// indices and the hero list are copied into LocalCache first, so a later BattleAgain
        /// reuses them; the hero IDs are joined into one comma-separated string.
        /// </summary>
        public void BattleEnter(int campaignID)
        {
            object[] parameter = { 0, 0, 0 };
            parameter[1] = campaignID;

            Formation formation = FormationHelper.GetFormation(LocalCache.Gamer, FormationType.Normal);
            LocalCache.CachePetID = formation.PetID;
            LocalCache.CacheAttackIndex = formation.AttackIndex;
            LocalCache.CacheDefenseIndex = formation.DefenceIndex;
            string heroGuidList = string.Join(",", formation.HeroList.Select(i => i.ToString()).ToArray());
            LocalCache.CacheSelectedHeroID = heroGuidList;
            this.battleMessageControl.SendBattleStart(FormationType.Campaign, LocalCache.CacheSelectedHeroID, LocalCache.CachePetID,
                LocalCache.CacheAttackIndex, LocalCache.CacheDefenseIndex,
                LocalCache.CacheGroupID, LocalCache.CacheWantGroupID,
                parameter);
        }

        /// <summary>
        /// PK已经开始，隐藏PK界面
        /// </summary>
        public void HidePKLoading()
        {
            // pkStart is set first so progress sends and PK bar updates stop before the PK screen
            // plays out.
            pkStart = true;
            LoadingRoot.Destroy();
            LoadManager.PKRoot.PKCtx.PlayOut();
        }

        int waitTurn = 0;

        /// <summary>
        /// 发送准备消息
        /// </summary>
        public void SyncReady()
        {
            // Only multiplayer battles report readiness. The request carries the gamer ID, the
            // battle's unique ID and the passport, and it goes to the cross server when the battle
            // runs there. It is sent at the end of step 17 and from the cg campaign branch of
            // Load.
            if (LocalCache.BattleMode != BattleModeEnum.Multiple)
            {
                return;
            }

            List<string> values = new List<string>()
            {
                LocalCache.Gamer.GamerID.ToString(), 
                BattleCache.GetInstance().BattleInfo.UniqueID.ToString()
            };
            List<byte[]> data = new List<byte[]>()
            {
                SerializationHelper.Serialize<object>(LocalCache.Gamer.Passport)
            };
            if (BattleCache.GetInstance().IsCrossServer)
            {
                ClientHelper.SendRequestDataToCross((int)GameRequestType.BattleSyncReady, values, data);
            }
            else
            {
                ClientHelper.SendRequestData((int)GameRequestType.BattleSyncReady, values, data);
            }
        }

        /// <summary>
        /// 发送操作消息
        /// </summary>
        public void SendOperation(List<BattleRecord> list)
        {
            // Sends the local battle records in the same envelope as SyncReady, with the
            // serialized record list as a second byte array.
            if (LocalCache.BattleMode != BattleModeEnum.Multiple)
            {
                return;
            }

            List<string> values = new List<string>()
            {
                LocalCache.Gamer.GamerID.ToString(), 
                BattleCache.GetInstance().BattleInfo.UniqueID.ToString()
            };

            List<byte[]> data = new List<byte[]>()
            {
                SerializationHelper.Serialize<object>(LocalCache.Gamer.Passport),
                SerializationHelper.Serialize(list),
            };

            if (BattleCache.GetInstance().IsCrossServer)
            {
                ClientHelper.SendRequestDataToCross((int)GameRequestType.BattleOperate, values, data);
            }
            else
            {
                ClientHelper.SendRequestData((int)GameRequestType.BattleOperate, values, data);
            }
        }

        /// <summary>
        /// 发送进度条进度
        /// </summary>
        public void SendProgress(int progress)
        {
            // Reports the local loading percentage to the server at most about once per second of
            // real time. It is skipped outside Multiple mode and after the PK screen is gone, and
            // a value of 100 bypasses the throttle.
            if (LocalCache.BattleMode != BattleModeEnum.Multiple)
            {
                return;
            }

            if (pkStart)
            {
                return;
            }

            //100%的进度很重要，效度不能太小，感觉卡起来了请检查这个值
            if (progress != 100 && Time.realtimeSinceStartup < lastSendProgressTime + 1)
            {
                return;
            }

            // The time is updated only when a message is sent. Example: targets 5 and 10 reported
            // 0.3 seconds apart send only 5; 10 is dropped, not queued, while 100 always goes out.
            lastSendProgressTime = Time.realtimeSinceStartup;

            List<string> values = new List<string>()
            {
                LocalCache.Gamer.GamerID.ToString(), 
                BattleCache.GetInstance().BattleInfo.UniqueID.ToString(),
                progress.ToString()
            };
            List<byte[]> data = new List<byte[]>()
            {
                SerializationHelper.Serialize<object>(LocalCache.Gamer.Passport)
            };

            if (BattleCache.GetInstance().IsCrossServer)
            {
                ClientHelper.SendRequestDataToCross((int)GameRequestType.BattleSyncLoadProgress, values, data);
            }
            else
            {
                ClientHelper.SendRequestData((int)GameRequestType.BattleSyncLoadProgress, values, data);
            }
        }

        /// <summary>
        /// Asks the cross server to resend from the last operate turn received. Nothing is sent
        /// unless the multiplayer battle runs on the cross server.
        /// </summary>
        public void SendReconnect()
        {
            if (LocalCache.BattleMode != BattleModeEnum.Multiple)
            {
                return;
            }

            List<string> values = new List<string>()
            {
                LocalCache.Gamer.GamerID.ToString(), 
                BattleCache.GetInstance().BattleInfo.UniqueID.ToString(),
                BattleSyncManager.LastReceiveOperateTurn.ToString()
            };
            List<byte[]> data = new List<byte[]>()
            {
                SerializationHelper.Serialize<object>(LocalCache.Gamer.Passport)
            };
            if (BattleCache.GetInstance().IsCrossServer)
            {
                BattleSyncManager.LogD(false, false, "SendReconnect");
                Logger.Log("重连战斗服务器");
                ClientHelper.SendRequestDataToCross((int)GameRequestType.BattleSyncReconnect, values, data);
            }
        }

        /// <summary>
        /// Counts sync checks that slowed the game below half speed; it is reset only when it
        /// reaches 7.
        /// </summary>
        int lagTimes = 0;

        /// <summary>
        /// Handles each server sync event in a multiplayer battle. The first one dismisses the PK
        /// screen. A decided battle or a pending exit restores normal speed and sets a fixed sync
        /// turn. Otherwise loading is finished at once, the sync turn and lag rate are taken from
        /// the event, and Time.timeScale follows the gap between the server's turn and the local
        /// turn.
        /// </summary>
        [Observer(GameLogType.BattleSyncCheck)]
        public void SyncCheckCallback(GameEvent evt)
        {
            if (LocalCache.BattleMode != BattleModeEnum.Multiple)
            {
                return;
            }

            if (!pkStart)
            {
                pkStart = true;
                LoadManager.PKRoot.PKCtx.PlayOut();
            }

            if (BattleRuleManager.Instance.isWin != WinType.Null || receiveExitMessage)
            {
                Time.timeScale = 1;
                coreExecutor.SyncTurn = 99999;
                return;
            }
            // A client still loading when the server's battle is under way finishes all remaining
            // loading steps within this call.
            LoadOnStep();

            BattleSignalUI.Instance.RecordNetMessageTime();
            coreExecutor.SyncTurn = (int)evt.getArgs()[0];
            BattleSyncManager.SetSyncCheckLagRate((int)evt.getArgs()[1]);
            // Take gap = SyncTurn minus the local turn, with an Interval of, say, 10. A gap of 25
            // runs at 2.5×, and any gap of 30 or more is capped at 3×. A gap of 6 to 10 runs at
            // normal speed. A gap of 3 runs at 0.3×, and a gap of 0 or less counts as 1, giving
            // 0.1×.
            if (coreExecutor.SyncTurn - coreExecutor.GetTurn(true) > BattleSyncManager.Interval)
            {
                int turnsDiff = Math.Max(coreExecutor.SyncTurn - coreExecutor.GetTurn(true), 1);
                Time.timeScale = Math.Min(3f, turnsDiff / (float)BattleSyncManager.Interval);
            }
            else if (coreExecutor.SyncTurn - coreExecutor.GetTurn(true) > BattleSyncManager.Interval * 0.5f)
            {
                Time.timeScale = 1;
            }
            else
            {
                int turnsDiff = Math.Max(coreExecutor.SyncTurn - coreExecutor.GetTurn(true), 1);
                Time.timeScale = turnsDiff / (float)BattleSyncManager.Interval;
                // Each slow-down below 0.5 adds one to lagTimes. The seventh one marks the battle
                // as lagging in BattleCache and restarts the count.
                if (Time.timeScale < 0.5f)
                {
                    lagTimes++;
                    if (lagTimes >= 7)
                    {
                        BattleCache.GetInstance().IsCrossLag = true;
                        lagTimes = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Applies one operate message: the turn, the sender's gamer ID and that gamer's records.
        /// Destiny records of summon or range abilities are tagged with the sender and replayed at
        /// once when they come from another player. The local player's own summons have their
        /// durations restarted instead. Every record list is then queued in BattleSyncManager, and
        /// the turn is kept for SendReconnect.
        /// </summary>
        [Observer(GameLogType.BattleSyncOperate)]
        public void SyncOperateCallback(GameEvent evt)
        {
            int turn = (int)evt.getArgs()[0];
            string gamerId = evt.getArgs()[1] as string;
            List<BattleRecord> records = evt.getArgs()[2] as List<BattleRecord>;
            for (int i = 0; i < records.Count; i++)
            {
                if (records[i].Type == BattleRecordType.Destiny)
                {
                    //更新召唤师持续时间
                    AbilitySource src = SourceCache<AbilitySource>.GetSource(records[i].ArrPara.Data.AbilityID);
                    if (src.SelectOperator == SelectOperatorEnum.Summon)
                    {
                        //Summon类型的由于Mob注册到BattleSync的时间比Operate消息到的晚
                        records[i].GamerID = gamerId;
                        // For another player's summon, that player's operation mob is moved to
                        // this turn if it is registered, and then the record is replayed.
                        if (gamerId != LocalCache.Gamer.GamerID)
                        {
                            if (Instance.DictOperationMob.ContainsKey(gamerId))
                            {
                                Instance.DictOperationMob[gamerId].SetTurn(turn);
                            }
                            Destiny2Manager.DoSyncRecord(records[i], true);
                        }
                        else if (!string.IsNullOrEmpty(records[i].ArrPara.SystemUniqueTag))
                        {
                            // SystemUniqueTag can hold several summon tags joined by $. Each
                            // summon found restarts with CurDuration 0 and DestDuration set to the
                            // message turn; tags without a live summon are skipped.
                            foreach (string uniqueTag in records[i].ArrPara.SystemUniqueTag.Split('$'))
                            {
                                MobController mob = UnitContainer.Instance.GetSummonDestinyController(uniqueTag);
                                if (mob != null)
                                {
                                    mob.CurDuration = 0;
                                    mob.DestDuration = turn;
                                    BattleSyncManager.LogD("Reset Summon Duration :", mob.MobModel.mobID, " ", mob.DestDuration);
                                }
                            }
                        }
                    }
                    else if (src.SelectOperator == SelectOperatorEnum.Range)
                    {
                        records[i].GamerID = gamerId;
                        if (gamerId != LocalCache.Gamer.GamerID)
                        {
                            Destiny2Manager.DoSyncRecord(records[i], true);
                        }
                    }
                }
            }
            BattleSyncManager.LastReceiveOperateTurn = turn;
            BattleSyncManager.LogD("Receive Operate In GameControl :", turn);
            BattleSyncManager.AddRecored(gamerId, records);
        }

        [Observer(GameLogType.BattleSyncLoadingProgress)]
        public void BattleSyncLoadingProgress(GameEvent evt)
        {
            // Shows the opponent's loading percentage on the top PK bar. The local player's own
            // echo is ignored, and nothing is updated after the PK screen is gone.
            if (pkStart)
            {
                return;
            }
            waitTurn = 0;
            string gamerID = evt.GetString(0);
            int progress = evt.GetInt(1);
            
            if (gamerID != LocalCache.Gamer.GamerID)
            {
                LoadManager.PKRoot.PKCtx.SetProgressTop(progress);
            }
        }

        [Observer(GameLogType.CrossBattleNotInBattle)]
        public void OnCrossBattleNotInBattle(GameEvent evt)
        {
            // Reacts only during a running multiplayer battle with no result yet. Notifications
            // are cleared and an alert is shown; its confirm action returns to the recorded town,
            // or to zone map 0 when none is recorded.
            if (LocalCache.BattleMode != BattleModeEnum.Multiple)
            {
                return;
            }

            if (!pkStart)
            {
                return;
            }

            if (BattleRuleManager.Instance.isWin != WinType.Null || receiveExitMessage)
            {
                return;
            }
            Notify.RemoveAllContent();
            Alert.Show("Msg_Alert".Translate(), "Msg_BSCXYCDJQDLK".Translate(), () =>
            {
                if (BattleCache.GetInstance().LastTownID != 0)
                {
                    BattleCache.GetInstance().ReturnTown = true;
                    BattleMessageControl.GetInstance().SendEnterTown(BattleCache.GetInstance().LastTownID);
                    BattleCache.GetInstance().LastTownID = 0;
                }
                else
                {
                    LoadManager.LoadZoneMap(0);
                }
            }, string.Empty, false);
        }

        public void GetMapChestReward(int chestID)
        {
            // Asks the server for a map chest's reward; MapChestRewarded then passes the confirmed
            // chest ID to BattleManager.
            ClientHelper.SendRequest(this, GameRequestType.GetMapChestReward, chestID);
        }

        [Observer(GameLogType.MapChestRewarded)]
        public void MapChestRewarded(GameEvent evt)
        {
            int chestID = (int)evt.getArgs()[0];
            BattleManager.MapChestRewarded(chestID);
        }

        /// <summary>
        /// Displays the messages saved under these two keys, such as the one step 21 stores when
        /// LoadBattle fails; it runs at the end of step 17.
        /// </summary>
        void ShowBattleErrorMessage()
        {
            ErrorManager.ShowErrorMessage("LoadBattleErrorThrown");
            ErrorManager.ShowErrorMessage("PreLoadSoundThrown");
        }

        /// <summary>
        /// Recorded PVP battles load with SyncTurn 0, as set by SetCoreSyncTurn; once loading ends,
        /// it is raised to 999999.
        /// </summary>
        void SetCoreSyncTurnWhenLoaded()
        {
            if (LocalCache.BattleMode == BattleModeEnum.Record)
            {
                if (BattleCache.GetInstance().IsPVP)
                {
                    coreExecutor.SyncTurn = 999999;
                }
            }
        }

        /// <summary>
        /// 进度条逐步推进到目标进度，推进中返回true
        /// </summary>
        bool SetLoadingProgress(int turn)
        {
            // Moves the displayed bar 5 points per call toward destLoad without passing it. It
            // returns true while moving, which makes Execute skip the step switch for that call.
            // Example: curLoad 35 and destLoad 37 become 37 in one call, and the next call returns
            // false so the step runs. The bar does not move once LoadFinished is set or when turn
            // is -1.
            bool progressing = false;
            if (!LoadFinished && turn != -1 && curLoad < destLoad)
            {
                curLoad += 5;
                if (curLoad > destLoad)
                {
                    curLoad = destLoad;
                }
                // Multiplayer loading draws the local bottom PK bar until the PK screen is gone;
                // other battles use the guild point or normal loading root.
                if (LocalCache.BattleMode == BattleModeEnum.Multiple)
                {
                    if (!pkStart)
                    {
                        LoadManager.PKRoot.PKCtx.SetProgressBottom(curLoad);
                    }
                }
                else if (BattleCache.GetInstance().BattleInfo.Type == BattleType.GuildPoint)
                {
                    LoadManager.LoadGuildPointRoot.SetProgress(curLoad);
                }
                else
                {
                    LoadManager.LoadRoot.SetProgress(curLoad);
                }
                progressing = true;
            }
            return progressing;
        }

        /// <summary>
        /// Counts the deferred AfterLoading steps already run by LoadResInGame, from 0 up to 3.
        /// </summary>
        int loadInGameState = 0;

        public bool IsPauseWhenGamePause { get => pausing; set => pausing = value; }

        bool pausing;

        /// <summary>
        /// Called by the core executor with its turn, and with turn 0 by DoStartInit and
        /// LoadOnStep. While loading, each call either moves the bar or runs the current step; the
        /// step does its work, picks the next step and sets a new destLoad, which SendProgress
        /// reports. After step 17, step stays -1 and each call runs the in-battle work.
        /// </summary>
        public void Execute(int turn)
        {
            //前面加载步骤按加载时间设为10%，5%，5%，5%，15%，5%，30%，5%
            //后六步加载设一百次预加载，前30%，进度为35%
            //最后10%为0%到20%，85%为20%到80%，最后5%为最后的演出
            if (SetLoadingProgress(turn))
            {
                return;
            }
            switch (step)
            {
                #region case 0, Start Loading
                // Step 0 only sets up battle data, the map control and the message control, then
                // jumps to step 4 with a target of 5.
                case 0:
                    BattleManager.InitBattleDataByType();

                    MapControl = this.gameObject.AddComponent<MapControl>();
                    battleMessageControl = BattleMessageControl.GetInstance();
                    step = 4;
                    destLoad = 5;
                    SendProgress(destLoad);
                    break;
                // On this path the operation anchor and OperationMob are created only in Local
                // mode.
                case 4:
                    if (BattleCache.GetInstance().BattleMode == (int)BattleModeEnum.Local)
                    {
                        #region 操作对象Mop
                        GameObject p = AssetBundleLoader.getInstance().CreateGameObject("Battle/Common/InitPrefab/OperationUnitAnchor");
                        p.name = "OperationUnitAnchor";
                        OperationMobMono = this.gameObject.AddComponent<OperationMob>();
                        OperationMobMono.OperationAnchor = p.transform;
                        #endregion
                    }
                    step = 8;
                    destLoad = 10;
                    SendProgress(destLoad);
                    break;
                case 7:
                    step = 8;
                    break;
                // Creates the scene containers, hero anchor, wall, floor and position objects from
                // the common prefabs, and registers the hero anchor with the executor; the target
                // becomes 15.
                case 8:
                    #region 场景容器和路点
                    GameObject battleSpawn = AssetBundleLoader.getInstance().CreateGameObject("Battle/Common/InitPrefab/BattleSpawn");
                    battleSpawn.name = "BattleSpawn";
                    GameObject battleSpawnParent = AssetBundleLoader.getInstance().CreateGameObject("Battle/Common/InitPrefab/BattleSpawnParent");
                    battleSpawnParent.name = "BattleSpawnParent";
                    #endregion

                    #region 英雄驿站
                    GameObject ha = AssetBundleLoader.getInstance().CreateGameObject("Battle/Common/InitPrefab/HeroAnchor");
                    ha.name = "HeroAnchor";
                    heroAnchor = ha.GetComponent<AnchorController>();
                    coreExecutor.AddExecutable(heroAnchor);
                    #endregion

                    #region 墙壁容器
                    GameObject Wall = AssetBundleLoader.getInstance().CreateGameObject("Battle/Common/InitPrefab/Wall");
                    Wall.name = "Wall";
                    #endregion
                    #region 地板
                    GameObject plane = AssetBundleLoader.getInstance().CreateGameObject("Battle/Common/InitPrefab/Plane", z: 100);
                    plane.name = "Plane";
                    plane.transform.localEulerAngles = new Vector3(90, 0, 0);
                    #endregion
                    #region 定位器
                    GameObject navPos = AssetBundleLoader.getInstance().CreateGameObject("Battle/Common/InitPrefab/Position");
                    navPos.name = "Position";
                    #endregion
                    step = 9;
                    destLoad = 15;
                    SendProgress(destLoad);
                    break;
                case 9:
                    //创建战斗UI
                    CreateBattleUI();

                    step = 10;
                    destLoad = 20;
                    SendProgress(destLoad);
                    break;
                case 10:
                    #region 战斗录像
                    // The record manager is initialised only in Local mode. The camera prefab is
                    // placed at a fixed position and angle, and its CameraFollow is registered
                    // with the executor.
                    if (BattleCache.GetInstance().BattleMode == (int)BattleModeEnum.Local)
                    {
                        BattleRecordManager.Instance.init();
                    }
                    #endregion
                    #region 摄像机
                    GameObject cameraO = AssetBundleLoader.getInstance().CreateGameObject("Battle/Common/InitPrefab/Main Camera_p");
                    cameraO.name = "Main Camera_p";
                    cameraO.transform.position = new Vector3(0, 47.4f, -46);
                    cameraO.transform.eulerAngles = new Vector3(46, 0, 0);
                    cameraFollow = cameraO.GetComponent<CameraFollow>();
                    //脚本初始化
                    coreExecutor.AddExecutable(cameraFollow);
                    #endregion
                    step = 11;
                    destLoad = 25;
                    SendProgress(destLoad);
                    break;
                case 11:
                    //清理上一次战斗
                    BattleManager.ClearLastBattle();
                    step = 12;
                    destLoad = 30;
                    SendProgress(destLoad);
                    break;
                case 12:
                    BattleManager.InitBeforeBattleMap();
                    step = 20;
                    destLoad = 35;
                    SendProgress(destLoad);
                    break;
                #endregion

                #region case 19,20,22,18,23,21, 加载各种资源
                case 19:
                    step = 20;
                    destLoad = 37;
                    SendProgress(destLoad);
                    break;
                case 20:
                    // UI assets are preloaded only in Local mode.
                    if (BattleCache.GetInstance().BattleMode == (int)BattleModeEnum.Local)
                    {
                        //预先加载需要的资源
                        BattleManager.PreloadUIAsset();
                    }
                    step = 22;
                    destLoad = 40;
                    SendProgress(destLoad);
                    break;
                // Step 22 does no loading work; it only raises the target from 40 to 50 before
                // step 18.
                case 22:
                    step = 18;
                    destLoad = 50;
                    SendProgress(destLoad);
                    break;
                case 18:
                    // In Local mode, all hero assets are preloaded in this one call, which fills
                    // listPreload with the effects to load next. fDestStep then spreads 20
                    // progress points (60 to 80) over those effects; for example, 40 effects get
                    // 0.5 each. An empty list stores 20, and step 23 moves straight on.
                    if (BattleCache.GetInstance().BattleMode == (int)BattleModeEnum.Local)
                    {
                        while (!BattleManager.PreloadHeroAsset(listPreload, ref nPreloadIndex,ref nPreloadHeroIndex))
                        { }
                        step = 23;
                        destLoad = 60;
                        nPreloadIndex = 0;
                        nPreloadHeroIndex = 0;
                        if (listPreload.Count == 0)
                        {
                            fDestStep = 20;
                        }
                        else
                        {
                            fDestStep = (20) / (float)(listPreload.Count);
                        }
                        fDestTotalStep = 0;
                    }
                    else
                    {
                        step = 23;
                        destLoad = 60;
                    }
                    
                    SendProgress(destLoad);
                    break;
                // Preloads one queued effect per call. fDestTotalStep accumulates each effect's
                // share, and each time it reaches 1, destLoad gains one point, at most once per
                // effect. With 40 effects the target rises every second effect. With 10 effects
                // (share 2) it rises with each effect, from 60 to 70, then jumps to 80 once the
                // list is empty. The target is held at 79 until the list empties.
                case 23:
                    if (BattleCache.GetInstance().BattleMode == (int)BattleModeEnum.Local)
                    {
                        if (listPreload.Count > 0)
                        {
                            BattleManager.PreLoadBattleEffect(listPreload[0]);
                            listPreload.RemoveAt(0);
                            fDestTotalStep += fDestStep;
                            if (fDestTotalStep >= 1)
                            {
                                fDestTotalStep -= 1;
                                destLoad += 1;
                            }
                            if (destLoad >= 80)
                            {
                                destLoad = 79;
                            }
                        }
                        else
                        {
                            // With the queue empty, loading moves to battle loading at 80 and the
                            // list is released; modes other than Local come straight here.
                            step = 21;
                            destLoad = 80;
                            fDestStep = 0;
                            listPreload.Clear();
                            listPreload = null;

                        }
                    }
                    else
                    {
                        step = 21;
                        destLoad = 80;
                        listPreload = null;
                    }
                    

                    SendProgress(destLoad);
                    break;
                case 21:
                    // LoadBattle reports failure through its return value. The step then stores a
                    // description of the battle under LoadBattleErrorThrown for a later
                    // ShowBattleErrorMessage, and aborts through ForceExitGame instead of
                    // advancing.
                    if (BattleManager.LoadBattle())
                    {
                        step = 13;
                        destLoad = 85;
                        SendProgress(destLoad);
                    }
                    else
                    {
                        string m = "BattleID: " + BattleCache.GetInstance().CurrentBattleID + ". Type:" + BattleCache.GetInstance().BattleInfo.Type + ".BattleInfoBattleID:" + BattleCache.GetInstance().BattleInfo.BattleID;
                        if (BattleCache.GetInstance().TownInfo != null)
                            m += ".Town:" + BattleCache.GetInstance().TownInfo.TownID;
                        m += ".LastScene:" + LoadManager.LastScene;

                        ErrorManager.SaveErrorMessage("LoadBattleErrorThrown", m);
                        ForceExitGame();
                    }

                    break;
                #endregion

                #region case 13 ,14 ,15 ,16, 17， 加载战斗参数

                // Steps 13 to 16 run the battle setup in order (UI, units, statistics and
                // positions with story, then abilities) and raise the target from 85 to 100.
                case 13:
                    BattleManager.UIInit();
                    step = 14;
                    destLoad = 90;
                    SendProgress(destLoad);
                    break;
                case 14:
                    BattleManager.InitBattleUnit();
                    step = 15;
                    destLoad = 95;
                    SendProgress(destLoad);
                    break;
                case 15:
                    BattleManager.StatisticAndPos();
                    BattleManager.InitStory();
                    step = 16;
                    destLoad = 97;
                    SendProgress(destLoad);
                    break;
                case 16:
                    BattleManager.ApplyAbility();

                    // BattleMode 1 also sets up the NPC followers.
                    if (BattleCache.GetInstance().BattleMode == 1)
                    {
                        NPCFollowerControl.Instance.InitFollower(true);
                    }

                    step = 17;
                    destLoad = 100;
                    SendProgress(destLoad);
                    break;
                case 17:
                    // Finishes loading. The hero is placed for a town return, the camera skill
                    // control is taken from the main camera, the record manager joins the
                    // executor, step becomes -1, and LoadFinished stops the bar. The loading
                    // screen plays out except in multiplayer, where SyncCheckCallback or
                    // HidePKLoading removes the PK screen instead.
                    InitReturnTown();

                    if (LocalCache.BattleMode == BattleModeEnum.Local)
                    {
                        //录像系统开关
                        BattleRecordManager.Instance.RecordSeed();
                    }

                    //battleResult.BattleID应该是多次采用BattleID，用于下次减少减少战斗次数。
                    BattleCache.GetInstance().battleResult.BattleID = LocalCache.BattleUniqueID;
                    cameraSkillControl = Camera.main.GetComponent<CameraSkillControl>();
                    coreExecutor.AddExecutable(BattleRecordManager.Instance);

                    gameObject.AddComponent<OperationListener>();

                    step = -1;
                    LoadFinished = true;
                    battleMessageControl.LoadingFinish();
                    if (LocalCache.BattleMode != BattleModeEnum.Multiple)
                    {
                        if (BattleCache.GetInstance().BattleInfo.Type == BattleType.GuildPoint)
                        {
                            LoadManager.LoadGuildPointRoot.PlayOut();
                        }
                        else
                        {
                            LoadManager.LoadRoot.PlayOut();
                        }
                    }
                    //加载结束发送消息
                    this.SyncReady();
                    // SyncReady returns at once outside Multiple mode. TownInfo is cleared for
                    // every non-town battle, and the novice system receives an enter-battle or
                    // enter-town trigger.
                    if (BattleCache.GetInstance().BattleInfo.Type != BattleType.Town)
                    {
                        BattleCache.GetInstance().TownInfo = null;
                        if (NoviceManager.Controller != null)
                        {
                            NoviceManager.Controller.NoviceTrigger(NoviceTriggerType.EnterBattle, BattleCache.GetInstance().BattleInfo.BattleID.ToString());
                        }
                    }
                    else if (NoviceManager.Controller != null)
                    {
                        NoviceManager.Controller.NoviceTrigger(NoviceTriggerType.EnterTown, BattleCache.GetInstance().TownInfo.TownID.ToString());
                    }
                    ShowBattleErrorMessage();
                    // Unused assets are released once all preloading and object creation is done;
                    // after that, recorded PVP gets its sync turn raised.
                    Resources.UnloadUnusedAssets();
                    SetCoreSyncTurnWhenLoaded();
                    break;
                #endregion

                #region case -1 正在战斗-神将特效拉镜头
                // Running battle. The first three calls also run the deferred AfterLoading steps.
                // At turn 270, in a battle with more than one group and while the camera is not
                // following, Boundary.y is set to Boundary.w plus MapFactory.WallRowSpace minus 5.
                // Story frames run unless the novice system has paused them, and BattleRuleManager
                // checks the battle on every call.
                case -1:
                    LoadResInGame();
                    if (turn == 270 && BattleCache.GetInstance().BattleInfo.GroupList.Count > 1
                                    && !cameraFollow.isFollowing)
                    {
                        BattleCache.GetInstance().Boundary.y = BattleCache.GetInstance().Boundary.w + MapFactory.WallRowSpace - 5;
                    }
                    if (!NoviceManager.BattleStoryPause)
                    {
                        StoryManager.Instance.DoPerFrame();
                    }
                    BattleRuleManager.Instance.Check();
                    break;
                #endregion
            }
        }

        public void TimeScale(float t)
        {
        }

        /// <summary>
        /// Spreads three pieces of post-load setup over the first three running-battle calls, one
        /// per call. From the fourth call on it returns at once.
        /// </summary>
        void LoadResInGame()
        {
            if (loadInGameState >= 3)
            {
                return;
            }
            switch (loadInGameState)
            {
                case 0:
                    AfterLoading1();
                    break;
                case 1:
                    AfterLoading2();
                    break;
                case 2:
                    AfterLoading3();
                    break;
            }
            loadInGameState++;
        }

        /// <summary>
        /// Town setup for BattleMode 1: the gamer info and system button panels, other players, the
        /// TownAMBControl child and the wanted controller.
        /// </summary>
        void AfterLoading1()
        {
            if (BattleCache.GetInstance().BattleMode == 1)
            {
                // The town's HUD: the gamer's info and the system buttons over the walking map.
                GamerInfoContent = BattleUIFactory.CreateBattleUI(BattleUIEnum.GamerInfoContent);
                SystemButtonContent = BattleUIFactory.CreateBattleUI(BattleUIEnum.SystemButtonContent);
                OtherPlayers = this.gameObject.AddComponent<OtherPlayersControl>();

                this.gameObject.AddChild<TownAMBControl>();

                WantedController = this.gameObject.AddComponent<WantedControl>();
            }
        }
        /// <summary>
        /// Skill control, destiny UI and the Battle sound sheet are set up in Local mode only; the
        /// voice sheet is removed in every mode.
        /// </summary>
        void AfterLoading2()
        {
            if (BattleCache.GetInstance().BattleMode == (int)BattleModeEnum.Local)
            {
                #region 技能主控脚本SkillControl
                SkillControl = this.gameObject.AddComponent<BattleSkillControl>();
                #endregion

                #region 技能使用UI
                DestinyUseUI = this.gameObject.AddComponent<BattleDestinyUseUI>();
                #endregion

                SoundManager.Instance.AddSheet("Battle", "");
            }

            SoundManager.Instance.RemoveVoiceSheet();
        }
        /// <summary>
        /// Drop items are initialised in Local mode only.
        /// </summary>
        void AfterLoading3()
        {
            if (BattleCache.GetInstance().BattleMode == (int)BattleModeEnum.Local)
            {
                DropItemManager.Init();
            }
        }
    }
}
