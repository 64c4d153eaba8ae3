namespace Destiny.Game
{
    /// <summary>
    /// The player's way of controlling heroes (BattleCache.operationMode): turn by turn or live.
    /// </summary>
    public enum OperationModeEnum
    {
        SwitchMode,
        ActiveMode
    }
}
