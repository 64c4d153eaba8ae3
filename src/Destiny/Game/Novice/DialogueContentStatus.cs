// Stands in for the game's missing DialogueContentStatus: the phases of the tutorial dialogue panel,
// numbered as the story dialogue panel numbers them.
namespace Destiny.Game.Novice
{
    public enum DialogueContentStatus
    {
        Waiting = 0,
        RightIn = 1,
        LeftIn = 2,
        LeftOutAndRightIn = 3,
        RightOutAndLeftIn = 4,
        Hide = 5,
        start = 6,
        LeftMoveLeft = 7,
        RightMoveRight = 8
    }
}
