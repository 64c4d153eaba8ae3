/*
 * Holds one value, Normal, which is 0 and so the default.
 */
namespace Destiny.Game
{
    public enum EventDataType
    {
        Normal
    }
}
