/*
 * Unknow (0) through MiJing (6); SilverLeague jumps to 8, so 7 is unused and ActType4 is 10.
 */
namespace Destiny.Game
{
    public enum FightActivityType
    {
        Unknow = 0,
        Copy,
        Arena,
        Treasure,
        VoidTest,
        RankingGame,
        MiJing,
        SilverLeague = 8,
        ActType3,
        ActType4
    }
}
