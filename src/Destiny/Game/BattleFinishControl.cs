using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// The battle scene's part that ends the battle: it keeps the outcome in the battle's result,
    /// sends the result once and shows the result screen.
    /// </summary>
    public class BattleFinishControl : MonoBehaviour
    {
        public void BattleFinishWin()
        {
            Finish(BattleResultStatus.Win);
        }

        public void BattleFinishLose()
        {
            Finish(BattleResultStatus.Lose);
        }

        private void Finish(BattleResultStatus status)
        {
            BattleCache cache = BattleCache.GetInstance();
            if (cache.battleResult != null && cache.battleResult.Status != BattleResultStatus.Draw) cache.battleResult.Status = status;
            // A crawl's battle has the crawl's own result screen (the guild boss crawl's for its boss), which sends the result.
            string crawlScreen = cache.BattleInfo.Type != BattleType.MiJingBattle ? null
                : Destiny.Mijing.MijingCache.Instance.MijingInfo.Mode == MiJingMode.GuildBoss ? ResourcesPath.MJ_FINISH_GUILD : ResourcesPath.MJ_FINISH;
            if (crawlScreen == null && !cache.HasSendBattleResult && GameControl.Instance != null) GameControl.Instance.ExitGameRequest();
            // The result screen; its exit button leaves the battle.
            AssetFactory.CreateUIFromCache(crawlScreen ?? (status == BattleResultStatus.Win ? ResourcesPath.WIN : ResourcesPath.LOSE), Vector3.zero, UIContainer.Instance.UIRoot.transform);
        }
    }
}
