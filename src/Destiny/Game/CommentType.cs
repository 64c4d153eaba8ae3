/*
 * None is 0; Hero, Pet, Stone and Copy take 1 to 4.
 */
namespace Destiny.Game
{
    public enum CommentType
    {
        None,
        Hero,
        Pet,
        Stone,
        Copy,
    }
}
