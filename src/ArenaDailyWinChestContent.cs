/*
 * Shows the arena daily chests. RenewData takes the reward sources of the daily-win type with a
 * SourceID of at least 0, sorts them by CompareValue and pairs them with the chest widgets in
 * order. A chest is marked reached when today's wins plus losses meet its threshold, and received
 * when a history entry with a positive daily number exists. A chest's reward click asks the
 * controller, which must be set through SetController, to claim it.
 */
using System.Linq;
using Destiny.Game;
using UnityEngine;

using System;
using System.Collections.Generic;

public class ArenaDailyWinChestContent : MonoBehaviour
{
    public UILabel Title;
    public UILabel Notice;
    public List<ArenaDailyWinChest> ChestList;

    private ArenaWindowController _controller;
    private void Start()
    {
        Title.text = TranslationHelper.Translate("Msg_YSBX");
        Notice.text = TranslationHelper.Translate("Msg_YSBXMRLDCZ");

        for (int j = 0, length = ChestList.Count; j < length; j++)
        {
            ChestList[j].OnRewardClick = OnRewardClick;
        }
    }

    public void SetController(ArenaWindowController controller)
    {
        _controller = controller;
    }

    public void RenewData()
    {
        if (ChestList == null)
            return;
        var rewardList = Destiny.Framework.SourceCache<RewardSource>.GetSourceList().Where(s => s.SourceID > -1 && s.Type == RewardType.ArenaDailyWin).OrderBy(s=>s.CompareValue).ToList();
        int j = 0, length = ChestList.Count;
        for (; j < length; j++)
        {
            var chest = ChestList[j];
            if (rewardList.Count <= j)
                break;
            var reward = Destiny.Framework.CollectionHelper.Get(rewardList, j);
            if (reward == null)
                continue;
            bool hasReceive = Destiny.Framework.CollectionHelper.Has(LocalCache.Gamer.RewardHistoryList,
                    (rh => rh.RewardID == reward.RewardID && rh.DailyNumber > 0));
            // Losses count as well: with 3 wins and 2 losses, a chest with CompareValue 5 is
            // reached.
            bool hasWinEnough = (LocalCache.Gamer.ArenaData.DailyWinTimes + LocalCache.Gamer.ArenaData.DailyLoseTimes) >= reward.CompareValue;
            chest.RenewStatus(j + 1, reward, hasWinEnough, hasReceive);
        }
    }

    private void OnRewardClick(int rewardID)
    {
        _controller.GetDailyReward(rewardID);
    }


}
