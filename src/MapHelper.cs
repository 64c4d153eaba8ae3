/*
 * Static helpers for the map screen. Most of them read config tables through SourceCache (towns,
 * campaigns, guild points, chests, zones) and filter them against the player's quest, campaign and
 * level progress in LocalCache.Gamer, QuestHelper and CampaignHelper. Others spawn map UI prefabs
 * and convert positions between the unit camera, the item camera and the NGUI UI camera; the unit
 * and UI cameras are kept in CacheManager. The town unlock checks are layered: IsPosUnlocking
 * calls CheckPosUnlocked, which falls back to IsTownOpen, and IsTownShow uses IsTownOpen for
 * explore towns. AlwaysUnlockTagList is built on the first position check and then reused.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Destiny.Game;
using UnityEngine;
using System.Linq;
/// <summary>
/// 地图相关处理
/// </summary>
public static class MapHelper
{

    /// <summary>
    /// 永远解锁的区域（任务不需求）
    /// </summary>
    private static List<string> AlwaysUnlockTagList;

    /// <summary>
    /// 计算路径长度
    /// </summary>
    public static float CalculateDistance(Vector3[] corners)
    {
        // Sums the straight-line lengths between consecutive corners. For example, (0,0,0),
        // (3,4,0), (3,4,2) gives 5 + 2 = 7. Null, empty or single-corner input returns 0.
        float distance = 0f;

        if (corners == null)
            return distance;

        int count = corners.Length;

        if (count > 1)
        {
            Vector3 start = corners[0];
            for (int i = 1; i < count; i++)
            {
                Vector3 end = corners[i];
                distance += Vector3.Distance(start, end);
                // Moving start to the current corner means each segment is measured exactly once.
                start = end;
            }
        }

        return distance;
    }

    /// <summary>
    /// 创建角色对话头顶对话气泡（架）
    /// </summary>
    public static ZoneTalkBubble CreateTalkingSprite(Transform parent, int depth = 0)
    {
        // Setting transform.parent keeps the world position, so localPosition and localScale are
        // reset afterwards to place the bubble exactly on the parent. GetComponent returns null if
        // the created object has no ZoneTalkBubble.
        GameObject ui = Destiny.Framework.AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Map/ZoneTalkBubble", 0f, 0f, 0f);
        ui.transform.parent = parent;
        ui.transform.localPosition = Vector3.zero;
        ui.transform.localScale = Vector3.one;
        return ui.GetComponent<ZoneTalkBubble>();
    }

    /// <summary>
    /// 创建音频播放
    /// </summary>
    public static ZonAudioBubble CreateAudioBubble(Transform parent)
    {
        // Same spawn-and-attach steps as the talk bubble, with a different prefab and component.
        GameObject ui = Destiny.Framework.AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Map/ZonAudioBubble", 0f, 0f, 0f);
        ui.transform.parent = parent;
        ui.transform.localPosition = Vector3.zero;
        ui.transform.localScale = Vector3.one;
        return ui.GetComponent<ZonAudioBubble>();
    }
    /// <summary>
    /// Both cameras live in CacheManager, so a found camera is reused across calls and shared with
    /// any other reader of those fields.
    /// </summary>
    static Camera worldCamera
    {
        get { return CacheManager.MapHelper_worldCamera; }
        set { CacheManager.MapHelper_worldCamera = value; }
    }
    static Camera uiCamera
    {
        get { return CacheManager.MapHelper_uiCamera; }
        set { CacheManager.MapHelper_uiCamera = value; }
    }

    /// <summary>
    /// 根据模型的位置,获取UI上的对应的位置
    /// </summary>
    public static Vector3 GetUIPosFromWoldPos(Vector3 fromPos)
    {
        // The unit-layer camera is looked up lazily. If none is found the field stays null, the
        // method returns zero, and the next call searches again.
        if (worldCamera == null)
            worldCamera = NGUITools.FindCameraForLayer(Layer.Unit);

        if (worldCamera == null)
            return Vector3.zero;

        if (uiCamera == null)
            uiCamera = NGUITools.FindCameraForLayer(Layer.UI);

        if (uiCamera == null)
            return Vector3.zero;

        // ScreenToWorldPoint with z = 0 on a perspective camera returns the camera's own position
        // for every screen point. A perspective UI camera is therefore switched to orthographic
        // for the conversion.
        bool isChange = uiCamera.orthographic == false ? true : false;

        // Where the barrage appears on screen
        Vector3 pos = worldCamera.WorldToScreenPoint(fromPos);
        // Clearing depth places the point on the UI camera's plane rather than at the world
        // camera's distance.
        pos.z = 0f;

        if (isChange)
        {
            uiCamera.orthographic = true;
        }

        // Convert the screen position to world barrage
        Vector2 worldPosition = uiCamera.ScreenToWorldPoint(pos);

        // The original projection is restored before returning, so rendering keeps the UI camera's
        // normal setup.
        if (isChange)
        {
            uiCamera.orthographic = false;
        }

        // Only x and y are kept, so the returned z is 0.
        return new Vector3(worldPosition.x, worldPosition.y);
    }

    /// <summary>
    /// 根据UI的位置,获取世界中的对应的位置
    /// </summary>
    public static Vector3 GetWorldPosFromUIPos(Vector3 fromPos)
    {
        // Unlike the reverse conversion, this uses the Item-layer camera and fresh lookups each
        // call rather than the cached cameras.
        Camera worldCamera = NGUITools.FindCameraForLayer(Layer.Item);

        if (worldCamera == null)
            return Vector3.zero;

        Camera uiCamera = NGUITools.FindCameraForLayer(Layer.UI);

        bool isChange = uiCamera.orthographic == false ? true : false;

        if (isChange)
        {
            uiCamera.orthographic = true;
        }

        // Where the barrage appears on screen
        Vector3 pos = uiCamera.WorldToScreenPoint(fromPos);

        if (isChange)
        {
            uiCamera.orthographic = false;
        }

        // Zero depth asks for a point at distance 0 from the world camera, so the result lies in
        // the plane through that camera.
        pos.z = 0f;

        // Convert the screen position to world barrage
        pos = worldCamera.ScreenToWorldPoint(pos);

        return new Vector3(pos.x, pos.y, pos.z);
    }

    /// <summary>
    /// 转换为本地坐标
    /// </summary>
    public static Vector3 GetLocalPosFromPos(Vector3 fromPos, Transform parent)
    {
        // Chains two steps: world position to UI-camera world space, then to coordinates relative
        // to parent.
        Vector3 pos = GetUIPosFromWoldPos(fromPos);

        //这里的 worldCamera 与 uiCamera 是同一个摄像机
        Camera camera = NGUITools.FindCameraForLayer(Layer.UI);
        // Passing the UI camera as both cameras makes the screen round trip an identity, so only
        // the conversion into parent's local space remains. z is then cleared for flat UI
        // placement.
        Vector3 localPos = NGUIMath.WorldToLocalPoint(pos, camera, camera, parent);
        localPos.z = 0f;
        return localPos;
    }

    /// <summary>
    /// 获取单位周围随机位置
    /// </summary>
    public static Vector3 GetUnitAroundRandomPos(Vector3 unitPos)
    {
        // The scale of 3 does not affect the result because the direction is normalized later. If
        // the circle sample is exactly zero, normalized stays zero and the result equals unitPos.
        Vector2 randomDirection = UnityEngine.Random.insideUnitCircle * 3f;

        float randomRange = Destiny.Framework.MathHelper.GetRandom(3f, 5f);

        // The offset is horizontal, so the result keeps the unit's height; x and z lie at a
        // distance of randomRange from the unit in a random direction.
        Vector3 q = new Vector3(randomDirection.x, 0f, randomDirection.y).normalized * randomRange + unitPos;

        return q;
    }

    /// <summary>
    /// 获取指定区域，指定NPC身上战役列表
    /// </summary>
    public static List<CampaignSource> GetShowCampaignList(int zoneID, int npcID, List<CampaignHistory> historyList)
    {
        List<CampaignSource> result = new List<CampaignSource>();

        // Starts from every campaign configured for this zone and NPC. The filters below then drop
        // entries one by one.
        List<CampaignSource> temp = Destiny.Framework.SourceCache<CampaignSource>.GetSourceList().Where(s => s.ZoneID == zoneID && s.NPCID == npcID).ToList();

        for (int i = 0, imax = temp.Count; i < imax; i++)
        {
            CampaignSource source = temp[i];

            //过滤大任务
            if (source.RequireCampaignID == 0 && source.RequireHasQuestID == 0 && source.NPCID == 0)
                continue;

            // Campaigns that need a mission are never listed here.
            if (source.RequireMissonID > 0)
                continue;

            //检测战役是否完成
            bool hasComplete = Destiny.Game.CampaignHelper.CheckCampaignIsComplete(source.CampaignID);

            //Do strictly checking for campaign requirement.
            bool requireComplete = Destiny.Game.CampaignHelper.CheckCampaignRequireComplete(source.CampaignID);

            //需要显示大任务条件
            //战斗没有激活过 || 显示时需要大任务完成 && 显示大任务没有第一次激活过
            bool needShow = (hasComplete == false && requireComplete || (source.IsAlways == true && hasComplete != false));

            // && binds tighter than ||, so a campaign is shown in two cases: when it is not
            // complete and its requirement is met, or when it is complete and IsAlways is set. A
            // completed campaign without IsAlways is hidden.
            if (needShow)
            {
                result.Add(source);
            }
        }
        return result;
    }

    /// <summary>
    /// 获取当前章节死亡之城跃迁点
    /// </summary>
    public static List<TownSource> GetChapterTownList(int zoneID)
    {
        // Chapter towns are the zone's towns with a positive CopyChapterID.
        return Destiny.Framework.SourceCache<TownSource>.GetSourceList().Where(s => s.ZoneID == zoneID && s.CopyChapterID > 0).ToList();
    }

    /// <summary>
    /// 获取当前章节跃迁点列表
    /// </summary>
    public static List<TownSource> GetTownList(int zoneID)
    {
        List<TownSource> result = Destiny.Framework.SourceCache<TownSource>.GetSourceList().Where(s => s.ZoneID == zoneID).ToList();
        return result;
    }

    /// <summary>
    /// 获取当前章节据点Tag列表
    /// </summary>
    public static List<int> GetZoneGuildPointIDList(int zoneID)
    {
        List<TownSource> townList = GetTownList(zoneID);
        if (townList == null)
            return null;
        // For each guild point this scans the zone's town list for a matching TownID, so the cost
        // is points × towns. Each matching point appears once, in SourceCache order.
        List<GuildPointSource> tempSourceList = Destiny.Framework.SourceCache<GuildPointSource>.GetSourceList().Where(s =>
        {
            return townList.Find(t => t.TownID == s.TownID) != null;
        }).ToList();

        List<int> guildPointIDList = tempSourceList.Select(t => t.PointID).ToList();

        return guildPointIDList;
    }

    /// <summary>
    /// 获取据点资源
    /// </summary>
    public static GuildPointSource GetGuildPointSource(int townID)
    {
        // Only the first point for the town is returned; List.Find gives null when there is none.
        return Destiny.Framework.SourceCache<GuildPointSource>.GetSourceList().Find(t => t.TownID == townID);
    }

    /// <summary>
    /// 判断是否显示跃迁点
    /// </summary>
    public static bool IsTownShow(TownSource town)
    {
        // Normal towns are always shown. Explore towns follow IsTownOpen. Any other type appears
        // only after its boss campaign is complete.
        if (town.Type == TownType.Normal)
            return true;
        else if (town.Type == TownType.Explore)
            return IsTownOpen(town);
        else
        {
            return Destiny.Game.CampaignHelper.CheckCampaignIsComplete(town.BossCampaignID);
        }
    }

    public static bool IsTownInSpecialLock(TownSource town)
    {
        // Returns true at the first span whose lock event has happened while its UnLockQuestID
        // quest is not yet rewarded. The lock event is a rewarded quest or a completed campaign,
        // chosen by LockCondition. Other conditions never lock, and an empty list gives false.
        for (int i = 0; i < town.TownLockSpanList.Count; i++)
        {
            //如果解锁任务完成了 但是上锁任务还未完成 则直接显示当前设置为显示置灰
            if (((town.TownLockSpanList[i].LockCondition == ConditionEnum.QuestCompleted &&
                Destiny.Game.QuestHelper.HasRewardedQuest(town.TownLockSpanList[i].LockID)) ||
                (town.TownLockSpanList[i].LockCondition == ConditionEnum.CampaignCompleted &&
                Destiny.Game.CampaignHelper.CheckCampaignIsComplete(town.TownLockSpanList[i].LockID)))
                && !Destiny.Game.QuestHelper.HasRewardedQuest(town.TownLockSpanList[i].UnLockQuestID))
            {
                return true;
            }
        }
        return false;
    }

    public static string GetTownSpecialLockText(TownSource town)
    {
        // Treats every span's LockID as a quest ID, whatever its LockCondition. The first span
        // whose quest is rewarded and whose UnLockQuestID quest is not supplies the text;
        // otherwise an empty string is returned.
        for (int i = 0; i < town.TownLockSpanList.Count; i++)
        {
            //如果解锁任务完成了 但是上锁任务还未完成 则直接显示当前设置为显示置灰
            if (Destiny.Game.QuestHelper.HasRewardedQuest(town.TownLockSpanList[i].LockID) &&
                !Destiny.Game.QuestHelper.HasRewardedQuest(town.TownLockSpanList[i].UnLockQuestID))
            {
                return town.TownLockSpanList[i].Text;
            }
        }
        return string.Empty;
    }


    /// <summary>
    /// 跃迁过点是否解锁（可点击状态）
    /// </summary>
    public static bool IsTownOpen(TownSource town)
    {
        // Every check below must pass, in order: an ongoing quest, a held or rewarded quest, a
        // completed campaign, and a level. The first failing check returns false.
        if (town == null)
            return false;

        // With a non-empty list, holding any one of its quests is enough; an empty list skips this
        // check.
        if (town.RequireOnGoingQuestList.Count > 0)
        {
            bool isRequired = false;

            for (int i = 0; i < town.RequireOnGoingQuestList.Count; i++)
            {
                if (Destiny.Game.QuestHelper.HasQuest(town.RequireOnGoingQuestList[i]))
                {
                    isRequired = true;
                    break;
                }
            }

            if (!isRequired)
            {
                return false;
            }
        }

        // The required quest counts if it is either in progress or already rewarded.
        if (town.RequireCompleteOrHasQuestID > 0 &&
            !Destiny.Game.QuestHelper.HasRewardedQuest(town.RequireCompleteOrHasQuestID) &&
             !Destiny.Game.QuestHelper.HasQuest(town.RequireCompleteOrHasQuestID))
        {
            return false;
        }

        if (town.RequireCampaignID > 0 && !Destiny.Game.CampaignHelper.CheckCampaignIsComplete(town.RequireCampaignID))
        {
            return false;
        }

        // For example, RequireLevel 10 with player level 9 closes the town, and RequireLevel 0
        // never blocks.
        if (town.RequireLevel > 0 && LocalCache.Gamer.Level < town.RequireLevel)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// 判断区域节点是否已经解锁
    /// 特殊处理，地图中标明 永远开放的角色，不判断任务要求
    /// </summary>
    public static bool CheckPosUnlocked(int zoneID, string pos)
    {
        // Built once from towns with no campaign, quest or ongoing-quest requirement. The key is
        // MapPosTag + "z" + ZoneID, so tag "A1" in zone 3 becomes "A1z3". RequireLevel is not in
        // the filter, so these positions count as unlocked at any level.
        if (AlwaysUnlockTagList == null)
        {
            AlwaysUnlockTagList = Destiny.Framework.SourceCache<TownSource>.GetSourceList().Where(a => a.RequireCampaignID == 0 && a.RequireCompleteOrHasQuestID == 0 && a.RequireOnGoingQuestList.Count == 0).Select(a => a.MapPosTag + "z" + a.ZoneID).Distinct().ToList();
        }

        // The lookup key must be built in the same tag-then-zone format as the cached entries.
        string newKey = pos + "z" + zoneID;

        if (AlwaysUnlockTagList.Contains(newKey))
        {
            return true;
        }

        // Otherwise the first town matching the zone and tag decides; a position with no town is
        // treated as locked.
        var town = Destiny.Framework.SourceCache<TownSource>.GetSourceList().Find(a => a.ZoneID == zoneID && a.MapPosTag == pos);

        if (town == null)
            return false;

        return IsTownOpen(town);
    }

    /// <summary>
    /// 判断角色城市正在解锁
    /// </summary>
    public static bool IsPosUnlocking(int zoneID, string pos)
    {
        //优先判断是否已经解锁
        if (!CheckPosUnlocked(zoneID, pos))
            return false;

        if (AlwaysUnlockTagList == null)
            AlwaysUnlockTagList = Destiny.Framework.SourceCache<TownSource>.GetSourceList().Where(a => a.RequireCampaignID == 0 && a.RequireCompleteOrHasQuestID == 0 && a.RequireOnGoingQuestList.Count == 0).Select(a => a.MapPosTag + "z" + a.ZoneID).Distinct().ToList();

        string newKey = pos + "z" + zoneID;

        //判断是否在永久显示的列表中
        if (AlwaysUnlockTagList.Contains(newKey))
            return false;

        // True only for positions that are unlocked through IsTownOpen; positions unlocked because
        // they are in the always-unlocked list return false.
        return true;
    }

    /// <summary>
    /// 获取节点
    /// </summary>
    public static TownSource GetTownByPosTag(int zoneID, string pos)
    {
        // Returns the first matching town, or null when none matches.
        var town = Destiny.Framework.SourceCache<TownSource>.GetSourceList().Find(a => a.ZoneID == zoneID && a.MapPosTag == pos);
        return town;
    }

    /// <summary>
    /// 判断当前主线是否完成（不包含boss战）
    /// </summary>
    public static bool HasZoneMissionCompletedWithOutBoss(int zoneID)
    {
        return false;
    }

    /// <summary>
    /// 判断当前主线是否完成
    /// </summary>
    public static bool HasZoneMissionCompleted(int zoneID)
    {
        return false;
    }

    /// <summary>
    /// 获取角色坐标
    /// </summary>
    public static MapPositionTag GetPosByTag(List<MapPositionTag> tagList, string posTag)
    {
        // Returns the first tag that matches exactly, or null; tagList must not be null.
        return tagList.Find((MapPositionTag t) => t.PosTag == posTag);
    }

    /// <summary>
    /// 创建说明UI
    /// </summary>
    public static void ShowNewMapName(string headName, string description, int townID = 0)
    {
        //根据节点地图区分
        MapName map = null;
        // A townID that resolves to a safe area picks the town prefab; zero or a non-safe town
        // uses the other prefab.
        if (townID > 0 && Destiny.Framework.SourceCache<TownSource>.GetSource(townID).IsSafeArea)
        {
            map = Destiny.Framework.AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Map/MapNameTown", 0f, 0f, 0f).GetComponent<MapName>();
        }
        else
        {
            map = Destiny.Framework.AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Map/MapNameOther", 0f, 0f, 0f).GetComponent<MapName>();
        }
        // Both branches split headName into its first character and the rest, so "Abc" gives "A"
        // and "bc". headName needs at least one character or Substring(0, 1) throws. An empty
        // description leaves the bottom label blank.
        if (string.IsNullOrEmpty(description))
        {
            map.LableFirst.text = headName.Substring(0, 1);
            map.LableLast.text = headName.Substring(1);
            map.LableBottom.text = string.Empty;
        }
        else
        {
            map.LableFirst.text = headName.Substring(0, 1);
            map.LableLast.text = headName.Substring(1);
            map.LableBottom.text = description;
        }


        // The coroutine runs on the spawned object itself, which it later destroys.
        map.GetComponent<MapName>().StartCoroutine(ShowUI(map.transform));
    }

    private static IEnumerator ShowUI(Transform ui)
    {
        if (ui == null) { yield break; }

        // A freshly created object has no parent, so the loop runs at least once. Each frame it
        // looks for a UIRoot on the UI or Slider layer, takes the first match and attaches the
        // label there. It keeps waiting while no such root exists.
        while (ui.parent == null)
        {
            yield return null;
            GameObject uiroot = null;
            UIRoot[] rs = GameObject.FindObjectsOfType<UIRoot>();
            for (int i = 0; i < rs.Length; i++)
            {
                if (rs[i].gameObject.layer != Layer.UI && rs[i].gameObject.layer != Layer.Slider) continue;
                uiroot = rs[i].gameObject;
                break;
            }

            if (uiroot != null)
            {
                ui.parent = uiroot.transform;
                ui.localPosition = UnityEngine.Vector3.zero;
                ui.localScale = UnityEngine.Vector3.one;
            }
        }


        // Once attached, the sound plays after 0.1 s and the label is destroyed 4.9 s later, about
        // 5 s in total.
        yield return new UnityEngine.WaitForSeconds(0.1f);

        SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.EnterTown);


        yield return new UnityEngine.WaitForSeconds(4.9f);
        GameObject.Destroy(ui.gameObject);
    }

    /// <summary>
    /// 箱子是否已经被开启
    /// </summary>
    public static bool HasMapChestOpened(int chestID)
    {
        // An opened chest is one whose ID is in the player's rewarded chest list.
        return LocalCache.Gamer.RewardedMapChestList.Contains(chestID);
    }

    /// <summary>
    /// 获取本章所有宝箱
    /// </summary>
    public static List<MapChestSource> GetCurrentZoneChestList(int zoneID)
    {
        // The RemoveAll calls keep chests whose requirement ID is 0 or already satisfied. A chest
        // that needs both a campaign and a quest must satisfy both.
        List<MapChestSource> list = Destiny.Framework.SourceCache<MapChestSource>.GetSourceList().Where(a => a.ZoneID == zoneID).ToList();
        list.RemoveAll(a => a.RequireCompleteCampaignID > 0 && !Destiny.Game.CampaignHelper.CheckCampaignIsComplete(a.RequireCompleteCampaignID));
        list.RemoveAll(a => a.RequireCompleteQuestID > 0 && !Destiny.Game.QuestHelper.HasRewardedQuest(a.RequireCompleteQuestID));
        return list;
    }

    /// <summary>
    /// 获取本地城宝箱
    /// </summary>
    public static List<MapChestSource> GetCurrentTownChestList(int townID)
    {
        // Same requirement filtering as the zone list, keyed by town instead of zone.
        List<MapChestSource> list = Destiny.Framework.SourceCache<MapChestSource>.GetSourceList().Where(a => a.TownID == townID).ToList();
        list.RemoveAll(a => a.RequireCompleteCampaignID > 0 && !Destiny.Game.CampaignHelper.CheckCampaignIsComplete(a.RequireCompleteCampaignID));
        list.RemoveAll(a => a.RequireCompleteQuestID > 0 && !Destiny.Game.QuestHelper.HasRewardedQuest(a.RequireCompleteQuestID));
        return list;
    }

    public static bool ValidateZoneRequirement(int zoneID)
    {
        // The level check comes first. With a quest requirement, the quest must be held or
        // rewarded. Without one, only zone IDs up to 1 pass, so zone 1 with no quest is allowed at
        // a sufficient level while zone 2 with no quest is refused.
        var zoneSource = Destiny.Framework.SourceCache<ZoneSource>.GetSource(zoneID);
        if (zoneSource.RequireLevel > LocalCache.Gamer.Level)
            return false;
        if (zoneSource.RequireQuestID > 0)
        {
            if (!Destiny.Game.QuestHelper.HasQuest(zoneSource.RequireQuestID) && !Destiny.Game.QuestHelper.HasRewardedQuest(zoneSource.RequireQuestID))
                return false;
        }
        else if (zoneID > 1)
            return false;
        return true;
    }

    /// <summary>
    /// 换肤
    /// </summary>
    public static string GetTownSkin(int townID)
    {
        string appearance = string.Empty;
        var source = Destiny.Framework.SourceCache<Destiny.Game.TownSource>.GetSource(townID);
        // Later entries overwrite earlier ones, so the last entry whose quest is rewarded wins.
        // With none rewarded the result is an empty string.
        for (int i = 0, imax = source.BuildingAppearanceList.Count; i < imax; i++)
        {
            var ap = source.BuildingAppearanceList[i];
            if (Destiny.Game.QuestHelper.HasRewardedQuest(ap.QuestID))
            {
                appearance = ap.EffectName;
            }
        }

        return appearance;
    }

    /// <summary>
    /// 这个城镇有没有调查的任务需求
    /// </summary>
    public static bool IsTownCanInvestigate(TownSource town)
    {
        List<Destiny.Game.QuestProgress> quests = LocalCache.Gamer.QuestList;

        //全部任务
        for (int i = 0, imax = quests.Count; i < imax; i++)
        {
            Destiny.Game.QuestProgress quest = quests[i];

            for (int j = 0, jmax = quest.ObjectiveList.Count; j < jmax; j++)
            {
                Destiny.Game.ProgressObjective obt = quest.ObjectiveList[j];

                //过滤
                if (obt.TriggerType != Destiny.Game.ObjectiveTriggerType.TownInvestigate)
                    continue;

                //过滤已经完成的
                if (obt.IsComplete)
                    continue;

                Destiny.Game.Objective objective = quest.Data.ObjectiveList.Find((Destiny.Game.Objective o) =>
                {
                    return obt.Code == o.GetCode();
                });

                int townID = objective.TriggerValue;

                if (town.TownID == townID)
                    return true;
            }
        }

        return false;
    }

    public static string Name(this TownSource town)
    {
        if (town.TownNameConfigList == null || town.TownNameConfigList.Count == 0)
            return town.Name;
        // Configs are tried by Type in descending order, and the first satisfied one supplies the
        // name. A type not listed below returns its text immediately, and if nothing matches the
        // base Name is used.
        var configs = town.TownNameConfigList.OrderByDescending(a => a.Type);
        for (int i = 0; i < configs.Count(); i++)
        {
            TownNameConfig cfg = configs.ElementAt(i);
            switch (cfg.Type)
            {
                case TownNameQuestType.QuestAccept:
                    if (QuestHelper.HasQuest(Convert.ToInt32(cfg.QuestID)))
                        return cfg.Text;
                    break;
                case TownNameQuestType.QuestCompleted:
                    if (QuestHelper.HasRewardedQuest(Convert.ToInt32(cfg.QuestID)))
                        return cfg.Text;
                    break;
                case TownNameQuestType.TriggerQuestStep:
                    // Here QuestID holds "quest:group", so "1200:2" means quest 1200, group 2. The
                    // name applies once the player holds that quest and the objective for that
                    // group is complete; otherwise the next config is tried.
                    var strs = Destiny.Framework.StringHelper.SplitTrim(cfg.QuestID, ":");
                    int questID = int.Parse(strs[0]);
                    int group = int.Parse(strs[1]);
                    var quest = QuestHelper.GetQuest(questID);
                    if (quest == null)
                        break;
                    var objData = quest.Data.ObjectiveList.Find(o => o.Group == group);
                    var obj = objData != null ? quest.ObjectiveList.Find(o => o.Code == objData.GetCode()) : null;
                    if (obj != null && obj.IsComplete)
                        return cfg.Text;
                    break;
                default:
                    return cfg.Text;
            }

        }
        return town.Name;
    }

    public static ZoneSource GetZone(int zoneID)
    {
        return Destiny.Framework.SourceCache<ZoneSource>.GetSource(zoneID);
    }

    /// <summary>
    /// The zone after this one, which its transport leads to.
    /// </summary>
    public static ZoneSource GetNextZone(int zoneID)
    {
        // Relies on zone IDs being consecutive, so zone 4 leads to zone 5.
        return GetZone(zoneID + 1);
    }
}
