/*
 * Sends the client's town, battle-start and replay requests, and handles the server's matching
 * responses. It is a lazily created singleton that survives scene loads and is bound to
 * ClientNotifier, so each method marked with an Observer attribute runs when its game log type
 * arrives. Each enter handler writes the received battle info into BattleCache and LocalCache,
 * then loads the battle or town scene. The static loadingScene flag is shared by all handlers: the
 * first response sets it and starts a load, and later responses only refresh the caches until
 * LoadingFinish, SendEnterTown or a matching novice step clears it. SendEnterTown and
 * SendBattleStart share one three-second throttle. Cross-server responses open or reuse a second
 * socket and block repeats for three seconds through a coroutine.
 */
using Destiny;
using Destiny.Framework;
using Destiny.Game;
using Destiny.Mijing;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Text;
using System.Runtime.InteropServices;

/// <summary>
/// Callers reach the component through GetInstance rather than placing it in a scene, so it lives
/// on its own GameObject.
/// </summary>
public class BattleMessageControl : MonoBehaviour
{
    #region 实现单例

    /// <summary>
    /// Set only by GetInstance; every later call returns this same component.
    /// </summary>
    private static BattleMessageControl _Instance;

    /// <summary>
    /// True from the moment an enter handler starts a scene load until it is cleared. While it is
    /// true, a further enter response still replaces the cached battle info but starts no second
    /// load.
    /// </summary>
    private static Boolean loadingScene;

    /// <summary>
    /// Real time of the last accepted SendEnterTown or SendBattleStart call. The two methods share
    /// it, so a town request also holds back a battle start for three seconds, and a battle start
    /// holds back a town request in the same way.
    /// </summary>
    private float lastRequestTime;
    /// <summary>
    /// Raised by _checkConnect for the three seconds after a cross-server connect starts.
    /// BattleCrossServerConnect refuses new connect messages while it is set.
    /// </summary>
    private bool connecting;

    public static BattleMessageControl GetInstance()
    {
        if (_Instance == null)
        {
            // AddComponent runs Awake at once on the new active object, so DontDestroyOnLoad and
            // the notifier binding are both done before the instance is returned.
            _Instance = new GameObject().AddComponent<BattleMessageControl>();
            _Instance.name = "BattleMessageControl";
        }
        return _Instance;
    }

    /// <summary>
    /// Clearing the flag lets the next enter response start a new scene load instead of only
    /// refreshing the caches.
    /// </summary>
    public void LoadingFinish()
    {
        loadingScene = false;
    }

    public static bool IsLoadingScene
    {
        get
        {
            return loadingScene;
        }
    }

    void Awake()
    {
        DontDestroyOnLoad(this.gameObject); //在加载一个场景的时候保证不会被删掉。
        ClientNotifier.GetInstance().Bind(this); //观察者子类必须重载这个方法，也只有重载这个方法了才能收到消息
    }


    void OnDestroy()
    {
        // Pairs with the Bind in Awake, so a destroyed instance receives no further events.
        ClientNotifier.GetInstance().Unbind(this);
    }

    #endregion

    /// <summary>
    /// 请求进入城镇
    /// </summary>
    public void SendEnterTown(int townID)
    {
        // Refuses any request made within three seconds of the last accepted one. For example, if
        // the last request was at 10.0 s, a call at 12.5 s is refused with the too-fast message
        // because 12.5 < 13.0. A call at 13.0 s goes through.
        if (Time.realtimeSinceStartup < lastRequestTime + 3)
        {
            UIManager.ShowTransMessage(this, "GameExceptionType_ChatIsTooFast");
            return;
        }

        // Clears the loading flag before sending, so OnTownEnter will load the town scene even if
        // an earlier load never reported that it finished.
        loadingScene = false;
        lastRequestTime = Time.realtimeSinceStartup;

        ClientHelper.SendRequest(this, GameRequestType.TownEnter, townID);
    }

    /// <summary>
    /// 加载战斗回放
    /// </summary>
    public void SendLoadReplay(Guid battleID)
    {
        // Sends the replay id as a string together with the current gamer id. The answer arrives
        // in LoadReplayCallback.
        ClientHelper.SendRequest(this, GameRequestType.BattleRecordLoad, battleID.ToString(), LocalCache.Gamer.GamerID);
    }

    /// <summary>
    /// 查看回放
    /// </summary>
    /// <param name="obj"></param>
    public void ReplayBattle(object obj)
    {
        // Only the two record types below are handled; any other object is ignored. A record with
        // an empty replay id sends nothing.
        if (obj == null)
            return;
        if (obj is ArenaChallengeHistory)
        {
            ArenaChallengeHistory history = obj as ArenaChallengeHistory;
            Guid guid = history.BattleReplayID;
            if (guid == Guid.Empty)
                return;
            this.SendLoadReplay(guid);
        }
        else if (obj is GuildPointBattleRecord)
        {
            GuildPointBattleRecord entry = obj as GuildPointBattleRecord;
            Guid replayID = entry.BattleReplayID;
            if (replayID == Guid.Empty)
                return;
            if (entry != null)
            {
                // Copies the target and own guild displays, plus the reputation change, into the
                // gamer's GuildPointReplayResult before the request goes out. This way they are
                // already in place when the replay response arrives.
                GuildPointGuildDisplay tg = new GuildPointGuildDisplay();
                tg.Icon = entry.TargetGuildIcon;
                tg.GuildName = entry.TargetGuildName;
                tg.GuildLevel = entry.TargetGuildLevel;
                tg.Reputation = entry.TargetRep;
                GuildPointGuildDisplay sg = new GuildPointGuildDisplay();
                sg.Icon = entry.SelfGuildIcon;
                sg.GuildName = entry.SelfGuildName;
                sg.GuildLevel = entry.SelfGuildLevel;
                sg.Reputation = entry.SelfRep;
                LocalCache.Gamer.GuildPointReplayResult.target = tg;
                LocalCache.Gamer.GuildPointReplayResult.self = sg;
                LocalCache.Gamer.GuildPointReplayResult.rep = entry.Reputation;
            }
            this.SendLoadReplay(replayID);
        }
    }

