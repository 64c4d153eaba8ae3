/*
 * Drops a story item with ID Parameter as enemies die and adds one to RuleCorrectCount per drop,
 * which the DropItem check in BattleRuleBase compares with Number. A Parameter2 of 100 or more
 * goes to MathHelper.HasChance; a lower value is a death interval.
 */
using Destiny.Framework;

namespace Destiny.Game
{
    public class BattleRuleDropItem : BattleRuleBase
    {

        int curDeadCount = 0;
        int prevDeadCount = 0;

        protected override void ChildInit()
        {
            BattleCache.GetInstance().TimeOutMode = 1;
        }

        protected override void DoPerTurn()
        {

            if (this.curDeadCount < BattleCache.GetInstance().CurrentDeadMonsterAmount)
            {
                prevDeadCount = curDeadCount;
                curDeadCount = BattleCache.GetInstance().CurrentDeadMonsterAmount;
                if (this.HasChanceDropItem())
                {
                    DropItemManager.DropStoryItemByItemID(BattleCache.GetInstance().LastDeadMonsterVec,condition.Parameter);
                    BattleCache.GetInstance().RuleCorrectCount++;
                }
            }
        }
        private bool HasChanceDropItem()
        {
            if (this.condition.Parameter2 >= 100)
            {
                //百分比随机掉落道具
                if (MathHelper.HasChance(condition.Parameter2))
                    return true;
                else
                    return false;
            }
            // Drops when deaths cross a multiple of Parameter2: with 3, going from 2 to 4 dead
            // gives 4/3 = 1 over 2/3 = 0.
            if (this.curDeadCount > 0 && this.curDeadCount / this.condition.Parameter2 > this.prevDeadCount / this.condition.Parameter2)
            {
                return true;
            }
            return false;
        }
    }
}
