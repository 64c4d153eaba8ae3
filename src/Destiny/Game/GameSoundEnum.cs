namespace Destiny.Game
{
    /// <summary>
    /// Sounds of summoned battle objects (doors, breaking ground), cached by their sound ID.
    /// </summary>
    public enum GameSoundEnum
    {
        SUMMON_SHATTERED,
        SUMMON_SHATTERED_1,
        SUMMON_DOOR_OPEN,
        SUMMON_DOOR_CLOSE
    }
}