    #region 发送战斗流程消息

    /// <summary>
    /// 领养宠物后请求战斗开始
    /// </summary>
    public void SendInviteFollower(int followerID)
    {
        ClientHelper.SendRequest(this, GameRequestType.InviteFollower, followerID);
    }

    /// <summary>
    /// PVP
    /// </summary>
    public void SendBattleStart(FormationType type, string selectedHeroID, int petID, int attackIndex, 
        int defenseIndex, int groupID, int wantGroupID, params object[] vars)
    {
        // Uses the same three-second throttle as SendEnterTown, but drops the call silently
        // instead of showing a message.
        if (Time.realtimeSinceStartup < lastRequestTime + 3)
        {
            return;
        }

        lastRequestTime = Time.realtimeSinceStartup;

        // vars[1] is the main id for most formation types, such as the campaign, copy or challenge
        // id, and it falls back to 0 when fewer than two values are passed. vars[0] is never read
        // in this method. The cast unboxes, so vars[1] has to be a boxed int.
        int value = vars.Length > 1 ? (int)CollectionHelper.Get(vars, 1) : 0;
        // Every battle start begins as a local-server battle. BattleCrossServerConnect sets the
        // flag back to true if the server later redirects the battle.
        BattleCache.GetInstance().IsCrossServer = false;

        switch (type)
        {
            case FormationType.Campaign:
                // Stores the requested campaign id now. CampaignEnter later overwrites it with the
                // id from the returned battle info.
                LocalCache.CacheCampaignID = value;
                ClientHelper.SendRequest(this, GameRequestType.CampaignEnter, value, selectedHeroID, petID, attackIndex, defenseIndex, groupID, wantGroupID);
                break;
            case FormationType.Copy:
                //首领copy
                int leaderCopyID = vars.Length > 2 ? (int)CollectionHelper.Get(vars, 2) : 0;
                // A nonzero leader copy id in vars[2] turns the copy entry into a world quest copy
                // entry. With it missing or 0, the normal copy id in value is sent.
                if (leaderCopyID != 0)
                {
                    ClientHelper.SendRequest(this, GameRequestType.EnterWorldQuestCopy, leaderCopyID, selectedHeroID, petID, attackIndex, defenseIndex, groupID, wantGroupID);
                }
                else
                {
                    ClientHelper.SendRequest(this, GameRequestType.CopyEnter, value, selectedHeroID, petID, attackIndex, defenseIndex, groupID, wantGroupID);
                }
                break;
            case FormationType.ArenaChallenge:
                // Arena challenges take the target gamer id from vars[2] unchanged and unbox the
                // target man id from vars[3], so callers pass at least four values.
                object toGamerID = CollectionHelper.Get(vars, 2);
                int toManID = (int)CollectionHelper.Get(vars, 3);

                ClientHelper.SendRequest(this, GameRequestType.ArenaChallenge, value, selectedHeroID, toGamerID, petID, attackIndex, defenseIndex, toManID, groupID, wantGroupID);
                break;
            case FormationType.ArenaDefence:
                ClientHelper.SendRequest(this, GameRequestType.ArenaDefenceSet, selectedHeroID, petID, attackIndex, defenseIndex, groupID, wantGroupID);
                break;
            case FormationType.PVP:
                ClientHelper.SendRequest(this, GameRequestType.BattleJoinPVP, selectedHeroID, petID, attackIndex, defenseIndex, groupID, wantGroupID);
                break;
            case FormationType.PPVE:
                // PPVE and the 2v2 join below send only the hero, pet and two indexes; no group
                // ids are sent.
                ClientHelper.SendRequest(this, GameRequestType.BattleJoinPPVE, selectedHeroID, petID, attackIndex, defenseIndex);
                break;
            case FormationType.SecretLand:
                //秘境换入困难，minDifficulty传1
                int minDifficulty = vars.Length > 2 ? (int)CollectionHelper.Get(vars, 2) : 1;
                // The difficulty falls back to 1 when only two values are given. It is sent
                // between the defense index and the group id.
                ClientHelper.SendRequest(this, GameRequestType.SecretLandEnter, value, selectedHeroID, petID, attackIndex, defenseIndex, minDifficulty, groupID, wantGroupID);
                break;
            case FormationType.PVP2v2:
                ClientHelper.SendRequest(this, GameRequestType.BattleJoinPVP2v2, selectedHeroID, petID, attackIndex, defenseIndex);
                break;
            case FormationType.FriendPVP:
                ClientHelper.SendRequest(this, GameRequestType.SocialFriendEnterFight, selectedHeroID, petID, attackIndex, defenseIndex,LocalCache.CurrentFriendBattleUniqueID,groupID,wantGroupID);
                break;
            case FormationType.GuardPrepare:
                // Guard preparation sends no request from this method. It closes the formation
                // window and passes the guard source's NPCID, looked up by value, to the zone
                // content in the Prepare state.
                WindowManager.CloseWindow(WindowType.Formation);
                NPCGuardSource guardSource = SourceCache<NPCGuardSource>.GetSource(value);

                ZoneController.Instance.ZoneContent.OnClickNPCGuard(guardSource.NPCID, NPCGuardState.Prepare, selectedHeroID, petID);
                break;
            case FormationType.SingleMiJing:
                //目前是boss秘境
                object subIdexs = vars.Length > 2 ? CollectionHelper.Get(vars, 2) : 0;
                // Boss secret-land entry takes the sub-index from vars[2] (boxed 0 if absent) and
                // the secret-land id from vars[3]. It does not use value.
                int mijingId = vars.Length > 3 ? (int)CollectionHelper.Get(vars, 3) : 0;
                ClientHelper.SendRequest(this, GameRequestType.MiJingSingleEnter, mijingId, selectedHeroID, petID, attackIndex, defenseIndex, subIdexs, groupID, wantGroupID);
                break;
            case FormationType.WorldBossMiJing:
                // World boss and multiple-player secret lands both send MiJingMultipleEnter,
                // defaulting the extra argument to an empty string.
                object ss = vars.Length > 2 ? CollectionHelper.Get(vars, 2) : string.Empty;
                ClientHelper.SendRequest(this, GameRequestType.MiJingMultipleEnter, selectedHeroID, petID, attackIndex, defenseIndex, ss, groupID, wantGroupID);
                break;
            case FormationType.GuildBossMiJing:
                // The guild boss id comes from vars[1], the same slot that value reads.
                int mijing = vars.Length > 1 ? (int)CollectionHelper.Get(vars, 1) : 0;
                ClientHelper.SendRequest(this, GameRequestType.MiJingGuildBossEnter, selectedHeroID, petID, attackIndex, defenseIndex, mijing, groupID, wantGroupID);
                break;
            case FormationType.MultiplyMiJing:
                object subIdexs1 = vars.Length > 2 ? CollectionHelper.Get(vars, 2) : string.Empty;
                ClientHelper.SendRequest(this, GameRequestType.MiJingMultipleEnter, selectedHeroID, petID, attackIndex, defenseIndex, subIdexs1, groupID, wantGroupID);
                break;
            case FormationType.VoidTest:
                object subIndex = vars.Length > 2 ? CollectionHelper.Get(vars, 2) : 0;
                ClientHelper.SendRequest(this, GameRequestType.VoidTestChallenge, value, selectedHeroID, petID, attackIndex, defenseIndex, groupID, wantGroupID);
                break;
            case FormationType.RankingMatch:
                // Ranking matches only save the formation and force the formation window closed;
                // no battle is entered from here.
                ClientHelper.SendRequest(this, GameRequestType.SaveFormation, selectedHeroID, petID, attackIndex, defenseIndex, groupID, wantGroupID);               
                WindowManager.CloseWindow(WindowType.Formation , true , true);
                break;
            case FormationType.RankingMatchScuffle:
                //直接保存阵形
                ClientHelper.SendRequest(this, GameRequestType.SaveFormation, selectedHeroID, petID, attackIndex, defenseIndex, groupID, wantGroupID);
                WindowManager.CloseWindow(WindowType.Formation, true , true);
                break;
            case FormationType.Wanted:
                object subIndexs = vars.Length > 2 ? CollectionHelper.Get(vars, 2) : 0;
                // Wanted challenges send the sub-index right after the wanted id, ahead of the
                // hero id. This order differs from the other requests.
                ClientHelper.SendRequest(this, GameRequestType.WantedChallenge, value, subIndexs, selectedHeroID, petID, attackIndex, defenseIndex, groupID, wantGroupID);
                break;
            case FormationType.VitrualBattle:
                // Virtual battles go through the FightNormal request with value as its id.
                ClientHelper.SendRequest(this, GameRequestType.FightNormal, value, selectedHeroID, petID, attackIndex, defenseIndex, groupID, wantGroupID);
                break;
            case FormationType.GuildPointDefender:
                // The defender formation is tied to the guild point currently shown, and the point
                // id goes last in the request.
                int pointID = LocalCache.CurrentGuildPointDisplay.PointID;
                ClientHelper.SendRequest(this, GameRequestType.GuildPointSetDefenderFormation, selectedHeroID, petID, attackIndex, defenseIndex, groupID, wantGroupID, pointID);
                WindowManager.CloseWindow(WindowType.Formation, true, true);
                break;
            case FormationType.GuildPointBattle:
                // Indexes vars directly, so callers must pass at least three values, and vars[2]
                // must be a boxed Guid.
                Guid defenderGamerID = (Guid)vars[2];
                int pID = LocalCache.CurrentGuildPointDisplay.PointID;
                ClientHelper.SendRequest(this, GameRequestType.GuildPointAttackEnterBattle, pID, defenderGamerID, selectedHeroID, petID, attackIndex, defenseIndex, groupID, wantGroupID);
                break;
        }
    }

