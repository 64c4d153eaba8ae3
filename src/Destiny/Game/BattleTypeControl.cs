namespace Destiny.Game
{
    /// <summary>
    /// BattleTextProgress.ControlType values: what the progress text shows.
    /// </summary>
    public enum BattleTypeControl
    {
        TextProgress
    }
}
