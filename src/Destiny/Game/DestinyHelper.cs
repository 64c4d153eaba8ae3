
/*
 * Static helper class whose PlaySound method accepts destiny operator data.
 */
namespace Destiny.Game
{
    public class DestinyHelper
    {
        public static void PlaySound(DestinyOperatorData data)
        {
        }
    }
}