    /// <summary>
    /// 请求移动到指定位置
    /// </summary>
    /// <param name="x"></param>
    /// <param name="z"></param>
    public void SendTownMove(int townID, int mapIndex, double x, double z)
    {
        TownSource townSource = SourceCache<TownSource>.GetSource(townID);
        // Move requests are sent only for major-city towns; for any other town the call does
        // nothing.
        if (townSource.IsMajorCity)
        {
            ClientHelper.SendRequest(this, GameRequestType.TownMove, townID, mapIndex, x, z);
        }
    }

    /// <summary>
    /// 请求离开城镇
    /// </summary>
    public void SendTownLeave()
    {
        // Leaving is only requested while a town is cached, which OnTownEnter sets up.
        if (BattleCache.GetInstance().TownInfo != null)
        {
            ClientHelper.SendRequest(this, GameRequestType.TownLeave);
        }
    }
    #endregion

    #region 接受战斗流程消息

    /// <summary>
    /// 加载战斗回放完成
    /// </summary>
    [Observer(GameLogType.BattleRecordLoad)]
    public void LoadReplayCallback(GameEvent evt)
    {
        // The first argument is the whole replay. Its operation list is rekeyed by the string form
        // of each key, then stored as BattleRecordList for playback.
        BattleReplay battleReplay = (BattleReplay)evt.getArgs()[0];
        LocalCache.BattleRecordList = battleReplay.OperationList.ToDictionary(a => a.Key.ToString(), b => b.Value);

        LocalCache.BattleUniqueID = battleReplay.BattleInfo.UniqueID;

        BattleCache.GetInstance().BattleInfo = battleReplay.BattleInfo;
        BattleCache.GetInstance().ReplayID = battleReplay.BattleReplayID.ToString();
        // The replayed battle is the one its battle info names, as for the other battles the server sends.
        BattleCache.GetInstance().CurrentBattleID = -1;

        // If a replay scene is still loading from an earlier Record response, that response has
        // already swapped GamerID. The real id is restored from CacheGamerID here so the swap
        // below does not stack on top of the first one.
        if (loadingScene && LocalCache.BattleMode == BattleModeEnum.Record)
        {
            LocalCache.Gamer.GamerID = BattleCache.GetInstance().CacheGamerID;
        }
        LocalCache.BattleMode = BattleModeEnum.Record;

        string enemyID = string.Empty;
        // Walks the groups from last to first. If the local gamer is in any group, the result is
        // the local gamer's own id; otherwise it ends as the GamerID of group 0, the last one
        // visited. For example, with groups [A, B] and local gamer B, it stops at index 1 with B.
        // With local gamer C, it visits B and then A, and ends with A. An empty group list leaves
        // string.Empty.
        for (int i = BattleCache.GetInstance().BattleInfo.GroupList.Count - 1; i >= 0; i--)
        {
            if (LocalCache.Gamer.GamerID == BattleCache.GetInstance().BattleInfo.GroupList[i].GamerID)
            {
                enemyID = LocalCache.Gamer.GamerID;
                break;
            }
            else
            {
                enemyID = BattleCache.GetInstance().BattleInfo.GroupList[i].GamerID;
            }
        }
        // Keeps the real gamer id in CacheGamerID, then makes the chosen id the active GamerID for
        // the replay. The restore step above reads it back from there.
        BattleCache.GetInstance().CacheGamerID = LocalCache.Gamer.GamerID;
        LocalCache.Gamer.GamerID = enemyID;

        // Same guard used by every enter handler: only the first response while no load is running
        // starts the scene load.
        if (loadingScene)
        {
            return;
        }
        else
        {
            loadingScene = true;
        }
        LoadManager.LoadScene(SceneType.Battle);
    }

