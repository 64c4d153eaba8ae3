namespace Destiny.Game
{
    /// <summary>
    /// How the heroes' formation follows a move (BattleCache.moveFormation).
    /// </summary>
    public enum MoveFormationEnum
    {
        SmallAction,
        BigAction
    }
}
