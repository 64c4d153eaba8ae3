/*
 * Fills one scrolling table with activity entries: first the single-player activity slots, then a
 * merged run of multiplayer invitations, guild boss secret lands and multiplayer secret-land
 * sources. Init hides every cached item, then SetSingleActivity shows the single slots and returns
 * their count, which SetMultipleList uses as its starting index. The MiJingID of each placed
 * multiplayer entry is tracked, so a secret land is not shown twice. Refusing an invitation sends
 * the refusal, adds it to the local refuse list and calls Init again, so the refused entry is
 * filtered out.
 */
using UnityEngine;
using System.Collections.Generic;
using Destiny;
using Destiny.Core;
using System;
using Destiny.Framework;
using Destiny.Game;
using System.Linq;

public class MijingActivityContent : MonoBehaviour
{
    #region Members
    public GameObject goNoneTip;

    public UIScrollView mScroller;

    public UITable outer;

    public List<MijingActivityItem> activityList;

    private List<MiJingDisplay> mData;
    private List<GuildBoss> mGuildBossList;
    private List<MiJingSource> mMultipleMJSourceList;
    /// <summary>
    /// 活动进入
    /// </summary>
    public Action<MiJingDisplay_UI, int> OnActivityEnterHandler;

    public Action<MiJingSlotInfo> OnSingleActivityEnterHandler;

    #endregion

    #region Function


    private void OnEnable()
    {
        // Opening the panel clears the pending-invite flag.
        LocalCache.Gamer.HasMiJingInvite = false;
    }
    /// <summary>
    /// 显示多人组队
    /// </summary>
    /// <param name="multipleList">多人秘境列表</param>
    public void Init(List<MiJingDisplay> multipleList)
    {
        // Hides every cached item first, so items left over from a longer earlier list stay
        // hidden.
        activityList.ForEach(t => { UnityHelper.SetGOActive(t, false); });
        int startIndex = SetSingleActivity();
        SetMultipleList(multipleList, startIndex);
    }
    #endregion


    /// <summary>
    /// 更新单人组队UI
    /// </summary>
    /// <returns>下一个Item序列</returns>
    private int SetSingleActivity()
    {
        // Only SingleActivity slots with an activity whose MiJingID is not 0 are counted.
        var singleActivityList = LocalCache.Gamer.MiJingData.SlotList.Where(t => t.SlotType == MiJingSlotType.SingleActivity
        && t.MiJingActivity != null && t.MiJingActivity.MiJingID != 0).ToList();

        UnityHelper.ReShow(activityList, singleActivityList, _getActivityItem, item =>
        {
            item.OnSingleActivityEnterHandler = OnSingleActivityEnterHandler;
        });
        // For example, two single slots mean the multiplayer entries start at item index 2.
        return singleActivityList.Count;
    }