    /// <summary>
    /// 战役战斗启动成功，需要加载战斗场景
    /// </summary>
    [Observer(GameLogType.CampaignEnter)]
    public void CampaignEnter(GameEvent evt)
    {
        // Each battle entry resets the cached group id to 0 before the new battle info is stored.
        LocalCache.CacheGroupID = 0;

        // When the novice guide's current step starts with entering a campaign, the loading flag
        // is cleared so this response always loads the scene.
        if (NoviceManager.InNovice() && NoviceManager.Controller.CurrentNode != null)
        {
            NoviceStep step = NoviceManager.Controller.CurrentNode.StepList[NoviceManager.Controller.CurrentStepIndex];
            if (step.ActionList[0].Type == NoviceActionType.EnterCampaign)
            {
                loadingScene = false;
            }
        }

        // Campaign entry carries the battle info in the second argument, not the first as in the
        // other enter handlers.
        BattleInfo battleInfo = (BattleInfo)evt.getArgs()[1];

        LocalCache.BattleUniqueID = battleInfo.UniqueID;

        BattleCache.GetInstance().BattleInfo = battleInfo;
        LocalCache.BattleRecordList = null;
        BattleCache.GetInstance().CurrentBattleID = -1;

        // The campaign id now comes from the server's battle info rather than from the value
        // cached when the request was sent.
        LocalCache.CacheCampaignID = battleInfo.Var.CampaignID;
        LocalCache.BattleMode = BattleModeEnum.Normal;

        if (loadingScene)
        {
            return;
        }
        else
        {
            loadingScene = true;
        }

        CampaignSource campaignSource = SourceCache<CampaignSource>.GetSource(LocalCache.CacheCampaignID);
        // An unknown campaign id shows an error and returns without loading any scene.
        if (campaignSource == null)
        {
            UIManager.ShowFixedMessage(this, TranslationHelper.Translate("Msg_ZYIDW0"));
            return;
        }

        // Uses the campaign's first battle to choose the scene; FirstOrDefault yields 0 when the
        // list is empty. A scene name of "Battle" uses the standard battle scene type, and any
        // other name is loaded by name.
        int firstBattleId = campaignSource.BattleList.FirstOrDefault();
        BattleSource firstBattle = SourceCache<BattleSource>.GetSource(firstBattleId);

        LoadManager.SetFirstBattleID(firstBattleId);
        if (firstBattle.BattleScene == "Battle")
        {
            LoadManager.LoadScene(SceneType.Battle);
        }
        else
        {
            LoadManager.LoadSceneByName(firstBattle.BattleScene);
        }
    }

