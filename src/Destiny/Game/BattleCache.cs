using System.Collections.Generic;
using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// The state of the battle under way and of the way back from it (the battle part adds the
    /// rest of it).
    /// </summary>
    public partial class BattleCache
    {
        private static BattleCache _instance;

        /// <summary>
        /// The gamer logged out while this battle ran (ClearInLogout): its state stays until its scene goes.
        /// </summary>
        private bool loggedOutInBattle;

        /// <summary>
        /// The battle runs on a cross server, over GameClient's second link.
        /// </summary>
        public bool IsCrossServer;

        /// <summary>
        /// The cross link lagged since the last cross tick.
        /// </summary>
        public bool IsCrossLag;

        public int BattleMode;

        public BattleType PreBattleType;

        public int LastTownID;
        public int LastTownMapIndex;
        public string LastTownPos;
        public int LastCampaignID;
        public int LastBattleID;
        public int CurrentBattleID;
        public int JumpStoryDirectly;
        public int MijinReturnTownID;
        public string LastScene;
        public string ReplayPreScene;
        public string ReplayID;
        public string RecordBattleMap;
        public string CacheGamerID;
        public bool ReturnTown;
        public int ReturnWindowType = -1;
        public bool MovingToTown;
        public bool CanLeaveTown = true;
        public bool IsTownPointerActive;
        public bool TeleporterActive;
        public bool EnterringTeleporter;
        public bool CanTalkToQuestBoard = true;
        public int RecordTownData_NpcID;
        public int RecordTownData_ItemInterfacePhaseID = -1;
        public List<int> ListTownShownOpen = new List<int>();
        public List<int> ListTownShownClose = new List<int>();
        public bool CreateTeamBefore;
        public bool CreateTeamAfter;
        public float NextTryEnterCrossBattleTime;
        public int CrossServerBattleType;
        public string CrossServerBattleToken;

        public bool IsPVPData;
        public bool IsAuto;
        public bool showUI = true;
        public int operationMode;
        public int moveFormation;
        public bool NoviceStep;
        public int StoryID;
        public bool DestinyActiveInStoryMode;
        public bool CanUseDestiny = true;
        public bool CanUseSkillManual = true;
        public bool NoEnergyCost;
        public bool ShowAbilityName = true;
        public string BattleName;
        public string UnitTagSuffix;
        public string PlayerStartPos;
        public string LastDieVoice;
        public string CurrentClickName;
        public int ChooseDialogueIndex = -1;
        public List<int> CurrentDialogueIDList = new List<int>();

        /// <summary>
        /// The battle field's edges: x left, y top, z right, w bottom.
        /// </summary>
        public Vector4 Boundary;
        public float FormationLeftStart;
        public float CurrentScreen;
        public bool BlackScreen;
        public bool EffectLoop;
        public Vector3 HeroProgressBarPos;
        public Vector3 LastDeadMonsterVec;
        public bool HeroReposition;
        public bool HeroMoveUp;
        public float HeroMoveSpeed;
        public bool EnemyMoveDown;
        public float EnemyMoveSpeed;
        public int CurMoveDir;
        public int OldMoveDir;
        public bool TweenToStop;
        public bool HasTween;
        public bool HasStopRoad;

        public float SetTimeScale = 1;
        public float BattleTimeScale = 1;
        public float StoryTimeScale = 1;
        public float TimeTurn;
        public float SpendTurn;
        public int TimeOutMode;
        public List<int> Events = new List<int>();
        public List<int> TimeCounter = new List<int>();
        public Dictionary<BattleVar, object> VarTable = new Dictionary<BattleVar, object>();

        public int SpecialRuleCount;
        public int RuleCorrectCount;
        public int RuleErrorCount;
        public bool hasStoryFinishRule;
        public int CurrentDeadMonsterAmount;
        public int CurrentRunMonsterAmount;
        public int RunMonsterTotal;
        public Dictionary<int, int> DicDeadMobIDAmount = new Dictionary<int, int>();
        public List<string> ListSatisfyEnemy = new List<string>();
        public int DiedMyUnitCount;
        public int DiedEnemyUnitCount;
        public int BossMobID;
        public int GoldAmount;
        public int RewardAmount;
        public float FinalAbilityEnergy;
        public int FinalAbilityAddByDestiny;
        public bool HasClickedFinalAbilityButton;
        public int BattleSceneBuffPanelShow;
        public bool HasNextBattle;
        public bool HasSendBattleResult;
        public bool ShowBattleResultUI = true;
        public bool ShowBattleResultAnim;
        public bool NeedUpdateGuid;

        public static BattleCache GetInstance()
        {
            if (_instance == null)
            {
                _instance = new BattleCache();
            }
            return _instance;
        }

        /// <summary>
        /// Drops the state of the battle.
        /// </summary>
        public void Clear()
        {
            if (loggedOutInBattle)
                return;
            IsCrossServer = false;
            IsCrossLag = false;
            BattleMode = 0;
        }

        /// <summary>
        /// Drops everything, for the next gamer. A battle whose scene is still up (a logout from a walking town) keeps
        /// its state until the logout's load ends that scene: the login scene clears again (FirstLoad.Awake).
        /// </summary>
        public void ClearInLogout()
        {
            if (GameControl.Instance == null)
                _instance = new BattleCache();
            else
                loggedOutInBattle = true;
        }
    }
}