    /// <summary>
    /// 设置普通多人活动
    /// </summary>
    /// <param name="multipleList">多人秘境列表</param>
    /// <param name="startIndex">Item开始的下标</param>
    private void SetMultipleList(List<MiJingDisplay> multipleList, int startIndex)
    {
        // Sorts invitations by Mode and then drops any whose UniqueID is in the local refuse list.
        mData = multipleList.OrderBy(t => t.Mode).ToList().Where(t => LocalCache.MijingRefuseList.IndexOf(t.UniqueID) == -1).ToList();
        //更新公会BOSS秘境
        mGuildBossList = GuildCache.Instance.MyGuildDetail == null ? null :
            GuildCache.Instance.MyGuildDetail.BossList;
        //更新多人秘境
        mMultipleMJSourceList = SourceCache<MiJingSource>.GetSourceList().
            Where(t => t.MemberNumber > 1 && t.Type != MiJingType.None).ToList();

        // The empty tip is shown only when there are no invitations, guild bosses are absent or
        // the guild level is too low, and the Wanted system is locked.
        if ((mData == null || mData.Count <= 0) && (mGuildBossList == null || mGuildBossList.Count <= 0 ||
            GuildCache.Instance.MyGuildDetail.Level < GlobalVar.GuildBossRequireGuildLevel)
            && SystemLockHelper.IsSystemLock(SystemType.Wanted))
        {
            goNoneTip.SetActive(true);
            return;
        }
        else
        {
            goNoneTip.SetActive(false);
        }


        // Upper bound on item slots. For example, startIndex 2 with 3 invitations, 2 bosses and 4
        // sources gives 11; a pass with nothing left to place leaves its slot empty.
        int maxCount = startIndex + mData.Count;
        int index = startIndex;
        int j = 0, k = 0;
        if (mGuildBossList != null)
        {
            maxCount += mGuildBossList.Count;
        }
        if (mMultipleMJSourceList != null)
        {
            maxCount += mMultipleMJSourceList.Count;
        }

        List<int> showMJID = new List<int>();
        MiJingDisplay mjData;
        GuildBoss mjGB;
        MiJingSource mjSource;
        object showData = null;
        for (; index < maxCount; index++)
        {
            showData = null;
            mjGB = null;
            mjData = null;
            mjSource = null;
            if (j < mData.Count)
                mjData = mData.Get(j);
            // A guild boss takes this slot when no invitation remains, or when the next invitation
            // is not in GuildBoss mode and index is below the boss count. The first boss not yet
            // shown is used, and because j does not advance, the skipped invitation stays queued.
            if (mGuildBossList != null && GuildCache.Instance.MyGuildDetail.Level >= GlobalVar.GuildBossRequireGuildLevel)
            {
                if (mjData == null || (mjData.Mode != MiJingMode.GuildBoss && index < mGuildBossList.Count))
                {
                    mjGB = mGuildBossList.Find(t => showMJID.IndexOf(t.MiJingID) <= -1);
                    if (mjGB != null)
                        mjData = null;
                }
            }

            if (k < mMultipleMJSourceList.Count)
            {
                // Picks the first multiplayer source whose MiJingID has not been shown yet.
                mjSource = mMultipleMJSourceList.Find(t => showMJID.IndexOf(t.MiJingID) <= -1);
            }

            // Priority is invitation, then guild boss, then source. Recording each MiJingID is
            // what keeps a boss or source from repeating.
            if (mjData != null)
            {
                showData = mjData;
                showMJID.Add(mjData.MiJingID);
                j++;
            }
            else if (mjGB != null)
            {
                showData = mjGB;
                showMJID.Add(mjGB.MiJingID);
            }
            else if (mjSource != null)
            {
                showData = mjSource;
                showMJID.Add(mjSource.MiJingID);
                k++;
            }
            if (showData != null)
            {
                // Reuses the cached item at this index, or creates one when the list is too short.
                MijingActivityItem item = index >= activityList.Count ? _getActivityItem(index) : activityList.Get(index);
                item.SetData(showData);
                UnityHelper.SetGOActive(item, true);
                item.OnEnterAction = OnActivityEnterHandler;
                item.OnRefuseInviteEvent = OnRefuseInviteHandler;
            }
        }
        // Relayouts the table and scrolls back to the start once every item is set.
        outer.Reposition();
        mScroller.ResetPosition();
    }

    private void OnRefuseInviteHandler(Guid mjUniqueID, GameObject go)
    {
        ClientHelper.SendRequest(this, GameRequestType.MiJingApplyInvite, mjUniqueID, MiJingApplyStatus.Refuse);
        LocalCache.MijingRefuseList.Add(mjUniqueID);
        // Passes the already filtered list back through Init; the new refuse-list entry removes
        // the refused invitation at the filtering step.
        Init(mData);
    }

    private MijingActivityItem _getActivityItem(int index)
    {
        MijingActivityItem result = UnityHelper.CreateComponent(activityList, index, "UI/Components/SecretLand/MijingActivityItem",
                outer.transform);

        return result;
    }
}
