/*
 * Internal: one PreLoadSound method with no arguments and no return value.
 */
namespace Destiny.Game
{
    internal interface ISoundPlay
    {
        void PreLoadSound();
    }
}