    /// <summary>
    /// 进入PVP
    /// </summary>
    [Observer(GameLogType.PVPBattleEnter)]
    public void PVPEnter(GameEvent evt)
    {
        //参数1：需要加载的战斗记录列表
        BattleInfo battleInfo = (BattleInfo)evt.getArgs()[0];

        //参数2：pvp是否敌方
        Boolean isOppo = (Boolean)evt.getArgs()[1];

        LocalCache.BattleUniqueID = battleInfo.UniqueID;

        BattleCache.GetInstance().BattleInfo = battleInfo;
        LocalCache.BattleRecordList = null;
        BattleCache.GetInstance().CurrentBattleID = -1;
        // PVP is the only entry here that uses the Multiple battle mode; the other server battles
        // use Normal.
        LocalCache.BattleMode = BattleModeEnum.Multiple;

        if (loadingScene)
        {
            return;
        }
        else
        {
            loadingScene = true;
        }

        LoadManager.LoadScene(SceneType.Battle);
    }

    /// <summary>
    /// Guild point battles differ from the other enter handlers by keeping the battle info's own
    /// BattleID as the current battle id instead of -1.
    /// </summary>
    [Observer(GameLogType.GuildPointEnterBattle)]
    public void GuildPointEnterBattle(GameEvent evt)
    {
        LocalCache.CacheGroupID = 0;
        BattleInfo battleInfo = (BattleInfo)evt.getArgs()[0];
        LocalCache.BattleUniqueID = battleInfo.UniqueID;
        BattleCache.GetInstance().BattleInfo = battleInfo;
        LocalCache.BattleRecordList = null;
        BattleCache.GetInstance().CurrentBattleID = battleInfo.BattleID;
        LocalCache.BattleMode = BattleModeEnum.Normal;
        if (loadingScene)
        {
            return;
        }
        else
        {
            loadingScene = true;
        }
        LoadManager.LoadScene(SceneType.Battle);
    }

    /// <summary>
    /// 副本战斗初始化消息
    /// </summary>
    [Observer(GameLogType.CopyEnter)]
    public void CopyEnter(GameEvent evt)
    {
        LocalCache.CacheGroupID = 0;

        BattleInfo battleInfo = (BattleInfo)evt.getArgs()[0];

        LocalCache.BattleUniqueID = battleInfo.UniqueID;

        BattleCache.GetInstance().BattleInfo = battleInfo;
        LocalCache.BattleRecordList = null;
        BattleCache.GetInstance().CurrentBattleID = -1;
        LocalCache.BattleMode = BattleModeEnum.Normal;

        if (loadingScene)
        {
            return;
        }
        else
        {
            loadingScene = true;
        }

        LoadManager.LoadScene(SceneType.Battle);
    }

    /// <summary>
    /// 秘境战斗初始化消息
    /// </summary>
    [Observer(GameLogType.SecretLandEnter)]
    public void SecretLandEnter(GameEvent evt)
    {
        LocalCache.CacheGroupID = 0;
        BattleInfo battleInfo = (BattleInfo)evt.getArgs()[0];

        LocalCache.BattleUniqueID = battleInfo.UniqueID;

        BattleCache.GetInstance().BattleInfo = battleInfo;
        LocalCache.BattleRecordList = null;
        BattleCache.GetInstance().CurrentBattleID = -1;
        LocalCache.BattleMode = BattleModeEnum.Normal;

        if (loadingScene)
        {
            return;
        }
        else
        {
            loadingScene = true;
        }

        LoadManager.LoadScene(SceneType.Battle);
    }

    [Observer(GameLogType.ArenaDefenceChange)]
    public void OnArenaDefenceSetSuccess(GameEvent evt)
    {
    }

    [Observer(GameLogType.ArenaChallenge)]
    public void OnArenaChallenge(GameEvent evt)
    {
        LocalCache.CacheGroupID = 0;
        BattleInfo battleInfo = (BattleInfo)evt.getArgs()[0];

        LocalCache.BattleUniqueID = battleInfo.UniqueID;

        BattleCache.GetInstance().BattleInfo = battleInfo;
        LocalCache.BattleRecordList = null;
        BattleCache.GetInstance().CurrentBattleID = -1;
        LocalCache.BattleMode = BattleModeEnum.Normal;

        if (loadingScene)
        {
            return;
        }
        else
        {
            loadingScene = true;
        }
        LoadManager.LoadScene(SceneType.Battle);
    }

