namespace Destiny.Game
{
    /// <summary>
    /// What one status or ability did over the battle, for the battle statistics.
    /// </summary>
    public class BattleStatisticBuffControl
    {
        public int AbilityID;
        public int Lv;
        public int StoneID;
        public int StartTurn;
        public int Value;
        public int TriggerTimes;
        public bool IsCast;

        /// <summary>
        /// Whether it is counting now.
        /// </summary>
        public bool StartRecord;
    }
}
