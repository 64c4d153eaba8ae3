/*
 * Appends the caster's current position to a history kept per name in the battle cache's PosRecord
 * table, creating the table on first use, and drops the oldest entry once the list exceeds
 * countMax. BackPast reads this history.
 */
namespace Destiny.Game
{
    using System.Collections.Generic;
    using Destiny.Framework;

    internal class RecordPos
    {
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            var countMax = LinqHelper.GetInt(methodValues, 0);

            Dictionary<string, List<string>> table = null;
            if (!BattleCache.GetInstance().VarTable.ContainsKey(BattleVar.PosRecord))
            {
                table = new Dictionary<string, List<string>>();
                BattleCache.GetInstance().VarTable.Add(BattleVar.PosRecord, table);
            }
            else
            {
                table = BattleCache.GetInstance().VarTable[BattleVar.PosRecord] as Dictionary<string, List<string>>;
            }

            // Positions are stored as rounded hundredths. For example, (1.234, 0.08, -2) becomes
            // "123,8,-200", and BackPast divides by 100 to restore it.
            string valStr = string.Format("{0},{1},{2}", System.Math.Round(instance.CasterUnit.transform.position.x * 100), System.Math.Round(instance.CasterUnit.transform.position.y * 100), System.Math.Round(instance.CasterUnit.transform.position.z * 100));

            if (table.ContainsKey(instance.CasterUnit.name))
            {
                table[instance.CasterUnit.name].Add(valStr);
                // One entry is dropped per call, which keeps countMax entries once that size is
                // reached. The first entry for a new name is never trimmed.
                if (table[instance.CasterUnit.name].Count > countMax)
                {
                    table[instance.CasterUnit.name].RemoveAt(0);
                }
            }
            else
            {
                table[instance.CasterUnit.name] = new List<string>() { valStr };
            }

            return new BattleEffectResult();
        }
    }
}
