using System.Collections.Generic;

namespace Destiny.Game
{
    /// <summary>
    /// Counts units of UnitType that reach z at or above Parameter as escaped, each unit once. Only
    /// enemies are removed when they do.
    /// </summary>
    public class BattleRuleRunTopUnit : BattleRuleRunUnit
    {
        private List<BaseController> listBase;

        // Units already counted, so a unit that stays at the top is not counted again each turn.
        private HashSet<BaseController> countedUnits = new HashSet<BaseController>();

        private float bottomPosZ;

        public FacadeCategoryEnum UnitType;

        private int len;
        private int i;

        protected override void ChildInit()
        {
			this.bottomPosZ = condition.Parameter;
			BattleCache.GetInstance().RunMonsterTotal = condition.Number;
        }

        protected override void DoRule()
        {
			listBase = UnitContainer.Instance.GetControllerFromCategory(this.UnitType, false, false, false, false);
            len = listBase.Count;
			// Iterates backwards because Die may remove units from the category list.
			for (i = len - 1; i >= 0; i--)
            {
                if (listBase[i].transform.position.z >= bottomPosZ && countedUnits.Add(listBase[i]))
                {

					if(this.UnitType == FacadeCategoryEnum.Enemy)
					{
						(listBase[i] as MobController).Die(false, false);
					}
                    BattleCache.GetInstance().CurrentRunMonsterAmount++;
                }
            }
        }
    }
}
