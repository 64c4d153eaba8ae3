// Stands in for the game's missing DialogueContentIndex: the fields of a tutorial dialogue line's
// '|'-separated config, in the order the story dialogue reads its step data.
namespace Destiny.Game.Novice
{
    public enum DialogueContentIndex
    {
        Position = 1,
        NameColor = 2,
        ImageID = 3,
        HideName = 4,
        heroPosition = 5,
        showImg = 6,
        NextFinish = 7,
        BackgroundOpacity = 8
    }
}
