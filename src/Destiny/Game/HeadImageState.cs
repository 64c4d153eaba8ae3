// Stands in for the game's missing HeadImageState: how many parts of the model name
// UIHelper.GetImgString keeps (3 is the short name).
namespace Destiny.Game
{
    public enum HeadImageState
    {
        Small = 3
    }
}