    [Observer(GameLogType.TownEnter)]
    public void OnTownEnter(GameEvent evt)
    {
        // Mirrors the novice check in CampaignEnter, but for a step that starts by entering a
        // town.
        if (NoviceManager.InNovice() && NoviceManager.Controller.CurrentNode != null)
        {
            NoviceStep step = NoviceManager.Controller.CurrentNode.StepList[NoviceManager.Controller.CurrentStepIndex];
            if (step.ActionList[0].Type == NoviceActionType.EnterTown)
            {
                loadingScene = false;
            }
        }

        // The town info is the first argument. An optional second argument replaces the list of
        // gamers shown in the town; without it, the previous list stays.
        TownInfo townInfo = evt.getArgs()[0] as TownInfo;
        BattleCache.GetInstance().TownInfo = townInfo;
        LocalCache.CacheLastTownID = townInfo.TownID;
        if (evt.getArgs().Length > 1)
        {
            BattleCache.GetInstance().ListGamerTownDisplay = evt.getArgs()[1] as List<GamerTownDisplay>;
        }
        TownSource townSource = SourceCache<TownSource>.GetSource(townInfo.TownID);

        // The server sends no battle for a town, so one is built locally. It takes the town's
        // first battle id, a fresh random seed, an empty unique id and the town's groups.
        BattleInfo battleInfo = new BattleInfo
        {
            BattleID = townSource.BattleList[0],
            Type = BattleType.Town,
            RandomSeed = MathHelper.GetRandomSeed(),
            UniqueID = Guid.Empty,
            GroupList = townInfo.GroupList,
        };

        LocalCache.BattleUniqueID = battleInfo.UniqueID;

        BattleCache.GetInstance().BattleInfo = battleInfo;
        LocalCache.BattleRecordList = null;
        BattleCache.GetInstance().CurrentBattleID = -1;
        LocalCache.BattleMode = BattleModeEnum.Normal;

        BattleSource battleSource = SourceCache<BattleSource>.GetSource(battleInfo.BattleID);

        // The window to open after loading defaults to one derived from the previous battle type.
        // A nonzero ReturnWindowType overrides it: 1 opens Pet; 2 and 5 open Copy; 3 opens
        // MoJingManager; 4 and 6 open Hero, each with no parameters. Any other value keeps the
        // default. For example, 5 after a copy battle opens Copy with no chapter id instead of
        // CopyTreasure.
        WindowType willOpenWindow = getWillOpenWindow();
        object[] willOpenParams = getWillOpenParams();
        switch (BattleCache.GetInstance().ReturnWindowType)
        {
            case 1:
                willOpenWindow = WindowType.Pet;
                willOpenParams = new object[] { };
                break;
            case 2://return to CopyChapter
            case 5://should return to copy not copyTreasure
                {
                    willOpenWindow = WindowType.Copy;
                    willOpenParams = new object[] { };
                }
                break;
            case 3://open seal window
                willOpenWindow = WindowType.MoJingManager;
                willOpenParams = new object[] { };
                break;
            case 4://return to hero earring tab
            case 6://return to hero ring tab
                willOpenWindow = WindowType.Hero;
                willOpenParams = new object[] { };
                break;
        }
        // Reset to -1 so the override applies to this one town entry only.
        BattleCache.GetInstance().ReturnWindowType = -1;


        if (loadingScene)
        {
            return;
        }
        else
        {
            loadingScene = true;
        }

        LoadManager.SetFirstBattleID(battleInfo.BattleID);

        // Picks the scene the same way CampaignEnter does, and also passes along the window to
        // open and its parameters.
        if (battleSource.BattleScene == "Battle")
        {
            LoadManager.LoadScene(SceneType.Battle, willOpenWindow, willOpenParams);
        }
        else
        {
            LoadManager.LoadSceneByName(battleSource.BattleScene, willOpenWindow, willOpenParams);
        }
    }

    /// <summary>
    /// 指定战斗场景初始化消息
    /// </summary>
    [Observer(GameLogType.ZoneNPCGuardBattleStart)]
    public void OnZoneNPCGuardBattleStart(GameEvent evt)
    {
        BattleInfo battleInfo = (BattleInfo)evt.getArgs()[0];

        LocalCache.BattleUniqueID = battleInfo.UniqueID;

        BattleCache.GetInstance().BattleInfo = battleInfo;
        LocalCache.BattleRecordList = null;
        BattleCache.GetInstance().CurrentBattleID = -1;
        LocalCache.BattleMode = BattleModeEnum.Normal;

        if (loadingScene)
        {
            return;
        }
        else
        {
            loadingScene = true;
        }

        LoadManager.LoadScene(SceneType.Battle);
    }

    /// <summary>
    /// 进入虚空试炼
    /// </summary>
    [Observer(GameLogType.VoidTestChallenge)]
    public void OnVoidTestChallenge(GameEvent evt)
    {
        LocalCache.CacheGroupID = 0;

        BattleInfo battleInfo = (BattleInfo)evt.getArgs()[0];

        LocalCache.BattleUniqueID = battleInfo.UniqueID;

        BattleCache.GetInstance().BattleInfo = battleInfo;
        LocalCache.BattleRecordList = null;
        BattleCache.GetInstance().CurrentBattleID = -1;
        LocalCache.BattleMode = BattleModeEnum.Normal;

        if (loadingScene)
        {
            return;
        }
        else
        {
            loadingScene = true;
        }

        LoadManager.LoadScene(SceneType.Battle);
    }

    /// <summary>
    /// 进入世界大boss
    /// </summary>
    [Observer(GameLogType.WorldQuestCopyEnter)]
    public void WorldQuestCopyEnter(GameEvent evt)
    {
        LocalCache.CacheGroupID = 0;

        BattleInfo battleInfo = (BattleInfo)evt.getArgs()[0];

        LocalCache.BattleUniqueID = battleInfo.UniqueID;

        BattleCache.GetInstance().BattleInfo = battleInfo;
        LocalCache.BattleRecordList = null;
        BattleCache.GetInstance().CurrentBattleID = -1;
        LocalCache.BattleMode = BattleModeEnum.Normal;

        if (loadingScene)
        {
            return;
        }
        else
        {
            loadingScene = true;
        }

        LoadManager.LoadScene(SceneType.Battle);
    }

