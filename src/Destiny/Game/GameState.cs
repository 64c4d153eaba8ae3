/*
 * BattleNoMove is 0, so default(GameState) is BattleNoMove, not Normal.
 */
namespace Destiny.Game
{
    // **不** 是指剧情战斗中是否可以触发剧情
    public enum GameState
    {
        BattleNoMove,
        BattleMove,
        Normal,
        NoBattle,
        Story,
        BattleFly,
    }
}
