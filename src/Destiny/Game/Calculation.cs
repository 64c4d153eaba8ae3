using System.Collections.Generic;
using Destiny.Framework;

namespace Destiny.Game
{
    /// <summary>
    /// The game's formulas, read from the CalculationSource table (the parts add the formulas).
    /// </summary>
    public class Calculation
    {
        private static Calculation _instance;

        private Dictionary<int, CalculationSource> _sourceTable = new Dictionary<int, CalculationSource>();

        public static Calculation Instance()
        {
            if (_instance == null)
            {
                _instance = new Calculation();
            }
            return _instance;
        }

        /// <summary>
        /// Takes the table again, after it has been loaded.
        /// </summary>
        public void Initialize()
        {
            _sourceTable = new Dictionary<int, CalculationSource>();
            foreach (CalculationSource source in SourceCache<CalculationSource>.GetSourceList())
            {
                _sourceTable.Renew(source.CalculationID, source);
            }
        }

        /// <summary>
        /// Level to total experience of the table of that kind (for VIP, the recharge a level needs); null without one.
        /// </summary>
        public Dictionary<int, int> GetExpTable(ExpType type)
        {
            ExpSource source = SourceCache<ExpSource>.GetSourceList().Find(t => t.Type == type);
            if (source == null)
            {
                return null;
            }
            Dictionary<int, int> table = new Dictionary<int, int>();
            foreach (LevelExp levelExp in source.ExpTable)
            {
                table.Renew(levelExp.Level, levelExp.TotalValue);
            }
            return table;
        }

        /// <summary>
        /// The total experience a level starts at, or -1 past the table's last level. The table is
        /// the one of that kind, or the given one (for reputation, the track's table).
        /// </summary>
        public int GetLevelExp(int level, ExpType type, int id)
        {
            if (type == ExpType.Reputation && id != 0)
            {
                id = SourceCache<ReputationSource>.GetSource(id).ExpTableID;
            }
            ExpSource source = SourceCache<ExpSource>.GetSourceList().Find(t => id != 0 ? t.ExpID == id : t.Type == type);
            LevelExp levelExp = source == null ? null : source.ExpTable.Find(t => t.Level == level);
            return levelExp == null ? -1 : levelExp.TotalValue;
        }
    }
}
