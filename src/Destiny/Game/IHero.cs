/*
 * Internal: a hero ID plus ToUIData, which returns an untyped object.
 */
namespace Destiny.Game
{
    internal interface IHero
    {
        int HeroID { get; set; }

        object ToUIData();
    }
}
