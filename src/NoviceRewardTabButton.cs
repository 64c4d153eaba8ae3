/*
 * Tab for one novice quest group, keyed by RootQuestID stored in Tab.Value. SetData fills the
 * label, locks the tab while NoviceRewardDays is below the quest's Order, and shows the unlock
 * day. RenewRedpoint shows the dot when any cached novice quest in the same root is complete,
 * unlocked and not yet rewarded.
 */
using Destiny;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;
using System.Linq;

public class NoviceRewardTabButton : MonoBehaviour, IDataFill
{
    public TabButtonBase Tab;
    public Transform transRedpoint;
    public UILabel txtLockDays;

    private QuestSource mQuest;

    public int RootQuestID
    {
        get { return mQuest == null ? 0 : mQuest.RootQuestID; }
    }

    void renewData(QuestSource quest)
    {
        int maxOrder = LocalCache.Gamer.NoviceRewardDays;
        Tab.SetText(quest.Name);
        Tab.Value = quest.RootQuestID;
        // For example, Order 3 is locked with 2 unlocked days and unlocked with 3.
        Tab.Locked = maxOrder < quest.Order;
        txtLockDays.text = string.Format("第{0}天解锁", quest.Order);

        RenewRedpoint();
    }

    public void RenewRedpoint()
    {
        int days = LocalCache.Gamer.NoviceRewardDays;
        // Matches on Tab.Value, so RenewRedpoint reflects the root set by the last renewData call.
        var list = LocalCache.Gamer.NoviceQuestList.Where(t => t.Data.RootQuestID == Tab.Value).ToList();
        bool isShow =
          list.Has(t => t.HasComplete && t.Data.Order <= days && !QuestHelper.HasRewardedQuest(t.SourceID));
        transRedpoint.localScale = !isShow ? Vector3.zero : Vector3.one;
    }

    public void SetData(object obj)
    {
        mQuest = (QuestSource)obj;
        if (mQuest == null)
        {
            return;
        }

        renewData(mQuest);
    }
}
