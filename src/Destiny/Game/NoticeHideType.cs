/*
 * None takes 0 implicitly, and the other members are set explicitly from 1 to 5.
 */
namespace Destiny.Game
{
  public enum NoticeHideType
  {
    None,
    LoginDayOver = 1,
    HasPet = 2,
    QuestCompete = 3,
    NewGamerDaysOver = 4,
    GetReward = 5
  }
}
