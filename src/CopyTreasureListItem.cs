/*
 * Fills one row of a copy treasure list from a CopyData: the boss icon, the name, up to four
 * first-win rewards, and a status text for the treasure state. SetData clears the current-row
 * marker and then refreshes each part. checkChestStatus stores the status that the IsCurrent
 * setter reads, so IsCurrent must be set after SetData for the marker to show.
 */
using Destiny.Framework;
using Destiny.Game;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CopyTreasureListItem : MonoBehaviour, IDataFill
{
    public EnemyIcon bossIcon;
    public UILabel bossName;
    public Transform ListRewardOuter;
    public Transform transComplete;
    public Transform transCurrent;
    public UILabel txtStatus;

    public CopyData copyData;

    private CopyTreasureStatus _curStatus;
    private List<ItemIcon> list_cache_item = new List<ItemIcon>();


    public int CopyID
    {
        // Zero until data has been set.
        get { return copyData == null ? 0 : copyData.CopyID; }
    }

    #region IDataFill 成员

    public void SetData(object obj)
    {
        // Cleared before the new status is computed, so a reused row never keeps an old marker.
        IsCurrent = false;
        copyData = (CopyData)obj;

        if (copyData == null)
        {
            return;
        }

        bossName.text = copyData.Data.Name;
        SetEnemy(copyData.Data.EnemyList);
        renewReward(copyData.Data);
        checkChestStatus(copyData.Data);
    }

    #endregion

    private void SetEnemy(List<CopyEnemy> enemyList)
    {
        if (bossIcon == null)
        {
            return;
        }
        // Sorts by EliteType descending and takes the first, so the highest EliteType becomes the
        // boss; an empty list gives null.
        CopyEnemy boss = enemyList.OrderByDescending(t => t.EliteType).FirstOrDefault();
        bossIcon.SetData(boss);
    }

    private void renewReward(CopySource data)
    {
        int index = 0;
        // Shows at most four rewards; an ItemID of 0 means a game value (type and amount) instead
        // of an item.
        for (int i = 0; i < data.FirstWinRewardList.Count; i++)
        {
            ItemReward reward = data.FirstWinRewardList.Get(i);
            ItemIcon item = _getItem(index);
            item.gameObject.SetActive(true);
            item.NeedNum = true;
            item.ShowTip = true;
            if (reward.ItemID != 0)
            {
                item.SetData(reward.ToItem());
            }
            else
            {
                item.SetGameValue(new GameValue {Type = reward.ValueType, Value = reward.Number});
            }
            index++;
            if (index >= 4)
            {
                break;
            }
        }
        // Hides cached icons left over from a row that had more rewards.
        for (int j = index; j < list_cache_item.Count; j++)
        {
            list_cache_item[j].gameObject.SetActive(false);
        }
        UnityHelper.RepositionUITable(ListRewardOuter.gameObject);
    }

    private void checkChestStatus(CopySource data)
    {
        // The complete mark is reset each time and shown only for the Complete status.
        transComplete.localScale = Vector3.zero;
        CopyTreasureStatus treasureStatus = CopyHelper.GetCopyTreasureStatus(data);
        _curStatus = treasureStatus;
        if (treasureStatus == CopyTreasureStatus.Locked)
        {
            txtStatus.SetTransText("Msg_SWTGTZ");
        }
        else if (treasureStatus == CopyTreasureStatus.Complete)
        {
            txtStatus.SetTransText("Msg_YHDTZJL");
            transComplete.localScale = Vector3.one;
        }
        else if (treasureStatus == CopyTreasureStatus.Reward)
        {
            txtStatus.SetTransText("Msg_KLQ");
        }
        else
        {
            txtStatus.text = string.Empty;
        }
    }

    public bool IsCurrent
    {
        set
        {
            //传入参数true 如果是当前才显示提示
            transCurrent.localScale = (_curStatus == CopyTreasureStatus.Prepare && value) ? Vector3.one : Vector3.zero;
        }
    }

    private ItemIcon _getItem(int index)
    {
        return UnityHelper.CreateComponent<ItemIcon>(list_cache_item, index, "UI/Components/ItemIcon", ListRewardOuter);
    }
}
