/*
 * Names four slot states; Empty is 0 and the default, and Fobidden is 3.
 */
namespace Destiny.Game
{
  public enum MoneyHouseWorkingHeroStatus
  {
    Empty,
    Working,
    Locked,
    Fobidden
  }
}