    /// <summary>
    /// 接收到战斗服务器connect
    /// </summary>
    /// <param name="evt"></param>
    [Observer(GameLogType.CrossServer_Connect)]
    public void BattleCrossServerConnect(GameEvent evt)
    {
        // Arguments are the battle server address, its port as a string, the battle token and the
        // battle type. int.Parse throws if the port text is not a number.
        string ip = evt.GetString(0);
        int port = int.Parse(evt.GetString(1));
        string tokenID = evt.GetString(2);
        int type = evt.GetInt(3);

        Logger.Log("战斗服务器" + ip + ":" + port);
        // Records the cross-server state before the repeat check below, so even a refused repeat
        // overwrites the type and token.
        BattleCache.GetInstance().IsCrossServer = true;
        BattleCache.GetInstance().CrossServerBattleType = type;
        BattleCache.GetInstance().CrossServerBattleToken = tokenID;

        // Once connected, sends the token with the serialized passport. Type 8 sends a join
        // request and type 13 a ranking search; any other type sends nothing.
        Action onConnect = () =>
        {
            List<string> tokens = new List<string>() { tokenID };
            List<byte[]> datas = new List<byte[]>() { SerializationHelper.Serialize<object>(LocalCache.Gamer.Passport) };
            //竞技场战斗
            if (type == 8)
            {
                ClientHelper.SendRequestDataToCross((int)GameRequestType.CrossServer_Join, tokens, datas);
            }
            //跨服pvp战斗
            else if (type == 13)
            {
                ClientHelper.SendRequestDataToCross((int)GameRequestType.CrossServer_RankingSearch, tokens, datas);
            }
        };

        if (connecting)
        {
            UIManager.ShowTransMessage("GameExceptionType_ChatIsTooFast");
            return;
        }

        // Reuses an open cross-server socket and runs the callback at once; otherwise it connects
        // first and the callback runs after the connection is made.
        if (GameClient.Instance().SocketClient_CrossServer == null || GameClient.Instance().SocketClient_CrossServer.IsClosed)
            GameClient.Instance().Connect_CrossServer(ip, port, onConnect);
        else
            onConnect.Invoke();

        GameClient.Instance().Disconnect_CrossServer_Time = DateTime.MaxValue;

        // Starts the three-second window that blocks repeat connects and then checks the
        // connection.
        StartCoroutine(_checkConnect());
    }

    /// <summary>
    /// Holds connecting for three seconds, then shows a not-connected message if the cross-server
    /// socket or its connection is missing or not connected. It does not retry.
    /// </summary>
    IEnumerator _checkConnect()
    {
        connecting = true;
        yield return new WaitForSeconds(3);
        connecting = false;
        if (GameClient.Instance().SocketClient_CrossServer == null ||
            GameClient.Instance().SocketClient_CrossServer.Connection == null ||
            !GameClient.Instance().SocketClient_CrossServer.Connection.Connected)
        {
            UIManager.ShowTransMessage(this, "Msg_CrossServerNotConnected");
        }
    }

    [Observer(GameLogType.GamerFormationRenew)]
    [Observer(GameLogType.HeroFashionRenew)]
    public void GamerFormationRenew(GameEvent evt)
    {
        //战斗模块不更新阵型
        if (GameControl.Instance != null && BattleCache.GetInstance().BattleMode == (int)BattleModeEnum.Normal)
        {
            return;
        }
        // Every missing piece below (gamer, show formation, heroes, first hero, unit container)
        // ends the update quietly.
        if (LocalCache.Gamer == null)
        {
            return;
        }

        Formation formation = FormationHelper.GetFormation(LocalCache.Gamer, FormationType.Show);
        if (formation == null)
        {
            return;
        }
        if (formation.HeroList == null || formation.HeroList.Count == 0)
        {
            return;
        }
        // Only the first hero of the Show formation is used, and an id of 0 is skipped.
        int heroID = formation.HeroList[0];
        if (heroID == 0)
        {
            return;
        }
        Hero hero = HeroHelper.GetHero(LocalCache.Gamer, heroID);
        if (hero == null)
        {
            return;
        }

        if (UnitContainer.Instance == null)
        {
            return;
        }

        // Only the first controller in the hero category is switched, to the hero's mob id and
        // current fashion.
        List<BaseController> mobs = UnitContainer.Instance.GetControllerFromCategory(FacadeCategoryEnum.Hero);
        if (mobs != null && mobs.Count > 0)
        {
            MobController mob = mobs[0] as MobController;
            if (mob != null)
            {
                mob.SwitchModel(true, 0, null, true, hero.Data.MobID, hero.FashionID);
            }
        }
    }

