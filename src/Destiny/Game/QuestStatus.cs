/*
 * Unknown through Rewarded run from 0 to 5, while RequireItem and CompleteButLevelNotEnough sit
 * apart at 98 and 99.
 */
namespace Destiny.Game
{
  public enum QuestStatus
  {
    Unknown,
    UnGet,
    OnGoing,
    Complete,
    Locked,
    Rewarded,
    RequireItem = 98,
    CompleteButLevelNotEnough = 99
  }
}
