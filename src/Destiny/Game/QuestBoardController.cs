/*
 * Shows or hides GoChest according to whether the current town's drama quest has a reward box.
 * Start binds the component to ClientNotifier and checks once right away. The check runs again on
 * drama quest history renewals, quest accepts and quest completions. The binding is removed on
 * destroy.
 */
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
    public class QuestBoardController : MonoBehaviour
    {
        public GameObject GoChest;

        private float curTime;

        void Start()
        {
            ClientNotifier.GetInstance().Bind<QuestBoardController>(this);

            // The chest is hidden first, so it stays hidden when no town info is present.
            GoChest.SetActive(false);
            OnQuestAcceptComplete(null);
        }

        void OnDestroy()
        {
            ClientNotifier.GetInstance().Unbind<QuestBoardController>(this);
        }

        [Observer(GameLogType.TownDramaQuestHistoryRenew)]
        [Observer(GameLogType.QuestAccept)]
        [Observer(GameLogType.QuestComplete)]
        public void OnQuestAcceptComplete(GameEvent evt)
        {
            if (BattleCache.GetInstance().TownInfo == null)
            {
                //未进入城镇则返回
                return;
            }

            // The active state is changed only when it differs from the desired one.
            if (DramaQuestHelper.IsDramaQuestHasRewardBox(BattleCache.GetInstance().TownInfo.TownID))
            {
                //金箱子
                if(!GoChest.activeSelf)
                    GoChest.SetActive(true);
            }
            else
            {
                //不开启显示宝箱
                if(GoChest.activeSelf)
                    GoChest.SetActive(false);
            }
        }
    }
}
