/// <summary>
/// Handles clicks on world map zones. Awake wires each MapZone found in the scene to OnZoneClick.
/// OnZoneClick rejects zone 0, zones whose "region" version key still needs an update, and zones
/// that fail their requirement check, showing a message for the last two. A zone that passes asks
/// for confirmation, then clears the pending transport position and loads its map.
/// </summary>
public class WorldmapController : UnityEngine.MonoBehaviour
{
    public MoveRect Rect;   //移动边框
    public UnityEngine.Vector3 DefaultPosition; //默认位置
    UnityEngine.Camera mainCamera;

    void Awake()
    {   
        //从主摄像机找到中心点
        mainCamera = UnityEngine.GameObject.FindGameObjectWithTag("BlurCamera").GetComponent<UnityEngine.Camera>();

        //找到所有地图点,加绑定事件
        var zones = UnityEngine.Object.FindObjectsOfType<MapZone>();
        foreach (var item in zones)
        {
            item.ZoneClickEvent = OnZoneClick;
        }
    }

    void OnZoneClick(int zoneID)
    {
        if (zoneID == 0)
            return;

        var newVersion = LocalCache.VersionData;

        // Zone 7, for example, is checked under the key "region7".
        string versionKey = "region" + zoneID;

        var upresult = Destiny.Game.VersionHelper.NeedUpdate(newVersion, versionKey);
        if (upresult == Destiny.Game.VersionUpdateInfo.Need)
        {
            UIManager.ShowTransMessage("Msg_ZoneNotOpen", false);
            return;
        }

        #region 开放等级不足
        //开放条件判断
        if (MapHelper.ValidateZoneRequirement(zoneID) == false)
        {
            var source = Destiny.Framework.SourceCache<Destiny.Game.ZoneSource>.GetSource(zoneID);
            if (source != null)
            {
                // A required level of 999 or more marks the zone as not open; lower levels are
                // shown through the zone's RequireLevelText format.
                if (source.RequireLevel >= 999)
                {
                    Alert.Show(TranslationHelper.Translate("Msg_WFQWXDT"), TranslationHelper.Translate("Msg_ZoneNotOpen"));
                }
                else
                {
                    Alert.Show(TranslationHelper.Translate("Msg_WFQWXDT"), string.Format(source.RequireLevelText, source.RequireLevel));
                }
            }
            return;
        }
        #endregion

        string mapName = Destiny.Framework.SourceCache<Destiny.Game.ZoneSource>.GetSource(zoneID).Name;


        Confirm.Show(TranslationHelper.Translate("Msg_Alert"), TranslationHelper.Translate("Msg_ConfirmChangeZone") + mapName, delegate
        {
            ZoneController.NextTransportPos = string.Empty;
            LoadManager.LoadZoneMap(zoneID);
        }, null);
    }

}
