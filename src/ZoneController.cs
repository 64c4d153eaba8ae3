using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Destiny.Framework;
using Destiny.Game;

/// <summary>
/// The zone scene's root: it knows the zone shown, sets up its map (ZoneContent) and the HUD, sends
/// the zone's requests (NPC talk, casting, town investigation, NPC escorts, map chests) and hands the
/// replies to the map.
/// </summary>
public class ZoneController : MonoBehaviour
{
    public static ZoneController Instance;

    /// <summary>
    /// The zone the party last stood in; -1 after a teleport, so the party is placed at NextTransportPos.
    /// </summary>
    public static int LastZoneID;
    public static string NextTransportPos = string.Empty;
    public static Vector3 CurrentMoveToPosition;

    // Replies that came while another scene was loaded; the map applies them once it is set up.
    public static List<CampaignHistory> MissedCampaignHistoryMsgList = new List<CampaignHistory>();
    public static List<int> MissedAcceptQuestMsgList = new List<int>();

    public ZoneContent ZoneContent;
    public Camera UIBottomCamera;
    public int ZoneID;
    public bool EnableAirShip;
    public bool AirShipDirty;

    /// <summary>
    /// Whether the map camera follows the party.
    /// </summary>
    public bool EnableFollow
    {
        get { return ZoneContent.CameraFollow.enabled; }
        set { ZoneContent.CameraFollow.enabled = value; }
    }

    void Awake()
    {
        Instance = this;
        ZoneID = LocalCache.CacheZoneID > 0 ? LocalCache.CacheZoneID : LocalCache.Gamer.ZoneID;
        ClientNotifier.GetInstance().Bind(this);
    }

    IEnumerator Start()
    {
        WindowManager.CreateNUUIRoot();
        EnableAirShip = LocalCache.Gamer.AirshipID > 0;
        ClientHelper.SendRequest(this, GameRequestType.EnterZone, ZoneID);
        yield return StartCoroutine(ZoneContent.InitZone());
        // The window the load asked for (a guild point attack's window after its battle).
        WindowManager.OpenWillOpenWindow();
        // The map is up: the loading screen goes.
        LoadManager.SetProgress(100);
        MissedCampaignHistoryMsgList.Clear();
        MissedAcceptQuestMsgList.Clear();
        ZoneContent.RenewTownPointList(true);
        // The zone's guild points, marked on their towns once they come (GuildPointDisplayQuery).
        ClientHelper.SendRequest(this, GameRequestType.QueryPointDisplayList, string.Join(",", MapHelper.GetZoneGuildPointIDList(ZoneID)));
        // The zone's NPCs the gamer's quests show stand on the map.
        ZoneContent.RefreshNPCList();
        yield return StartCoroutine(ZoneContent.RefreshNPCQuestState());
    }

    void Update()
    {
        if (AirShipDirty)
        {
            AirShipDirty = false;
            EnableAirShip = LocalCache.Gamer.AirshipID > 0;
        }
    }

