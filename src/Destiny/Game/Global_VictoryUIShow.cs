/*
 * Marks the battle as won, draws a random seed with bounds 0 and 10000 for the result, and ends
 * the battle. The story step is not finished here.
 */
using Destiny.Framework;

namespace Destiny.Game
{
    class Global_VictoryUIShow
    {
        public static void Do(StoryControl story)
        {

            var list = story.curStep.ListData;
            var animeShow = LinqHelper.GetBool(list, 0, false);

            BattleCache.GetInstance().ShowBattleResultAnim = animeShow;
            // The result UI flag is cleared, while the animation flag follows the step's first
            // value.
            BattleCache.GetInstance().ShowBattleResultUI = false;
            BattleRuleManager.Instance.isWin = 1;
            BattleCache.GetInstance().battleResult.Status = BattleResultStatus.Win;
            BattleCache.GetInstance().battleResult.RandomSeed = MathHelper.GetRandom(0, 10000);
            GameControl.Instance.ExitGameRequest();
            GameControl.Instance.BattleFinish(true);
        }
    }
}