    #region 通缉令
    /// <summary>
    /// 进入通缉令
    /// </summary>
    [Observer(GameLogType.WantedEnter)]
    public void OnWantedEnter(GameEvent evt)
    {
        LocalCache.CacheGroupID = 0;

        BattleInfo battleInfo = (BattleInfo)evt.getArgs()[0];

        LocalCache.BattleUniqueID = battleInfo.UniqueID;

        BattleCache.GetInstance().BattleInfo = battleInfo;
        LocalCache.BattleRecordList = null;
        BattleCache.GetInstance().CurrentBattleID = -1;
        LocalCache.BattleMode = BattleModeEnum.Normal;

        if (loadingScene)
        {
            return;
        }
        else
        {
            loadingScene = true;
        }

        LoadManager.LoadScene(SceneType.Battle);
    }
    [Observer(GameLogType.WantedRemove)]
    public void WantedRemove(GameEvent evt)
    {
        // The wanted index is read from the second argument; the first argument is not used.
        int index = evt.GetInt(1);
        WantedControl.WantedRemove(index);
    }

    [Observer(GameLogType.WantedAdd)]
    public void WantedAdd(GameEvent evt)
    {
        // The rarity arrives as a boxed int and is unboxed before it is cast to the enum.
        Rarity rarity = (Rarity)(int)evt.getArgs()[0];
        WantedNpc wantedNPC = (WantedNpc)evt.getArgs()[1];
        WantedControl.WantedAdd(rarity, wantedNPC);
    }

    [Observer(GameLogType.SciamachyEnter)]
    public void OnSciamachyEnter(GameEvent evt)
    {
        LocalCache.CacheGroupID = 0;

        BattleInfo battleInfo = (BattleInfo)evt.getArgs()[0];

        LocalCache.BattleUniqueID = battleInfo.UniqueID;

        BattleCache.GetInstance().BattleInfo = battleInfo;
        LocalCache.BattleRecordList = null;
        BattleCache.GetInstance().CurrentBattleID = -1;
        LocalCache.BattleMode = BattleModeEnum.Normal;

        if (loadingScene)
        {
            return;
        }
        else
        {
            loadingScene = true;
        }

        LoadManager.LoadScene(SceneType.Battle);
    }
    #endregion

    #region 秘境战斗服交互

    [Observer(GameLogType.MiJingMonsterHPChange)]
    public void OnMiJingMonsterHPChange(GameEvent evt)
    {
        int targetIndex = evt.GetInt(0);
        // The server sends the HP lost as a boxed double, and it is applied as a negative HitPoint
        // change, so 120 becomes -120.
        double value = (double)evt.getArgs()[1];
        BattleAttributeChangeManager.AddAttribute(targetIndex, AttributeType.HitPoint, -value);
    }

    [Observer(GameLogType.MiJingLeave)]
    public void OnMiJingMemberLeave(GameEvent evt)
    {
        if (GameControl.Instance != null)
        {
            string gamerID = (string)evt.getArgs()[0];
            // Only the local gamer's own leave is acted on. With isWin still 0 the secret land is
            // exited at once; otherwise NeedLeave is set to defer the exit.
            if (gamerID == LocalCache.Gamer.GamerID)
            {
                if (BattleRuleManager.Instance.isWin == 0)
                {
                    MijingCache.Instance.Exit();
                }
                else
                {
                    MijingCache.Instance.NeedLeave = true;
                }
            }
        }
    }

    [Observer(GameLogType.FollowerInvite)]
    public void OnFollowerInvite(GameEvent evt)
    {
        // Follower events are handled only while GameControl exists; otherwise they are ignored.
        if (GameControl.Instance != null)
        {
            NPCFollowerControl.Instance.InitFollower(false);
        }
    }

    [Observer(GameLogType.FollowerQuery)]
    public void OnFollowerQuery(GameEvent evt)
    {
        if (GameControl.Instance != null)
        {
            NPCFollowerControl.Instance.ChangeFollowerState();
        }
    }


    #endregion 秘境战斗

    #region 阵形分享

    [Observer(GameLogType.ReplayShareSuccess)]
    public void OnReplayShareSuccess(GameEvent evt)
    {
        UIManager.ShowMessage(this, TranslationHelper.Translate("Msg_Share_Success"));
    }

    #endregion 阵形分享

    #endregion

    /// <summary>
    /// Arena battles return the Arena window. Copy and world quest copy battles look up
    /// LastCampaignID as a copy id and return CopyTreasure when its CopyLevel is above 1 (for
    /// example 2), or Copy otherwise. Every other type returns None.
    /// </summary>
    private WindowType getWillOpenWindow()
    {
        switch (BattleCache.GetInstance().PreBattleType)
        {
            case BattleType.Campaign:
                break;
            case BattleType.MiJingBattle:
                break;
            case BattleType.Arena:
                return WindowType.Arena;
            case BattleType.Copy:
            case BattleType.WorldQuestCopy:
                // A missing copy source also falls through to the plain Copy window.
                var copyItem = SourceCache<CopySource>.GetSource(BattleCache.GetInstance().LastCampaignID);
                if (copyItem != null && copyItem.CopyLevel > 1)
                {
                    return WindowType.CopyTreasure;
                }
                else
                {
                    return WindowType.Copy;
                }
            case BattleType.SecretLand:
                break;
            case BattleType.NPCGuard:
                break;
        }

        return WindowType.None;
    }

    /// <summary>
    /// Pairs with getWillOpenWindow: the two copy types pass the cached chapter id, and everything
    /// else gets an empty array.
    /// </summary>
    private object[] getWillOpenParams()
    {
        switch (BattleCache.GetInstance().PreBattleType)
        {
            case BattleType.Copy:
            case BattleType.WorldQuestCopy:
                return new object[] { LocalCache.CacheChapterID };
            default:
                return new object[] { };
        }
    }
}
