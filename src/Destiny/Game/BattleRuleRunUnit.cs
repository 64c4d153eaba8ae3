/*
 * Counts enemies as escaped once they reach z at or below Parameter: each turn DoRule kills every
 * such enemy and adds one to CurrentRunMonsterAmount. ChildInit publishes Number as
 * RunMonsterTotal, and BattleRuleBase's run-count cases compare CurrentRunMonsterAmount with
 * Number.
 */
using System.Collections.Generic;

namespace Destiny.Game
{
    public class BattleRuleRunUnit : BattleRuleBase
    {
        private List<BaseController> listBase;

        private float bottomPosZ;
        
        private int len;
        private int i;

        protected override void ChildInit()
        {
            this.bottomPosZ = condition.Parameter;
            BattleCache.GetInstance().RunMonsterTotal = condition.Number;
        }

        protected override void DoRule()
        {
            listBase = UnitContainer.Instance.GetControllerFromCategory(FacadeCategoryEnum.Enemy);
            len = listBase.Count;
            for (i = len - 1; i >= 0; i--)
            {
                if (listBase[i].transform.position.z <= bottomPosZ)
                {
                    (listBase[i] as MobController).Die(false, false);
                    BattleCache.GetInstance().CurrentRunMonsterAmount++;
                }
            }
        }
    }
}
