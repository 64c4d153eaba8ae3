// Stands in for the game's missing HeadImageType: the image folder UIHelper.GetImgString picks
// (0 is the dialogue head images).
namespace Destiny.Game
{
    public enum HeadImageType
    {
        Event = 0
    }
}
