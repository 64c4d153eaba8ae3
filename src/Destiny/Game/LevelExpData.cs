namespace Destiny.Game
{
    /// <summary>
    /// Where a total experience stands within its level: LevelExp of LevelExpMax gained. Past the
    /// table's last level both are -1.
    /// </summary>
    public class LevelExpData
    {
        public LevelExpData(int level, ExpType type, int exp, int id = 0)
        {
            int levelStart = Calculation.Instance().GetLevelExp(level - 1, type, id);
            LevelExpCeil = Calculation.Instance().GetLevelExp(level, type, id);
            if (LevelExpCeil <= 0)
            {
                LevelExp = -1;
                LevelExpMax = -1;
                return;
            }
            LevelExp = exp - levelStart;
            LevelExpMax = LevelExpCeil - levelStart;
        }

        /// <summary>
        /// The experience gained within the level.
        /// </summary>
        public int LevelExp { get; set; }

        /// <summary>
        /// The experience the level takes.
        /// </summary>
        public int LevelExpMax { get; set; }

        /// <summary>
        /// The total experience that completes the level.
        /// </summary>
        public int LevelExpCeil { get; set; }
    }
}
