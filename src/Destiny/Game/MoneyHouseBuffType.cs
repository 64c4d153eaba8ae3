/*
 * Names three buff kinds: Unknow is 0, RewardIncrease is 1 and ExtraItem is 2.
 */
namespace Destiny.Game
{
  public enum MoneyHouseBuffType
  {
    Unknow,
    RewardIncrease,
    ExtraItem
  }
}
