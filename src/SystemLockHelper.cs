/*
 * Decides whether a game feature is locked for the current player by finding its configured lock
 * record and checking that record's unlock condition, and places a pointing-hand hint on the
 * buttons of newly unlocked features. IsSystemLock and IsSystemLockByBattleGroupInfo take the
 * first record whose Type matches and return false when none exists; GetUnlockText and
 * ShowUnlockCondition turn the same record into a message. The hint logic shares the static
 * UnlockGuideList of already-guided record IDs. InitUnlockGuide should fill that list from
 * per-player storage before any save, because SaveUnlockGuide overwrites storage with whatever the
 * list holds. Hint objects are tracked in a list kept in CacheManager, and each new hint destroys
 * the ones tracked before it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny;
using Destiny.Game;
using UnityEngine;

internal static class SystemLockHelper
{
    /// <summary>
    /// SourceID values of lock records whose hint was already shown or dismissed. It starts empty,
    /// InitUnlockGuide replaces it, SetUnlockGuideToCurrentSystem and the hint click handlers
    /// append to it, and SaveUnlockGuide persists it.
    /// </summary>
    static List<int> UnlockGuideList = new List<int>();
    /// <summary>
    /// Returns true when the feature is locked. As an extension method it can be called as
    /// type.IsSystemLock(). With needMsg set, a message naming the missing requirement is shown,
    /// and only on the locked path. A condition type the switch does not handle falls through to
    /// the final return true and so counts as locked.
    /// </summary>
    public static bool IsSystemLock(this SystemType type, bool needMsg = false)
    {
        // RankingGame is locked unless EnableCrossServer equals 1, whatever its lock record says.
        // This check runs before the table lookup, so it applies even when no record exists.
        if (type == Destiny.Game.SystemType.RankingGame && GlobalVar.EnableCrossServer != 1)
        {
            if (needMsg)
            {
                UIManager.ShowMessage(TranslationHelper.Translate("Msg_FunctionUnLock"), true);
            }
            return true;
        }
        SystemLockSource source = null;
        List<SystemLockSource> sourceList = Destiny.Framework.SourceCache<SystemLockSource>.GetSourceList();
        // A linear search that keeps the first record with a matching Type, so any later record
        // for the same type is ignored.
        for (int i = 0; i < sourceList.Count; i++)
        {
            if (sourceList[i].Type == type)
            {
                source = sourceList[i];
                break;
            }
        }
        // A feature with no lock record is never locked, apart from the RankingGame rule above.
        if (source == null)
        {
            return false;
        }
        // Each case returns false as soon as its requirement is met or the player data it needs is
        // missing. Reaching break means the requirement is unmet, and control ends at the final
        // return true.
        switch (source.ConditionType)
        {
            case SystemUnLockCondition.None:
                return false;

            case SystemUnLockCondition.Campaign:
            {
                // A missing player or campaign history counts as unlocked, not locked.
                if (LocalCache.Gamer == null)
                {
                    return false;
                }
                if (LocalCache.Gamer.CampaignHistoryList == null)
                {
                    return false;
                }
                // ConditionParam holds the campaign ID as decimal text. int.Parse throws
                // FormatException on non-numeric text, and the exception reaches the caller.
                if (CampaignHelper.CheckCampaignIsComplete(int.Parse(source.ConditionParam)))
                {
                    return false;
                }
                if (needMsg)
                {
                    CampaignSource cs = Destiny.Framework.SourceCache<CampaignSource>.GetSource(int.Parse(source.ConditionParam));
                    UIManager.ShowMessage(string.Format(TranslationHelper.Translate("Msg_NeedFinishCampaignToUnlock"), cs.Name), true);
                }
                break;
            }
            case SystemUnLockCondition.Level:
            {
                if (LocalCache.Gamer == null)
                {
                    return false;
                }
                // Example: with ConditionParam "10", a level-9 player is locked and the message
                // shows "10", while a player at level 10 or above is unlocked.
                if (LocalCache.Gamer.Level >= int.Parse(source.ConditionParam))
                {
                    return false;
                }
                if (needMsg)
                {
                    UIManager.ShowMessage(string.Format(TranslationHelper.Translate("Msg_NeedGamerLevelToUnlock"), source.ConditionParam), true);
                }
                break;
            }
            case SystemUnLockCondition.CreatedName:
            {
                if (LocalCache.Gamer == null)
                {
                    return false;
                }
                // Unlocked once the player's HasCreated flag is set.
                if (LocalCache.Gamer.HasCreated)
                {
                    return false;
                }
                if (needMsg)
                {
                    UIManager.ShowMessage(TranslationHelper.Translate("Msg_NeedCreateGroup"), true);
                }
                break;
            }
            case SystemUnLockCondition.QuestComplete:
            {
                if (LocalCache.Gamer == null)
                {
                    return false;
                }
                if (LocalCache.Gamer.QuestHistoryList == null)
                {
                    return false;
                }
                // Unlocked once QuestHelper.HasRewardedQuest reports the quest whose ID is in
                // ConditionParam.
                if (QuestHelper.HasRewardedQuest(int.Parse(source.ConditionParam)))
                {
                    return false;
                }
                if (needMsg)
                {
                    QuestSource qs = Destiny.Framework.SourceCache<QuestSource>.GetSource(int.Parse(source.ConditionParam));
                    UIManager.ShowMessage(string.Format(TranslationHelper.Translate("Msg_NeedCompleteQuestToUnlock"), qs == null ? string.Empty : qs.Name), true);
                }
                break;
            }
            case SystemUnLockCondition.AirPlane:
            {
                // Unlocked either by a rewarded quest or by a per-player stored flag equal to "1".
                // As in the other cases, a missing player counts as unlocked.
                if (LocalCache.Gamer == null)
                {
                    return false;
                }
                // The quest ID is fixed in code here, and ConditionParam is not used for this
                // check.
                if (QuestHelper.HasRewardedQuest(476))
                {
                    return false;
                }
                string clicked;
                // The storage key is the player's GamerID with the text "23" appended. For a
                // GamerID of 1005 the key is "100523".
                clicked = (string)LocalStorage.Load<string>(LocalStorageType.ClickNPCRecord, LocalCache.Gamer.GamerID + "23");
                if (clicked == "1")
                {
                    return false;
                }
                if (needMsg)
                {
                    QuestSource qs = Destiny.Framework.SourceCache<QuestSource>.GetSource(int.Parse(source.ConditionParam));
                    // The message comes from the translation key itself, without a quest name.
                    UIManager.ShowTransMessage("Msg_NeedCompleteZone1Quest", true);
                }
                break;
            }
            case SystemUnLockCondition.QuestAccept:
            {
                if (LocalCache.Gamer == null)
                {
                    return false;
                }
                // Accepting the quest is enough. The feature unlocks when the quest has been
                // rewarded or when HasQuest reports it as currently held.
                if (QuestHelper.HasRewardedQuest(int.Parse(source.ConditionParam)))
                {
                    return false;
                }
                if (QuestHelper.HasQuest(int.Parse(source.ConditionParam)))
                {
                    return false;
                }
                if (needMsg)
                {
                    QuestSource qs = Destiny.Framework.SourceCache<QuestSource>.GetSource(int.Parse(source.ConditionParam));
                    UIManager.ShowMessage(string.Format(TranslationHelper.Translate("Msg_NeedAcceptQuestToUnlock"), qs == null ? string.Empty : qs.Name), true);
                }
                break;
            }
            case SystemUnLockCondition.SpecialZuhe:
            {
                if (LocalCache.Gamer == null)
                {
                    return false;
                }
                if (QuestHelper.HasRewardedQuest(int.Parse(source.ConditionParam)))
                {
                    return false;
                }
                // Unlocked when the quest has been rewarded, or when it is held and either
                // complete or the Formation window is open. A quest that is neither held nor
                // rewarded leaves the feature locked.
                QuestProgress quest = QuestHelper.GetQuest(int.Parse(source.ConditionParam));
                if (quest != null)
                {
                    if (quest.HasComplete)
                    {
                        return false;
                    }
                    if (WindowManager.IsWindowOpened(WindowType.Formation))
                    {
                        return false;
                    }
                }
                if (needMsg)
                {
                    QuestSource qs = Destiny.Framework.SourceCache<QuestSource>.GetSource(int.Parse(source.ConditionParam));
                    UIManager.ShowMessage(TranslationHelper.Translate("Msg_FunctionUnLock"), true);
                }
                break;
            }
        }
        return true;
    }

    /// <summary>
    /// Same lookup as IsSystemLock, but the level is judged against the given BattleGroupInfo
    /// instead of the local player, and no message is ever shown. Only None and Level are
    /// evaluated, so any other condition type returns true (locked). A null group counts as
    /// unlocked.
    /// </summary>
    public static bool IsSystemLockByBattleGroupInfo(SystemType type, BattleGroupInfo group)
    {
        SystemLockSource source = null;
        List<SystemLockSource> sourceList = Destiny.Framework.SourceCache<SystemLockSource>.GetSourceList();
        for (int i = 0; i < sourceList.Count; i++)
        {
            if (sourceList[i].Type == type)
            {
                source = sourceList[i];
                break;
            }
        }
        if (source == null)
        {
            return false;
        }
        switch (source.ConditionType)
        {
            case SystemUnLockCondition.None:
                return false;

                // Example: with ConditionParam "20", a group at level 19 is locked and a group at
                // level 20 is unlocked.
                case SystemUnLockCondition.Level:
                    {
                        if (group == null)
                        {
                            return false;
                        }
                        if (group.Level >= int.Parse(source.ConditionParam))
                        {
                            return false;
                        }
                        break;
                    }
        }
        return true;
    }

    /// <summary>
    /// Maps a tower room to the feature type whose lock governs it. Headquater and Prestige share
    /// RoomHQ. Unmapped rooms yield SystemType.None, which IsSystemLock then looks up like any
    /// other type.
    /// </summary>
    public static SystemType GetRoomSystemType(TowerRoomType type)
    {
        switch (type)
        {
            case TowerRoomType.Hall:
                return Destiny.Game.SystemType.RoomHall;

            case TowerRoomType.Headquater:
            case TowerRoomType.Prestige:
                return Destiny.Game.SystemType.RoomHQ;

            case TowerRoomType.Smithy:
                return Destiny.Game.SystemType.RoomSmithy;

            case TowerRoomType.Shop:
                return Destiny.Game.SystemType.RoomShop;

            case TowerRoomType.Airport:
                return Destiny.Game.SystemType.RoomWorld;

            case TowerRoomType.Canteen:
                return Destiny.Game.SystemType.RoomCanteen;

            case TowerRoomType.Academy:
                return Destiny.Game.SystemType.RoomAcademy;

            default:
                return Destiny.Game.SystemType.None;
        }
    }

    /// <summary>
    /// True only when the level threshold falls in the range above oldLevel and up to curentLevel.
    /// Example with threshold 10: going from 9 to 11 gives true, 10 to 11 gives false because the
    /// feature was already open, and 8 to 9 gives false. Records that are not level-based always
    /// give false.
    /// </summary>
    public static bool IsSystemJustUnlock(SystemType type, int curentLevel, int oldLevel)
    {
        SystemLockSource source = Destiny.Framework.SourceCache<SystemLockSource>.GetSourceList().Find(a => { return a.Type == type; });
        if (source == null)
        {
            return false;
        }
        if (source.ConditionType != SystemUnLockCondition.Level)
        {
            return false;
        }
        int level = int.Parse(source.ConditionParam);
        if (level > oldLevel && level <= curentLevel)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The quest-based overload returns true when the type's record is QuestComplete and its
    /// ConditionParam equals questID. It reads the record only and checks no player state.
    /// </summary>
    public static bool IsSystemJustUnlock(SystemType type,int  questID)
    {
        // A stored SystemLockClosed value of 1 makes this overload return false for every type.
        int systemLockClosed = (int)LocalStorage.Load<int>(LocalStorageType.SystemLockClosed, string.Empty);
        if (systemLockClosed==1)
        {
            return false;
        }
        SystemLockSource source = Destiny.Framework.SourceCache<SystemLockSource>.GetSourceList().Find(a => { return a.Type == type; });
        if (source == null)
        {
            return false;
        }
        if (source.ConditionType != SystemUnLockCondition.QuestComplete)
        {
            return false;
        }
        int quest = int.Parse(source.ConditionParam);
        if (quest == questID)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Shows the GetUnlockText message with false as the second argument, whereas IsSystemLock
    /// passes true. It does not check whether the feature is actually locked. The lookup here only
    /// serves the early return when no record exists.
    /// </summary>
    public static void ShowUnlockCondition(this SystemType type)
    {
        SystemLockSource source = Destiny.Framework.SourceCache<SystemLockSource>.GetSourceList().Find(a => { return a.Type == type; });
        if (source == null)
        {
            return;
        }

        string text = GetUnlockText(type);
        UIManager.ShowMessage(text, false);
    }

    /// <summary>
    /// Builds the requirement text from the record alone, without player state. None and unhandled
    /// condition types return an empty string. A missing campaign or quest record puts an empty
    /// name into the format.
    /// </summary>
    public static string GetUnlockText(SystemType type)
    {
        SystemLockSource source = Destiny.Framework.SourceCache<SystemLockSource>.GetSourceList().Find(a => { return a.Type == type; });
        if (source == null)
        {
            return string.Empty;
        }
        string text = string.Empty;
        switch (source.ConditionType)
        {
            case SystemUnLockCondition.Campaign:
                CampaignSource cs = Destiny.Framework.SourceCache<CampaignSource>.GetSource(int.Parse(source.ConditionParam));
                text = string.Format(TranslationHelper.Translate("Msg_NeedFinishCampaignToUnlock"), cs == null ? string.Empty : cs.Name);
                break;

            case SystemUnLockCondition.Level:
                text = string.Format(TranslationHelper.Translate("Msg_NeedGamerLevelToUnlock"), source.ConditionParam);
                break;

            case SystemUnLockCondition.CreatedName:
                text = TranslationHelper.Translate("Msg_NeedCreateGroup");
                break;

            case SystemUnLockCondition.QuestComplete:
                QuestSource qs = Destiny.Framework.SourceCache<QuestSource>.GetSource(int.Parse(source.ConditionParam));
                text = string.Format(TranslationHelper.Translate("Msg_NeedCompleteQuestToUnlock"), qs == null ? string.Empty : qs.Name);
                break;

            case SystemUnLockCondition.AirPlane:
                text = TranslationHelper.Translate("Msg_NeedCompleteZone1Quest");
                break;

            case SystemUnLockCondition.QuestAccept:
                QuestSource qs1 = Destiny.Framework.SourceCache<QuestSource>.GetSource(int.Parse(source.ConditionParam));
                text = string.Format(TranslationHelper.Translate("Msg_NeedAcceptQuestToUnlock"), qs1 == null ? string.Empty : qs1.Name);
                break;

            case SystemUnLockCondition.SpecialZuhe:
                QuestSource qs2 = Destiny.Framework.SourceCache<QuestSource>.GetSource(int.Parse(source.ConditionParam));
                text = string.Format(TranslationHelper.Translate("Msg_NeedAcceptQuestToUnlock"), qs2 == null ? string.Empty : qs2.Name);
                break;
        }
        return text;
    }

    /// <summary>
    /// Reads the comma-separated ID list stored under the current GamerID and replaces
    /// UnlockGuideList with it. For example, "3,7,12" becomes [3, 7, 12]. LocalCache.Gamer must be
    /// non-null. Convert.ToInt32 throws FormatException on any non-numeric entry.
    /// </summary>
    public static void InitUnlockGuide()
    {
        string str = (string)LocalStorage.Load<string>(LocalStorageType.SystemUnlockGuide, LocalCache.Gamer.GamerID);
        string[] strs = Destiny.Framework.StringHelper.SplitTrim(str, ",");
        UnlockGuideList = strs.Select(a => Convert.ToInt32(a)).ToList();
    }
    /// <summary>
    /// Writes the list back under the current GamerID joined by commas, so [3, 7, 12] becomes
    /// "3,7,12", replacing the stored value.
    /// </summary>
    static void SaveUnlockGuide()
    {
        LocalStorage.Save<string>(LocalStorageType.SystemUnlockGuide, string.Join(",", UnlockGuideList.Select(a => a.ToString()).ToArray()), LocalCache.Gamer.GamerID);
    }
    /// <summary>
    /// Hint objects created by the ShowSystemButton methods. The list is stored in CacheManager
    /// instead of a static field here.
    /// </summary>
    private static List<GameObject> UnlockGuideObjectList
    {
        get { return CacheManager.SystemLockHelper_UnlockGuideObjectList; }
        set { CacheManager.SystemLockHelper_UnlockGuideObjectList = value; }
    }

    /// <summary>
    /// Only empties the tracking list. Hints already in the scene remain, and later hints will not
    /// destroy them.
    /// </summary>
    public static void ClearUnlockGuide()
    {
        UnlockGuideObjectList.Clear();
    }

    /// <summary>
    /// Adds to UnlockGuideList every BtnGuide record that is currently unlocked and not yet listed,
    /// except the one whose SourceID equals systemLockID, then saves. That excepted record stays
    /// pending, so DisplayUnlockGuide can still point at it.
    /// </summary>
    public static void SetUnlockGuideToCurrentSystem(int systemLockID)
    {
        // Sorted by Order descending, then filtered to BtnGuide records. The order does not change
        // this method's result, but it decides which record DisplayUnlockGuide picks first.
        List<SystemLockSource> sourceList = Destiny.Framework.SourceCache<SystemLockSource>.GetSourceList().OrderByDescending(a => a.Order).Where(a => a.BtnGuide).ToList();
        for (int i = 0; i < sourceList.Count; i++)
        {
            SystemLockSource source = sourceList[i];
            // Called without needMsg, so this sweep shows no lock messages.
            if (IsSystemLock(source.Type))
            {
                continue;
            }
            if (UnlockGuideList.Contains(source.SourceID))
            {
                continue;
            }
            if (systemLockID != source.SourceID)
            {
                UnlockGuideList.Add(source.SourceID);
            }
        }
        SaveUnlockGuide();
    }
    /// <summary>
    /// With flag 1, every pending unlocked feature is marked as guided and the hint goes on BtnGod
    /// with no record, so a click only removes the hint. Otherwise it picks the highest-Order
    /// unlocked BtnGuide record not yet listed, marks all others as guided, and puts the hint on
    /// the button for that record's type.
    /// </summary>
    public static void DisplayUnlockGuide(int flag = 0)
    {
        if (flag == 1)
        {
            SetUnlockGuideToCurrentSystem(0);
            SystemButtonContent bottomContent0 = WindowManager.BottomButtonContent;
            if (bottomContent0 == null)
            {
                return;
            }
            ShowSystemButtonOutSide(bottomContent0.BtnGod.gameObject);
            return;
        }
        List<SystemLockSource> sourceList = Destiny.Framework.SourceCache<SystemLockSource>.GetSourceList().OrderByDescending(a => a.Order).Where(a => a.BtnGuide).ToList();
        // Find returns the first match, which is the highest Order because of the descending sort.
        SystemLockSource sysLockSource = sourceList.Find(a => !IsSystemLock(a.Type) && !UnlockGuideList.Contains(a.SourceID));
        if (sysLockSource == null)
        {
            return;
        }
        SetUnlockGuideToCurrentSystem(sysLockSource.SystemLockID);
        // Copy, Arena and Treasuremap share BtnFight. GodChangeDestinyOrder and GodDestinyOrder3
        // share BtnGod. Group, ChatCheck, ChatUse, Rank and unlisted types get no hint, so their
        // record stays out of UnlockGuideList and is picked again on the next call.
        switch (sysLockSource.Type)
        {
            case SystemType.MiJing:
                GamerInfoContent headContent = WindowManager.GamerInfoContent;
                // A missing UI content skips the hint and leaves the record pending in the same
                // way.
                if (headContent == null)
                {
                    break;
                }
                ShowSystemButtonOutSide(headContent.BtnMiJing.gameObject,sysLockSource);
                break;

            case SystemType.Copy:
                SystemButtonContent bottomContent1 = WindowManager.BottomButtonContent;
                if (bottomContent1 == null)
                {
                    break;
                }
                ShowSystemButtonOutSide(bottomContent1.BtnFight.gameObject, sysLockSource);
                break;

            case SystemType.Arena:
                SystemButtonContent bottomContent2 = WindowManager.BottomButtonContent;
                if (bottomContent2 == null)
                {
                    break;
                }
                ShowSystemButtonOutSide(bottomContent2.BtnFight.gameObject, sysLockSource);
                break;

            case SystemType.Treasuremap:
                SystemButtonContent bottomContent3 = WindowManager.BottomButtonContent;
                if (bottomContent3 == null)
                {
                    break;
                }
                ShowSystemButtonOutSide(bottomContent3.BtnFight.gameObject, sysLockSource);
                break;

            case SystemType.GodChangeDestinyOrder:
                SystemButtonContent bottomContent4 = WindowManager.BottomButtonContent;
                if (bottomContent4 == null)
                {
                    break;
                }
                ShowSystemButtonOutSide(bottomContent4.BtnGod.gameObject, sysLockSource);
                break;

            case SystemType.Guild:
                SystemButtonContent bottomContent5 = WindowManager.BottomButtonContent;
                if (bottomContent5 == null)
                {
                    break;
                }
                ShowSystemButtonOutSide(bottomContent5.BtnGuild.gameObject, sysLockSource);
                break;

            case SystemType.Group:
                break;

            case SystemType.ChatCheck:
                break;

            case SystemType.ChatUse:
                break;

            case SystemType.Rank:
                break;

            case SystemType.GodDestinyOrder3:
                SystemButtonContent bottomContent6 = WindowManager.BottomButtonContent;
                if (bottomContent6 == null)
                {
                    break;
                }
                ShowSystemButtonOutSide(bottomContent6.BtnGod.gameObject, sysLockSource);
                break;
        }
    }
    /// <summary>
    /// Adds the hand hint under btn as a child named "UnlockGuide" only when no such child exists,
    /// which keeps repeated calls from stacking hints. The click handler removes the hint and, when
    /// a record is given, adds its SourceID to the list and saves, so the hint is not offered
    /// again. The new hint then replaces every tracked hint.
    /// </summary>
    static void ShowSystemButtonOutSide(GameObject btn, SystemLockSource sys = null)
    {
        if (btn.transform.FindChild("UnlockGuide")==null)
        {
            GameObject obj = Destiny.Framework.AssetBundleLoader.getInstance().CreateGameObject("Novice/NoviceHand", 0, 0, 0);
            UIHelper.ChangeLayerWithChildren(obj, Layer.NGUI);
            obj.transform.parent = btn.transform;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one * 0.5f;
            obj.AddComponent<UIPanel>().depth = 501;
            obj.name = "UnlockGuide";
            obj.AddComponent<NoviceHideInNovice>();
            // The handler is attached each time a hint is created on this button. Repeated
            // handlers do no extra work because DeleteUnlockGuide tolerates a missing hint and
            // Contains stops duplicate IDs.
            UIEventListener.Get(btn).onClick += (go) =>
            {
                DeleteUnlockGuide(go);
                if (sys!=null&&!UnlockGuideList.Contains(sys.SourceID))
                {
                    UnlockGuideList.Add(sys.SourceID);
                    SaveUnlockGuide();
                }
            };
            // Null entries are skipped. Destroyed Unity objects compare equal to null, which
            // covers hints already removed by a click.
            for (int i = 0; i < UnlockGuideObjectList.Count; i++)
            {
                if (UnlockGuideObjectList[i] != null && UnlockGuideObjectList[i] != obj)
                {
                    GameObject.Destroy(UnlockGuideObjectList[i]);
                }
            }
            UnlockGuideObjectList.Clear();
            UnlockGuideObjectList.Add(obj);
        }
    }
    /// <summary>
    /// When ExtraShow is false, the hint goes on BtnSwithArrow and its handler is attached to the
    /// arrow's parent. When ExtraShow is true, any arrow hint is destroyed and the hint goes on
    /// btn, as in ShowSystemButtonOutSide. In that branch sys must be non-null, because the handler
    /// reads sys.SourceID.
    /// </summary>
    static void ShowSystemButtonInSide(SystemButtonContent systemButtons, GameObject btn, SystemLockSource sys)
    {
        if (!systemButtons.ExtraShow)
        {
            if (systemButtons.BtnSwithArrow.transform.FindChild("UnlockGuide")==null)
            {
                GameObject obj = Destiny.Framework.AssetBundleLoader.getInstance().CreateGameObject("Novice/NoviceHand", 0, 0, 0);
                UIHelper.ChangeLayerWithChildren(obj, Layer.NGUI);
                obj.transform.parent = systemButtons.BtnSwithArrow.transform;
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one * 0.5f;
                obj.AddComponent<UIPanel>().depth = 501;
                obj.name = "UnlockGuide";
                obj.AddComponent<NoviceHideInNovice>();
                UIEventListener.Get(systemButtons.BtnSwithArrow.transform.parent.gameObject).onClick += (go) =>
                {
                    DeleteUnlockGuide(go);
                };
                for (int i = 0; i < UnlockGuideObjectList.Count; i++)
                {
                    if (UnlockGuideObjectList[i] != null && UnlockGuideObjectList[i] != obj)
                    {
                        GameObject.Destroy(UnlockGuideObjectList[i]);
                    }
                }
                UnlockGuideObjectList.Clear();
                UnlockGuideObjectList.Add(obj);
            }
        }
        else
        {
            // Only the arrow's hint is destroyed here, and its entry in the tracking list is then
            // skipped as null by later loops.
            if (systemButtons.BtnSwithArrow.transform.FindChild("UnlockGuide")!=null)
            {
                Transform tran = systemButtons.BtnSwithArrow.transform.FindChild("UnlockGuide");
                GameObject.Destroy(tran.gameObject);
            }
            if (btn.transform.FindChild("UnlockGuide")==null)
            {
                GameObject obj = Destiny.Framework.AssetBundleLoader.getInstance().CreateGameObject("Novice/NoviceHand", 0, 0, 0);
                UIHelper.ChangeLayerWithChildren(obj, Layer.NGUI);
                obj.transform.parent = btn.transform;
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one * 0.5f;
                obj.AddComponent<UIPanel>().depth = 501;
                obj.name = "UnlockGuide";
                obj.AddComponent<NoviceHideInNovice>();
                UIEventListener.Get(btn).onClick += (go) =>
                {
                    DeleteUnlockGuide(go);
                    if (!UnlockGuideList.Contains(sys.SourceID))
                    {
                        UnlockGuideList.Add(sys.SourceID);
                        SaveUnlockGuide();
                    }
                };
                for (int i = 0; i < UnlockGuideObjectList.Count; i++)
                {
                    if (UnlockGuideObjectList[i] != null && UnlockGuideObjectList[i] != obj)
                    {
                        GameObject.Destroy(UnlockGuideObjectList[i]);
                    }
                }
                UnlockGuideObjectList.Clear();
                UnlockGuideObjectList.Add(obj);
            }
        }
    }

    /// <summary>
    /// Destroys a child named "UnlockGuide" found directly under go, and does nothing when there is
    /// none. The tracking list is not updated, and the destroyed entry then compares equal to null
    /// in later loops.
    /// </summary>
    static void DeleteUnlockGuide(GameObject go)
    {
        Transform tran = go.transform.Find("UnlockGuide");
        if (tran != null)
        {
            GameObject.Destroy(tran.gameObject);
        }
    }
}
