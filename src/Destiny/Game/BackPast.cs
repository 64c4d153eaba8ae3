/*
 * Moves the caster back to a position that RecordPos stored earlier in the battle cache's
 * PosRecord table, keyed by the caster's name. The result mode is Exception when there is no table
 * or no history for that name.
 */
namespace Destiny.Game
{
    using System;
    using System.Collections.Generic;
    using Destiny.Framework;

    internal class BackPast
    {
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            var index = LinqHelper.GetInt(methodValues, 0);

            if (!BattleCache.GetInstance().VarTable.ContainsKey(BattleVar.PosRecord))
            {
                return new BattleEffectResult()
                {
                    ResultMode = BattleEffectResultMode.Exception
                };
            }

            var table = BattleCache.GetInstance().VarTable[BattleVar.PosRecord] as Dictionary<string, List<string>>;

            if (!table.ContainsKey(instance.CasterUnit.name))
            {
                return new BattleEffectResult()
                {
                    ResultMode = BattleEffectResultMode.Exception
                };
            }

            // Entries are appended oldest first, so index counts back from the end. With 5 entries
            // and index 2, entry 3 (the second newest) is used. A large index clamps to the oldest
            // entry, and the stored hundredths are divided by 100 below.
            var posStr = table[instance.CasterUnit.name][Math.Max(0, table[instance.CasterUnit.name].Count - index)];
            var pos = posStr.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

            instance.CasterUnit.transform.position = new UnityEngine.Vector3(int.Parse(pos[0]) / 100f, int.Parse(pos[1]) / 100f, int.Parse(pos[2]) / 100f);

            return new BattleEffectResult();
        }
    }
}
