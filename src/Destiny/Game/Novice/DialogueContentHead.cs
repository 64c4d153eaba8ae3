// Stands in for the game's missing DialogueContentHead: which side speaks; the hero's is 0, as in
// the story dialogue.
namespace Destiny.Game.Novice
{
    public enum DialogueContentHead
    {
        Hero = 0
    }
}
