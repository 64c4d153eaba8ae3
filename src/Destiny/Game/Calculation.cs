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
    }
}
