/*
 * Normal is 0, the default; Outside is last at 3.
 */
namespace Destiny.Game
{
    public enum MiJingDialogType
    {
        Normal,
        HeadImage,
        Inside,
        Outside
    }
}
