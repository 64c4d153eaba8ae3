namespace Destiny.Game
{
    /// <summary>
    /// The state of the battle under way and of the way back from it (the battle part adds the
    /// rest of it).
    /// </summary>
    public class BattleCache
    {
        private static BattleCache _instance;

        /// <summary>
        /// The battle runs on a cross server, over GameClient's second link.
        /// </summary>
        public bool IsCrossServer;

        /// <summary>
        /// The cross link lagged since the last cross tick.
        /// </summary>
        public bool IsCrossLag;

        public BattleMode BattleMode = BattleMode.None;

        public BattleType PreBattleType;

        public static BattleCache GetInstance()
        {
            if (_instance == null)
            {
                _instance = new BattleCache();
            }
            return _instance;
        }

        /// <summary>
        /// Drops the state of the battle.
        /// </summary>
        public void Clear()
        {
            IsCrossServer = false;
            IsCrossLag = false;
            BattleMode = BattleMode.None;
        }

        /// <summary>
        /// Drops everything, for the next gamer.
        /// </summary>
        public void ClearInLogout()
        {
            _instance = new BattleCache();
        }

        /// <summary>
        /// The town screen to come back to, and whether a move into a town is under way.
        /// </summary>
        public int LastTownMapIndex;
        public bool MovingToTown;
    }
}