    void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind(this);
        if (Instance == this)
        {
            Instance = null;
        }
    }

    /// <summary>
    /// Whether a point of the map lies over an obstacle, which only the airship flies over.
    /// </summary>
    public bool CheckPointIsOverObstacle(Vector3 point)
    {
        for (int i = 0; i < ZoneContent.listAbstacles.Count; i++)
        {
            Collider collider = ZoneContent.listAbstacles[i].GetComponent<Collider>();
            if (collider == null)
            {
                continue;
            }
            Bounds bounds = collider.bounds;
            if (bounds.Contains(new Vector3(point.x, bounds.center.y, point.z)))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Plays a short effect at a point of the map.
    /// </summary>
    public void LoadNPCEffect(string effectName, Vector3 position)
    {
        GameObject effect = AssetBundleLoader.getInstance().CreateGameObject("Battle/Common/Effect/" + effectName, position.x, position.y, position.z);
        Destroy(effect, 2f);
    }

    public void GetMapChestReward(int chestID)
    {
        ClientHelper.SendRequest(this, GameRequestType.GetMapChestReward, chestID);
    }

    public void OnClickCampaign(int campaignID)
    {
        if (!CampaignHelper.CheckCampaignCanEnter(campaignID))
        {
            return;
        }
        LocalCache.CacheCampaignID = campaignID;
        WindowManager.OpenFormationWindow(WindowType.Formation, false, FormationType.Campaign, campaignID);
    }

    public void OnClickChapter(int chapterID)
    {
        WindowManager.OpenWindow(WindowType.Copy, false, new object[] { chapterID });
    }

    public void EnterTown(int townID)
    {
        TownManager.EnterTown(townID, false);
    }

    public void OnFindNPC(int npcID)
    {
        ClientHelper.SendRequest(this, GameRequestType.TalkToAreaNPC, npcID);
    }

    public void OnClickNPCCasting(int npcID)
    {
        ClientHelper.SendRequest(this, GameRequestType.FindAreaNPCAndCasting, npcID);
    }

    public void OnClickTownInvestigate(int townID)
    {
        ClientHelper.SendRequest(this, GameRequestType.TownInvestigate, townID);
    }

    public void OnStartNPCGuard(int guardID, string selectedHeroID, int petID)
    {
        ClientHelper.SendRequest(this, GameRequestType.StartNPCGuard, guardID, selectedHeroID, petID);
    }

    public void EnterGuardBattle(int guardID, string tag)
    {
        ClientHelper.SendRequest(this, GameRequestType.EnterGuardBattle, guardID, tag);
    }

    /// <summary>
    /// Ends a won escort and waits until the server has closed it.
    /// </summary>
    public IEnumerator RequestForNPCGuardRewardAndFinishGuard(NPCGuardSource guard)
    {
        ClientHelper.SendRequest(this, GameRequestType.FinishGuard, guard.NPCGuardID);
        while (LocalCache.CurrentNPCGuardData != null)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Gives up an escort and waits until the server has closed it.
    /// </summary>
    public IEnumerator CancelNPCGuard(int guardID)
    {
        ClientHelper.SendRequest(this, GameRequestType.CancelGuard, guardID);
        while (LocalCache.CurrentNPCGuardData != null)
        {
            yield return null;
        }
    }

    [Observer(GameLogType.QuestAccept)]
    [Observer(GameLogType.QuestComplete)]
    public void OnQuestChange(GameEvent evt)
    {
        StartCoroutine(ZoneContent.RefreshNPCQuestState());
    }

    [Observer(GameLogType.CampaignRenewHistory)]
    public void OnCampaignHistory(GameEvent evt)
    {
        ZoneContent.RenewTownPointList();
    }

    [Observer(GameLogType.GuildPointDisplayQuery)]
    public void OnGuildPointDisplayQuery(GameEvent evt)
    {
        ZoneContent.RenewGuildPointList((List<GuildPointSimpleDisplay>)evt.getArgs()[0], true);
    }

    [Observer(GameLogType.MapChestRewarded)]
    public void OnMapChestRewarded(GameEvent evt)
    {
        ZoneContent.MapChestRewarded((int)evt.getArgs()[0]);
    }

    [Observer(GameLogType.ZoneNPCStartGuard)]
    public void OnNPCGuardStart(GameEvent evt)
    {
        ZoneContent.OnNPCGuardStart((NPCGuardData)evt.getArgs()[0]);
    }

    [Observer(GameLogType.ZoneNPCGuardRenew)]
    public void OnNPCGuardRenew(GameEvent evt)
    {
        ZoneContent.OnNPCGuardRenew((NPCGuardData)evt.getArgs()[0]);
    }

    [Observer(GameLogType.ZoneNPCGuardEnd)]
    public void OnNPCGuardEnd(GameEvent evt)
    {
        ZoneContent.OnNPCGuardEnd((NPCGuardData)evt.getArgs()[0]);
    }
}
