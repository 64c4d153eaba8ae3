/*
 * None, Sing and Last take the values 0, 1 and 2.
 */
namespace Destiny.Game
{
    public enum AnimateSingType
    {
        None,
        Sing,
        Last
    }
}
