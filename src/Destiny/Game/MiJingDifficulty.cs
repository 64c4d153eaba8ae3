namespace Destiny.Game
{
    /// <summary>
    /// The difficulty levels of a secret realm, easiest first, as UIHelper.GetMiJingDifficultyText names them.
    /// </summary>
    public enum MiJingDifficulty
    {
        Simple,
        Normal,
        Hard,
        Disater,
    }
}
